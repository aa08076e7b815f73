/*
 * Adds drag forwarding to the press control: each drag delta is sent as a message to the target,
 * unless no drag function is named.
 */
using UnityEngine;

public class PanelInputButtonDrag : PanelInputButtonPress {
	public string inputFunctionDrag;
	
	void OnDrag (Vector2 delta) {
		if (string.IsNullOrEmpty(inputFunctionDrag))
			return;
		if (inputTarget == null)
			inputTarget = gameObject;
		inputTarget.SendMessage(inputFunctionDrag, delta, SendMessageOptions.DontRequireReceiver);
	}
}
