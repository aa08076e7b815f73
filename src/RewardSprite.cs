/*
 * Serializable pairing of a quantity label and a sprite, so both can be assigned together in the
 * inspector.
 */
using UnityEngine;
using System;

[Serializable]
public class RewardSprite
{
	public UILabel Quantity;
	public UISprite Sprite;
}
