using UnityEngine;

/// <summary>
/// The widgets of one hoverboard, head start or mega head start card that SpecialPowerUpPanel
/// fills. upgradeGrid's children are the level segments, each with a UISprite.
/// </summary>
[System.Serializable]
public class SpecialPowerUpsUI
{
	public UILabel displayName;
	public UILabel description;
	public UILabel cost;
	public UISprite selected;
	public UISprite locked;
	public GameObject info;
	public GameObject objSelectionFrame;
	public GameObject objPowerup;
	public GameObject unlockButton;
	public GameObject upgradeButton;
	public GameObject fullyUpgraded;
	public GameObject lockedGrid;
	public GameObject upgradeGrid;
}
