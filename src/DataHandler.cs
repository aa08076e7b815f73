using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The reward tables behind the mystery box, shipped in Resources/DataHandler: box tiers, the
/// chances of each add-on character and each character's milestone add-ons.
/// </summary>
[Serializable]
public class DataHandler
{
	private const string DATA_FILE = "DataHandler";

	public List<MysteryBoxData> m_MysteryBoxData = new List<MysteryBoxData>();
	public List<ProbabilityData> m_ProbabilityData = new List<ProbabilityData>();
	public List<MileStoneRewards> m_MileStoneReward = new List<MileStoneRewards>();

	public static DataHandler Load()
	{
		TextAsset textAsset = (TextAsset)Resources.Load(DATA_FILE, typeof(TextAsset));
		return JsonUtility.FromJson<DataHandler>(textAsset.text);
	}
}
