// Stand-in for NGUI's TweenScale: moves an object's local scale from one value to another over a duration.
using UnityEngine;

public class TweenScale : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	public float duration = 1f;
	public Style style = Style.Once;

	float mFactor;
	float mDirection = 1f;

	/// <summary>Tweens the object's scale from where it is now to scale over duration seconds.</summary>
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tw = go.GetComponent<TweenScale>();
		if (tw == null) tw = go.AddComponent<TweenScale>();
		tw.from = go.transform.localScale;
		tw.to = scale;
		tw.duration = duration;
		tw.style = Style.Once;
		tw.mFactor = 0f;
		tw.mDirection = 1f;
		tw.enabled = true;
		if (duration <= 0f)
		{
			go.transform.localScale = scale;
			tw.enabled = false;
		}
		return tw;
	}

	void Update()
	{
		float step = duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
		mFactor += step * mDirection;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -1f; }
			else if (mFactor < 0f) { mFactor = -mFactor; mDirection = 1f; }
		}

		bool finished = style == Style.Once && mFactor >= 1f;
		mFactor = Mathf.Clamp01(mFactor);
		transform.localScale = Vector3.Lerp(from, to, mFactor);
		if (finished) enabled = false;
	}
}
