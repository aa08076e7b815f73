using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// Keeps the player's data: coins, tokens, boosters and power-up stocks, badges, progression,
/// mission counters, purchases, the selected character and the sound, music and language
/// settings. Every value lives in PlayerPrefs under one key; the run values (score, coins and
/// tokens of the current run) live here for the length of a run.
/// </summary>
public class DataManager : MonoBehaviour
{
	public static DataManager instance;

	/// <summary>
	/// One add-on of a character collected from milestone chests, with the pieces collected so
	/// far. MysteryBox keeps a list of them in PlayerPrefs "CharacterAdonsCollectionList" as JSON.
	/// </summary>
	[Serializable]
	public class MileStoneRewards
	{
		public LittleKrishnaManager.Character m_Character;
		public Add_On_Rewards.eAddOns m_adons;
		public int count;

		// The parameter names match the fields so that Json.NET can build an entry from its JSON.
		public MileStoneRewards(LittleKrishnaManager.Character m_Character, Add_On_Rewards.eAddOns m_adons, int count)
		{
			this.m_Character = m_Character;
			this.m_adons = m_adons;
			this.count = count;
		}
	}

	#region PlayerPrefs keys
	private const string TOTAL_COINS = "TotalCoins";
	private const string REVIVE_COUNT = "ReviveCount";
	private const string HEADSTART_COUNT = "HeadStartCount";
	private const string MEGA_HEADSTART_COUNT = "MegaHeadStartCount";
	private const string SCORE_BOOSTER_COUNT = "ScoreBoosterCount";
	private const string HOVERBOARD_COUNT = "HoverBoardCount";
	private const string MAGNET_COUNT = "MagnetCount";
	private const string SHIELD_COUNT = "ShieldCount";
	private const string SPEED_BOOST_COUNT = "SpeedBoostCount";
	private const string COIN_DOUBLER_COUNT = "CoinDoublerCount";
	private const string COIN_DOUBLER_ACTIVE = "CoinDoublerActive";
	private const string BRONZE_BADGE = "BronzeBadge";
	private const string SILVER_BADGE = "SilverBadge";
	private const string GOLD_BADGE = "GoldBadge";
	private const string PLATINUM_BADGE = "PlatinumBadge";
	private const string PROGRESSION_LEVEL = "ProgressionLevel";
	private const string STAR_COUNT = "StarCount";
	private const string CURRENT_MISSIONS_COMPLETED = "CurrentMissionsCompleted";
	private const string TOTAL_DISTANCE_COVERED = "TotalDistanceCovered";
	private const string HIGH_SCORE = "HighScore";
	private const string RATE_PANEL_STATUS = "RatePanelStatus";
	private const string AD_REMOVAL = "AdRemoval";
	private const string STARTER_PACK_PURCHASED = "StarterPackPurchased";
	private const string MEGA_SALE_PURCHASED = "MegaSalePurchased";
	private const string RUNNER_PACK_PURCHASED = "RunnerPackPurchased";
	private const string SELECTED_CHARACTER = "SelectedCharacter";
	private const string HIGHLIGHTED_CHARACTER = "HighLightedCharacter";
	private const string CHARACTER_PURCHASED = "CharacterPurchased_";
	private const string LANGUAGE = "language";
	private const string MUSIC = "music";
	private const string SFX = "sfx";
	private const string DAILY_CHALLENGE_WORD = "ActiveDailyChallengePickedUpWord";
	private const string DAILY_LETTERS_COUNT = "DailyLettersCount";
	private const string CHARACTER_ADONS_COLLECTION = "CharacterAdonsCollectionList";
	private const string CHARACTER_ADON = "CharacterAdon_";
	private const string MYSTERYBOX_COLLECTED = "NumOfMysteryBoxCollected";
	private const string MAGNETS_COLLECTED = "NumOfMagnetPowerUpsCollected";
	private const string SHIELDS_COLLECTED = "NumOfShieldPowerUpsCollected";
	private const string SHIELDS_COLLECTED_MISSION = "NumOfShieldPowerUpsCollectedForMission";
	private const string SPEEDS_COLLECTED = "NumOfSpeedPowerUpsCollected";
	private const string DOUBLE_COINS_COLLECTED_MISSION = "NumOfDoubleCoinPowerUpsCollectedForMission";
	private const string JETPACKS_COLLECTED_MISSION = "TotalJetpackCollectedForMission";
	private const string DISTANCE_NO_POWERUPS_MISSION = "CumulativeDistanceMovedForMission_NoPowerUps";
	private const string TOTAL_SKIPPED_MISSION = "TotalSkippedMission";
	private const string USED_HEADSTART_COUNT = "UsedHeadStartCount";
	private const string USED_MEGA_HEADSTART_COUNT = "UsedMegaHeadStartCount";
	private const string TIMER_MYSTERYBOX_OPEN_COUNT = "TimerMysteryBoxOpenCount";
	private const string BOUGHT_MYSTERYBOX_COUNT = "BoughtMysteryBoxCount";
	private const string COINS_SPENT_ON_SHOPPING = "CoinsSpentOnShopping";
	private const string HEADSTART_DISTANCE = "HeadStartPowerupDistance";
	private const string MEGA_HEADSTART_DISTANCE = "MegaHeadStartPowerupDistance";
	#endregion

	/// <summary>
	/// Coins each character costs, by its LittleKrishnaManager.Character value. A character with a
	/// cost of 0 is owned from the start.
	/// </summary>
	public int[] characterCost = { 0, 15000, 30000, 50000, 20000, 40000 };

	/// <summary>Game data shipped in Resources (mystery box odds, milestone rewards).</summary>
	public DataHandler m_datahandler;

	/// <summary>1 once ad removal is bought (the stored value, cached).</summary>
	public int AdRemoval;

	/// <summary>Add-on pieces collected from milestone chests, as MysteryBox saves them.</summary>
	public List<MileStoneRewards> CharacterAdonsCollectionList = new List<MileStoneRewards>();

	/// <summary>Tokens (premium coins) picked up in the current run.</summary>
	public int levelPremiumCoins;

	/// <summary>Milestone chests picked up and not opened yet.</summary>
	public int numOfMilestonePowerUpCollected;

	/// <summary>Score factor of the score booster: 1 normally, 2 while a booster runs.</summary>
	public float scoreMult = 1f;

	/// <summary>Runs started since the game was opened.</summary>
	public int RunNumber;

	// Cached total coins; ReAssignTotalCoins reads it again from PlayerPrefs.
	private int totalCoins;

	// The current run: coins collected, distance run and the score it earned.
	private int levelCoins;
	private float runDistance;
	private float score;
	// Distance of this run already added to the total distance (a revived run ends more than once).
	private int countedDistance;

	void Awake()
	{
		instance = this;
		m_datahandler = DataHandler.Load();
		totalCoins = PlayerPrefs.GetInt(TOTAL_COINS, 0);
		AdRemoval = getAdRemoval();
		if (PlayerPrefs.HasKey(CHARACTER_ADONS_COLLECTION))
		{
			CharacterAdonsCollectionList = JsonConvert.DeserializeObject<List<MileStoneRewards>>(PlayerPrefs.GetString(CHARACTER_ADONS_COLLECTION));
		}
	}

	#region Coins and tokens

	public int GetTotalCoins()
	{
		return totalCoins;
	}

	/// <summary>
	/// Adds amount to the total coins; a negative amount spends them.
	/// </summary>
	public void adjustTotalCoins(int amount)
	{
		totalCoins += amount;
		PlayerPrefs.SetInt(TOTAL_COINS, totalCoins);
	}

	/// <summary>
	/// Reads the total coins again from PlayerPrefs.
	/// </summary>
	public void ReAssignTotalCoins()
	{
		totalCoins = PlayerPrefs.GetInt(TOTAL_COINS, 0);
	}

	/// <summary>
	/// Coins earned in the current run: counted for the run and added to the total at once.
	/// </summary>
	public void addToCoins(int amount)
	{
		levelCoins += amount;
		adjustTotalCoins(amount);
	}

	/// <summary>Coins earned in the current run.</summary>
	public int getLevelCoins()
	{
		return levelCoins;
	}

	/// <summary>Adds tokens (premium currency) to the player's wallet.</summary>
	public void addToCurrency(int amount)
	{
		UpdateReviveCount(amount);
	}

	/// <summary>Counts tokens picked up in the current run.</summary>
	public void setLevelPremiumCoins(int amount)
	{
		levelPremiumCoins += amount;
	}

	/// <summary>Tokens held; they pay for revives and real-money items.</summary>
	public int GetReviveCount()
	{
		return PlayerPrefs.GetInt(REVIVE_COUNT, 0);
	}

	public void UpdateReviveCount(int amount)
	{
		AddToInt(REVIVE_COUNT, amount);
	}

	/// <summary>Adds to the coins spent in the store so far.</summary>
	public void SpentCoinOnShopping(int amount)
	{
		AddToInt(COINS_SPENT_ON_SHOPPING, amount);
	}

	#endregion

	#region Boosters and power-ups held

	public int GetHeadStartCount()
	{
		return PlayerPrefs.GetInt(HEADSTART_COUNT, 0);
	}

	public void UpdateHeadStartCount(int amount)
	{
		AddToInt(HEADSTART_COUNT, amount);
	}

	public int GetMegaHeadStartCount()
	{
		return PlayerPrefs.GetInt(MEGA_HEADSTART_COUNT, 0);
	}

	public void UpdateMegaHeadStartCount(int amount)
	{
		AddToInt(MEGA_HEADSTART_COUNT, amount);
	}

	public int GetScoreBoosterCount()
	{
		return PlayerPrefs.GetInt(SCORE_BOOSTER_COUNT, 0);
	}

	public void UpdateScoreBoosterCount(int amount)
	{
		AddToInt(SCORE_BOOSTER_COUNT, amount);
	}

	public int GetHoverBoardCount()
	{
		return PlayerPrefs.GetInt(HOVERBOARD_COUNT, 0);
	}

	public void UpdateHoverBoardCount(int amount)
	{
		AddToInt(HOVERBOARD_COUNT, amount);
	}

	public int GetMagnetCount()
	{
		return PlayerPrefs.GetInt(MAGNET_COUNT, 0);
	}

	public void UpdateMagnetCount(int amount)
	{
		AddToInt(MAGNET_COUNT, amount);
	}

	public int GetShieldCount()
	{
		return PlayerPrefs.GetInt(SHIELD_COUNT, 0);
	}

	public void UpdateShieldCount(int amount)
	{
		AddToInt(SHIELD_COUNT, amount);
	}

	public int GetSpeedBoostCount()
	{
		return PlayerPrefs.GetInt(SPEED_BOOST_COUNT, 0);
	}

	public void UpdateSpeedBoostCount(int amount)
	{
		AddToInt(SPEED_BOOST_COUNT, amount);
	}

	public int GetCoinDoublerCount()
	{
		return PlayerPrefs.GetInt(COIN_DOUBLER_COUNT, 0);
	}

	public void UpdateCoinDoublerCount(int amount)
	{
		AddToInt(COIN_DOUBLER_COUNT, amount);
	}

	/// <summary>Remembers that the coin doubler pack was bought.</summary>
	public void SetCoinDoublerActive()
	{
		PlayerPrefs.SetInt(COIN_DOUBLER_ACTIVE, 1);
	}

	/// <summary>
	/// Level of a power-up: 0 while the player can't get it, otherwise its upgrade level plus one.
	/// Power-ups without an upgrade track are always at level 1.
	/// </summary>
	public int getPowerUpLevel(PowerUpTypes type)
	{
		string upgradeId = GetUpgradeId(type);
		if (upgradeId == null || UpgradeData.instance == null || UpgradeData.instance.upgradeDataItem == null)
		{
			return type == PowerUpTypes.None ? 0 : 1;
		}
		for (int i = 0; i < UpgradeData.instance.upgradeDataItem.Length; i++)
		{
			if (UpgradeData.instance.upgradeDataItem[i].id == upgradeId)
			{
				return UpgradeData.instance.upgradeDataItem[i].getUpgradelevel() + 1;
			}
		}
		return 1;
	}

	// The store's upgrade item (Resources/UpgradeData) of each upgradable power-up.
	private string GetUpgradeId(PowerUpTypes type)
	{
		switch (type)
		{
			case PowerUpTypes.CoinMagnet:
				return "CoinMagnet";
			case PowerUpTypes.CoinDoubler:
			case PowerUpTypes.DoubleCoin:
				return "DoubleCoin";
			case PowerUpTypes.Invincibility:
				return "Shield";
			case PowerUpTypes.SpeedIncrease:
				return "SpeedBoost";
			case PowerUpTypes.JetPack:
				return "JetPack";
			default:
				return null;
		}
	}

	/// <summary>Distance the head start carries the player (from the store data).</summary>
	public void SetHeadStartPowerupDistance(int distance)
	{
		PlayerPrefs.SetInt(HEADSTART_DISTANCE, distance);
	}

	public int GetHeadStartPowerupDistance()
	{
		return PlayerPrefs.GetInt(HEADSTART_DISTANCE, 0);
	}

	/// <summary>Distance the mega head start carries the player (from the store data).</summary>
	public void SetMegaHeadStartPowerupDistance(int distance)
	{
		PlayerPrefs.SetInt(MEGA_HEADSTART_DISTANCE, distance);
	}

	public int GetMegaHeadStartPowerupDistance()
	{
		return PlayerPrefs.GetInt(MEGA_HEADSTART_DISTANCE, 0);
	}

	#endregion

	#region Score and progression

	/// <summary>
	/// Resets the run values when a run starts: score, distance, coins and tokens of the run and
	/// the booster's score factor.
	/// </summary>
	public void StartRun()
	{
		levelCoins = 0;
		levelPremiumCoins = 0;
		runDistance = 0f;
		score = 0f;
		scoreMult = 1f;
		countedDistance = 0;
	}

	/// <summary>
	/// The player ran distance further: it counts for the run and earns score at the current
	/// multiplier.
	/// </summary>
	public void addToScore(float distance)
	{
		runDistance += distance;
		score += distance * GetScoreMultiplier();
	}

	/// <summary>
	/// Score factor of the run: the progression level (one-based) times scoreMult, capped at 30,
	/// or at 60 while the score booster doubles it (as the HUD shows it).
	/// </summary>
	public float GetScoreMultiplier()
	{
		float cap = scoreMult == 2f ? 60f : 30f;
		return Mathf.Clamp((GetProgressionLevel() + 1) * scoreMult, 0f, cap);
	}

	/// <summary>
	/// Score of the current run: the distance run, or with multipliers the score it earned.
	/// </summary>
	public int getScore(bool withMultiplier)
	{
		return withMultiplier ? (int)score : (int)runDistance;
	}

	/// <summary>
	/// Ends the run: the distance run since the last call adds to the total distance (a revived
	/// run ends again later) and the score may be the new best. The run's score and coins stay
	/// readable for the end-of-run screen until the next run starts.
	/// </summary>
	public void EndRun()
	{
		PlayerPrefs.SetInt(TOTAL_DISTANCE_COVERED, GetTotalDistanceCovered() + getScore(false) - countedDistance);
		countedDistance = getScore(false);
		if (getScore(true) > GetHighScore())
		{
			PlayerPrefs.SetInt(HIGH_SCORE, getScore(true));
		}
		PlayerPrefs.Save();
	}

	public int GetHighScore()
	{
		return PlayerPrefs.GetInt(HIGH_SCORE, 0);
	}

	/// <summary>Distance run in all finished runs.</summary>
	public int GetTotalDistanceCovered()
	{
		return PlayerPrefs.GetInt(TOTAL_DISTANCE_COVERED, 0);
	}

	/// <summary>Laps completed so far, counting the distance of a run in progress.</summary>
	public int GetLapcount()
	{
		int distance = GetTotalDistanceCovered() + getScore(false) - countedDistance;
		return distance / GUIManager.instance.distanceforlap;
	}

	/// <summary>The player's level, from 0 (shown as level 1).</summary>
	public int GetProgressionLevel()
	{
		return PlayerPrefs.GetInt(PROGRESSION_LEVEL, 0);
	}

	public void IncrementProgressionLevel()
	{
		AddToInt(PROGRESSION_LEVEL, 1);
	}

	/// <summary>Stars earned from missions; a level-up spends them.</summary>
	public void UpdateStarCount(int amount)
	{
		AddToInt(STAR_COUNT, amount);
	}

	/// <summary>Missions completed towards the next level-up.</summary>
	public void IncrementCurrentMissionsCompleted(int amount)
	{
		AddToInt(CURRENT_MISSIONS_COMPLETED, amount);
	}

	public bool GetBronzebadge()
	{
		return PlayerPrefs.GetInt(BRONZE_BADGE, 0) == 1;
	}

	public void SetBronzeBadge(bool value)
	{
		SetBool(BRONZE_BADGE, value);
	}

	public bool GetSilverbadge()
	{
		return PlayerPrefs.GetInt(SILVER_BADGE, 0) == 1;
	}

	public void SetSilverBadge(bool value)
	{
		SetBool(SILVER_BADGE, value);
	}

	public bool GetGoldbadge()
	{
		return PlayerPrefs.GetInt(GOLD_BADGE, 0) == 1;
	}

	public void SetGoldBadge(bool value)
	{
		SetBool(GOLD_BADGE, value);
	}

	public bool GetPlatinumbadge()
	{
		return PlayerPrefs.GetInt(PLATINUM_BADGE, 0) == 1;
	}

	public void SetPlatinumBadge(bool value)
	{
		SetBool(PLATINUM_BADGE, value);
	}

	#endregion

	#region Mission counters

	/// <summary>Mystery boxes held and not opened yet.</summary>
	public int GetNumOfMysteryBoxCollected()
	{
		return PlayerPrefs.GetInt(MYSTERYBOX_COLLECTED, 0);
	}

	public void SetNumOfMysteryBoxCollected(int count)
	{
		PlayerPrefs.SetInt(MYSTERYBOX_COLLECTED, count);
	}

	public int GetNumOfMagnetPowerUpsCollected()
	{
		return PlayerPrefs.GetInt(MAGNETS_COLLECTED, 0);
	}

	public void SetNumOfMagnetPowerUpsCollected(int count)
	{
		PlayerPrefs.SetInt(MAGNETS_COLLECTED, count);
	}

	public int GetNumOfShieldPowerUpsCollected()
	{
		return PlayerPrefs.GetInt(SHIELDS_COLLECTED, 0);
	}

	public void SetNumOfShieldPowerUpCollected(int count)
	{
		PlayerPrefs.SetInt(SHIELDS_COLLECTED, count);
	}

	public int GetNumOfShieldPowerUpsCollectedForMission()
	{
		return PlayerPrefs.GetInt(SHIELDS_COLLECTED_MISSION, 0);
	}

	public void SetNumOfShieldPowerUpCollectedForMission(int count)
	{
		PlayerPrefs.SetInt(SHIELDS_COLLECTED_MISSION, count);
	}

	public int GetNumOfSpeedPowerUpsCollected()
	{
		return PlayerPrefs.GetInt(SPEEDS_COLLECTED, 0);
	}

	public void SetNumOfSpeedPowerUpsCollected(int count)
	{
		PlayerPrefs.SetInt(SPEEDS_COLLECTED, count);
	}

	public int GetNumOfDoubleCoinPowerUpsCollectedForMission()
	{
		return PlayerPrefs.GetInt(DOUBLE_COINS_COLLECTED_MISSION, 0);
	}

	public void SetNumOfDoubleCoinPowerUpsCollectedForMission(int count)
	{
		PlayerPrefs.SetInt(DOUBLE_COINS_COLLECTED_MISSION, count);
	}

	public int GetTotalJetpackCollectedForMission()
	{
		return PlayerPrefs.GetInt(JETPACKS_COLLECTED_MISSION, 0);
	}

	public void SetTotalJetpackCollectedForMission(int count)
	{
		PlayerPrefs.SetInt(JETPACKS_COLLECTED_MISSION, count);
	}

	/// <summary>Distance run since the last power-up was picked up.</summary>
	public void SetCumulativeDistanceMovedForMission_NoPowerUps(float distance)
	{
		PlayerPrefs.SetFloat(DISTANCE_NO_POWERUPS_MISSION, distance);
	}

	public int GetTotalSkippedMission()
	{
		return PlayerPrefs.GetInt(TOTAL_SKIPPED_MISSION, 0);
	}

	public void SetTotalSkippedMission(int count)
	{
		PlayerPrefs.SetInt(TOTAL_SKIPPED_MISSION, count);
	}

	public int GetUsedHeadStartCount()
	{
		return PlayerPrefs.GetInt(USED_HEADSTART_COUNT, 0);
	}

	public void SetUsedHeadStartCount(int count)
	{
		PlayerPrefs.SetInt(USED_HEADSTART_COUNT, count);
	}

	public int GetUsedMegaHeadStartCount()
	{
		return PlayerPrefs.GetInt(USED_MEGA_HEADSTART_COUNT, 0);
	}

	public void SetUsedMegaHeadStartCount(int count)
	{
		PlayerPrefs.SetInt(USED_MEGA_HEADSTART_COUNT, count);
	}

	/// <summary>Free (timer) mystery boxes opened so far.</summary>
	public int GetTimerMysteryBoxOpenCount()
	{
		return PlayerPrefs.GetInt(TIMER_MYSTERYBOX_OPEN_COUNT, 0);
	}

	public void SetTimerMysteryBoxOpenCount(int count)
	{
		PlayerPrefs.SetInt(TIMER_MYSTERYBOX_OPEN_COUNT, count);
	}

	/// <summary>Mystery boxes bought in the store so far.</summary>
	public int GetBoughtMysteryBoxCount()
	{
		return PlayerPrefs.GetInt(BOUGHT_MYSTERYBOX_COUNT, 0);
	}

	public void SetBoughtMysteryBoxCount(int count)
	{
		PlayerPrefs.SetInt(BOUGHT_MYSTERYBOX_COUNT, count);
	}

	#endregion

	#region Daily challenge

	/// <summary>
	/// Letters of today's daily-challenge word picked up so far, in the order they were picked up;
	/// letters that today's word doesn't hold (another day's word) count as none.
	/// </summary>
	public string GetActiveDailyChallengePickedUpWord()
	{
		string picked = PlayerPrefs.GetString(DAILY_CHALLENGE_WORD, string.Empty);
		string rest = GameManager.instance.GetDailyChallengeWord();
		foreach (char letter in picked)
		{
			int at = rest.IndexOf(letter);
			if (at < 0) return string.Empty;
			rest = rest.Remove(at, 1);
		}
		return picked;
	}

	public void SetActiveDailyChallengePickedUpWord(string word)
	{
		PlayerPrefs.SetString(DAILY_CHALLENGE_WORD, word);
	}

	/// <summary>Daily-challenge letters picked up in all.</summary>
	public int GetDailyLettersCount()
	{
		return PlayerPrefs.GetInt(DAILY_LETTERS_COUNT, 0);
	}

	public void SetDailyLettersCount(int count)
	{
		PlayerPrefs.SetInt(DAILY_LETTERS_COUNT, count);
	}

	#endregion

	#region Purchases

	/// <summary>1 once ad removal is bought, else 0.</summary>
	public int getAdRemoval()
	{
		return PlayerPrefs.GetInt(AD_REMOVAL, 0);
	}

	public void SetAdRemoval(int value)
	{
		PlayerPrefs.SetInt(AD_REMOVAL, value);
		PlayerPrefs.Save();
	}

	/// <summary>Ads are shown unless ad removal was bought.</summary>
	public bool ShowAds()
	{
		return getAdRemoval() != 1;
	}

	public bool StarterPackPurchased
	{
		get { return PlayerPrefs.GetInt(STARTER_PACK_PURCHASED, 0) == 1; }
		set { SetBool(STARTER_PACK_PURCHASED, value); PlayerPrefs.Save(); }
	}

	public bool MegaSalePurchased
	{
		get { return PlayerPrefs.GetInt(MEGA_SALE_PURCHASED, 0) == 1; }
		set { SetBool(MEGA_SALE_PURCHASED, value); PlayerPrefs.Save(); }
	}

	public bool RunnerPackPurchased
	{
		get { return PlayerPrefs.GetInt(RUNNER_PACK_PURCHASED, 0) == 1; }
		set { SetBool(RUNNER_PACK_PURCHASED, value); PlayerPrefs.Save(); }
	}

	/// <summary>True once the player chose "rate" or "never" on the rate-us popup.</summary>
	public bool GetRatePanelStatus()
	{
		return PlayerPrefs.GetInt(RATE_PANEL_STATUS, 0) == 1;
	}

	public void SetRatePanelStatus(bool value)
	{
		SetBool(RATE_PANEL_STATUS, value);
	}

	#endregion

	#region Characters

	/// <summary>The character worn in runs (a LittleKrishnaManager.Character value).</summary>
	public int getSelectedCharacter()
	{
		return PlayerPrefs.GetInt(SELECTED_CHARACTER, 0);
	}

	public void setSelectedCharacter(int character)
	{
		PlayerPrefs.SetInt(SELECTED_CHARACTER, character);
	}

	/// <summary>The character shown on the character-selection screen.</summary>
	public int GetHighLightedCharacter()
	{
		return PlayerPrefs.GetInt(HIGHLIGHTED_CHARACTER, 0);
	}

	public void SetHighLightedCharacter(int character)
	{
		PlayerPrefs.SetInt(HIGHLIGHTED_CHARACTER, character);
	}

	/// <summary>Coins the character costs, or -1 when the player owns it.</summary>
	public int getCharacterCost(int character)
	{
		if (character < 0 || character >= characterCost.Length)
		{
			return -1;
		}
		if (characterCost[character] <= 0 || PlayerPrefs.GetInt(CHARACTER_PURCHASED + character, 0) == 1)
		{
			return -1;
		}
		return characterCost[character];
	}

	/// <summary>Records the character as owned; the caller takes the coins.</summary>
	public void purchaseCharacter(int character)
	{
		PlayerPrefs.SetInt(CHARACTER_PURCHASED + character, 1);
		PlayerPrefs.Save();
	}

	/// <summary>True when the character owns the add-on (all its pieces were collected).</summary>
	public bool HasCharacterAdons(string character, Add_On_Rewards.eAddOns adon)
	{
		return PlayerPrefs.GetInt(CHARACTER_ADON + character + "_" + adon, 0) == 1;
	}

	public void SaveCollectedAdons(string character, Add_On_Rewards.eAddOns adon)
	{
		PlayerPrefs.SetInt(CHARACTER_ADON + character + "_" + adon, 1);
		PlayerPrefs.Save();
	}

	#endregion

	#region Settings

	/// <summary>Sound effects on or off: PlayerPrefs "sfx" holds 1 (on, the default) or 0.</summary>
	public bool getSFXState()
	{
		return PlayerPrefs.GetInt(SFX, 1) == 1;
	}

	/// <summary>Music on or off: PlayerPrefs "music" holds 1 (on, the default) or 0.</summary>
	public bool getMusicState()
	{
		return PlayerPrefs.GetInt(MUSIC, 1) == 1;
	}

	/// <summary>The language of texts and fonts: PlayerPrefs "language" holds its value (0 English).</summary>
	public LanguageSelectionType getLanguage()
	{
		return (LanguageSelectionType)PlayerPrefs.GetInt(LANGUAGE, (int)LanguageSelectionType.English);
	}

	#endregion

	private void AddToInt(string key, int amount)
	{
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + amount);
	}

	private void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
}
