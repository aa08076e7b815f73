using UnityEngine;

/// <summary>
/// The widgets of one character card that SpecialPowerUpPanel fills. spriteFrame and objLock hold
/// three entries: the base character and its two variants.
/// </summary>
[System.Serializable]
public class CharactersUI
{
	public UILabel displayName;
	public UILabel description;
	public UILabel powerupDesc;
	public UILabel progressLabel;
	public UISprite selected;
	public UISprite locked;
	public UISprite spriteCharImage;
	public UISprite powerupImage;
	public UISprite greyedImage;
	public UISprite comingSoonPatch;
	public UISprite[] spriteFrame = new UISprite[3];
	public GameObject characterProfileHolder;
	public GameObject objSelectionFrame;
	public GameObject objCharacter;
	public GameObject objTokenProgress;
	public GameObject notification;
	public GameObject cap;
	public GameObject[] objLock = new GameObject[3];
	public PlayerMaterialSwaper materialSwaper;
}
