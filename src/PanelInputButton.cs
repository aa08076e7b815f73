/*
 * A UI button that, when clicked while the component is enabled, sends a named message carrying
 * its buttonId to a target object and then plays the configured sound effect.
 */
using UnityEngine;

public class PanelInputButton : MonoBehaviour {
	public GameObject inputTarget;
	public string inputFunction;
    public int buttonId = 0;
    public string inputSFX = "Button";

    public SoundEffects inputSFXSource = SoundEffects.ButtonBack;
                  
    protected virtual void OnClick (){
		if (enabled){
			Send();
		}
    }

    protected virtual void OnPress(bool press)
    {
    }
                                                          
    protected virtual void Send ()
    {
		if (string.IsNullOrEmpty(inputFunction))
			return;
		// With no target set, the button's own object is used and stored in the field for later
		// calls.
		if (inputTarget == null)
			inputTarget = gameObject;
        inputTarget.SendMessage(inputFunction, buttonId, SendMessageOptions.DontRequireReceiver);
        AudioManager.instance.playSoundEffect(inputSFXSource);
	}
}
