// Stand-in for NGUI's SpringPanel: springs a scroll view's object to a target local position over frames.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	UIScrollView mScroll;

	/// <summary>Starts (or retargets) the spring on the object.</summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		if (mScroll == null) mScroll = GetComponent<UIScrollView>();

		Vector3 before = transform.localPosition;
		// Closes the gap by the share an exponential spring of this strength covers in the frame.
		float share = 1f - Mathf.Exp(-strength * Time.unscaledDeltaTime);
		Vector3 after = Vector3.Lerp(before, target, share);
		bool done = (after - target).sqrMagnitude < 0.0001f;
		if (done) after = target;

		Vector3 offset = after - before;
		if (mScroll != null) mScroll.MoveRelative(offset);
		else transform.localPosition = after;

		if (done)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}
}
