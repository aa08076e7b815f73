// Stand-in for NGUI's UIBasicSprite: the shared part of sprites and textures (fill and flip).
using UnityEngine;

public class UIBasicSprite : UIWidget
{
	public enum Flip
	{
		Nothing,
	}

	public Flip flip = Flip.Nothing;

	float mFillAmount = 1f;

	/// <summary>How much of the sprite is drawn, 0..1.</summary>
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}
