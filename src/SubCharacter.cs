using System;

/// <summary>
/// A variant (outfit) of a character. Variant n of a character sits at subCharacter[n - 1]; the
/// base character is variant 0 and lives on Character itself.
/// </summary>
[Serializable]
public class SubCharacter
{
	public UnlockingMethod unlockBy;
	/// <summary>Coins or tokens asked for, as unlockBy says.</summary>
	public int unlockAmount;
	/// <summary>Store product bought when unlockBy is IAP.</summary>
	public string productId;
	public PowerUpTypes LinkedPowerup;
	/// <summary>How often LinkedPowerup spawns in a run while this variant is worn.</summary>
	public float powerupFrequency;

	/// <summary>Loaded from PlayerPrefs by CharacterManager, not from the data file.</summary>
	[NonSerialized]
	public bool bIsUnlocked;
}
