using System;

/// <summary>
/// One hoverboard, head start or mega head start of the "Me" panel: its shipped definition and
/// the player's status and level, which SpecialPowerUpData keeps in PlayerPrefs.
/// </summary>
[Serializable]
public class SpecialPowerUps
{
	/// <summary>Unique name, used in the PlayerPrefs keys.</summary>
	public string id;
	/// <summary>Text key of the shown name.</summary>
	public string displayName;
	/// <summary>Text key of the shown description.</summary>
	public string description;
	/// <summary>Coins that unlock it.</summary>
	public int unlockCost;
	/// <summary>Coins that take it to each level; entry 0 is the level it starts at, the last entry the top level.</summary>
	public int[] upgradeCost;
	/// <summary>Status before the player changes it.</summary>
	public SpecialPowerUpSelectionStates status;
	public int currentLevel;
}
