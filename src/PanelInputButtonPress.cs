/*
 * A UI control that sends one named message on press and another on release, each skipped if its
 * name is empty; the message argument is the control's own GameObject.
 */
using UnityEngine;

public class PanelInputButtonPress : MonoBehaviour {
	public GameObject inputTarget;
	public string inputFunction;
	public string inputFunctionRelease;
	
	protected virtual void OnPress (bool press){
		if (enabled){
			Send(press);
		}
	}
	
	protected virtual void Send (bool press){
		var function = press ? inputFunction : inputFunctionRelease;
		if (string.IsNullOrEmpty(function))
			return;
		if (inputTarget == null)
			inputTarget = gameObject;
		inputTarget.SendMessage(function, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
