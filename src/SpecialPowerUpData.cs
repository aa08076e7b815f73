/*
 * Builds the special power-up lists from a JSON text asset in Resources, then overlays each
 * entry's status and level with any values saved in PlayerPrefs under keys built from its id. Load
 * is the way to get a filled instance; SaveLevel and SaveStatus write one entry's current value
 * back and flush at once.
 */
using UnityEngine;

/// <summary>
/// The special power-ups as shipped in Resources/SpecialPowerUpData, with the player's unlock
/// status and level laid over them from PlayerPrefs.
/// </summary>
public class SpecialPowerUpData
{
	private const string DATA_FILE = "SpecialPowerUpData";

	public SpecialPowerUpDataSet data;

	public static SpecialPowerUpData Load()
	{
		TextAsset textAsset = (TextAsset)Resources.Load(DATA_FILE, typeof(TextAsset));
		SpecialPowerUpData loaded = new SpecialPowerUpData();
		loaded.data = JsonUtility.FromJson<SpecialPowerUpDataSet>(textAsset.text);
		loaded.ReadSaved(loaded.data.hoverBoards);
		loaded.ReadSaved(loaded.data.headStarts);
		loaded.ReadSaved(loaded.data.megaHeadStarts);
		return loaded;
	}

	private void ReadSaved(SpecialPowerUps[] powerUps)
	{
		foreach (SpecialPowerUps powerUp in powerUps)
		{
			// The shipped value is the default, so an entry that was never saved keeps its JSON
			// status; the enum is stored as its int, locked 0 and unLocked 1.
			powerUp.status = (SpecialPowerUpSelectionStates)PlayerPrefs.GetInt(StatusKey(powerUp), (int)powerUp.status);
			powerUp.currentLevel = PlayerPrefs.GetInt(LevelKey(powerUp), powerUp.currentLevel);
		}
	}

	private static string StatusKey(SpecialPowerUps powerUp)
	{
		return "SpecialPowerUp_" + powerUp.id + "_Status";
	}

	private static string LevelKey(SpecialPowerUps powerUp)
	{
		return "SpecialPowerUp_" + powerUp.id + "_Level";
	}

	public void SaveLevel(SpecialPowerUps powerUp)
	{
		PlayerPrefs.SetInt(LevelKey(powerUp), powerUp.currentLevel);
		PlayerPrefs.Save();
	}

	public void SaveStatus(SpecialPowerUps powerUp)
	{
		PlayerPrefs.SetInt(StatusKey(powerUp), (int)powerUp.status);
		PlayerPrefs.Save();
	}
}
