using UnityEngine;

public class StoreManager : MonoBehaviour
{
	// Static Parameters
	public static StoreManager instance;
	
	// Use this for initialization
	void Start ()
	{
		// Set in Start, so other components that read instance during their own Awake see null
		// until this object has started.
		instance = this;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
}
