/// <summary>
/// Reward kinds shared by the mystery box, the spin wheel, the free reward and branding.
/// </summary>
public class PowerUpDataManager
{
	/// <summary>
	/// MysteryBox shows Rewards child (value - 1) for a reward, so COINS shows child 0 and
	/// COIN_DOUBLER child 8; the order must stay as it is. CAP is a character token.
	/// </summary>
	public enum eRewardType
	{
		NONE = 0,
		COINS = 1,
		PREMIUM_CURRENCY = 2,
		HEADSTART = 3,
		MEGAHEADSTART = 4,
		SCORE_BOOSTER = 5,
		SHIELD = 6,
		SPEEDBOOST = 7,
		COIN_MAGNET = 8,
		COIN_DOUBLER = 9,
		CAP = 10
	}
}
