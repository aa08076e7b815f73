/*
 * Lazily created singleton that grants rewards by passing each kind to the matching DataManager or
 * CharacterManager update. It also maps SubRewardType values to PowerUpDataManager reward types
 * and to display text. ReleaseReward switches on the sub-type: types without a case are granted as
 * coins, while CHARACTER_TOKEN grants nothing there and is granted through the CharacterType
 * overload instead.
 */
using UnityEngine;

public class GameRewards {

	private static GameRewards _instance;

	/// <summary>
	/// The instance is created on first access by plain construction, since the class is not a
	/// MonoBehaviour.
	/// </summary>
	public static GameRewards Instance
	{
		get{
			if(_instance == null)
			{
				_instance = new GameRewards();
			}
			return _instance;
		}
	}

	public void ReleaseReward(SubRewardType rewardType, int value)
	{
		switch (rewardType)
		{
		   case SubRewardType.COINS:
				CoinsReward(value);
				break;
			case SubRewardType.POWERUP_SHIELD:
				ShieldReward(value);
				break;
			case SubRewardType.PREMIUM_CURRENCY:
				// PREMIUM_CURRENCY is granted by raising the revive count.
				ReviveReward(value);
				break;
			case SubRewardType.BOOSTER_HEADSTART:
				HeadStartReward(value);
				break;
			case SubRewardType.BOOSTER_MEGAHEADSTART:
				MegaHeadStartReward(value);
				break;
			case SubRewardType.POWERUP_SCORE_BOOSTER:
				ScoreBoosterReward(value);
				break;
			case SubRewardType.POWERUP_SPEEDBOOST:
				SpeedboostReward(value);
				break;
			case SubRewardType.POWERUP_COIN_MAGNET:
				MagnetReward(value);
				break;
			case SubRewardType.POWERUP_COIN_DOUBLER:
				CoinDoublerReward(value);
				break;
			case SubRewardType.CHARACTER_TOKEN:
				// Character tokens need a CharacterType, which this overload does not receive, so
				// nothing is granted here.
				break;
			default:
				// MYSTERYBOX has no case in this switch, so it reaches this branch and is granted
				// as coins; mystery boxes themselves are granted by ReleaseMysteryBoxReward.
				CoinsReward(value);
				break;
		}
	}

	/// <summary>
	/// Grants character tokens, the one reward kind the SubRewardType overload skips.
	/// </summary>
	public void ReleaseReward(CharacterType CapType, int value)
	{
		Character character = CharacterManager.instance.GetCharacterData(CapType);
		CharacterManager.instance.SetCharCollectedTokens(CapType, value);
	}

	/// <summary>
	/// Each call raises the mystery box count by value.
	/// </summary>
	public void ReleaseMysteryBoxReward(int value)
	{
		// The stored count is read, increased and written back; for example, 2 stored boxes and a
		// value of 3 leave 5.
		DataManager.instance.SetNumOfMysteryBoxCollected(DataManager.instance.GetNumOfMysteryBoxCollected() + value);
	}

	public void CoinsReward(int value)
	{
		DataManager.instance.adjustTotalCoins(value);
	}

	public void ReviveReward(int value)
	{
		DataManager.instance.UpdateReviveCount(value);
	}

	public void HeadStartReward(int value)
	{
		DataManager.instance.UpdateHeadStartCount(value);
	}

	public void MegaHeadStartReward(int value)
	{
		DataManager.instance.UpdateMegaHeadStartCount(value);
	}

	public void ScoreBoosterReward(int value)
	{
		DataManager.instance.UpdateScoreBoosterCount(value);

	}
	public void ShieldReward(int value)
	{
		DataManager.instance.UpdateShieldCount(value);
	}

	public void SpeedboostReward(int value)
	{
		DataManager.instance.UpdateSpeedBoostCount(value);
	}

	public void MagnetReward(int value)
	{
		DataManager.instance.UpdateMagnetCount(value);
	}

	public void CoinDoublerReward(int value)
    {
        DataManager.instance.UpdateCoinDoublerCount(value);
    }

	/// <summary>
	/// MYSTERYBOX and any type without a case both map to NONE.
	/// </summary>
	public PowerUpDataManager.eRewardType GetGameRewardType(SubRewardType type)
	{
		switch(type)
		{
			case SubRewardType.COINS: return PowerUpDataManager.eRewardType.COINS;
			case SubRewardType.PREMIUM_CURRENCY: return PowerUpDataManager.eRewardType.PREMIUM_CURRENCY;
			case SubRewardType.CHARACTER_TOKEN: return PowerUpDataManager.eRewardType.CAP;
			case SubRewardType.POWERUP_SHIELD: return PowerUpDataManager.eRewardType.SHIELD;
			case SubRewardType.POWERUP_SPEEDBOOST: return PowerUpDataManager.eRewardType.SPEEDBOOST;
			case SubRewardType.POWERUP_COIN_MAGNET: return PowerUpDataManager.eRewardType.COIN_MAGNET;
			case SubRewardType.POWERUP_COIN_DOUBLER: return PowerUpDataManager.eRewardType.COIN_DOUBLER;
			case SubRewardType.POWERUP_SCORE_BOOSTER: return PowerUpDataManager.eRewardType.SCORE_BOOSTER;
			case SubRewardType.BOOSTER_HEADSTART: return PowerUpDataManager.eRewardType.HEADSTART;
			case SubRewardType.BOOSTER_MEGAHEADSTART: return PowerUpDataManager.eRewardType.MEGAHEADSTART;
			case SubRewardType.MYSTERYBOX : return PowerUpDataManager.eRewardType.NONE;
		}

		return PowerUpDataManager.eRewardType.NONE;
	}

	/// <summary>
	/// Fills the localized "wb_desc" format with the quantity and a reward name as its two
	/// arguments. Only the coin and feather names come from Globals.GetEnglishText; the other names
	/// are fixed English text. Types without a case return an empty string.
	/// </summary>
	public string GetRewardText(SubRewardType type, int quantity)
	{
		switch (type)
		{
		    case SubRewardType.COINS :
                    return string.Format(Globals.GetEnglishText("wb_desc"), quantity, Globals.GetEnglishText("Soft_Currency"));
			case SubRewardType.PREMIUM_CURRENCY:
                    return string.Format(Globals.GetEnglishText("wb_desc"), quantity, Globals.GetEnglishText("FEATHERS"));
			case SubRewardType.CHARACTER_TOKEN:
                    return string.Format(Globals.GetEnglishText("wb_desc"),quantity,"Character Tokens") ;
			case SubRewardType.POWERUP_SHIELD:
                    return string.Format(Globals.GetEnglishText("wb_desc"), quantity, "Shields");
			case SubRewardType.POWERUP_SPEEDBOOST:
                    return string.Format(Globals.GetEnglishText("wb_desc"), quantity, "Speed Boosts");
			case SubRewardType.POWERUP_COIN_MAGNET:
                    return string.Format(Globals.GetEnglishText("wb_desc"), quantity, "Coin Magnets");
			case SubRewardType.POWERUP_COIN_DOUBLER:
                    return string.Format(Globals.GetEnglishText("wb_desc"), quantity, "Coin Doubler");
			case SubRewardType.POWERUP_SCORE_BOOSTER:
                    return string.Format(Globals.GetEnglishText("wb_desc"), quantity, "Score Boosters");
			case SubRewardType.BOOSTER_HEADSTART:
                    return string.Format(Globals.GetEnglishText("wb_desc"), quantity, "Headstarts");
			case SubRewardType.BOOSTER_MEGAHEADSTART:
                    return string.Format(Globals.GetEnglishText("wb_desc"), quantity, "Mega Headstarts");
			case SubRewardType.MYSTERYBOX :
                    return string.Format(Globals.GetEnglishText("wb_desc"), quantity, "Mystery Box");
		}
        return string.Empty;
    }
}
