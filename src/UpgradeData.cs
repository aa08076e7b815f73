using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The upgrade tab of the coin store: the upgradable power-ups (Resources/UpgradeData) in the
/// order of the Upgrade1..Upgrade5 buttons, and the widgets that show each one's level and next
/// cost.
/// </summary>
public class UpgradeData : MonoBehaviour
{
	public static UpgradeData instance;

	private const string DATA_FILE = "UpgradeData";

	[Serializable]
	private class UpgradeDataList
	{
		public List<UpgradeDataItem> items = new List<UpgradeDataItem>();
	}

	/// <summary>
	/// Widgets of one upgrade row: next cost, level segments (children with a UISprite), the
	/// upgrade button and the fully-upgraded mark.
	/// </summary>
	[Serializable]
	public class UpgradeDisplay
	{
		public UILabel cost;
		public GameObject levelGrid;
		public GameObject upgradeButton;
		public GameObject fullyUpgraded;
	}

	public UpgradeDataItem[] upgradeDataItem;
	public UpgradeDisplay[] upgradeDisplay;

	void Awake()
	{
		instance = this;
		TextAsset textAsset = (TextAsset)Resources.Load(DATA_FILE, typeof(TextAsset));
		upgradeDataItem = JsonUtility.FromJson<UpgradeDataList>(textAsset.text).items.ToArray();
	}

	public void ShowUpgradeData()
	{
		for (int i = 0; i < upgradeDataItem.Length; i++)
		{
			UpdateUgradeStatus(i);
		}
	}

	/// <summary>
	/// Shows row index as the saved level says: lit segments, next cost, and the upgrade button or
	/// the fully-upgraded mark.
	/// </summary>
	public void UpdateUgradeStatus(int index)
	{
		if (upgradeDisplay == null || index >= upgradeDisplay.Length)
		{
			return;
		}
		UpgradeDataItem item = upgradeDataItem[index];
		UpgradeDisplay display = upgradeDisplay[index];
		int level = item.getUpgradelevel();
		bool isMax = level >= item.getMaxLevel();

		if (display.levelGrid != null)
		{
			for (int j = 0; j < display.levelGrid.transform.childCount; j++)
			{
				UISprite segment = display.levelGrid.transform.GetChild(j).GetComponent<UISprite>();
				if (segment != null)
				{
					segment.enabled = j < level;
				}
			}
		}
		if (display.cost != null)
		{
			display.cost.text = isMax ? string.Empty : item.getCost();
		}
		if (display.upgradeButton != null)
		{
			display.upgradeButton.SetActive(!isMax);
		}
		if (display.fullyUpgraded != null)
		{
			display.fullyUpgraded.SetActive(isMax);
		}
	}
}
