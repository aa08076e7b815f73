using System;
using System.Collections.Generic;

/// <summary>
/// Contents of the welcome-back config: the coins offered, the ladder of bonus rewards one of
/// which is offered, and the reward given instead of character tokens once no character is left
/// to unlock.
/// </summary>
[Serializable]
public class WelcomeBackData
{
	public int RewardCoins;
	public List<RewardListInfo> LadderList = new List<RewardListInfo>();
	public RewardInfo CTAlternativeReward;
}
