using UnityEngine;
using ArabicSupport;

public class SetArabicTextExample : MonoBehaviour
{
    public string text;
	// Use this for initialization
	private void Start ()
    {
        // Shows the raw string and the fixed one together for comparison. It needs a GUIText
        // component on the object.
        gameObject.GetComponent<GUIText>().text = "This sentence (wrong display):\n"+text+"\n\nWill appear correctly as:\n" + ArabicFixer.Fix(text, false, false);
	}
	
	// Update is called once per frame
	private void Update ()
    {
	
	}
}
