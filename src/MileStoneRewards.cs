using System;
using System.Collections.Generic;

/// <summary>
/// Add-ons a milestone chest can give a character: groups drawn by their probability (out of
/// 100), each listing add-ons with the pieces needed to own them.
/// </summary>
[Serializable]
public class MileStoneRewards
{
	[Serializable]
	public class UnlockAdonsData
	{
		public Add_On_Rewards.eAddOns m_adons;
		/// <summary>Pieces to collect before the add-on is owned.</summary>
		public int count;
	}

	[Serializable]
	public class AdonsData
	{
		public int probability;
		public List<UnlockAdonsData> m_UnlockAdonsDatalist = new List<UnlockAdonsData>();
	}

	public LittleKrishnaManager.Character m_Character;
	public List<AdonsData> m_AdonsDataList = new List<AdonsData>();
}
