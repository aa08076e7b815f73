// Stand-in for NGUI's UIPanel: the clipping region that a scroll view's content is shown through.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	/// <summary>Clip centre x, y and size width, height, in the panel's local space.</summary>
	public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);

	/// <summary>Shift of the clip region; moving the panel's object moves this the opposite way.</summary>
	public Vector2 clipOffset = Vector2.zero;
}
