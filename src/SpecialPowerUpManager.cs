using UnityEngine;

/// <summary>
/// Holds the special power-up data (hoverboards, head starts, mega head starts) and which one of
/// each kind the player uses, saved in PlayerPrefs.
/// </summary>
public class SpecialPowerUpManager : MonoBehaviour
{
	public static SpecialPowerUpManager instance;

	private const string ACTIVE_HOVERBOARD_KEY = "ActiveHoverBoard";
	private const string ACTIVE_HEADSTART_KEY = "ActiveHeadStart";
	private const string ACTIVE_MEGAHEADSTART_KEY = "ActiveMegaHeadStart";

	public SpecialPowerUpData specialPowerUpData;

	void Awake()
	{
		instance = this;
		specialPowerUpData = SpecialPowerUpData.Load();
	}

	public int activeHoverBoard
	{
		get { return PlayerPrefs.GetInt(ACTIVE_HOVERBOARD_KEY, 0); }
		set { SaveActive(ACTIVE_HOVERBOARD_KEY, value); }
	}

	public int activeHeadStart
	{
		get { return PlayerPrefs.GetInt(ACTIVE_HEADSTART_KEY, 0); }
		set { SaveActive(ACTIVE_HEADSTART_KEY, value); }
	}

	public int activeMegaHeadStart
	{
		get { return PlayerPrefs.GetInt(ACTIVE_MEGAHEADSTART_KEY, 0); }
		set { SaveActive(ACTIVE_MEGAHEADSTART_KEY, value); }
	}

	private void SaveActive(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}
}
