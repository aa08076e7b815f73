using UnityEngine;
using System;

/// <summary>
/// One upgradable power-up of the coin store: its name, the coins each next level costs and the
/// duration at each level, shipped in Resources/UpgradeData, and the level reached, kept in
/// PlayerPrefs.
/// </summary>
[Serializable]
public class UpgradeDataItem
{
	public string id;
	public string productName;
	/// <summary>costs[n] takes the power-up from level n to n + 1.</summary>
	public int[] costs;
	/// <summary>Seconds the power-up lasts at each level; its length is the number of levels.</summary>
	public float[] durations;

	private string LevelKey
	{
		get { return "UpgradeLevel_" + id; }
	}

	public string getProductName()
	{
		return productName;
	}

	public int getUpgradelevel()
	{
		return PlayerPrefs.GetInt(LevelKey, 0);
	}

	public int getMaxLevel()
	{
		return durations.Length - 1;
	}

	/// <summary>
	/// Coins for the next level, as text; "-1" once the top level is reached.
	/// </summary>
	public string getCost()
	{
		int level = getUpgradelevel();
		if (level >= getMaxLevel())
		{
			return "-1";
		}
		return costs[level].ToString();
	}

	/// <summary>
	/// Raises the level by one and saves it; the top level stays where it is.
	/// </summary>
	public void incrementUpgradeLevel()
	{
		int level = Mathf.Min(getUpgradelevel() + 1, getMaxLevel());
		PlayerPrefs.SetInt(LevelKey, level);
		PlayerPrefs.Save();
	}

	public float getDuration()
	{
		return durations[getUpgradelevel()];
	}
}
