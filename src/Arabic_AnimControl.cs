using UnityEngine;

/// <summary>
/// Holds two animation clips for the Arabic menu.
/// </summary>
public class Arabic_AnimControl : MonoBehaviour
{
	public AnimationClip[] Arabic_Anim = new AnimationClip[2];

	// Use this for initialization
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
	}

	private void OnEnable()
	{
	}
}
