using UnityEngine;
using System;
using System.Xml;

/// <summary>
/// The coin store's data: real-money packs, single-use boosters and costume prices read from the
/// store XML files, the booster rows that show the counts owned and the coin label.
/// </summary>
public class StoreData : MonoBehaviour
{
	public static StoreData instance;

	/// <summary>
	/// A booster row of the store: the count owned and its optional background.
	/// </summary>
	[Serializable]
	public class PowerUpDisplay
	{
		public UILabel Status;
		public GameObject StatusBg;
	}

	public UILabel currentCoins;
	/// <summary>Rows in the boosters' order: head start, mega head start, score booster, hoverboard, revive token.</summary>
	public PowerUpDisplay[] powerUpDisplay;

	public IAPData[] iapData;
	public PowerUpData[] powerUpData;
	public CustomizationData[] customizationData;
	/// <summary>The real-money pack a confirmation popup is about.</summary>
	public int productIndexForIAP;

	void Awake()
	{
		instance = this;
		// StoreXMLReader fills these by index, so each gets one slot per element of the larger of
		// the English and Arabic files.
		iapData = new IAPData[Math.Max(CountElements("GD_RealMoney", "RealMoney"), CountElements("GD_RealMoney_Arabic", "RealMoney"))];
		powerUpData = new PowerUpData[Math.Max(CountElements("GD_PowerUp_ROW", "Power"), CountElements("GD_PowerUp_Arabic_ROW", "Power"))];
		customizationData = new CustomizationData[CountElements("GD_Customization_Full", "Cloths")];
	}

	void Start()
	{
		// Read in Start: the readers use DataManager and SpecialPowerUpManager, which are set in
		// their Awake.
		StoreXMLReader.ReadIAPXML();
		StoreXMLReader.ReadPowerUpXML();
		StoreXMLReader.ReadCustomizationXML();
		UpdateData();
	}

	private static int CountElements(string file, string tag)
	{
		TextAsset textAsset = (TextAsset)Resources.Load(file, typeof(TextAsset));
		XmlDocument document = new XmlDocument();
		document.XmlResolver = null;
		document.LoadXml(textAsset.text);
		return document.GetElementsByTagName(tag).Count;
	}

	/// <summary>
	/// Shows the coins and the counts of boosters owned.
	/// </summary>
	public void UpdateData()
	{
		if (currentCoins != null)
		{
			currentCoins.text = DataManager.instance.GetTotalCoins().ToString();
		}

		int[] counts = new int[]
		{
			DataManager.instance.GetHeadStartCount(),
			DataManager.instance.GetMegaHeadStartCount(),
			DataManager.instance.GetScoreBoosterCount(),
			DataManager.instance.GetHoverBoardCount(),
			DataManager.instance.GetReviveCount()
		};

		for (int i = 0; i < counts.Length; i++)
		{
			if (powerUpDisplay != null && i < powerUpDisplay.Length)
			{
				powerUpDisplay[i].Status.text = counts[i].ToString();
				if (powerUpDisplay[i].StatusBg != null)
				{
					powerUpDisplay[i].StatusBg.SetActive(counts[i] > 0);
				}
			}
		}
	}
}
