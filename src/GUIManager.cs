using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using RGPlugins.Utilities;

/// <summary>
/// Owns every screen and popup of the game's UI. A screen is shown by switching its GameObject on
/// and the others off (showGUI); a popup is shown on top of the current screen and registered in
/// PopupObject / ispopupOn, so the back and close handlers of GUIClickEventReceiver can dismiss it.
/// </summary>
public class GUIManager : MonoBehaviour
{
    public static GUIManager instance;

    // ==================== Screens (one GUIState each, or a sub-screen) ==================== //
    public GameObject mainMenuPanel;
    public GameObject mainMenuLeftPanel;
    public GameObject inGameHUD;                 // the run's HUD: top-left panel, pause button, right panel
    public GameObject pausePanel;
    public GameObject revivePanel;
    public GameObject endGamePanel;
    public GameObject storePanel;
    public GameObject storeClothPanel;           // costume shop (CharacterCustomization / StoreViewCustomCharacter)
    public GameObject upgradesPanel;
    public GameObject missionsPanel;
    public GameObject missionCompletedPanel;
    public GameObject levelUpPanel;              // GUIState.LevelUp
    public GameObject badgeUnlockPanel;          // GUIState.BadgeUnlock
    public GameObject settingsPanel;
    public GameObject AboutUsPanel;
    public GameObject creditsPanel;
    public GameObject statsPanel;                // profile, GUIState.Stats
    public GameObject achievementsPanel;
    public GameObject leaderboardPanel;
    public GameObject leaderboardLoading;
    public GameObject weeklyChallengePanel;
    public GameObject gpgsPanel;
    public GameObject specialPowerUpPanel;
    public GameObject CharacterSelectionPanel;
    public GameObject DailyChallengePanelObj;
    public GameObject freeSpinPanel;
    public GameObject diwaliRewardPanel;
    public GameObject mysteryBoxPanel;
    public GameObject mysteryBoxRewardPanel;
    public GameObject WelcomeBackPanel;
    public GameObject legalAgreementPanel;

    // ==================== Popups ==================== //
    public GameObject FullyupgradePopup;
    public GameObject MainMenuPopUp;
    public GameObject quitPopup;
    public GameObject RateusPanel;
    public GameObject errorPopup;
    public GameObject facebookPopup;
    public GameObject shareErrorPopup;
    public GameObject badgeShareErrorPopup;
    public GameObject feedbackTextPopup;
    public GameObject feedbackConfirmationPopup;
    public GameObject insufficientCurrencyPopup;
    public GameObject buyMoreCoinsPopup;
    public GameObject iapPopup;
    public GameObject loadingPanel;
    public GameObject blockerPopup;
    public GameObject subscriptionPopup;
    public GameObject mysteryBoxTimerPopup;
    public GameObject customizationPopup;
    public GameObject levelUpPopup;
    public GameObject freePowerUpPopup;
    public GameObject noInternetPopup;
    public GameObject MegaSalePopUp;

    // ==================== In-run start boosters (shown at the start of a run) ==================== //
    public GameObject inGameRightPanel_HeadStart;
    public GameObject inGameRightPanel_MegaHeadStart;
    public GameObject inGameRightPanel_ScoreBooster;
    public GameObject inGameRightPanel_Hoverboard;
    public float startupPowerUpShowTime = 5f;

    // ==================== Notifications, labels and other objects the code reads ==================== //
    public GameObject missionNotification;
    public UILabel missionNotificationText;
    public GameObject dailyChallengeNotification;
    public float notificationShowTime = 2.5f;
    public UILabel DailyChallengeComplete_text;
    public GameObject DailyChallenge_CalenderIcon;
    public float dailyChallengeCompleteDelay = 1f;
    public GameObject Feedback_Conf_Text;
    public UILabel storeClothPriceTag;
    public GameObject facebookLikeUsButton;
    public GameObject Fortumo;
    public Transform menuCameraTarget;           // where Camera_Pan moves the camera after the agreement
    public float cameraPanDuration = 1f;

    // ==================== Values ==================== //
    /// <summary>Length of one lap in metres; the click handler takes every click's distance modulo it.</summary>
    public int lapDistance = 1000;
    public int missionSkipBaseCost = 1000;
    public int missionSkipCostPerLevel = 250;

    // ==================== State ==================== //
    public GUIState guiState = GUIState.None;
    public GUIState formerState = GUIState.None;
    public GameObject CallBack_Object;
    public bool GameStarted = false;
    public bool isReviveUsed = false;
    public bool isinClothStore = false;
    public bool shouldGetBackToClothsStore = false;
    public bool isFromWeeklyChallenge = false;

    public static bool ispopupOn = false;
    public static GameObject PopupObject;
    public static bool bStoreFromEndGameScreen = false;
    public static bool IsmysteryboxRewardPanelOpen = false;

    private const string FIRST_LAUNCH_DONE = "GUIManager_FirstLaunchDone";
    private bool isFirstLaunch;
    private Coroutine startupPowerUpRoutine;
    private Coroutine missionNotificationRoutine;
    private Coroutine dailyNotificationRoutine;

    /// <summary>
    /// The lap length used by every click. A lap of 0 (or less) would make the click handler's modulo
    /// throw, so the default of 1000 is used instead.
    /// </summary>
    public int distanceforlap
    {
        get { return lapDistance > 0 ? lapDistance : 1000; }
    }

    void Awake()
    {
        instance = this;

        // The first launch is remembered, so the welcome-back panel greets only a returning player.
        isFirstLaunch = PlayerPrefs.GetInt(FIRST_LAUNCH_DONE, 0) == 0;
        PlayerPrefs.SetInt(FIRST_LAUNCH_DONE, 1);
    }

    void Start()
    {
        // A first run shows the legal agreement and waits for Camera_Pan; once accepted ("EULA" = 1)
        // the game opens on the main menu.
        if (PlayerPrefs.GetInt("EULA", 0) == 1 || legalAgreementPanel == null)
        {
            activateObject(legalAgreementPanel, false);
            showGUI(GUIState.MainMenu);
        }
        else
        {
            HideAllScreens();
            guiState = GUIState.None;
            activateObject(legalAgreementPanel, true);
        }
    }

    #region Screens

    /// <summary>
    /// Switches to the screen of the given state: the state's own objects are switched on and every
    /// other screen object off. An object that stays on is not switched (so the run's HUD keeps its
    /// state between the run and the pause menu). Popups are left as they are.
    /// </summary>
    public void showGUI(GUIState state)
    {
        guiState = state;
        List<GameObject> shown = new List<GameObject>();

        switch (state)
        {
            case GUIState.MainMenu:
                GameStarted = false;
                isinClothStore = false;
                shown.Add(mainMenuPanel);
                // The welcome-back panel greets a returning player once a session, over the menu.
                if (!global::WelcomeBackPanel.bIsShown && !isFirstLaunch)
                {
                    shown.Add(WelcomeBackPanel);
                }
                break;
            case GUIState.InGame:
                GameStarted = true;
                shown.Add(inGameHUD);
                break;
            case GUIState.Pause:
                shown.Add(inGameHUD);
                shown.Add(pausePanel);
                break;
            case GUIState.EndGame:
                shown.Add(endGamePanel);
                break;
            case GUIState.Store:
                isinClothStore = false;
                shown.Add(storePanel);
                break;
            case GUIState.Upgrade:
                shown.Add(upgradesPanel);
                break;
            case GUIState.Missions:
                shown.Add(missionsPanel);
                break;
            case GUIState.MissionComplete:
                shown.Add(missionCompletedPanel);
                break;
            case GUIState.LevelUp:
                shown.Add(levelUpPanel);
                break;
            case GUIState.BadgeUnlock:
                shown.Add(badgeUnlockPanel);
                break;
            case GUIState.Settings:
                shown.Add(settingsPanel);
                break;
            case GUIState.Stats:
                shown.Add(statsPanel);
                break;
            case GUIState.SpecialPowerUp:
                shown.Add(specialPowerUpPanel);
                break;
            case GUIState.CharacterSelection:
                shown.Add(CharacterSelectionPanel);
                break;
            case GUIState.DailyChallenge:
                shown.Add(DailyChallengePanelObj);
                break;
            case GUIState.FreeSpin:
                shown.Add(freeSpinPanel);
                break;
            case GUIState.GPGSPanelOpen:
                shown.Add(gpgsPanel);
                break;
            case GUIState.DiwaliRewardPanel:
                shown.Add(diwaliRewardPanel);
                break;
            case GUIState.TimerMysteryBox:
                shown.Add(mysteryBoxPanel);
                break;
            default:
                break;
        }

        ShowOnly(shown);
        // The store and the "Me" panel show the stored balances each time they open.
        if (state == GUIState.Store)
        {
            StoreData.instance.UpdateData();
            StorePanel.instance.TokenUpdate();
        }
        else if (state == GUIState.SpecialPowerUp)
        {
            SpecialPowerUpPanel.instance.CoinUpdate();
            SpecialPowerUpPanel.instance.TokenUpdate();
        }
    }

    private void HideAllScreens()
    {
        ShowOnly(new List<GameObject>());
    }

    /// <summary>Switches off every screen object not in the list, then switches the list's objects on.</summary>
    private void ShowOnly(List<GameObject> shown)
    {
        // Read from the fields each time, so objects linked after Awake are included.
        GameObject[] screens = {
            mainMenuPanel, mainMenuLeftPanel, inGameHUD, pausePanel, revivePanel, endGamePanel, storePanel,
            storeClothPanel, upgradesPanel, missionsPanel, missionCompletedPanel, levelUpPanel, badgeUnlockPanel,
            settingsPanel, AboutUsPanel, creditsPanel, statsPanel, achievementsPanel, leaderboardPanel,
            weeklyChallengePanel, gpgsPanel, specialPowerUpPanel, CharacterSelectionPanel, DailyChallengePanelObj,
            freeSpinPanel, diwaliRewardPanel, mysteryBoxPanel, mysteryBoxRewardPanel
        };
        for (int i = 0; i < screens.Length; i++)
        {
            if (screens[i] != null && screens[i].activeSelf && !shown.Contains(screens[i]))
            {
                screens[i].SetActive(false);
            }
        }
        // The welcome-back panel sits over the menu and goes with it.
        if (!shown.Contains(WelcomeBackPanel))
        {
            activateObject(WelcomeBackPanel, false);
        }
        if (!shown.Contains(mysteryBoxRewardPanel))
        {
            IsmysteryboxRewardPanelOpen = false;
        }
        for (int i = 0; i < shown.Count; i++)
        {
            activateObject(shown[i], true);
        }
    }

    /// <summary>Switches one object on or off; a missing object is skipped.</summary>
    public void activateObject(GameObject obj, bool state)
    {
        if (obj != null && obj.activeSelf != state)
        {
            obj.SetActive(state);
        }
    }

    /// <summary>Back from a sub-screen: to the pause menu during a run, else to the main menu.</summary>
    private void BackToMenuOrPause()
    {
        if (GameManager.instance != null && GameManager.instance.isGameActive())
        {
            TogglePauseMenu(true);
        }
        else
        {
            showGUI(GUIState.MainMenu);
        }
    }

    public void ActiavteMainMenuPanel(bool state)
    {
        if (state)
        {
            showGUI(GUIState.MainMenu);
        }
        else
        {
            activateObject(mainMenuPanel, false);
            activateObject(WelcomeBackPanel, false);
        }
    }

    public void ActivateMainMenuPanel()
    {
        ActiavteMainMenuPanel(true);
    }

    public void ToggleMainMenuPanel(bool state)
    {
        ActiavteMainMenuPanel(state);
    }

    /// <summary>
    /// true opens the store; false closes the store screens (the coin store unless it is the current
    /// screen, and the costume shop) and clears the costume-shop flag.
    /// </summary>
    public void ToggleStorePanel(bool state)
    {
        if (state)
        {
            showGUI(GUIState.Store);
        }
        else
        {
            isinClothStore = false;
            activateObject(storeClothPanel, false);
            if (guiState != GUIState.Store)
            {
                activateObject(storePanel, false);
            }
        }
    }

    /// <summary>
    /// true shows the pause menu over the run's HUD; false hides it and, while a run is on, brings
    /// the HUD back.
    /// </summary>
    public void TogglePauseMenu(bool state)
    {
        if (state)
        {
            showGUI(GUIState.Pause);
        }
        else
        {
            activateObject(pausePanel, false);
            if (GameManager.instance != null && GameManager.instance.isGameActive())
            {
                showGUI(GUIState.InGame);
            }
        }
    }

    public void showMainMenuLeftPanel()
    {
        activateObject(mainMenuLeftPanel, true);
    }

    public void hideMainMenuLeftPanel()
    {
        activateObject(mainMenuLeftPanel, false);
    }

    public void hideSettings()
    {
        activateObject(settingsPanel, false);
        activateObject(AboutUsPanel, false);
        activateObject(creditsPanel, false);
    }

    public void showAboutPanel()
    {
        activateObject(settingsPanel, false);
        activateObject(creditsPanel, false);
        activateObject(AboutUsPanel, true);
    }

    public void showCreditsPanel()
    {
        activateObject(settingsPanel, false);
        activateObject(AboutUsPanel, false);
        activateObject(creditsPanel, true);
    }

    public void hideUpgradesScreen()
    {
        activateObject(upgradesPanel, false);
        BackToMenuOrPause();
    }

    public void HideMissions()
    {
        activateObject(missionsPanel, false);
        BackToMenuOrPause();
    }

    /// <summary>
    /// Hides the missions-complete screen. With resetPoppedState the panel also leaves its popped-up
    /// (end of run) state, so it opens fresh from the menu.
    /// </summary>
    public void HideMissionCompletePanel(bool resetPoppedState)
    {
        if (resetPoppedState && MissionCompletePanel.instance != null)
        {
            MissionCompletePanel.instance.ClosePoppedUpState();
        }
        activateObject(missionCompletedPanel, false);
    }

    public void hideCharacterSelection()
    {
        activateObject(CharacterSelectionPanel, false);
    }

    public void hideDailyChallenge()
    {
        activateObject(DailyChallengePanelObj, false);
    }

    public void HideDiwaliRewardPanel()
    {
        activateObject(diwaliRewardPanel, false);
    }

    public void hideGPGSPanel()
    {
        activateObject(gpgsPanel, false);
    }

    public void ShowProfile()
    {
        showGUI(GUIState.Stats);
    }

    public void HideStats()
    {
        activateObject(statsPanel, false);
        BackToMenuOrPause();
    }

    /// <summary>Shows the achievements list and fills its rows from AchievementManager.</summary>
    public void ShowAchiements()
    {
        HideAllScreens();
        activateObject(achievementsPanel, true);
        if (AchievementManager.instance != null && AchievementManager.instance.achievementsGrid != null)
        {
            StartCoroutine(AchievementManager.instance.FillAchievementUIDetails());
        }
    }

    public void HideAchievements()
    {
        activateObject(achievementsPanel, false);
        BackToMenuOrPause();
    }

    public void ShowLeaderboards()
    {
        HideAllScreens();
        activateObject(leaderboardPanel, true);
    }

    /// <summary>The leaderboard's loading indicator: shown while loading and not yet done.</summary>
    public void ShowLeaderboardLoading(bool show, bool isDone)
    {
        activateObject(leaderboardLoading, show && !isDone);
    }

    public void HideLeaderboard()
    {
        activateObject(leaderboardPanel, false);
        activateObject(leaderboardLoading, false);
        BackToMenuOrPause();
    }

    /// <summary>
    /// Leaderboards and the weekly challenge need a Facebook session: logs in first when there is
    /// none, then opens the screen the Facebook popup was shown for.
    /// </summary>
    public void showFacebookLoginScreen()
    {
        if (!FacebookSDKManager.Instance.IsSessionValid())
        {
            FacebookSDKManager.Instance.LoginWithReadPermissions(new List<string>() { "user_friends" });
        }
        if (isFromWeeklyChallenge)
        {
            ShowWeeklyChallengeScreen();
            return;
        }
        ShowLeaderboards();
    }

    public void ShowWeeklyChallengeScreen()
    {
        isFromWeeklyChallenge = false;
        HideAllScreens();
        activateObject(weeklyChallengePanel, true);
    }

    public void HideWeeklyChallengeScreen()
    {
        activateObject(weeklyChallengePanel, false);
        BackToMenuOrPause();
    }

    public void HideLevelUpPanel()
    {
        activateObject(levelUpPanel, false);
        activateObject(levelUpPopup, false);
    }

    /// <summary>The level-up popup (LevelUpPopup) over the current screen.</summary>
    public void ShowLevelUpPopup(bool show)
    {
        ShowPopup(levelUpPopup, show);
    }

    #endregion

    #region Store

    /// <summary>The coin (IAP) section of the store.</summary>
    public void ShowStoreNaans()
    {
        if (guiState != GUIState.Store || storePanel == null || !storePanel.activeInHierarchy)
        {
            showGUI(GUIState.Store);
        }
        StorePanel.instance._estore = StorePanel.eStore.COINS;
    }

    /// <summary>The coin store opened from a revive: closing it returns to the revive panel.</summary>
    public void ShowStoreNaans_Revive()
    {
        CallBack_Object = revivePanel;
        activateObject(revivePanel, false);
        ShowStoreNaans();
    }

    /// <summary>The store's single-use section, where the mystery box is sold.</summary>
    public void ShowStoreSecretBox()
    {
        showGUI(GUIState.Store);
        StorePanel.instance._estore = StorePanel.eStore.ONE_TIME_USE;
    }

    /// <summary>
    /// The costume shop. The current state is kept, so a coin shortfall can still open the coin store
    /// from here, and back from the coin store returns to the shop.
    /// </summary>
    public void ShowStoreCloths()
    {
        HideAllScreens();
        isinClothStore = true;
        activateObject(storeClothPanel, true);
    }

    /// <summary>Puts back the costume that was previewed in the shop and closes the shop.</summary>
    public void removeStoreItemPreview()
    {
        if (isinClothStore && StoreViewCustomCharacter.instance != null)
        {
            StoreViewCustomCharacter.instance.SetOriginalCostume();
        }
        isinClothStore = false;
        activateObject(storeClothPanel, false);
    }

    public void CustomizationPopup(bool show)
    {
        ShowPopup(customizationPopup, show);
    }

    /// <summary>Cost of skipping one mission: a base plus a step for each level reached.</summary>
    public int GetSkipCost()
    {
        return missionSkipBaseCost + missionSkipCostPerLevel * DataManager.instance.GetProgressionLevel();
    }

    #endregion

    #region Popups

    /// <summary>
    /// Shows a popup with all its children (closing it switches them off recursively) and registers
    /// it as the open popup; hiding clears the registration.
    /// </summary>
    private void ShowPopup(GameObject popup, bool show)
    {
        if (popup == null)
        {
            return;
        }
        if (show)
        {
            if (popup.activeSelf)
            {
                // Switched off first so its OnEnable runs again with the new values.
                popup.SetActive(false);
            }
            InfiniteRunnerStarterPackUtility.ActiveRecursively(popup.transform, true);
            PopupObject = popup;
            ispopupOn = true;
        }
        else
        {
            popup.SetActive(false);
            if (PopupObject == popup)
            {
                ispopupOn = false;
            }
        }
    }

    public void ShowFullyUpgradePopup(bool show)
    {
        ShowPopup(FullyupgradePopup, show);
    }

    public void ShowMainMenuPopUp()
    {
        ShowPopup(MainMenuPopUp, true);
    }

    public void ShowQuitPopup()
    {
        ShowPopup(quitPopup, true);
    }

    public void ShowRateusPopup(bool show)
    {
        ShowPopup(RateusPanel, show);
    }

    public void hideRateUsPanel()
    {
        ShowPopup(RateusPanel, false);
    }

    public void ShowErrorPopUp()
    {
        ShowPopup(errorPopup, true);
    }

    public void ShowFacebookPopUp()
    {
        ShowPopup(facebookPopup, true);
    }

    public void ShareErrorPopUp(bool show)
    {
        ShowPopup(shareErrorPopup, show);
    }

    public void BadgeShareErrorPopUp(bool show)
    {
        ShowPopup(badgeShareErrorPopup, show);
    }

    public void FeedBaack_TextPopup(bool show)
    {
        ShowPopup(feedbackTextPopup, show);
    }

    public void FeedBaack_ConformationPopup(bool show)
    {
        ShowPopup(feedbackConfirmationPopup, show);
    }

    public void ShowIAPPopup(bool show)
    {
        ShowPopup(iapPopup, show);
    }

    public void ShowSubscriptionPopup()
    {
        ShowPopup(subscriptionPopup, true);
    }

    public void HideBuyMoreCoinsPopup()
    {
        ShowPopup(buyMoreCoinsPopup, false);
    }

    public void ShowMysterBoxTimerPopup(bool show)
    {
        ShowPopup(mysteryBoxTimerPopup, show);
    }

    /// <summary>
    /// The not-enough-currency popup. Its OnEnable reads the shortfall from GameManager, so the values
    /// are stored there first; isReviving marks a popup opened from a revive.
    /// </summary>
    public void ShowInsufficientCurrencyPopup(InsufficientType type, int amount, bool isReviving = false)
    {
        GameManager.instance.eInsufficientType = type;
        GameManager.instance.iInsufficientBy = amount;
        GameManager.instance.bIsReviving = isReviving;
        ShowPopup(insufficientCurrencyPopup, true);
    }

    public void HideInsufficientCurrencyPopup()
    {
        ShowPopup(insufficientCurrencyPopup, false);
        ispopupOn = false;
    }

    /// <summary>
    /// The loading panel shown while a purchase runs. Hiding it also lifts the input blocker that was
    /// raised with it, since the purchase has ended.
    /// </summary>
    public void ShowLoadingPanel(bool show)
    {
        activateObject(loadingPanel, show);
        if (!show)
        {
            EnableBlockerPopup(false);
        }
    }

    /// <summary>While on, every click only shows a toast (GUIClickEventReceiver.enableGameBlockerPopup).</summary>
    public void EnableBlockerPopup(bool state)
    {
        GUIClickEventReceiver.enableGameBlockerPopup = state;
        activateObject(blockerPopup, state);
    }

    public void ShowMysteryBoxPanel()
    {
        HideAllScreens();
        activateObject(mysteryBoxPanel, true);
    }

    public void ShowMysteryBoxRewardPanel()
    {
        activateObject(mysteryBoxRewardPanel, true);
        IsmysteryboxRewardPanelOpen = true;
    }

    public void HideMysteryBoxRewardPanel()
    {
        activateObject(mysteryBoxRewardPanel, false);
        IsmysteryboxRewardPanelOpen = false;
    }

    /// <summary>Checks the connection again a second later; the no-internet popup closes once it is back.</summary>
    public void StartCoroutineForInternetCheck()
    {
        StartCoroutine(CheckInternet());
    }

    private IEnumerator CheckInternet()
    {
        yield return new WaitForSecondsRealtime(1f);
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            ShowPopup(noInternetPopup, false);
        }
        else
        {
            ShowPopup(noInternetPopup, true);
            AndroidUtil.ShowToast("No Internet Available", ToastDuration.LENGTH_LONG, ToastPosition.CENTER_BOTTOM);
        }
    }

    #endregion

    #region In-run

    /// <summary>
    /// The start-of-run booster buttons: each one shows only if the player holds that booster, and
    /// all go away after startupPowerUpShowTime seconds.
    /// </summary>
    public void ShowStartupPowerUp()
    {
        activateObject(inGameRightPanel_HeadStart, DataManager.instance.GetHeadStartCount() > 0);
        activateObject(inGameRightPanel_MegaHeadStart, DataManager.instance.GetMegaHeadStartCount() > 0);
        activateObject(inGameRightPanel_ScoreBooster, DataManager.instance.GetScoreBoosterCount() > 0);
        activateObject(inGameRightPanel_Hoverboard, DataManager.instance.GetHoverBoardCount() > 0);
        if (startupPowerUpRoutine != null)
        {
            StopCoroutine(startupPowerUpRoutine);
        }
        startupPowerUpRoutine = StartCoroutine(HideStartupPowerUps());
    }

    private IEnumerator HideStartupPowerUps()
    {
        yield return new WaitForSeconds(startupPowerUpShowTime);
        activateObject(inGameRightPanel_HeadStart, false);
        activateObject(inGameRightPanel_MegaHeadStart, false);
        activateObject(inGameRightPanel_ScoreBooster, false);
        activateObject(inGameRightPanel_Hoverboard, false);
        startupPowerUpRoutine = null;
    }

    public void ShowMissionNotification()
    {
        if (missionNotificationRoutine != null)
        {
            StopCoroutine(missionNotificationRoutine);
        }
        missionNotificationRoutine = StartCoroutine(ShowForAWhile(missionNotification));
    }

    public void ShowDailyChallengeNotification()
    {
        if (dailyNotificationRoutine != null)
        {
            StopCoroutine(dailyNotificationRoutine);
        }
        dailyNotificationRoutine = StartCoroutine(ShowForAWhile(dailyChallengeNotification));
    }

    private IEnumerator ShowForAWhile(GameObject obj)
    {
        activateObject(obj, true);
        yield return new WaitForSeconds(notificationShowTime);
        activateObject(obj, false);
    }

    /// <summary>Once the day's word is complete, its "complete" text shows a moment later.</summary>
    public void waitforDailyChallengeCompletePanel()
    {
        StartCoroutine(ShowDailyChallengeComplete());
    }

    private IEnumerator ShowDailyChallengeComplete()
    {
        yield return new WaitForSeconds(dailyChallengeCompleteDelay);
        if (DailyChallengeComplete_text != null)
        {
            DailyChallengeComplete_text.gameObject.SetActive(true);
        }
        activateObject(DailyChallenge_CalenderIcon, true);
    }

    #endregion

    /// <summary>
    /// After the legal agreement is accepted: the camera moves to the menu view, then the main menu
    /// shows.
    /// </summary>
    public void Camera_Pan()
    {
        activateObject(legalAgreementPanel, false);
        StartCoroutine(PanCamera());
    }

    private IEnumerator PanCamera()
    {
        Camera cam = Camera.main;
        if (cam != null && menuCameraTarget != null && cameraPanDuration > 0f)
        {
            Vector3 from = cam.transform.position;
            float t = 0f;
            while (t < 1f)
            {
                t += Time.deltaTime / cameraPanDuration;
                cam.transform.position = Vector3.Lerp(from, menuCameraTarget.position, Mathf.Clamp01(t));
                yield return null;
            }
        }
        showGUI(GUIState.MainMenu);
    }
}
