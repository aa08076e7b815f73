using System;
using System.Collections.Generic;

/// <summary>
/// Reward table of a kind of mystery box: tiers drawn by their probability (out of 100), each
/// holding rewards drawn with equal weight.
/// </summary>
[Serializable]
public class MysteryBoxData
{
	public enum eMysteryBoxType
	{
		MYSTERY_BOX
	}

	/// <summary>
	/// Coins and premium currency are drawn between Min and Max.
	/// </summary>
	[Serializable]
	public class MinMax
	{
		public int Min;
		public int Max;
	}

	/// <summary>
	/// One reward of a tier: its kind, the range for coins and premium currency, and the fixed
	/// amount for the other kinds.
	/// </summary>
	[Serializable]
	public class MysteryBoxRewardData
	{
		public PowerUpDataManager.eRewardType m_RewardType;
		public MinMax m_MinMax;
		public int m_Value;
	}

	[Serializable]
	public class MysteryBoxReward
	{
		public int m_Probability;
		public List<MysteryBoxRewardData> m_MysteryBoxRewardData = new List<MysteryBoxRewardData>();
	}

	public eMysteryBoxType m_MysteryBoxType;
	public List<MysteryBoxReward> m_MysteryBoxReward = new List<MysteryBoxReward>();
}
