// Stand-in for NGUI's UICamera: the touch being handled (currentTouch), the last hit point and message sending.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ControlScheme
	{
		Mouse,
		Touch,
	}

	/// <summary>One pointer: where it is, how far it moved this frame, what it is over.</summary>
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
		public GameObject current;
	}

	/// <summary>Where the last raycast into the UI hit.</summary>
	public struct Hit
	{
		public Vector3 point;
	}

	/// <summary>The touch whose events are being sent; the start sets it before a press or click.</summary>
	public static MouseOrTouch currentTouch = null;
	/// <summary>The pointer used by controller input (and borrowed by SwipeControl).</summary>
	public static MouseOrTouch controller = new MouseOrTouch();
	public static ControlScheme currentScheme = ControlScheme.Touch;
	public static Hit lastHit;
	/// <summary>True while a text input has the keyboard.</summary>
	public static bool inputHasFocus = false;

	/// <summary>Sends funcName(obj) to the object's scripts when it is active.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy)
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
