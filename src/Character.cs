using System;

/// <summary>
/// One character of the "Me" panel: its shipped definition (from CharacterData in Resources) and
/// the player's progress with it, which CharacterManager loads from and writes to PlayerPrefs.
/// </summary>
[Serializable]
public class Character
{
	public CharacterType type;
	/// <summary>Text key of the shown name.</summary>
	public string displayName;
	public UnlockingMethod unlockBy;
	/// <summary>Coins or tokens asked for the base character, as unlockBy says.</summary>
	public int unlockAmount;
	/// <summary>Store product bought when unlockBy is IAP.</summary>
	public string productId;
	/// <summary>Tokens that unlock the base character when collected; 0 when tokens don't apply.</summary>
	public int ReqCharToken;
	public PowerUpTypes LinkedPowerup;
	/// <summary>How often LinkedPowerup spawns in a run while the base character is worn.</summary>
	public float powerupFrequency;
	/// <summary>Shown but not for sale yet.</summary>
	public bool comingSoon;
	/// <summary>Variants 1 and 2.</summary>
	public SubCharacter[] subCharacter;

	[NonSerialized]
	public bool bIsUnlocked;
	[NonSerialized]
	public int CollectedTokens;
	/// <summary>The variant worn: 0 for the base character, n for subCharacter[n - 1].</summary>
	[NonSerialized]
	public int CurrentActive;

	public bool UnlockByIAP
	{
		get { return unlockBy == UnlockingMethod.IAP; }
	}
}
