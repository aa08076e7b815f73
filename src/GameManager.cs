using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RGPlugins.Utilities;

/// <summary>
/// Runs the game: starts a run from the menu (count down, then run), keeps the run's state (active,
/// paused, distance, score and coins through DataManager), switches power-ups on and off, handles a
/// crash (shield, hoverboard, revive with tokens or a video, or the end of the run), the boss
/// fights and the end of a run, and holds the game's settings: prices from the shipped pricing
/// file, festival and sponsor settings, ad-reward counts and the mystery box timer.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager instance;

	public enum eFacebookLoginSource
	{
		NONE,
		END_SCREEN,
		STORE
	}

	public enum GameOverType
	{
		Crash,
		Quit
	}

	private const string TOTAL_GAMES_PLAYED = "TotalGamesPlayed";
	private const string FIRST_FB_LOGIN_DONE = "FirstFbLoginDone";
	private const string TUTORIAL_SHOWN = "TutorialShown";

	#region Static state

	public static eFacebookLoginSource _FBLoginSource = eFacebookLoginSource.NONE;
	public static int TotalGamesPlayed;
	public static bool GachaLock;
	/// <summary>
	/// Seconds between free mystery boxes.
	/// </summary>
	public static int WaitingTime = 4 * 60 * 60;
	public static DateTime GACHAUnbiasedTimerEndTimeStamp = DateTime.Now;

	#endregion

	#region Run state

	[HideInInspector]
	public bool gameActive;
	[HideInInspector]
	public bool _gamePaused;
	/// <summary>
	/// False while the player stands still: before the count-down ends, after a crash, at the end.
	/// </summary>
	[HideInInspector]
	public bool shouldPlayerRun;
	private int maktiCount;
	private int modakCount;
	[HideInInspector]
	public bool hasHoverBoard;
	[HideInInspector]
	public bool isCountingDown;

	public bool gamePaused
	{
		get { return _gamePaused; }
	}

	public float distance
	{
		get { return InfiniteObjectGenerator.instance != null ? InfiniteObjectGenerator.instance.CurrentMovingDistance : 0f; }
	}

	public int score
	{
		get { return DataManager.instance.getScore(true); }
	}

	public int coins
	{
		get { return DataManager.instance.getLevelCoins(); }
	}

	/// <summary>
	/// The run's festival pickups; like BrandingManager.brandingItemCollected, each change animates
	/// the top-left meter.
	/// </summary>
	public int maktiCollected
	{
		get { return maktiCount; }
		set
		{
			maktiCount = value;
			TopLeftPanel.instance.AnimateFillLevel();
		}
	}

	public int modakCollected
	{
		get { return modakCount; }
		set
		{
			modakCount = value;
			TopLeftPanel.instance.AnimateFillLevel();
		}
	}

	public event Action<bool> onPauseGame;

	#endregion

	#region Scene links

	public EnemyController enemy;
	public ShambalaController shambala;
	public BrandingManager brandingManager;
	public GameObject countdown1;
	public GameObject countdown2;
	public GameObject countdown3;
	public GameObject postPauseBlocker;
	public GameObject fruitSplashEffect;
	public GameObject[] jets = new GameObject[0];
	public Material[] environmentMaterials = new Material[0];
	public Color normalColor = Color.white;
	public Color bossFightColor = new Color(0.6f, 0.4f, 0.8f, 1f);
	public UIFont English_Font;
	public UIFont referenceFont_GearedSlab;
	public Texture[] singhamMainTextures = new Texture[0];

	#endregion

	#region Settings

	public Festival activeFestival = Festival.None;
	public FestivalConfig festivalsConfig;
	public WelcomeBackConfig welcomeBackConfig;
	public int CustomAdBoardImage;

	public float countdownStepTime = 1f;
	public float crashToReviveDelay = 1f;
	public float reviveWaitTime = 5f;
	public float reviveBlinkTime = 3f;
	public float scoreBoosterDuration = 30f;
	public float hoverBoardDuration = 30f;
	public int freePowerUpPopupEveryRuns = 3;
	public float freePowerUpDuration = 10f;
	public int bossFightBaseReward = 500;
	public int bossFightRewardStep = 250;
	public int freeTokens { get { return GetPricingToolItem("FREE_TOKENS").Price1; } }
	public int mysteryboxSpeedUpTime = 30 * 60;
	public List<int> defaultReviveCosts = new List<int> { 1, 2, 4, 8 };
	public int retriesPerRun = 1;

	public int Safe_Box_Reward_Double_count = 3;
	public int Speed_Up_MysteryBox_count = 3;
	public int Free_Tokens_Store_count = 3;

	public string FShareLink = "https://play.example/runner";
	public string FShareImage = "https://play.example/runner/share.png";

	#endregion

	#region Boss fight

	[HideInInspector]
	public bool isBossFightActive;
	[HideInInspector]
	public int bossFightCount;
	[HideInInspector]
	public float bossFightEntryDistance;
	[HideInInspector]
	public int CurrBossFight;

	#endregion

	#region Revive and popups

	[HideInInspector]
	public int Retry_count;
	[HideInInspector]
	public bool isReviveActive;
	[HideInInspector]
	public bool bIsReviving;
	[HideInInspector]
	public GameOverType Revive_GameoverType = GameOverType.Crash;
	[HideInInspector]
	public bool m_watchingRetryVideo;
	[HideInInspector]
	public InsufficientType eInsufficientType;
	[HideInInspector]
	public int iInsufficientBy;
	[HideInInspector]
	public string BannerAdPlacement = "";
	[HideInInspector]
	public bool ShareButtonTapped;
	[HideInInspector]
	public bool killInitiated;
	/// <summary>Whether the feedback can reach its server: the device's network.</summary>
	public bool responseStatus { get { return Application.internetReachability != NetworkReachability.NotReachable; } }
	[HideInInspector]
	public bool showTutorial;
	[HideInInspector]
	public bool isPricingToolInitialized;

	private int revivesUsed;
	private float reviveTimer;
	private bool reviveTimerRunning;
	private List<PricingItem> pricingItems = new List<PricingItem>();
	private List<string> dailyChallengeWords = new List<string>();
	private Coroutine countdownRoutine;
	// The run's start was waiting on its count-down when the game was paused.
	private bool startPending;
	private float scoreBoosterPreviousMult = 1f;

	#endregion

	public int ReviveNeedCount
	{
		get
		{
			List<int> costs = defaultReviveCosts;
			if (ABTestingManager.Instance.PayloadData != null && ABTestingManager.Instance.PayloadData.ReviveCost != null && ABTestingManager.Instance.PayloadData.ReviveCost.Count > 0)
			{
				costs = ABTestingManager.Instance.PayloadData.ReviveCost;
			}
			if (costs.Count == 0)
			{
				return 1;
			}
			return costs[Mathf.Min(revivesUsed, costs.Count - 1)];
		}
	}

	public bool FirstFbLoginDone
	{
		get { return PlayerPrefs.GetInt(FIRST_FB_LOGIN_DONE, 0) == 1; }
		set { PlayerPrefs.SetInt(FIRST_FB_LOGIN_DONE, value ? 1 : 0); }
	}

	void Awake()
	{
		instance = this;
		// The display is set up before any Start runs: PostProcessingScriptable reads the level.
		QualityLevel.Initialize();
		if (QualityLevel.m_iQualityLevel < 2)
			ResolutionManager.SetLowResolution();
		TotalGamesPlayed = PlayerPrefs.GetInt(TOTAL_GAMES_PLAYED, 0);
		showTutorial = PlayerPrefs.GetInt(TUTORIAL_SHOWN, 0) == 0;

		ABTestingManager.Instance.Initialize();
		ABTestingManager.Instance.UpdatePayloadData();
		LoadPricingItems();
		LoadDailyChallengeWords();

		if (festivalsConfig == null)
		{
			festivalsConfig = ScriptableObject.CreateInstance<FestivalConfig>();
		}
		festivalsConfig.ReadData();
		activeFestival = festivalsConfig.data.festival;

		if (brandingManager != null && brandingManager.brandingConfig != null)
		{
			brandingManager.brandingConfig.ReadData();
		}
		if (welcomeBackConfig == null)
		{
			welcomeBackConfig = ScriptableObject.CreateInstance<WelcomeBackConfig>();
		}
		FacebookSDKManager.OnLoginSucceded += OnLoginSucessStore;
	}

	void OnDestroy()
	{
		FacebookSDKManager.OnLoginSucceded -= OnLoginSucessStore;
	}

	void Start()
	{
		hideCountdown();
		if (postPauseBlocker != null)
		{
			postPauseBlocker.SetActive(false);
		}
		UpdateBossFightColor();
		UpdateActiveCharacter();
		// The menu opens with its music when the stored setting has music on.
		if (DataManager.instance.getMusicState())
		{
			AudioManager.instance.playBackgroundMusic(true, AudioManager.instance.backgroundMusic_Menu);
		}
	}

	void Update()
	{
		// The offer's time runs only while its panel shows (not behind the store or a popup).
		if (reviveTimerRunning && (GUIManager.instance == null || GUIManager.instance.revivePanel == null || GUIManager.instance.revivePanel.activeInHierarchy))
		{
			reviveTimer -= Time.unscaledDeltaTime;
			if (reviveTimer <= 0f)
			{
				reviveTimerRunning = false;
				// Nobody chose to revive in time: the run ends.
				closeRevivePanel();
				gameOver_2(Revive_GameoverType);
			}
		}

		if (gameActive && !_gamePaused && shouldPlayerRun && InfiniteObjectGenerator.instance != null)
		{
			float moved = InfiniteObjectGenerator.instance.delta.z;
			if (moved > 0f)
			{
				DataManager.instance.addToScore(moved);
			}
		}
	}

	public bool isGameActive()
	{
		return gameActive;
	}

	#region Starting a run

	/// <summary>
	/// Play from the menu: a new track, the HUD, and the count-down before running.
	/// </summary>
	public void PlayGame()
	{
		if (gameActive || isCountingDown)
		{
			return;
		}
		TotalGamesPlayed++;
		PlayerPrefs.SetInt(TOTAL_GAMES_PLAYED, TotalGamesPlayed);
		prepareRun();
		GUIManager.instance.showGUI(GUIState.InGame);
		if (DataManager.instance.getMusicState())
		{
			AudioManager.instance.playBackgroundMusic(true, AudioManager.instance.backgroundMusic_InGame);
		}
		countdownRoutine = StartCoroutine(countdownThen(startRunAfterCountdown));
	}

	/// <summary>
	/// Everything back to the start line: track, player, enemy, boosts and the run's counters.
	/// </summary>
	private void prepareRun()
	{
		stopReviveTimer();
		startPending = false;
		if (_gamePaused)
		{
			if (PlayerController.instance.playerAnimation != null)
			{
				PlayerController.instance.playerAnimation.Pause(false);
			}
			if (onPauseGame != null)
			{
				onPauseGame(false);
			}
		}
		Time.timeScale = 1f;
		gameActive = false;
		_gamePaused = false;
		shouldPlayerRun = false;
		isBossFightActive = false;
		CurrBossFight = 0;
		bossFightEntryDistance = 0f;
		maktiCount = 0;
		modakCount = 0;
		hasHoverBoard = false;
		revivesUsed = 0;
		Retry_count = retriesPerRun;
		isReviveActive = false;
		bIsReviving = false;
		killInitiated = false;
		ShareButtonTapped = false;
		Revive_GameoverType = GameOverType.Crash;
		DataManager.instance.StartRun();
		EndGamePanel.FreeCoinCount = 0;

		if (PowerUpManager.instance != null)
		{
			PowerUpManager.instance.resetAll();
		}
		if (FlyCoinsManager.instance != null)
		{
			FlyCoinsManager.instance.StopSkyCoins();
		}
		if (TopLeftPanel.instance != null)
		{
			TopLeftPanel.instance.ispowerupActive = false;
			TopLeftPanel.instance.isPanjaAttackActive = false;
		}
		PlayerController.instance.resetForRun();
		if (enemy != null)
		{
			enemy.resetForRun();
		}
		if (shambala != null)
		{
			shambala.resetFight();
		}
		if (CameraController.instance != null)
		{
			CameraController.instance.ResetCamera();
		}
		SetJets(true);
		UpdateBossFightColor();
		MissionManager.instance.ResetExactlyGoals();
		InfiniteObjectGenerator.instance.startGeneration();
	}

	private IEnumerator countdownThen(Action done)
	{
		isCountingDown = true;
		GameObject[] steps = { countdown3, countdown2, countdown1 };
		for (int i = 0; i < steps.Length; i++)
		{
			hideCountdown();
			if (steps[i] != null)
			{
				steps[i].SetActive(true);
			}
			yield return new WaitForSecondsRealtime(countdownStepTime);
		}
		hideCountdown();
		isCountingDown = false;
		countdownRoutine = null;
		done();
	}

	private void hideCountdown()
	{
		if (countdown1 != null) countdown1.SetActive(false);
		if (countdown2 != null) countdown2.SetActive(false);
		if (countdown3 != null) countdown3.SetActive(false);
	}

	private void stopCountdown()
	{
		if (countdownRoutine != null)
		{
			StopCoroutine(countdownRoutine);
			countdownRoutine = null;
		}
		isCountingDown = false;
		hideCountdown();
	}

	private void startRunAfterCountdown()
	{
		startGame(true);
		if (showTutorial)
		{
			toggleTutorial(false);
		}
		// Every few runs the free power-up offer comes first, while a video can pay for it.
		if (freePowerUpPopupEveryRuns > 0 && TotalGamesPlayed % freePowerUpPopupEveryRuns == 0
			&& Application.internetReachability != NetworkReachability.NotReachable
			&& RGAdSupportManager.IsVideoAvailable(RGAdSupportManager.BOOST)
			&& GUIManager.instance.freePowerUpPopup != null)
		{
			pauseGame(true, false, false);
			GUIManager.PopupObject = GUIManager.instance.freePowerUpPopup;
			GUIManager.ispopupOn = true;
			GUIManager.instance.freePowerUpPopup.SetActive(true);
		}
		else
		{
			GUIManager.instance.ShowStartupPowerUp();
		}
	}

	/// <summary>
	/// true: the player runs. false: the run stops where it is (the menu takes over).
	/// </summary>
	public void startGame(bool start)
	{
		if (start)
		{
			gameActive = true;
			shouldPlayerRun = true;
			_gamePaused = false;
			Time.timeScale = 1f;
			if (PlayerController.instance.playerAnimation != null)
			{
				PlayerController.instance.playerAnimation.Run();
			}
		}
		else
		{
			stopCountdown();
			stopReviveTimer();
			startPending = false;
			gameActive = false;
			shouldPlayerRun = false;
			_gamePaused = false;
			Time.timeScale = 1f;
		}
	}

	/// <summary>
	/// A new run straight from the results or the pause menu.
	/// </summary>
	public void restartGame(bool showCountdown)
	{
		stopCountdown();
		stopReviveTimer();
		closeRevivePanel();
		prepareRun();
		GUIManager.instance.TogglePauseMenu(false);
		GUIManager.instance.showGUI(GUIState.InGame);
		if (DataManager.instance.getMusicState())
		{
			AudioManager.instance.playBackgroundMusic(true, AudioManager.instance.backgroundMusic_InGame);
		}
		if (showCountdown)
		{
			countdownRoutine = StartCoroutine(countdownThen(startRunAfterCountdown));
		}
		else
		{
			startRunAfterCountdown();
		}
	}

	/// <summary>
	/// To the main menu. quitRun: the run is given up from the pause menu; its distance still
	/// counts but no results are shown.
	/// </summary>
	public void backToMainMenu(bool quitRun)
	{
		bool wasRunning = gameActive;
		stopCountdown();
		stopReviveTimer();
		closeRevivePanel();
		if (wasRunning && quitRun)
		{
			DataManager.instance.EndRun();
		}
		startGame(false);
		if (PowerUpManager.instance != null)
		{
			PowerUpManager.instance.resetAll();
		}
		if (FlyCoinsManager.instance != null)
		{
			FlyCoinsManager.instance.StopSkyCoins();
		}
		PlayerController.instance.resetForRun();
		if (enemy != null)
		{
			enemy.resetForRun();
		}
		isBossFightActive = false;
		InfiniteObjectManager.instance.deactivateAll();
		if (onPauseGame != null)
		{
			onPauseGame(false);
		}
		GUIManager.instance.TogglePauseMenu(false);
		GUIManager.instance.showGUI(GUIState.MainMenu);
		if (postPauseBlocker != null)
		{
			postPauseBlocker.SetActive(false);
		}
		if (DataManager.instance.getMusicState())
		{
			AudioManager.instance.playBackgroundMusic(true, AudioManager.instance.backgroundMusic_Menu);
		}
	}

	#endregion

	#region Pause

	/// <summary>
	/// Pauses (pause true) or resumes the run. withAudio pauses or resumes the music too; a resume
	/// withCountdown counts down 3-2-1 first.
	/// </summary>
	public void pauseGame(bool pause, bool withAudio, bool withCountdown)
	{
		if (pause)
		{
			if (isCountingDown && !gameActive)
			{
				startPending = true;
			}
			stopCountdown();
			_gamePaused = true;
			Time.timeScale = 0f;
			if (withAudio && AudioManager.instance != null)
			{
				AudioManager.instance.PauseMusic();
			}
			if (PlayerController.instance.playerAnimation != null)
			{
				PlayerController.instance.playerAnimation.Pause(true);
			}
			if (onPauseGame != null)
			{
				onPauseGame(true);
			}
		}
		else if (withCountdown)
		{
			if (postPauseBlocker != null)
			{
				postPauseBlocker.SetActive(true);
			}
			stopCountdown();
			countdownRoutine = StartCoroutine(countdownThen(() => resumeNow(withAudio)));
		}
		else
		{
			stopCountdown();
			resumeNow(withAudio);
		}
	}

	private void resumeNow(bool withAudio)
	{
		_gamePaused = false;
		Time.timeScale = 1f;
		if (postPauseBlocker != null)
		{
			postPauseBlocker.SetActive(false);
		}
		if (withAudio && AudioManager.instance != null && DataManager.instance.getMusicState())
		{
			AudioManager.instance.ResumeMusic();
		}
		if (PlayerController.instance.playerAnimation != null)
		{
			PlayerController.instance.playerAnimation.Pause(false);
		}
		if (onPauseGame != null)
		{
			onPauseGame(false);
		}
		if (startPending)
		{
			startPending = false;
			startRunAfterCountdown();
		}
	}

	#endregion

	#region Pickups and power-ups

	/// <summary>
	/// Coins picked up in the run, doubled by the doubler, multiplied in matki flight.
	/// </summary>
	public void coinCollected(int amount)
	{
		int value = amount;
		PowerUpManager powerUps = PowerUpManager.instance;
		if (powerUps != null && (powerUps.isPowerUpActive(PowerUpTypes.CoinDoubler) || powerUps.isPowerUpActive(PowerUpTypes.DoubleCoin)))
		{
			value *= 2;
		}
		if (powerUps != null && powerUps.isPowerUpActive(PowerUpTypes.Matki) && festivalsConfig.data.matkiData != null && festivalsConfig.data.matkiData.matkiModeCoinMultiplier > 0)
		{
			value *= festivalsConfig.data.matkiData.matkiModeCoinMultiplier;
		}
		DataManager.instance.addToCoins(value);
		if (DataManager.instance.getSFXState() && AudioManager.instance != null)
		{
			AudioManager.instance.playSoundEffect(value > amount ? SoundEffects.DoubleNan : SoundEffects.NanCollected);
		}
	}

	/// <summary>
	/// Switches a power-up on (with its timer on the HUD) or off.
	/// </summary>
	public void activatePowerUp(PowerUpTypes powerUpType, bool activate)
	{
		PowerUpManager powerUps = PowerUpManager.instance;
		PlayerController player = PlayerController.instance;
		if (!activate)
		{
			if (!powerUps.isPowerUpActive(powerUpType))
			{
				return;
			}
			powerUps.endPowerUp(powerUpType);
			switch (powerUpType)
			{
				case PowerUpTypes.JetPack:
					player.setFlying(false);
					FlyCoinsManager.instance.StopSkyCoins();
					player.ActivatePlayerBlink(1f);
					break;
				case PowerUpTypes.Matki:
					player.setFlying(false);
					player.EnableDisablePlayer(true);
					FlyCoinsManager.instance.StopSkyCoins();
					player.ActivatePlayerBlink(1f);
					break;
				case PowerUpTypes.ScoreBooster:
					DataManager.instance.scoreMult = scoreBoosterPreviousMult;
					break;
				case PowerUpTypes.HoverBoard:
					hasHoverBoard = false;
					break;
			}
			player.showPowerUpObject(powerUpType, false);
			if (!powerUps.anyPowerUpActive())
			{
				if (TopLeftPanel.instance != null)
				{
					TopLeftPanel.instance.ispowerupActive = false;
				}
				if (InGameRightPanel.instance != null && !isBossFightActive)
				{
					InGameRightPanel.instance.enablePowerUps();
				}
			}
			return;
		}

		if (powerUpType == PowerUpTypes.HoverBoard && DataManager.instance.GetHoverBoardCount() <= 0)
		{
			// The hoverboard comes from the player's stock; none is held.
			return;
		}
		float duration = powerUpDuration(powerUpType);
		powerUps.startPowerUp(powerUpType, duration);
		player.showPowerUpObject(powerUpType, true);
		switch (powerUpType)
		{
			case PowerUpTypes.JetPack:
				player.setFlying(true);
				break;
			case PowerUpTypes.Matki:
				player.setFlying(true);
				break;
			case PowerUpTypes.ScoreBooster:
				if (DataManager.instance.scoreMult != 2f)
				{
					scoreBoosterPreviousMult = DataManager.instance.scoreMult;
				}
				DataManager.instance.scoreMult = 2f;
				break;
			case PowerUpTypes.HoverBoard:
				hasHoverBoard = true;
				DataManager.instance.UpdateHoverBoardCount(-1);
				break;
		}
		if (TopLeftPanel.instance != null)
		{
			if (powerUpType == PowerUpTypes.Matki)
			{
				TopLeftPanel.instance.ActivateMatkiPowerup();
			}
			else
			{
				TopLeftPanel.instance.Active_Powerup(powerUpSpriteName(powerUpType), duration);
			}
		}
	}

	/// <summary>
	/// The timer of each power-up: upgradable ones from their upgrade level.
	/// </summary>
	public float powerUpDuration(PowerUpTypes powerUpType)
	{
		switch (powerUpType)
		{
			case PowerUpTypes.ScoreBooster: return scoreBoosterDuration;
			case PowerUpTypes.HoverBoard: return hoverBoardDuration;
			case PowerUpTypes.Matki: return festivalsConfig.data.matkiData != null && festivalsConfig.data.matkiData.flyDuration > 0f ? festivalsConfig.data.matkiData.flyDuration : freePowerUpDuration;
		}
		string id = upgradeId(powerUpType);
		if (id != null && UpgradeData.instance != null && UpgradeData.instance.upgradeDataItem != null)
		{
			for (int i = 0; i < UpgradeData.instance.upgradeDataItem.Length; i++)
			{
				if (UpgradeData.instance.upgradeDataItem[i] != null && UpgradeData.instance.upgradeDataItem[i].id == id)
				{
					float seconds = UpgradeData.instance.upgradeDataItem[i].getDuration();
					if (seconds > 0f)
					{
						return seconds;
					}
				}
			}
		}
		return freePowerUpDuration;
	}

	private static string upgradeId(PowerUpTypes powerUpType)
	{
		switch (powerUpType)
		{
			case PowerUpTypes.CoinMagnet: return "CoinMagnet";
			case PowerUpTypes.CoinDoubler:
			case PowerUpTypes.DoubleCoin: return "DoubleCoin";
			case PowerUpTypes.Invincibility: return "Shield";
			case PowerUpTypes.SpeedIncrease: return "SpeedBoost";
			case PowerUpTypes.JetPack: return "JetPack";
		}
		return null;
	}

	private static string powerUpSpriteName(PowerUpTypes powerUpType)
	{
		switch (powerUpType)
		{
			case PowerUpTypes.CoinMagnet: return "icon-magnet";
			case PowerUpTypes.Invincibility: return "icon-shield";
			case PowerUpTypes.SpeedIncrease: return "icon-speed";
			case PowerUpTypes.CoinDoubler:
			case PowerUpTypes.DoubleCoin: return "2xCoin";
			case PowerUpTypes.JetPack: return "icon-jetpack";
			case PowerUpTypes.ScoreBooster: return "icon-scorebooster";
			case PowerUpTypes.HoverBoard: return "icon-hoverboard";
		}
		return "icon-" + powerUpType.ToString().ToLower();
	}

	/// <summary>
	/// The sponsor meter is full: a burst of fruit over the track.
	/// </summary>
	public void PlayFruitSplash()
	{
		if (fruitSplashEffect != null)
		{
			fruitSplashEffect.SetActive(false);
			fruitSplashEffect.SetActive(true);
		}
		if (DataManager.instance.getSFXState())
		{
			AudioManager.instance.playSoundEffect(SoundEffects.Claypot_break);
		}
	}

	public void ClearFrontObstacles()
	{
		InfiniteObjectGenerator.instance.ClearFrontObstacles();
	}

	#endregion

	#region Crash, revive and the end of a run

	/// <summary>
	/// The player ran into an obstacle. Flying, boosts and the blink pass through; the shield, then
	/// the hoverboard, take the hit; otherwise the player falls and may revive.
	/// </summary>
	public void obstacleCollision(ObstacleObject obstacle, Vector3 position)
	{
		if (!gameActive || !shouldPlayerRun)
		{
			return;
		}
		PlayerController player = PlayerController.instance;
		PowerUpManager powerUps = PowerUpManager.instance;
		if (player.isProtected())
		{
			return;
		}
		if (obstacle != null)
		{
			RGAnalyticsManager.LastCollidedObstacleName = obstacle.name;
		}
		if (powerUps.isPowerUpActive(PowerUpTypes.Invincibility))
		{
			activatePowerUp(PowerUpTypes.Invincibility, false);
			removeObstacle(obstacle);
			player.ActivatePlayerBlink(1f);
			if (DataManager.instance.getSFXState())
			{
				AudioManager.instance.playSoundEffect(SoundEffects.Shield);
			}
			return;
		}
		if (hasHoverBoard)
		{
			activatePowerUp(PowerUpTypes.HoverBoard, false);
			removeObstacle(obstacle);
			player.ActivatePlayerBlink(1f);
			if (InGameRightPanel.instance != null)
			{
				InGameRightPanel.instance.ForceDisableHoverBoard();
			}
			return;
		}

		// The crash.
		shouldPlayerRun = false;
		isReviveActive = true;
		player.crash();
		if (DataManager.instance.getSFXState())
		{
			AudioManager.instance.playSoundEffect(SoundEffects.Crash);
		}
		StartCoroutine(reviveAfterCrash());
	}

	private void removeObstacle(ObstacleObject obstacle)
	{
		if (obstacle != null && obstacle.inUse && !(obstacle is PortalObject))
		{
			obstacle.deactivate();
		}
	}

	private IEnumerator reviveAfterCrash()
	{
		yield return new WaitForSeconds(crashToReviveDelay);
		if (gameActive && !shouldPlayerRun)
		{
			pauseGame(true, false, false);
			sRevivePanel_Show();
		}
	}

	/// <summary>
	/// The revive offer, with its timer: tokens (ReviveNeedCount) or a video.
	/// </summary>
	public void sRevivePanel_Show()
	{
		isReviveActive = true;
		GUIManager.instance.isReviveUsed = false;
		GUIManager.instance.activateObject(GUIManager.instance.revivePanel, true);
		reviveTimer = reviveWaitTime;
		reviveTimerRunning = true;
	}

	/// <summary>
	/// The offer waits (a store or popup opened from it).
	/// </summary>
	public void ClearReviveTimer()
	{
		stopReviveTimer();
	}

	private void stopReviveTimer()
	{
		reviveTimerRunning = false;
		reviveTimer = 0f;
	}

	private void closeRevivePanel()
	{
		if (GUIManager.instance != null)
		{
			GUIManager.instance.activateObject(GUIManager.instance.revivePanel, false);
		}
	}

	/// <summary>
	/// Back to the revive offer (after the not-enough-tokens popup or its "no").
	/// </summary>
	public void ResetToRevive()
	{
		bIsReviving = false;
		if (!gameActive || shouldPlayerRun)
		{
			return;
		}
		pauseGame(true, false, false);
		sRevivePanel_Show();
	}

	/// <summary>
	/// Revive: with a video (fromVideo) it costs one of the run's retries, otherwise
	/// ReviveNeedCount tokens, and the next revive costs more. The run goes on from where it
	/// stopped, with the obstacles ahead cleared and a short blink.
	/// </summary>
	public void ActivateRevive(bool fromVideo)
	{
		stopReviveTimer();
		if (fromVideo)
		{
			Retry_count--;
		}
		else
		{
			DataManager.instance.UpdateReviveCount(-ReviveNeedCount);
			revivesUsed++;
		}
		isReviveActive = false;
		bIsReviving = false;
		GUIManager.instance.isReviveUsed = false;
		closeRevivePanel();
		ClearFrontObstacles();
		shouldPlayerRun = true;
		PlayerController.instance.ActivatePlayerBlink(reviveBlinkTime);
		if (DataManager.instance.getSFXState())
		{
			AudioManager.instance.playSoundEffect(SoundEffects.ReviveUsed);
		}
		pauseGame(false, true, true);
	}

	/// <summary>
	/// The run is over: distance and best score saved, missions and achievements checked, then the
	/// mission panel (if one was completed) or the results.
	/// </summary>
	public void gameOver_2(GameOverType gameOverType)
	{
		if (!gameActive)
		{
			return;
		}
		stopCountdown();
		stopReviveTimer();
		closeRevivePanel();
		Revive_GameoverType = gameOverType;
		PlayerPrefs.SetInt(TOTAL_GAMES_PLAYED, TotalGamesPlayed);
		MissionManager.instance.checkMissions();
		DataManager.instance.EndRun();
		gameActive = false;
		shouldPlayerRun = false;
		_gamePaused = false;
		Time.timeScale = 1f;
		isReviveActive = false;
		isBossFightActive = false;
		if (PowerUpManager.instance != null)
		{
			PowerUpManager.instance.resetAll();
		}
		if (FlyCoinsManager.instance != null)
		{
			FlyCoinsManager.instance.StopSkyCoins();
		}
		PlayerPrefs.Save();
		if (AchievementManager.instance != null)
		{
			AchievementManager.instance.CheckAchievementsComplete();
		}
		if (MissionManager.instance.IsMissionCompleted)
		{
			MissionCompletePanel._Source = MissionCompletePanel.eSourceType.INGAME;
			GUIManager.instance.showGUI(GUIState.MissionComplete);
		}
		else
		{
			GUIManager.instance.showGUI(GUIState.EndGame);
		}
		if (DataManager.instance.getMusicState())
		{
			AudioManager.instance.playBackgroundMusic(true, AudioManager.instance.backgroundMusic_Menu);
		}
	}

	#endregion

	#region Boss fight

	/// <summary>
	/// The HUD's fill bar is full: the boss is beaten, its reward paid, and the exit portal comes.
	/// </summary>
	public void PlayPanjaFightSequence()
	{
		if (shambala != null)
		{
			shambala.defeat();
		}
		if (TopLeftPanel.instance != null)
		{
			TopLeftPanel.instance.DispenseReward();
		}
		InfiniteObjectGenerator.instance.spawnExitPortal();
	}

	/// <summary>
	/// Each boss fight of a run pays more than the one before.
	/// </summary>
	public int GetBossFightReward()
	{
		return bossFightBaseReward + bossFightRewardStep * CurrBossFight;
	}

	/// <summary>
	/// The jetpack pickups (and the jet trails) are off during a boss fight.
	/// </summary>
	public void SetJets(bool on)
	{
		jetsEnabled = on;
		for (int i = 0; i < jets.Length; i++)
		{
			if (jets[i] != null)
			{
				jets[i].SetActive(on);
			}
		}
	}

	[HideInInspector]
	public bool jetsEnabled = true;

	/// <summary>
	/// The track's tint follows the boss fight.
	/// </summary>
	public void UpdateBossFightColor()
	{
		Color color = isBossFightActive ? bossFightColor : normalColor;
		for (int i = 0; i < environmentMaterials.Length; i++)
		{
			if (environmentMaterials[i] != null)
			{
				environmentMaterials[i].color = color;
			}
		}
	}

	#endregion

	#region Ads and rewards

	/// <summary>
	/// A rewarded video ended; rewarded is false when it was skipped or failed.
	/// </summary>
	public void OnIronSourceVideoGratified(string placement, bool rewarded)
	{
		if (placement == RGAdSupportManager.RETRY)
		{
			m_watchingRetryVideo = false;
			if (rewarded && gameActive && !shouldPlayerRun)
			{
				ActivateRevive(true);
			}
			return;
		}
		if (!rewarded)
		{
			if (placement == RGAdSupportManager.BOOST)
			{
				closeFreePowerUpPopup();
			}
			return;
		}

		if (placement == RGAdSupportManager.COIN_MULTIPLIER)
		{
			// The run's coins once more.
			if (EndGamePanel.FreeCoinCount == 0)
			{
				int extra = DataManager.instance.getLevelCoins();
				EndGamePanel.FreeCoinCount = extra;
				DataManager.instance.adjustTotalCoins(extra);
				EndGamePanel results = GUIManager.instance.endGamePanel != null ? GUIManager.instance.endGamePanel.GetComponent<EndGamePanel>() : null;
				if (results != null)
				{
					results.UpdateResults();
				}
			}
		}
		else if (placement == RGAdSupportManager.BOOST)
		{
			switch (FreePowerUpPopUp.m_PowerUp)
			{
				case FreePowerUpPopUp.CurrentPowerUp.SHIELD:
					activatePowerUp(PowerUpTypes.Invincibility, true);
					break;
				case FreePowerUpPopUp.CurrentPowerUp.MAGNET:
					activatePowerUp(PowerUpTypes.CoinMagnet, true);
					break;
				case FreePowerUpPopUp.CurrentPowerUp.SPEEDBOOST:
					activatePowerUp(PowerUpTypes.SpeedIncrease, true);
					break;
			}
			closeFreePowerUpPopup();
		}
		else if (placement == RGAdSupportManager.FREE_COINS)
		{
			// The next reward of the free-reward table (FreeCoinsMenuData), by its weights; a
			// character token goes to the character the pick chose. An empty table gives nothing.
			FreeCoinsMenuReward reward = FreeCoinsMenuManager.instance.GetNextReward();
			if (reward == null) return;
			FreeCoinsMenuManager.instance.CurrentReward = reward;
			GameRewards rewards = GameRewards.Instance;
			switch (reward.Reward)
			{
				case PowerUpDataManager.eRewardType.COINS: rewards.CoinsReward(reward.Quantity); break;
				case PowerUpDataManager.eRewardType.PREMIUM_CURRENCY: rewards.ReviveReward(reward.Quantity); break;
				case PowerUpDataManager.eRewardType.HEADSTART: rewards.HeadStartReward(reward.Quantity); break;
				case PowerUpDataManager.eRewardType.MEGAHEADSTART: rewards.MegaHeadStartReward(reward.Quantity); break;
				case PowerUpDataManager.eRewardType.SCORE_BOOSTER: rewards.ScoreBoosterReward(reward.Quantity); break;
				case PowerUpDataManager.eRewardType.SHIELD: rewards.ShieldReward(reward.Quantity); break;
				case PowerUpDataManager.eRewardType.SPEEDBOOST: rewards.SpeedboostReward(reward.Quantity); break;
				case PowerUpDataManager.eRewardType.COIN_MAGNET: rewards.MagnetReward(reward.Quantity); break;
				case PowerUpDataManager.eRewardType.COIN_DOUBLER: rewards.CoinDoublerReward(reward.Quantity); break;
				case PowerUpDataManager.eRewardType.CAP: rewards.ReleaseReward(FreeCoinsMenuManager.instance.CurrentCap, reward.Quantity); break;
			}
			ShowToastmsg(reward.Quantity + " " + reward.Reward + " added");
		}
		else if (placement == RGAdSupportManager.FREE_TOKENS_STORE)
		{
			Free_Tokens_Store_count--;
			DataManager.instance.UpdateReviveCount(freeTokens);
			if (StorePanel.instance != null)
			{
				StorePanel.instance.TokenUpdate();
			}
		}
		else if (placement == RGAdSupportManager.SAFE_BOX_REWARD_DOUBLE)
		{
			Safe_Box_Reward_Double_count--;
			if (MysteryBox.instance != null)
			{
				MysteryBox.instance.DoubleIt();
			}
		}
		else if (placement == RGAdSupportManager.SPEED_UP_MYSTERYBOX && Speed_Up_MysteryBox_count > 0)
		{
			Speed_Up_MysteryBox_count--;
			if (MysteryBoxTimer.instance != null)
			{
				MysteryBoxTimer.instance.SpeedUpMysteryBox(mysteryboxSpeedUpTime);
			}
		}
	}

	/// <summary>
	/// The free power-up offer closes and the run goes on with the start-of-run boosters.
	/// </summary>
	private void closeFreePowerUpPopup()
	{
		if (GUIManager.instance.freePowerUpPopup != null && GUIManager.instance.freePowerUpPopup.activeSelf)
		{
			GUIManager.instance.freePowerUpPopup.SetActive(false);
			GUIManager.ispopupOn = false;
			if (gameActive && _gamePaused)
			{
				pauseGame(false, true, false);
			}
			GUIManager.instance.ShowStartupPowerUp();
		}
	}

	public void ShowToastmsg(string message)
	{
		AndroidUtil.ShowToast(message, ToastDuration.LENGTH_LONG, ToastPosition.CENTER_BOTTOM);
	}

	/// <summary>
	/// A floating ad at that placement, unless ads are removed.
	/// </summary>
	public void ShowFlotAds(string placement)
	{
		if (DataManager.instance.ShowAds())
		{
			BannerAdPlacement = placement;
			Debug.Log("Float ad: " + placement);
		}
	}

	/// <summary>
	/// "1:05:09" for an hour and more, else "5:09".
	/// </summary>
	public string GetTimerText(int seconds)
	{
		TimeSpan span = TimeSpan.FromSeconds(Mathf.Max(0, seconds));
		if (span.TotalHours >= 1)
		{
			return string.Format("{0}:{1:00}:{2:00}", (int)span.TotalHours, span.Minutes, span.Seconds);
		}
		return string.Format("{0}:{1:00}", span.Minutes, span.Seconds);
	}

	#endregion

	#region Store, tutorial, fonts

	public void showStore(bool show)
	{
		if (show)
		{
			GUIManager.instance.showGUI(GUIState.Store);
		}
		else
		{
			GUIManager.instance.ToggleStorePanel(false);
		}
	}

	public void toggleTutorial(bool on)
	{
		showTutorial = on;
		PlayerPrefs.SetInt(TUTORIAL_SHOWN, on ? 0 : 1);
	}

	/// <summary>
	/// Labels take the stored language's texts and fonts again.
	/// </summary>
	public void UpdateFont()
	{
		Fix3dTextCS[] labels = FindObjectsOfType<Fix3dTextCS>();
		for (int i = 0; i < labels.Length; i++)
		{
			labels[i].OnEnable();
		}
	}

	/// <summary>
	/// The chosen character's linked power-up comes more often on the track.
	/// </summary>
	public void UpdateActiveCharacter()
	{
		CharacterType character = CharacterManager.instance.CurrentSelChar;
		InfiniteObjectManager.instance.SetPowerupFrequency(CharacterManager.instance.GetLinkedPowerup(character), CharacterManager.instance.GetPowerupFrequency(character));
	}

	#endregion

	#region Facebook share

	public void OnLoginSucessFBLinkShare()
	{
		FacebookSDKManager.OnLoginSucceded -= OnLoginSucessFBLinkShare;
		FacebookSDKManager.OnLoginFailed -= OnLoginFailUnregisterLinkShare;
		ShareButtonTapped = false;
		FirstFbLoginDone = true;
		FacebookSDKManager.Instance.ShareLink(FShareLink, "#GetGaming", "Download this Amazing game!", FShareImage);
	}

	public void OnLoginFailUnregisterLinkShare()
	{
		FacebookSDKManager.OnLoginSucceded -= OnLoginSucessFBLinkShare;
		FacebookSDKManager.OnLoginFailed -= OnLoginFailUnregisterLinkShare;
		ShareButtonTapped = false;
	}

	/// <summary>
	/// A login that the store started (source STORE) goes on to the store's claim of the login gift.
	/// </summary>
	private void OnLoginSucessStore()
	{
		if (_FBLoginSource == eFacebookLoginSource.STORE)
		{
			_FBLoginSource = eFacebookLoginSource.NONE;
			if (StorePanel.instance != null)
			{
				StorePanel.instance.OnClickFbLogin();
			}
		}
	}

	#endregion

	#region Settings files

	/// <summary>
	/// Prices from the A/B payload when one is running, else from the shipped PricingToolItems file.
	/// </summary>
	private void LoadPricingItems()
	{
		pricingItems.Clear();
		if (ABTestingManager.Instance.PayloadData != null && ABTestingManager.Instance.PayloadData.PricingToolItems != null && ABTestingManager.Instance.PayloadData.PricingToolItems.Count > 0)
		{
			pricingItems.AddRange(ABTestingManager.Instance.PayloadData.PricingToolItems);
		}
		else
		{
			TextAsset file = Resources.Load<TextAsset>("PricingToolItems");
			if (file != null && !string.IsNullOrEmpty(file.text))
			{
				ABTestingData data = JsonUtility.FromJson<ABTestingData>(file.text);
				if (data != null && data.PricingToolItems != null)
				{
					pricingItems.AddRange(data.PricingToolItems);
				}
			}
		}
		isPricingToolInitialized = true;
	}

	/// <summary>
	/// The item of that name, or an empty one (not on sale) when the file lacks it.
	/// </summary>
	public PricingItem GetPricingToolItem(string itemName)
	{
		for (int i = 0; i < pricingItems.Count; i++)
		{
			if (pricingItems[i].Name == itemName)
			{
				return pricingItems[i];
			}
		}
		PricingItem missing = new PricingItem();
		missing.Name = itemName;
		missing.Discount = "";
		missing.IsOnSale = false;
		return missing;
	}

	private void LoadDailyChallengeWords()
	{
		dailyChallengeWords.Clear();
		TextAsset file = Resources.Load<TextAsset>("DailyChallengeWords");
		if (file == null || string.IsNullOrEmpty(file.text))
		{
			return;
		}
		string[] lines = file.text.Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			string word = lines[i].Trim().ToUpper();
			if (word.Length > 0)
			{
				dailyChallengeWords.Add(word);
			}
		}
	}

	/// <summary>
	/// Today's word: the words take turns by the day of the year.
	/// </summary>
	public string GetDailyChallengeWord()
	{
		if (dailyChallengeWords.Count == 0)
		{
			return "";
		}
		return dailyChallengeWords[DateTime.Now.DayOfYear % dailyChallengeWords.Count];
	}

	#endregion
}
