/*
 * Turns a press on any button carrying this component into a game, store, ad, social or menu
 * action. The button's inspector-set clickType picks one case in OnClick, and that case calls into
 * singletons such as GUIManager, GameManager, DataManager, StorePanel and MissionManager; the
 * component itself holds almost no state. Coordination between buttons runs through shared static
 * fields: GUIManager.ispopupOn and PopupObject for the topmost popup, GUIManager.CallBack_Object
 * for where to return after the store, and enableGameBlockerPopup, which blocks every click.
 * OnClick checks the blocker first, then computes lap progress, dispatches on clickType and
 * finally plays the press sound unless a case returned early. Helper methods cover returning from
 * the store, closing popups, buying mission skips and walking the post-mission screens.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

using Facebook.Unity;
using RGPlugins;
using RGPlugins.Utilities;
using DigitalOpus.MB.Core;

/// <summary>
/// One component type serves many buttons, because only clickType differs between them. Ad reward
/// callbacks are static, so all instances share them.
/// </summary>
public class GUIClickEventReceiver : MonoBehaviour
{
    /// <summary>
    /// Chooses the case OnClick runs. A value with no matching case runs nothing in the switch, and
    /// only the press sound after it plays.
    /// </summary>
    public ClickType clickType;

    /// <summary>
    /// Static, so one flag covers every instance at once. While it is true, OnClick shows a toast
    /// and returns before reading clickType. That also blocks back buttons and skips the press
    /// sound. It stays set until some other code clears it.
    /// </summary>
    public static bool enableGameBlockerPopup = false;


    float timer = 0f;

    /// <summary>
    /// Each reward delegate is built lazily the first time its button is used and then reused on
    /// later clicks, so a placement always receives the same delegate object. Every delegate turns
    /// the ad result into one boolean: true only when ShouldReleaseReward and IsRequestSuccessfull
    /// are both true.
    /// </summary>
    private static RGPlugins.AdMediation.AdMediationManager.OnAdRequestResult Ad_RewardedFreeCoins;
    private static RGPlugins.AdMediation.AdMediationManager.OnAdRequestResult Ad_RewardedDoubleCoins;
    private static RGPlugins.AdMediation.AdMediationManager.OnAdRequestResult Ad_RewardedRevive;
    private static RGPlugins.AdMediation.AdMediationManager.OnAdRequestResult Ad_RewardedBoost;
    /// <summary>
    /// The shield, speed-boost and magnet delegates all report to the BOOST placement. Which
    /// power-up was picked is recorded separately in FreePowerUpPopUp.m_PowerUp before the ad is
    /// requested, because the callback passes only the placement and the success flag.
    /// </summary>
    private static RGPlugins.AdMediation.AdMediationManager.OnAdRequestResult Ad_RewardedShield;
    private static RGPlugins.AdMediation.AdMediationManager.OnAdRequestResult Ad_RewardedSpeedBoost;
    private static RGPlugins.AdMediation.AdMediationManager.OnAdRequestResult Ad_RewardedMagnet;


    /// <summary>
    /// Returns from the store to the screen recorded in GUIManager.CallBack_Object. Store entry
    /// points assign it; StoreFromEndGameScreen, for example, records endGamePanel. Panels are
    /// compared by reference in a fixed order, and an object matching none of them falls through to
    /// the main menu. The store panel is closed after whichever branch ran.
    /// </summary>
    private void GotoSpecificPanel()
    {
        if (GUIManager.instance.CallBack_Object == GUIManager.instance.endGamePanel)
        {
            GUIManager.instance.showGUI(GUIState.EndGame);
        }
        else if (GUIManager.instance.CallBack_Object == GUIManager.instance.revivePanel)
        {
            // The revive target comes from the Revive case when the player lacks tokens. The game
            // is paused again with pauseGame(true, ...) before the revive panel reopens, so the
            // run does not continue behind it.
            GameManager.instance.pauseGame(true, false, false);
            GameManager.instance.sRevivePanel_Show();
        }
        else if (GUIManager.instance.CallBack_Object == GUIManager.instance.pausePanel)
        {
            // PopUpToStoreNaans turned the pause menu off when it recorded pausePanel. Both the
            // toggle and the Pause GUI state are restored here.
            GUIManager.instance.TogglePauseMenu(true);
            GUIManager.instance.showGUI(GUIState.Pause);
        }
        else if(GUIManager.instance.CallBack_Object == GUIManager.instance.missionCompletedPanel)
        {
            GUIManager.instance.showGUI(GUIState.MissionComplete);
        }
        else if (GUIManager.instance.CallBack_Object == GUIManager.instance.upgradesPanel)
        {
            GUIManager.instance.showGUI(GUIState.Upgrade);
        }
        else if (GUIManager.instance.CallBack_Object == GUIManager.instance.storePanel)
        {
            GUIManager.instance.showGUI(GUIState.Store);
        }
        else if (GUIManager.instance.CallBack_Object == GUIManager.instance.specialPowerUpPanel)
        {
            GUIManager.instance.showGUI(GUIState.SpecialPowerUp);
        }
        else
        {
            // Only this fallback turns off the black tilt overlay before reactivating the main
            // menu panel. The named panels leave it as it is.
            UIManager.Instance.SetActiveBlackTilt(false);
            GUIManager.instance.ActiavteMainMenuPanel(true);
        }
        
        // Runs after every branch, so the store is hidden whichever screen was restored.
        GUIManager.instance.ToggleStorePanel(false);
    }


    /// <summary>
    /// Button entry point, running in a fixed order: blocker gate, lap-progress calculation,
    /// dispatch on clickType, then the generic press sound. Three paths return before that sound:
    /// BackFromStore while the mystery box reward panel is open, BackFromStore leaving a clothes
    /// store whose index-0 pieces are all bought, and FacebookInvite.
    /// </summary>
    public void OnClick()
    {
		RGPluginsLogs.Log("OnClick() :: enableGameBlockerPopup : " + enableGameBlockerPopup);
		// Checked before anything else, so even back and quit buttons do nothing while the blocker
		// is on.
		if(enableGameBlockerPopup)
		{
			AndroidUtil.ShowToast("Can't go back" , ToastDuration.LENGTH_LONG , ToastPosition.CENTER_BOTTOM);
			return;
		}
	
		#region DEBUG CODE 

		// Gates the press sound after the switch. No case assigns it, so only an early return
		// keeps that sound from playing.
		bool ClickAudioActivation = true;

		string LapCount = DataManager.instance.GetLapcount ().ToString ();

		// Distance into the current lap: total distance covered plus the current run score,
		// wrapped by the lap length. Example: 2500 covered plus 300 score with distanceforlap 1000
		// gives 2800 % 1000 = 800. distanceforlap must be non-zero, because integer modulo by zero
		// throws, and this line runs on every click.
		int DistanceInLap = (DataManager.instance.GetTotalDistanceCovered () + DataManager.instance.getScore (false)) % GUIManager.instance.distanceforlap;

		// Whole-number percent of the lap, truncated by the int cast: 800 * 100f / 1000 = 80 gives
		// "80", and 999 gives 99. It is computed on every click, but only the Run_Pause events in
		// Pause_Settings and MainMenuPopUp send it.
		string LevelProgress = ((int)((DistanceInLap) * 100f / (GUIManager.instance.distanceforlap))).ToString ();

		#endregion

		switch (clickType)
        {
			#region FORTUMO
			case ClickType.FortumoCoinsOnMainMenu:
                // Gets the billing component from the GUIManager's payment object and starts a
                // payment request. The component must be on that object, because GetComponent
                // returns null otherwise and the call would throw.
                GUIManager.instance.Fortumo.GetComponent<mp.demo.FortumoBilling>().MakePaymentRequest();
                break;
			#endregion

			case ClickType.CheckInternetAgain:
		            // Starts GUIManager's internet-check coroutine again. Whatever that check
		            // finds is handled there, not in this case.
		            GUIManager.instance.StartCoroutineForInternetCheck();
	                break;

			case ClickType.WeeklyChallenge:

					// Opens the weekly challenge screen without checking the network or the
					// Facebook session, unlike WeeklyChallengeFacebookPopup below.
					GUIManager.instance.ShowWeeklyChallengeScreen ();

					break;



			case ClickType.WeeklyChallengeFacebookPopup:

					// The network is checked first, and offline shows the error popup. Online with
					// a valid Facebook session opens the screen directly. Without a session,
					// isFromWeeklyChallenge is set before the Facebook popup opens, so the flag is
					// already in place when the popup is shown.
					if(Application.internetReachability != NetworkReachability.NotReachable)
					{
						if(FacebookSDKManager.Instance.IsSessionValid())
						{
							GUIManager.instance.ShowWeeklyChallengeScreen ();

						}
						else
						{
							GUIManager.instance.isFromWeeklyChallenge = true;
							GUIManager.instance.ShowFacebookPopUp();
						}


					}
					else
					{
						GUIManager.instance.ShowErrorPopUp();
					}
					break;



#region CHARACTERSELECTION

    // Each tab button calls its own tab selector on the CharacterCustomization singleton and does
    // nothing else.
    case ClickType.ShowShirts:
            CharacterCustomization.instance.SetShirtsTabSelected1();
            break;

    case ClickType.ShowPants:
            CharacterCustomization.instance.SetPantsTabSelected1();
            break;

    case ClickType.ShowShoes:
            CharacterCustomization.instance.SetShoesTabSelected1();
            break;


#endregion

			#region CREDITS PANEL

			case ClickType.MYSIncreditsClicked:
				// Opens an external web page through Application.OpenURL, which hands the address
				// to the system browser.
				Application.OpenURL("http://www.studio.example");
				break;

			// These cases run nothing of their own. Only the generic press sound after the switch
			// plays.
			case ClickType.WelverelInCreditsClicked:
				break;

			case ClickType.StartGame:
				
                break;


			#endregion

			case ClickType.PlaceholderTutorial:
			
				// Play starts only when no popup is open, so a tap that reaches this button under
				// a popup cannot start a run. Exact goals are reset before PlayGame,
				// bossFightCount is zeroed after it, and the main menu panel is hidden only if it
				// is still active.
				if(!GUIManager.ispopupOn)
				{
					FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_HomeTap ( A_HomeTap.Play );
					MissionManager.instance.ResetExactlyGoals();
		                GameManager.instance.PlayGame();
		                GameManager.instance.bossFightCount = 0;
		                // showTutorial is read after PlayGame has run, so the tutorial-begin event
		                // reflects the flag at that point.
		                if(GameManager.instance.showTutorial)
		                {
		                	//Log Event Game Tutorial start
		                	FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_tutorial_begin ();
		                }
		                if (GUIManager.instance.mainMenuPanel.activeSelf)
		                {
		                    GUIManager.instance.ToggleMainMenuPanel(false);
		                }
				}
            break;

            // Store entry from the main menu. It clears the end-screen flag, selects no tab
            // (NONE), opens the Store state and then records mainMenuPanel, so GotoSpecificPanel
            // returns to the main menu when the store is left.
            case ClickType.Store:
			  		FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_HomeTap ( A_HomeTap.Shop );
                		GUIManager.bStoreFromEndGameScreen = false;
		                StorePanel.instance._estore = StorePanel.eStore.NONE;
		                GUIManager.instance.showGUI(GUIState.Store);
		                GUIManager.instance.CallBack_Object = GUIManager.instance.mainMenuPanel;
				RGAnalyticsManager.SendEvent_LittleSingham("Main_Menu","Shop");
                break;
		    

            // Same as Store, but preselects the COINS tab after the store opens, and it sends no
            // analytics. The return target is again the main menu.
            case ClickType.StoreFromCurrencyTab:
               GUIManager.bStoreFromEndGameScreen = false;
                GUIManager.instance.showGUI(GUIState.Store);
                GUIManager.instance.CallBack_Object = GUIManager.instance.mainMenuPanel;
                StorePanel.instance._estore = StorePanel.eStore.COINS;
                break;

            // Store opened from the end screen. It sets bStoreFromEndGameScreen, preselects the
            // UPGRADE tab and records endGamePanel, so leaving through GotoSpecificPanel shows the
            // EndGame state again.
            case ClickType.StoreFromEndGameScreen:
                GUIManager.bStoreFromEndGameScreen = true;
                StorePanel.instance._estore = StorePanel.eStore.UPGRADE;
                GUIManager.instance.showGUI(GUIState.Store);
                GUIManager.instance.CallBack_Object = GUIManager.instance.endGamePanel;
		        Debug.LogError("StoreFromEndGameScreen from endscreen");
                break;


            // Opens the profile and asks GameManager for a float ad by its placement string before
            // sending the Stats event.
            case ClickType.Stats:			    
			    
                GUIManager.instance.ShowProfile();
			    GameManager.instance.ShowFlotAds("float-2587");
				RGAnalyticsManager.SendEvent_LittleSingham("Main_Menu","Stats");
                break;

            case ClickType.EndGame:
                GUIManager.instance.showGUI(GUIState.EndGame);
                break;

            // Resets run state for a new run. Level premium coins, the end-screen store flag and
            // the free coin count go to zero. The player's fly state and lateral position, the
            // enemy avatar, bossFightCount and the exact goals are also reset.
            case ClickType.Restart:
                DataManager.instance.levelPremiumCoins = 0;
			    GameManager.instance.restartGame(true);
			    
			    GUIManager.bStoreFromEndGameScreen = false;
			    EndGamePanel.FreeCoinCount = 0;
		        PlayerController.instance.ResetFly();
		        // Only x and y are zeroed. z keeps the player's current forward position.
		        PlayerController.instance.gameObject.transform.position = new Vector3(0, 0, PlayerController.instance.gameObject.transform.position.z);
		        GameManager.TotalGamesPlayed++;
		        GameManager.instance.enemy.SetAIAVatar(AIAvatar.Normal);
                GameManager.instance.bossFightCount = 0;
		        MissionManager.instance.ResetExactlyGoals();
			    // TotalGamesPlayed was incremented above, so Run_Start carries the new count. The
			    // progression level is sent one-based, so an index of 4 goes out as "5". RunNumber
			    // goes up only after the event.
			    RGAnalyticsManager.SendEvent_LittleSingham("Run_Start",(DataManager.instance.GetProgressionLevel()+1).ToString(),"","","","","",GameManager.TotalGamesPlayed.ToString(),"");
			    DataManager.instance.RunNumber++;
				//Analytics Event
				FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Run_Start ();
                break;

            // With no popup open, this leaves the run for the main menu. It clears level premium
            // coins, turns on the post-pause blocker before backToMainMenu, and resets the
            // end-screen flags. With a popup open, the same press only closes that popup, so the
            // topmost popup is dismissed first.
            case ClickType.MainMenu:
	            if(!GUIManager.ispopupOn)
	            {
	                DataManager.instance.levelPremiumCoins = 0;
	                GameManager.instance.postPauseBlocker.SetActive(true);
	                GameManager.instance.backToMainMenu(false);
	                // The back sound is behind the SFX check. The generic press sound after the
	                // switch is called without that check.
	                if (DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonBack); }
	                GUIManager.bStoreFromEndGameScreen = false;
	                EndGamePanel.FreeCoinCount = 0;
	            }
	            else
	            {
	                // Hiding PopupObject and clearing ispopupOn go together, because many cases
	                // read ispopupOn to decide whether a press means "close popup" or "do the
	                // button's action".
	                GUIManager.PopupObject.transform.ActiveRecursively(false);
	                GUIManager.ispopupOn = false;
	            }

            break;
		// Time.timeScale is set back to 1 before going to the menu, so frozen or slowed time from
		// the run does not carry into the menus. After backToMainMenu(true), the hoverboard is
		// forced off, the main menu popup is hidden with its flag cleared, and player particles
		// are reset.
		case ClickType.MainMenuRestart:

                Time.timeScale = 1f;


                GameManager.instance.backToMainMenu(true);
            if (DataManager.instance.getSFXState())
                {
                    AudioManager.instance.playSoundEffect(SoundEffects.ButtonBack);
                }
                InGameRightPanel.instance.ForceDisableHoverBoard();
                GUIManager.instance.MainMenuPopUp.transform.ActiveRecursively(false);
                GUIManager.ispopupOn = false;
                PlayerController.instance.ResetParticles();

        break;


            // Pauses and shows the pause menu only when no popup is open. With a popup open, this
            // press just clears ispopupOn and leaves PopupObject as it is.
            case ClickType.Pause:
			    
			    if(!GUIManager.ispopupOn)
			    {
					GameManager.instance.pauseGame(true, true, false);
					GUIManager.instance.TogglePauseMenu(true);
			    }
			    else
			    {
			    	GUIManager.ispopupOn = false;
			    }
                
                break;

            // The three countdown objects are hidden first on every path. With no popup and revive
            // unused, the pause menu closes, the game unpauses through pauseGame(false, ...) and a
            // Run_Pause event labelled Resume is sent. If revive was used, the revive panel shows
            // instead. With a popup open, nothing else happens.
            case ClickType.Resume:




		        GameManager.instance.countdown1.SetActive(false);
		        GameManager.instance.countdown2.SetActive(false);
		        GameManager.instance.countdown3.SetActive(false);
		    if (!GUIManager.ispopupOn)
		    {
		        // isReviveUsed is set by ReviveYes, so a resume after choosing to buy revive
		        // tokens brings the revive panel back instead of continuing the run.
		        if (!GUIManager.instance.isReviveUsed)
		        {
					GUIManager.instance.TogglePauseMenu(false);
		            GameManager.instance.pauseGame(false, true, true);
		                    RGAnalyticsManager.SendEvent_LittleSingham("Run_Pause",(DataManager.instance.GetProgressionLevel()+1).ToString(),DataManager.instance.getScore(false).ToString(),DataManager.instance.GetReviveCount().ToString(),"","",DataManager.instance.GetActiveDailyChallengePickedUpWord().Length.ToString(),GameManager.TotalGamesPlayed.ToString(),"Resume");




		        }
		        else
		        {
		            GameManager.instance.sRevivePanel_Show();
		        }

            }
            break;

            // The revive panel is hidden and the obstacle-revive event sent before the token
            // check, so both happen whether or not the revive goes ahead.
            case ClickType.Revive:



		        GUIManager.instance.revivePanel.gameObject.SetActive(false);
		        RGAnalyticsManager.SendEvent_LittleSingham("Run_Obstacle_Revives",(DataManager.instance.GetProgressionLevel()+1).ToString(),DataManager.instance.getScore(false).ToString(),DataManager.instance.GetReviveCount().ToString(),"",RGAnalyticsManager.LastCollidedObstacleName,DataManager.instance.GetActiveDailyChallengePickedUpWord().Length.ToString(),GameManager.TotalGamesPlayed.ToString());

		            // Revives only if the player holds at least ReviveNeedCount tokens. Otherwise
		            // the shortfall is computed below: need 3 with 1 held gives Diff 2, which the
		            // insufficient-tokens popup shows.
		            if (DataManager.instance.GetReviveCount() >= GameManager.instance.ReviveNeedCount)
                {
			        GameManager.instance.ActivateRevive (false);

			        LittleKrishnaManager.Revive_Count++;

			        // Analytics



			        int iReviveTimesUsed =  PlayerPrefs.GetInt("ReviveUsed");
			        PlayerPrefs.SetInt("ReviveUsed" , ++iReviveTimesUsed);


					RGAnalyticsManager.SendEvent_LittleSingham("Revive_Popup","Revive","",DataManager.instance.GetReviveCount().ToString(),"","","",GameManager.TotalGamesPlayed.ToString(),"","","","Sink","3",GameManager.instance.ReviveNeedCount.ToString(),PlayerPrefs.GetInt("ReviveUsed").ToString() );

		           // The test is "25 or more", so every revive from the 25th on calls
		           // UnlockAchievement again. How repeat unlocks are handled is left to
		           // GPGSManager.
		           if (PlayerPrefs.GetInt("ReviveUsed") >= 25)
                    {
		                GPGSManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID");
		            }

                }
                else
                {
                    GameManager.instance.isReviveActive = false;

		            GameManager.instance.pauseGame(true, true, false);
		            // Recording revivePanel here is what makes GotoSpecificPanel pause the game
		            // again and reopen the revive panel when the player leaves the store.
		            GUIManager.instance.CallBack_Object = GUIManager.instance.revivePanel;

		            UIManager.Instance.SetActiveBlackTilt(false);
		            int Diff = GameManager.instance.ReviveNeedCount - DataManager.instance.GetReviveCount();


                    GUIManager.instance.ShowInsufficientCurrencyPopup(InsufficientType.Tokens,Diff,true);
                }
                break;
			// Marks revive as used before closing the popup and opening the token store. Resume
			// and the other back paths read that flag later.
			case ClickType.ReviveYes:
                    GUIManager.instance.isReviveUsed = true;
                    GUIManager.PopupObject.transform.ActiveRecursively(false);
                    GUIManager.ispopupOn = false;
                    GUIManager.instance.ShowStoreNaans_Revive();
                break;
            // Flips the tutorial flag by passing the opposite of showTutorial.
            case ClickType.ToggleTutorial:
                if (GameManager.instance.showTutorial)
                {
                    GameManager.instance.toggleTutorial(false);
                }
                else
                {
                    GameManager.instance.toggleTutorial(true);
                }
                break;

            case ClickType.Missions:
                GUIManager.instance.showGUI(GUIState.Missions);
                break;

            // Setting the source to MAINMENU means BackFromMissionCompletePanel and
            // OnMissionCompletionNextButtonEvent treat this panel as opened from the menu, not
            // mid-run.
            case ClickType.OnClickMission:
				FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_HomeTap ( A_HomeTap.Missions );
                MissionCompletePanel._Source = MissionCompletePanel.eSourceType.MAINMENU;
            	GUIManager.instance.HideMissionCompletePanel(true);
                GUIManager.instance.showGUI(GUIState.MissionComplete);
                RGAnalyticsManager.SendEvent_LittleSingham("Main_Menu","Missions");
                break;

            // Both store exits close the store and clear its item preview before moving on: this
            // one to the main menu, EndGameFromStore below to the end screen.
            case ClickType.MainMenuFromStore:
                GameManager.instance.showStore(false);
                GUIManager.instance.removeStoreItemPreview();
                GameManager.instance.backToMainMenu(false);
                if (DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonBack); }
                break;

            case ClickType.EndGameFromStore:
                GameManager.instance.showStore(false);
                GUIManager.instance.removeStoreItemPreview();
                GUIManager.instance.showGUI(GUIState.EndGame);
                break;

            // Works only with stock left and a run active. The boost is activated and one is
            // spent. The mega head start, head start, score booster and hoverboard buttons are all
            // hidden, and the used counter goes up by one.
            case ClickType.ActivateMegaHeadStart:
                if (DataManager.instance.GetMegaHeadStartCount() > 0 && GameManager.instance.gameActive)
                {
                    PowerUpManager.instance.ActivateSpecialPowerUp(SpecialPowerUpTypes.MegaHeadStart);
                    // The count is decremented after activation. With zero stock the whole block
                    // is skipped, and the press gives no feedback beyond the press sound.
                    DataManager.instance.UpdateMegaHeadStartCount(-1);
                    GUIManager.instance.inGameRightPanel_MegaHeadStart.transform.ActiveRecursively(false);
                    GUIManager.instance.inGameRightPanel_HeadStart.transform.ActiveRecursively(false);
                    GUIManager.instance.inGameRightPanel_ScoreBooster.transform.ActiveRecursively(false);
                    GUIManager.instance.activateObject(GUIManager.instance.inGameRightPanel_Hoverboard, false);

                    DataManager.instance.SetUsedMegaHeadStartCount(DataManager.instance.GetUsedMegaHeadStartCount() + 1);
                }
                break;

            case ClickType.ActivateHeadStart:
                if (DataManager.instance.GetHeadStartCount() > 0 && GameManager.instance.gameActive)
                {
                    PowerUpManager.instance.ActivateSpecialPowerUp(SpecialPowerUpTypes.HeadStart);
                    DataManager.instance.UpdateHeadStartCount(-1);
                    GUIManager.instance.inGameRightPanel_MegaHeadStart.transform.ActiveRecursively(false);
                    GUIManager.instance.inGameRightPanel_HeadStart.transform.ActiveRecursively(false);
                    GUIManager.instance.inGameRightPanel_ScoreBooster.transform.ActiveRecursively(false);
                    GUIManager.instance.activateObject(GUIManager.instance.inGameRightPanel_Hoverboard, false);

                    DataManager.instance.SetUsedHeadStartCount(DataManager.instance.GetUsedHeadStartCount() + 1);
                }
                break;

            // Same guard as the head starts. It also plays the speed-boost sound, and it keeps no
            // used-count.
            case ClickType.ActivateScoreBooster:
                if (DataManager.instance.GetScoreBoosterCount() > 0 && GameManager.instance.gameActive)
                {
                    GameManager.instance.activatePowerUp(PowerUpTypes.ScoreBooster, true);
                    AudioManager.instance.playSoundEffect(SoundEffects.SpeedBoost);
                    DataManager.instance.UpdateScoreBoosterCount(-1);
                    GUIManager.instance.inGameRightPanel_MegaHeadStart.transform.ActiveRecursively(false);
                    GUIManager.instance.inGameRightPanel_HeadStart.transform.ActiveRecursively(false);
                    GUIManager.instance.inGameRightPanel_ScoreBooster.transform.ActiveRecursively(false);
                    GUIManager.instance.activateObject(GUIManager.instance.inGameRightPanel_Hoverboard, false);
                }
                break;

            // The hoverboard checks only for an active run, not for a stock count, then hides the
            // same four buttons.
            case ClickType.ActivateHoverBoard:
                if (GameManager.instance.gameActive)
                {
                    GameManager.instance.activatePowerUp(PowerUpTypes.HoverBoard, true);
                    GUIManager.instance.inGameRightPanel_MegaHeadStart.transform.ActiveRecursively(false);
                    GUIManager.instance.inGameRightPanel_HeadStart.transform.ActiveRecursively(false);
                    GUIManager.instance.inGameRightPanel_ScoreBooster.transform.ActiveRecursively(false);
                    GUIManager.instance.activateObject(GUIManager.instance.inGameRightPanel_Hoverboard, false);
                }
                break;


            // playAutomatically is set to true before the panel is shown, so its default animation
            // plays when the panel activates. ToggleAboutUsToSettings sets it to false so the
            // return from About shows the panel without replaying it.
            case ClickType.Settings:
                    if (GUIManager.instance.settingsPanel.GetComponent<Animation>() != null)
                    {
                        GUIManager.instance.settingsPanel.GetComponent<Animation>().playAutomatically = true;
                    }
                    GUIManager.instance.showGUI(GUIState.Settings);
			             FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_HomeTap ( A_HomeTap.Settings );
				RGAnalyticsManager.SendEvent_LittleSingham("Main_Menu","Settings");
                break;

            // The pause-menu path to settings. Unlike the Settings case, it sends a Run_Pause
            // event that carries the lap percentage in LevelProgress.
            case ClickType.Pause_Settings:

			FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_HomeTap ( A_HomeTap.Settings );
                    if (GUIManager.instance.settingsPanel.GetComponent<Animation>() != null)
                    {
                        GUIManager.instance.settingsPanel.GetComponent<Animation>().playAutomatically = true;
                    }

                RGAnalyticsManager.SendEvent_LittleSingham("Run_Pause",(DataManager.instance.GetProgressionLevel()+1).ToString(),DataManager.instance.getScore(false).ToString(),DataManager.instance.GetReviveCount().ToString(),LevelProgress,"",DataManager.instance.GetActiveDailyChallengePickedUpWord().Length.ToString(),GameManager.TotalGamesPlayed.ToString(),"Settings");



                GUIManager.instance.showGUI(GUIState.Settings);
                break;


            // Returning from About clears playAutomatically first, so the settings animation does
            // not replay.
            case ClickType.ToggleAboutUsToSettings:

                if (GUIManager.instance.settingsPanel.GetComponent<Animation>() != null)
                {
                    GUIManager.instance.settingsPanel.GetComponent<Animation>().playAutomatically = false;
                }

                GUIManager.instance.showGUI(GUIState.Settings);
                break;

            // Ignored while a popup is open. Otherwise settings are hidden. With no run active the
            // main menu shows; mid-run the game is paused again and the pause menu shown, because
            // settings can be opened from either place.
            case ClickType.BackFromSettings:
	            if(!GUIManager.ispopupOn)
	            {
	                GUIManager.instance.hideSettings();

	                if (DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonBack); }

	                if (!GameManager.instance.isGameActive())
	                {
	                    GUIManager.instance.showGUI(GUIState.MainMenu);
	                }
	                else
	                {
	                    GameManager.instance.pauseGame(true, true, false);
	                    GUIManager.instance.TogglePauseMenu(true);
	                }
	            }
                break;

            // Order: hide selection, play the back sound, show MainMenu, then startGame(false) and
            // backToMainMenu(false).
            case ClickType.BackFromCharacterSelection:
                GUIManager.instance.hideCharacterSelection();
                if (DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonBack); }
                GUIManager.instance.showGUI(GUIState.MainMenu);
                GameManager.instance.startGame(false);
                GameManager.instance.backToMainMenu(false);
            break;
			
			// Same return rule as BackFromSettings: the main menu with no run active, otherwise
			// the pause menu again. With a popup open it only prints a log line.
			case ClickType.BackFromDailyChallenge:
				
				if(!GUIManager.ispopupOn)
				{
					GUIManager.instance.hideDailyChallenge();
					if (DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonBack); }
					if (!GameManager.instance.isGameActive())
					{
						GUIManager.instance.showGUI(GUIState.MainMenu);
					}
					else
					{
						GameManager.instance.pauseGame(true, true, false);
						GUIManager.instance.TogglePauseMenu(true);
					}
					
					
				}
				else
				{
					print("there is a pop up");
				}
				
				
			break;
			
            // Hides the rate-us panel and plays the back sound. Nothing else changes.
            case ClickType.BackFromRateUsPanel:
                GUIManager.instance.hideRateUsPanel();
                if (DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonBack); }
                break;

            case ClickType.MainMemuLeft:
                GUIManager.instance.showMainMenuLeftPanel();
                break;

            case ClickType.Achievements:
                GUIManager.instance.ShowAchiements();
                break;

            // Offline shows the no-network text in the shared popup. Online, a logged-in player
            // without publish permission is asked for it, and a logged-out player is sent to read
            // login. Achievements open straight away in both online cases, without waiting for the
            // login to finish.
            case ClickType.AchievementsFBYes:
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    GUIManager.instance.ShowFullyUpgradePopup(true);
                    GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.text = Globals.GetText("No_Network_Connection");
                }
                else
                {
                    if (FacebookSDKManager.Instance.IsSessionValid())
                    {
                        // isPublishPermissionDenied defaults to 0 when missing. Any other stored
                        // value skips the publish-permission request.
                        if (PlayerPrefs.GetInt("isPublishPermissionDenied", 0) == 0 && !FacebookSDKManager.Instance.HasGrantedPublishPermission())
                        {
                            FacebookSDKManager.Instance.LoginWithPublishPermission();
                        }
                    }
                    else
                    {
                        FacebookSDKManager.Instance.LoginWithReadPermissions(new List<string>() { "user_friends" });
                    }
                    GUIManager.instance.ShowAchiements();
                }
                break;

            // Minors go straight to the leaderboards, with no network check, no Facebook popup and
            // no analytics. Everyone else needs a network to get the Facebook popup and sends the
            // two home-tap events whether online or offline.
            case ClickType.Leaderboards:
				if (AgeGate.AgeGateManager.IsMinor) {
					GUIManager.instance.ShowLeaderboards ();
				} else {
					if (Application.internetReachability == NetworkReachability.NotReachable) {
						GUIManager.instance.ShowFullyUpgradePopup (true);
						GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp> ().m_desc.text = Globals.GetText ("No_Network_Connection");
					} else {
						GUIManager.instance.ShowFacebookPopUp ();
					}
					FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_HomeTap ( A_HomeTap.Leaderboard );
					RGAnalyticsManager.SendEvent_LittleSingham("Main_Menu","Leaderboard");
				}

                break;

            // Null-safe close of the current popup, then the Facebook login screen. The flag is
            // cleared even when there was no popup object.
            case ClickType.ShowLeaderboard:
                if (GUIManager.PopupObject != null)
                {
                    GUIManager.PopupObject.transform.ActiveRecursively(false);
                }
                GUIManager.ispopupOn = false;
                GUIManager.instance.showFacebookLoginScreen();
                break;

            case ClickType.BackFromMainMenuLeft:
                if (DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonBack); }
                GUIManager.instance.hideMainMenuLeftPanel();
                GameManager.instance.backToMainMenu(false);
                break;

            // Ignored completely while the mystery box reward panel is open. The return also skips
            // the press sound.
            case ClickType.BackFromStore:
		if(GUIManager.IsmysteryboxRewardPanelOpen)
		{
			return;
		}

                if (!GUIManager.ispopupOn)
                {
                     // This flag is set by BuyNow and BuyNowInsideShop when coins ran short.
                     // Leaving the coin store then reopens the clothes store once and clears the
                     // flag.
                     if (GUIManager.instance.shouldGetBackToClothsStore)
                    {
                        GUIManager.instance.ShowStoreCloths();
                        GUIManager.instance.shouldGetBackToClothsStore = false;
                    }
                    else if (GUIManager.instance.isinClothStore)
                    {
						// Inside the clothes store, back leaves only when the pant, shirt and shoe
						// at index 0 are all stored as bought (value 1). Otherwise the press falls
						// through to the press sound and the player stays.
						int pant = 0;
						int shirt = 0;
						int shoes = 0;
						if(PlayerPrefs.GetInt("PantBought_" + pant) == 1
							&& PlayerPrefs.GetInt("ShirtBought_" + shirt) == 1
							&& PlayerPrefs.GetInt("ShoesBought_" + shoes) == 1)
						{
							GotoSpecificPanel ();
							return;
						}
                    }
                    else
                    {

						// The interstitial and the back sound both sit inside the SFX check. The
						// ad also needs ShowAds, and its analytics event is sent only when an
						// interstitial is available. GotoSpecificPanel runs afterwards either way.
						if(DataManager.instance.getSFXState())
						{
							if(DataManager.instance.ShowAds())
							{
								if(RGAdSupportManager.IsInterstitialAvailable(RGAdSupportManager.MAIN_MENU))	FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Watch_Ad("Interstitial",RGAdSupportManager.MAIN_MENU);
								RGAdSupportManager.ShowInterstitialAd(RGAdSupportManager.MAIN_MENU);
							}
							AudioManager.instance.playSoundEffect(SoundEffects.ButtonBack);
						}
						GotoSpecificPanel ();

                    }
                }
                else
                {
                    // With a popup open, back only closes it.
                    GUIManager.PopupObject.transform.ActiveRecursively(false);
                    GUIManager.ispopupOn = false;
                }

            break;

            case ClickType.StoreClothes:
                GUIManager.instance.ShowStoreCloths();
                break;

            case ClickType.StoreSecrectBox:
                GUIManager.instance.ShowStoreSecretBox();
                break;

            // Switches the open store to the coins tab and scrolls to it, without changing GUI
            // state.
            case ClickType.StoreNaans:
		StorePanel.instance._estore = StorePanel.eStore.COINS;
               	StorePanel.instance.UpdateScrollPosition(StorePanel.eStore.COINS);
               	RGAnalyticsManager.SendEvent_LittleSingham("Shop","Store");
                break;

            // Used from popups that point to the coin store. The return target is recorded first:
            // the MissionComplete state gives missionCompletedPanel, and Pause with a visible
            // pause panel gives pausePanel, with the pause menu toggled off. Any other state
            // leaves CallBack_Object unchanged.
            case ClickType.PopUpToStoreNaans:
                DisablePopUp();
                if (GUIManager.instance.guiState == GUIState.MissionComplete)
                {
                    GUIManager.instance.CallBack_Object = GUIManager.instance.missionCompletedPanel;
                }
                else if (GUIManager.instance.guiState == GUIState.Pause && GUIManager.instance.pausePanel.activeInHierarchy)
                {
                    GUIManager.instance.CallBack_Object = GUIManager.instance.pausePanel;
                    GUIManager.instance.TogglePauseMenu(false);
                }

                GUIManager.instance.activateObject(GUIManager.instance.CharacterSelectionPanel, false);
                GUIManager.instance.activateObject(GUIManager.instance.missionCompletedPanel, false);

                // Store is entered only if it is neither the current state nor already active, so
                // a press from inside the store does not re-run showGUI. The COINS tab is then
                // selected and activated either way.
                if (GUIManager.instance.guiState != GUIState.Store && !StorePanel.instance.gameObject.activeInHierarchy)
                    GUIManager.instance.showGUI(GUIState.Store);

                StorePanel.instance._estore = StorePanel.eStore.COINS;
                StorePanel.instance.ActivatePanel();
                break;


            case ClickType.TapjoyOffers:
                break;
		
		// Opens the store from the main menu only when a network is reachable, otherwise shows the
		// error popup.
		case ClickType.TapjoyOffersFromMainMenu:
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
					GUIManager.bStoreFromEndGameScreen = false;
               	  GUIManager.instance.showGUI(GUIState.Store);
                	GUIManager.instance.CallBack_Object = GUIManager.instance.mainMenuPanel;
                }
                else
                {
                    GUIManager.instance.ShowErrorPopUp();
                }
                break;

            // Switching happens only if another tab is showing. Repeat taps on the current tab
            // refresh nothing and send no second analytics event.
            case ClickType.StorePowerUps:
                if (StorePanel.instance._estore != StorePanel.eStore.ONE_TIME_USE)
                {
                    StorePanel.instance._estore = StorePanel.eStore.ONE_TIME_USE;
				   StorePanel.instance.UpdateScrollPosition(StorePanel.eStore.ONE_TIME_USE);
                    StoreData.instance.currentCoins.text = DataManager.instance.GetTotalCoins().ToString();
                    StoreData.instance.UpdateData();
				RGAnalyticsManager.SendEvent_LittleSingham("Shop","Single_Use");
                }
                break;

            // Same as StorePowerUps for the UPGRADE tab, but it does not call
            // StoreData.UpdateData.
            case ClickType.StoreUpgrades:
                if (StorePanel.instance._estore != StorePanel.eStore.UPGRADE)
                {
                    StorePanel.instance._estore = StorePanel.eStore.UPGRADE;
				   StorePanel.instance.UpdateScrollPosition(StorePanel.eStore.UPGRADE);
                    StoreData.instance.currentCoins.text = DataManager.instance.GetTotalCoins().ToString();
				RGAnalyticsManager.SendEvent_LittleSingham("Shop","Upgrade");
                }
                break;
            // Delegates entirely to GameManager.ClearReviveTimer.
            case ClickType.ClearReviveTimer:
                GameManager.instance.ClearReviveTimer();
                break;

            case ClickType.About:
					RGAnalyticsManager.SendEvent_LittleSingham("Setting","About");
					DebugUtils.Log("RGA Settings About fired");
                GUIManager.instance.showAboutPanel();

                break;

            case ClickType.Credits:
                GUIManager.instance.showCreditsPanel();
                break;

            // When an EULA popup instance exists and is showing, back is swallowed. Otherwise both
            // branches do the same thing: back sound, font update, then the main menu if no run is
            // active, or the pause menu with About hidden mid-run.
            case ClickType.BackFromAbout:
                #region Disclaimer_code
                if (PopUp_Eula.instance != null)
                {
                    if (!PopUp_Eula.instance.gameObject.activeInHierarchy)
                    {
                        if (DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonBack); }



						GameManager.instance.UpdateFont();

                        if (!GameManager.instance.isGameActive())
                        {
                            GUIManager.instance.showGUI(GUIState.MainMenu);
                        }
                        else
                        {
                            GameManager.instance.pauseGame(true, true, false);
                            GUIManager.instance.TogglePauseMenu(true);
                            GUIManager.instance.AboutUsPanel.gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    if (DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonBack); }



					GameManager.instance.UpdateFont();

                    if (!GameManager.instance.isGameActive())
                    {
                        GUIManager.instance.showGUI(GUIState.MainMenu);
                    }
                    else
                    {
                        GameManager.instance.pauseGame(true, true, false);
                        GUIManager.instance.TogglePauseMenu(true);
                        GUIManager.instance.AboutUsPanel.gameObject.SetActive(false); 
                    }
                }
                #endregion
                break;

            // Opens the upgrades screen with no checks.
            case ClickType.Upgrades:
                GUIManager.instance.showGUI(GUIState.Upgrade);
               
                break;

            // The back sound plays before the popup check, so it also plays when the press only
            // closes a popup.
            case ClickType.BackFromUpgrades:

                if (DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonBack); }

                if (!GUIManager.ispopupOn)
                {
                    GUIManager.instance.hideUpgradesScreen();
                }
                else
                {
                    GUIManager.PopupObject.transform.ActiveRecursively(false);
                    GUIManager.ispopupOn = false;
                }

                break;

            // When ads are enabled, the banner is destroyed before the leaderboard closes. Loading
            // is then hidden, the leaderboard closed and the font updated.
            case ClickType.BackFromLeaderboard:

				if(DataManager.instance.ShowAds())
				{
					RGAdmobManager.Instance.DestroyBannerAd();
				}

                if (DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonBack); }
                GUIManager.instance.ShowLeaderboardLoading(false, true);
                GUIManager.instance.HideLeaderboard();
                GameManager.instance.UpdateFont();
                break;

            // Plays the back sound when SFX is on, then hides the weekly challenge screen.
            case ClickType.BackFromWeeklyChallenge:

				if (DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonBack); }
				GUIManager.instance.HideWeeklyChallengeScreen();
				break;

            case ClickType.BackFromAchievements:

                if (DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonBack); }
                GUIManager.instance.HideAchievements();
                break;

            case ClickType.BackFromMissions:

                if (DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonBack); }

                if (!GUIManager.ispopupOn)
                {
                    GUIManager.instance.HideMissions();
                }
                else
                {
                    GUIManager.PopupObject.transform.ActiveRecursively(false);
                    GUIManager.ispopupOn = false;
                }

                break;

            // With a popup open, nothing happens beyond the back sound. Otherwise popped picks the
            // path: popped runs the mission-completion next flow, and not popped closes the panel
            // to the main menu unless the source is INGAME, where it does nothing.
            case ClickType.BackFromMissionCompletePanel:

                if (DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonBack); }

                if (!GUIManager.ispopupOn)
                {
					if(!MissionCompletePanel.instance.popped)
					{
						// A panel shown during a run (source INGAME) is not closed by back when it
						// was not popped.
						if(MissionCompletePanel._Source != MissionCompletePanel.eSourceType.INGAME)
						{
							GUIManager.instance.HideMissionCompletePanel(false);
							GUIManager.instance.showGUI(GUIState.MainMenu);
						}
					}
					else
					{
						OnMissionCompletionNextButtonEvent();
					}
					// popped is cleared after either path, so the next back press on this panel is
					// treated as not popped.
					MissionCompletePanel.instance.popped = false;
                    
                }



                break;

            case ClickType.BackFromProfile:

                if (DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonBack); }
                GUIManager.instance.HideStats();
                break;

            // A cost of -1 selects the character without charging. Otherwise a cost above total
            // coins shows the shortfall: cost 1000 with 600 coins gives 400. Enough coins are
            // deducted, the character is purchased and the coin label refreshed. A purchase does
            // not select the character here.
            case ClickType.Character:
                int clicked_character = DataManager.instance.GetHighLightedCharacter();
                int clicked_cost = DataManager.instance.getCharacterCost(clicked_character);
				if(DataManager.instance.getCharacterCost(clicked_character) == -1)
				{
					DataManager.instance.setSelectedCharacter(clicked_character);
				}
				else if(DataManager.instance.GetTotalCoins() < clicked_cost)
				{
					int diff = clicked_cost - DataManager.instance.GetTotalCoins();
					GUIManager.instance.ShowInsufficientCurrencyPopup (InsufficientType.Coins, diff,false);
				}
				else
				{
					DataManager.instance.adjustTotalCoins(-clicked_cost);
					DataManager.instance.purchaseCharacter(clicked_character);
					StoreData.instance.currentCoins.text = DataManager.instance.GetTotalCoins().ToString();
				}
                break;


            // Runs the badge, rate-us and level-up chain in OnMissionCompletionNextButtonEvent.
            case ClickType.MissionCompletionNextButton:
                OnMissionCompletionNextButtonEvent();
                break;

            // After a badge screen, shows LevelUp when another level-up is pending, otherwise the
            // end screen.
            case ClickType.BadgeUnlockNext:
                if (MissionManager.instance.IsLevelUp())
                {
                    GUIManager.instance.showGUI(GUIState.LevelUp);
                }
                else
                {
                    GUIManager.instance.showGUI(GUIState.EndGame);
                }
                break;

            // Spends the stars required for the current level, adds that level's bonus coins, then
            // increments the progression level. bonusCoins is read before the increment, so the
            // event reports the bonus just collected, while its level field, read after, shows the
            // new level one-based.
            case ClickType.LevelUpCollect:
                DataManager.instance.UpdateStarCount(-LevelUpManager.instance.GetNumberOfStarsRequiredforCurrenLevel());
                int bonusCoins = LevelUpManager.instance.GetBonusCoinsForCurrentLevel();
                DataManager.instance.adjustTotalCoins(LevelUpManager.instance.GetBonusCoinsForCurrentLevel());
                DataManager.instance.IncrementProgressionLevel();
			RGAnalyticsManager.SendEvent_LittleSingham("Level_Up",(DataManager.instance.GetProgressionLevel()+1).ToString(),"","","","","","","","","","Source","1",bonusCoins.ToString(),(DataManager.instance.GetTotalCoins() - DataManager.instance.getLevelCoins()).ToString());
                MissionManager.instance.IsMissionCompleted = false;
                // The head of MissionProgressionList is removed only when another entry remains,
                // so the list is never emptied here. With a single entry, that entry stays at the
                // front.
                if (MissionManager.instance.MissionProgressionList.Count > 1)
                {
                    MissionManager.instance.MissionProgressionList.RemoveAt(0);
                }

                #region ANALYTICS_MISSION_UPDATE
                // Fetches the next missions after the progression list has moved on.
                MissionManager.instance.GetNextMissions();
                #endregion


                DataManager.instance.IncrementCurrentMissionsCompleted(-3);
                Debug.LogError(MissionCompletePanel._Source);
                // A paused run goes back to the pause menu. Otherwise an INGAME source shows
                // MissionComplete when another level-up is pending and the end screen when not.
                // Any other source shows MissionComplete.
                if (GameManager.instance._gamePaused)
                {
                    GUIManager.instance.HideLevelUpPanel();
                    GUIManager.instance.TogglePauseMenu(true);
                    GUIManager.instance.showGUI(GUIState.Pause);
                }
                else
                {
                    if (MissionCompletePanel._Source == MissionCompletePanel.eSourceType.INGAME)
                    {
                        if (MissionManager.instance.IsLevelUp())
                        {
                            GUIManager.instance.showGUI(GUIState.MissionComplete);
                        }
                        else
                        {
                            GUIManager.instance.showGUI(GUIState.EndGame);
                        }
                    }
                    else
                    {
                        GUIManager.instance.showGUI(GUIState.MissionComplete);
                    }
                }
                break;

            // Fetches the next missions and goes to the end screen.
            case ClickType.LevelNextNext:
                MissionManager.instance.GetNextMissions();
                GUIManager.instance.showGUI(GUIState.EndGame);
                break;

            // The return target follows whichever panel is active, with upgrades checked before
            // missions and the main menu as the fallback. It is recorded before the coin store
            // opens.
            case ClickType.RealMoneyPurchase:
                if (GUIManager.instance.upgradesPanel.activeInHierarchy)
                {
                    GUIManager.instance.CallBack_Object = GUIManager.instance.upgradesPanel;
                }
                else if (GUIManager.instance.missionsPanel.activeInHierarchy)
                {
                    GUIManager.instance.CallBack_Object = GUIManager.instance.missionsPanel;
                }
                else
                {
                    GUIManager.instance.CallBack_Object = GUIManager.instance.mainMenuPanel;
                }
                GUIManager.instance.ShowStoreNaans();
                break;

            // The three skip buttons map to active mission indices 0, 1 and 2 in BuyMission.
            case ClickType.BuyMission1:
                BuyMission(0);
                break;

            case ClickType.BuyMission2:
                BuyMission(1);
                break;

            case ClickType.BuyMission3:
                BuyMission(2);
                break;

            // The cost text is parsed with int.Parse, which throws FormatException on non-numeric
            // text. With enough coins, the level is raised and the status refreshed before
            // anything is charged. Short on coins, the difference is shown: cost 500 with 320
            // coins gives 180.
            case ClickType.Upgrade1:
                int Cost = int.Parse(UpgradeData.instance.upgradeDataItem[0].getCost());
	                if (DataManager.instance.GetTotalCoins() >= Cost)
                {
                    UpgradeData.instance.upgradeDataItem[0].incrementUpgradeLevel();
                    UpgradeData.instance.UpdateUgradeStatus(0);
                    // Charging and both analytics events happen only when the parsed cost is not
                    // -1. A cost of -1 passes the balance check for any non-negative total, so the
                    // level is raised without coins being taken.
                    if (Cost != -1)
                    {
                        DataManager.instance.adjustTotalCoins(-Cost);
                        DataManager.instance.SpentCoinOnShopping(Cost);
                        #region ANALYTICS_ITEM_UPGRADE_SUCCESS

                        FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_PowerupUpgrade(UpgradeData.instance.upgradeDataItem[0].getProductName(), UpgradeData.instance.upgradeDataItem[0].getUpgradelevel(), "Successful" );
                        
                        #endregion

                        #region ANALYTICS_REVENUE_SINK_UPGRADE_POWERUPS
						 RGAnalyticsManager.SendEvent_LittleSingham("Upgrade",UpgradeData.instance.upgradeDataItem[0].getProductName(),UpgradeData.instance.upgradeDataItem[0].getUpgradelevel().ToString(),"","","","","","","","","Sink","1",Cost.ToString(),DataManager.instance.GetTotalCoins().ToString());
                        #endregion
                    }
                    StorePanel.instance.CoinUpdate();
                }
                else
                {
                        #region ANALYTICS_ITEM_UPGRADE_SUCCESS
						// The insufficient-balance event carries the level unchanged, because
						// nothing was incremented on this path.
						int itemUpgradelevel = UpgradeData.instance.upgradeDataItem [0].getUpgradelevel ();
						FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_PowerupUpgrade (UpgradeData.instance.upgradeDataItem [0].getProductName (),itemUpgradelevel , "Insufficient_Balance");
                        #endregion

				    int diff = Cost - DataManager.instance.GetTotalCoins();
				    GUIManager.instance.ShowInsufficientCurrencyPopup(InsufficientType.Coins,diff,false);

                }


                break;

            // Same flow as Upgrade1 for upgrade item index 1.
            case ClickType.Upgrade2:
                int Cost2 = int.Parse(UpgradeData.instance.upgradeDataItem[1].getCost());
                if (DataManager.instance.GetTotalCoins() >= Cost2)
                {
                    UpgradeData.instance.upgradeDataItem[1].incrementUpgradeLevel();
                    UpgradeData.instance.UpdateUgradeStatus(1);
                    if (Cost2 != -1)
                    {
                        DataManager.instance.adjustTotalCoins(-Cost2);
                        DataManager.instance.SpentCoinOnShopping(Cost2);
                        #region ANALYTICS_ITEM_UPGRADE_SUCCESS

					FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_PowerupUpgrade(UpgradeData.instance.upgradeDataItem[1].getProductName(), UpgradeData.instance.upgradeDataItem[1].getUpgradelevel(), "Successful" );

                        #endregion

                        #region ANALYTICS_REVENUE_SINK_UPGRADE_POWERUPS
						RGAnalyticsManager.SendEvent_LittleSingham("Upgrade",UpgradeData.instance.upgradeDataItem[1].getProductName(),UpgradeData.instance.upgradeDataItem[1].getUpgradelevel().ToString(),"","","","","","","","","Sink","1",Cost2.ToString(),DataManager.instance.GetTotalCoins().ToString());
                        #endregion
                    }
                    StorePanel.instance.CoinUpdate();
                }
                else
                {
                        #region ANALYTICS_ITEM_UPGRADE_SUCCESS
					int itemUpgradelevel = UpgradeData.instance.upgradeDataItem [1].getUpgradelevel ();
					FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_PowerupUpgrade (UpgradeData.instance.upgradeDataItem [1].getProductName (),itemUpgradelevel , "Insufficient_Balance");
                        #endregion

                    int diff = Cost2 - DataManager.instance.GetTotalCoins();
				  GUIManager.instance.ShowInsufficientCurrencyPopup(InsufficientType.Coins,diff,false);

                }
                break;

            // Same flow as Upgrade1 for upgrade item index 2. Here the success event reads the
            // level into a local first.
            case ClickType.Upgrade3:
                 int Cost3 = int.Parse(UpgradeData.instance.upgradeDataItem[2].getCost());
                  if (DataManager.instance.GetTotalCoins() >= Cost3)
                {
                    UpgradeData.instance.upgradeDataItem[2].incrementUpgradeLevel();
                    UpgradeData.instance.UpdateUgradeStatus(2);
                    if (Cost3 != -1)
                    {
                        DataManager.instance.adjustTotalCoins(-Cost3);
                        DataManager.instance.SpentCoinOnShopping(Cost3);
                        #region ANALYTICS_ITEM_UPGRADE_SUCCESS
					int itemUpgradelevel = UpgradeData.instance.upgradeDataItem [2].getUpgradelevel ();
					FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_PowerupUpgrade (UpgradeData.instance.upgradeDataItem[2].getProductName(), itemUpgradelevel, "Successful" );
                        #endregion

                        #region ANALYTICS_REVENUE_SINK_UPGRADE_POWERUPS
						RGAnalyticsManager.SendEvent_LittleSingham("Upgrade",UpgradeData.instance.upgradeDataItem[2].getProductName(),UpgradeData.instance.upgradeDataItem[2].getUpgradelevel().ToString(),"","","","","","","","","Sink","1",Cost3.ToString(),DataManager.instance.GetTotalCoins().ToString());
                        #endregion
                    }
                    StorePanel.instance.CoinUpdate();
                }
                else
                {
                        #region ANALYTICS_ITEM_UPGRADE_SUCCESS
					int itemUpgradelevel = UpgradeData.instance.upgradeDataItem [2].getUpgradelevel ();
					FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_PowerupUpgrade (UpgradeData.instance.upgradeDataItem[2].getProductName(), itemUpgradelevel, "Insufficient_Balance");
                        #endregion

                    int diff = Cost3 - DataManager.instance.GetTotalCoins();
				    GUIManager.instance.ShowInsufficientCurrencyPopup(InsufficientType.Coins,diff,false);

                }
                break;

            // Same flow as Upgrade1 for upgrade item index 3.
            case ClickType.Upgrade4:
                    int Cost4 = int.Parse(UpgradeData.instance.upgradeDataItem[3].getCost());
                    if (DataManager.instance.GetTotalCoins() >= Cost4)
                {
                    UpgradeData.instance.upgradeDataItem[3].incrementUpgradeLevel();
                    UpgradeData.instance.UpdateUgradeStatus(3);
                    if (Cost4 != -1)
                    {
                        DataManager.instance.adjustTotalCoins(-Cost4);
                        DataManager.instance.SpentCoinOnShopping(Cost4);
                        #region ANALYTICS_ITEM_UPGRADE_SUCCESS
					int itemUpgradelevel = UpgradeData.instance.upgradeDataItem [3].getUpgradelevel ();
					FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_PowerupUpgrade (UpgradeData.instance.upgradeDataItem[3].getProductName(), itemUpgradelevel, "Successful" );
                        #endregion

                        #region ANALYTICS_REVENUE_SINK_UPGRADE_POWERUPS
						RGAnalyticsManager.SendEvent_LittleSingham("Upgrade",UpgradeData.instance.upgradeDataItem[3].getProductName(),UpgradeData.instance.upgradeDataItem[3].getUpgradelevel().ToString(),"","","","","","","","","Sink","1",Cost4.ToString(),DataManager.instance.GetTotalCoins().ToString());
                        #endregion
                    }
                    StorePanel.instance.CoinUpdate();
                }
                else
                {
                        #region ANALYTICS_ITEM_UPGRADE_SUCCESS

					int itemUpgradelevel = UpgradeData.instance.upgradeDataItem [3].getUpgradelevel ();
					FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_PowerupUpgrade (UpgradeData.instance.upgradeDataItem[3].getProductName(), itemUpgradelevel, "Insufficient_Balance");

                        #endregion

                    int diff = Cost4 - DataManager.instance.GetTotalCoins();
				    GUIManager.instance.ShowInsufficientCurrencyPopup(InsufficientType.Coins, diff,false);

                }
                break;

            // Same charge and shortfall flow for item index 4, but this item sends no analytics on
            // success or failure.
            case ClickType.Upgrade5:
                    int Cost5 = int.Parse(UpgradeData.instance.upgradeDataItem[4].getCost());
                    if (DataManager.instance.GetTotalCoins() >= Cost5)
                {
                    UpgradeData.instance.upgradeDataItem[4].incrementUpgradeLevel();
                    UpgradeData.instance.UpdateUgradeStatus(4);
                    if (Cost5 != -1)
                    {
                        DataManager.instance.adjustTotalCoins(-Cost5);
                        DataManager.instance.SpentCoinOnShopping(Cost5);
                    }
                    StorePanel.instance.CoinUpdate();
                }
                else
                {
                   int diff = Cost5 - DataManager.instance.GetTotalCoins();
                    GUIManager.instance.ShowInsufficientCurrencyPopup(InsufficientType.Coins,diff,false);
                }
                break;
			
			// If a popup is up, the share error popup is closed first. Offline shows the
			// no-network text. A valid session with a valid login shares the link. Otherwise the
			// first tap registers the login handlers and starts read login.
			case ClickType.facebook:
				Debug.LogError("on faceBook LoginClick");
				if(GUIManager.ispopupOn)
				{
					GUIManager.instance.ShareErrorPopUp (false);
				}
				if(Application.internetReachability != NetworkReachability.NotReachable)
				{
					if(FacebookSDKManager.Instance.IsSessionValid() && FacebookSDKManager.isValidLogin)
					{
						FacebookSDKManager.Instance.ShareLink(GameManager.instance.FShareLink, "#GetGaming","Download this Amazing game and Play as India's youngest super Cop!", GameManager.instance.FShareImage);
					}
					else if(!GameManager.instance.ShareButtonTapped)
					{
						// ShareButtonTapped is set before the handlers are added with +=. While it
						// stays true, repeat taps without a session neither stack duplicate
						// handlers nor start another login.
						GameManager.instance.ShareButtonTapped = true;
						
						GameManager._FBLoginSource = GameManager.eFacebookLoginSource.END_SCREEN;

						FacebookSDKManager.OnLoginSucceded += GameManager.instance.OnLoginSucessFBLinkShare;
						FacebookSDKManager.OnLoginFailed += GameManager.instance.OnLoginFailUnregisterLinkShare;
						FacebookSDKManager.Instance.LoginWithReadPermissions(new List<string>() { "user_friends" });
					}
				}
				else
				{
					GUIManager.instance.ShowFullyUpgradePopup(true);
					GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.text = Globals.GetText("No_Network_Connection");
				}

				  break;
			
				// Closes the badge share error popup if a popup is up. Offline reopens that error
				// popup; online builds the medal message and icon and posts a feed share.
				case ClickType.badgeShare:
				if(GUIManager.ispopupOn)
				{
					GUIManager.instance.BadgeShareErrorPopUp(false);
				}
				if(Application.internetReachability != NetworkReachability.NotReachable)
				{

					// If no medal goal has been reached, neither value is assigned by the loop
					// below.
					string message = string.Empty;
					string icon = string.Empty;

					// Every medal whose goal the shown level has reached overwrites message and
					// icon, so the last matching entry in array order wins.
					for (int i = 0; i < AchievementManager.instance.achievements.Length; i++) {
						switch (AchievementManager.instance.achievements [i].GetId ()) {

						case "Bronze_Medal":
							// The level is compared one-based: progression index 24 counts as 25
							// against the achievement goal.
							if (DataManager.instance.GetProgressionLevel () + 1 >= AchievementManager.instance.achievements [i].GetAchievementGoal ()) {
								message = "The fun has just started, Keep playing and unlock Silver Badge";
								icon = AchievementManager.instance.achievements [i].GetIcon ();
							}
							break;
						case "Silver_Medal":
							if (DataManager.instance.GetProgressionLevel () + 1 >= AchievementManager.instance.achievements [i].GetAchievementGoal ()) {
								message = "The fun has just started, Keep playing and unlock Gold Badge";
								icon = AchievementManager.instance.achievements [i].GetIcon ();
							}
							break;

						case "Gold_Medal":
							if (DataManager.instance.GetProgressionLevel () + 1 >= AchievementManager.instance.achievements [i].GetAchievementGoal ()) {
								message = "The fun has just started, Keep playing and unlock Platinum Badge";
								icon = AchievementManager.instance.achievements [i].GetIcon ();
							}
							break;

						case "Platinum_Medal":
							if (DataManager.instance.GetProgressionLevel () + 1 >= AchievementManager.instance.achievements [i].GetAchievementGoal ()) {
								message = "IN HONOUR OF COMPLETEING 100 LEVELS PLATINUM BADGE AWARDED";
								icon = AchievementManager.instance.achievements [i].GetIcon ();
							}
							break;


						}

					}					
					// Only link, name, caption and picture are read back from the dictionary for
					// the call. The message is passed directly, so the "description" entry is not
					// read here.
					Dictionary<string, object> feedParams = new Dictionary<string, object>()
					{
						{ "link", "https://play.google.com/store/apps/details?id=com.ralletec.littlesinghamrun" },
						{ "name", "BadgeGame"},
						{ "picture", "http://www.badges.example/" + icon + ".png"},
						{ "caption", "BadgeGame"},
						{ "description", message }
					};
	        		FacebookSDKManager.Instance.FeedShare( String.Empty, (string)feedParams["link"], (string)feedParams["name"], (string)feedParams["caption"], message, (string)feedParams["picture"]);
				}
				else
				{
					GUIManager.instance.BadgeShareErrorPopUp(true);
				}

				break;

            
            // Closes the main-menu popup by hiding PopupObject and clearing the flag.
            case ClickType.MainmenupopupNo : 

            GUIManager.PopupObject.transform.ActiveRecursively(false);
            GUIManager.ispopupOn = false;
            break;

            // Sends a Run_Pause event with the lap percentage before showing the confirmation
            // popup for going to the main menu.
            case ClickType.MainMenuPopUp:
            RGAnalyticsManager.SendEvent_LittleSingham("Run_Pause",(DataManager.instance.GetProgressionLevel()+1).ToString(),DataManager.instance.getScore(false).ToString(),DataManager.instance.GetReviveCount().ToString(),LevelProgress,"",DataManager.instance.GetActiveDailyChallengePickedUpWord().Length.ToString(),GameManager.TotalGamesPlayed.ToString(),"Resume");
            GUIManager.instance.ShowMainMenuPopUp();
            break;

            // With no popup open: if an exit interstitial is available and ads are enabled, it is
            // shown and the quit popup waits for OnExitAd. Otherwise the quit popup opens at once.
            // With a popup open, the press only closes it.
            case ClickType.QuitMenuPopUp:
	            if(!GUIManager.ispopupOn)
	            {
					if(RGAdSupportManager.IsInterstitialAvailable(RGAdSupportManager.EXIT)  && DataManager.instance.ShowAds()) FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Watch_Ad("Interstitial",RGAdSupportManager.EXIT);
					if(RGAdSupportManager.IsInterstitialAvailable(RGAdSupportManager.EXIT)  && DataManager.instance.ShowAds())
						RGAdSupportManager.ShowInterstitialAd(RGAdSupportManager.EXIT,OnExitAd);
							else
								GUIManager.instance.ShowQuitPopup();
	            }
	            else
	            {
	                GUIManager.PopupObject.transform.ActiveRecursively(false);
	                GUIManager.ispopupOn = false;
	            }
            break;

			// Turns off the IAP event-log flag if it is set, then closes the popup.
			case ClickType.DisablePopup:
		            RGPluginsLogs.Log("OnClick() :: DisablePopup.......!");
					if(StoreEventListener.isIAPEventLogEnebled)
					{
						StoreEventListener.isIAPEventLogEnebled = false;
					}
						DisablePopUp();
			break;

            // killInitiated makes Application.Quit run once, so repeated presses during shutdown
            // do nothing.
            case ClickType.QuitGame:
                    if (!GameManager.instance.killInitiated)
                    {
                    GUIManager.ispopupOn = false;
                        GameManager.instance.killInitiated = true;
                        Application.Quit();
                    }
                break;

            // Hides this button's own parent rather than PopupObject, then clears the flag and
            // hands control to GameManager.ResetToRevive.
            case ClickType.ReviveNo:
                transform.parent.ActiveRecursively(false);
                GUIManager.ispopupOn = false;
                GameManager.instance.ResetToRevive();
                break;

            // Both rating choices set the rate panel status to true, which stops
            // OnMissionCompletionNextButtonEvent from offering the popup again. Both then continue
            // to LevelUp or the end screen. Only RateUs opens the store page.
            case ClickType.RateUs:
                GUIManager.instance.ShowRateusPopup(false);
                GUIManager.ispopupOn = false;
                DataManager.instance.SetRatePanelStatus(true);
                Application.OpenURL("market://details?id=com.ralletec.littlesinghamrun");
                if (MissionManager.instance.IsLevelUp())
                {
                    GUIManager.instance.showGUI(GUIState.LevelUp);
                }
                else
                {
                    GUIManager.instance.showGUI(GUIState.EndGame);
                }
                break;

            // Same as RateUs without opening the store page. The flag is cleared after the status
            // is saved.
            case ClickType.NeverRate:
                GUIManager.instance.ShowRateusPopup(false);
                DataManager.instance.SetRatePanelStatus(true);
                GUIManager.ispopupOn = false;
                if (MissionManager.instance.IsLevelUp())
                {
                    GUIManager.instance.showGUI(GUIState.LevelUp);
                }
                else
                {
                    GUIManager.instance.showGUI(GUIState.EndGame);
                }
                break;

            // Shows achievements only when publish was previously denied or the current access
            // token already lists publish_actions. CurrentAccessToken must be non-null when this
            // runs, because the Permissions access would throw.
            case ClickType.FBAchv:
                if (PlayerPrefs.GetInt("isPublishPermissionDenied", 0) != 0 || Facebook.Unity.AccessToken.CurrentAccessToken.Permissions.ToCommaSeparateList().Contains("publish_actions"))
                {
                    GUIManager.instance.ShowAchiements();
                }
                break;

            case ClickType.LapCompleteComplete:
                break;
		case ClickType.Feedback_Text_ok:
		
		
		// responseStatus picks the confirmation text: the thank-you label on true, the network
		// message on false. Both paths close the text popup first and then open the confirmation
		// popup.
		if(GameManager.instance.responseStatus)
		{
                GUIManager.instance.FeedBaack_TextPopup(false);
		// The message is chosen before the popup opens, since its label takes the text on enable.
		GUIManager.instance.Feedback_Conf_Text.GetComponent<Fix3dTextCS>().LabelID = "Thankyou";
                GUIManager.instance.FeedBaack_ConformationPopup(true);
				
		}	
		else
		{
		GUIManager.instance.FeedBaack_TextPopup(false);
		GUIManager.instance.Feedback_Conf_Text.GetComponent<Fix3dTextCS>().LabelID = "Unable to connect to network";
                GUIManager.instance.FeedBaack_ConformationPopup(true);
		}
                break;
		case ClickType.Feedback:
                GUIManager.instance.FeedBaack_TextPopup(true);
                break;
		// Both feedback dismiss buttons unpause only during an active run, then close their own
		// popup.
		case ClickType.Feedback_No:
			if (GameManager.instance.isGameActive())
                    {
                        GameManager.instance.pauseGame(false, false, false);
                    }
                GUIManager.instance.FeedBaack_TextPopup(false);
                break;
		case ClickType.FeedbackConf_No:
			if (GameManager.instance.isGameActive())
                    {
                        GameManager.instance.pauseGame(false, false, false);
                    }
                GUIManager.instance.FeedBaack_ConformationPopup(false);
                break;
				
			// Offline closes the IAP and loading panels and shows the no-network text.
			case ClickType.DailyChallengeClick:	
				FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_HomeTap ( A_HomeTap.DailyChallenge );

				RGAnalyticsManager.SendEvent_LittleSingham("Main_Menu","Daily_Challenge");
				if(Application.internetReachability == NetworkReachability.NotReachable)
				{
					GUIManager.instance.ShowIAPPopup(false);
					GUIManager.instance.ShowLoadingPanel(false);
					GUIManager.instance.ShowFullyUpgradePopup(true);
						GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.text = Globals.GetText("No_Network_Connection");
					
				}
				// Runs whether or not the network check above failed, so the daily challenge
				// screen opens in both cases.
				GUIManager.instance.showGUI(GUIState.DailyChallenge);
				break;				
				
				
			// Abandons the costume change. The customisation popup closes, the back sound plays
			// and the screen in CallBack_Object is restored, using its own table rather than
			// GotoSpecificPanel. At the end the store closes and the original costume is restored.
			case ClickType.RemoveAndExit:
                GUIManager.instance.CustomizationPopup(false);
                if (DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonBack); }

                if (GUIManager.instance.CallBack_Object == GUIManager.instance.endGamePanel)
                {
                    GUIManager.instance.showGUI(GUIState.EndGame);
                }
                else
                {
                    if (GUIManager.instance.CallBack_Object == GUIManager.instance.pausePanel)
                    {
                        // Returning to the pause panel pauses again only when the player holds
                        // enough revive tokens. Otherwise revive is marked unused and gameOver_2
                        // ends the run with the stored gameover type.
                        if (DataManager.instance.GetReviveCount() >= GameManager.instance.ReviveNeedCount)
                        {
                            GameManager.instance.pauseGame(true, true, false);
                            GUIManager.instance.TogglePauseMenu(true);
                        }
                        else
                        {
                            GUIManager.instance.isReviveUsed = false;
                            GameManager.instance.gameOver_2(GameManager.instance.Revive_GameoverType);
                        }
                    }
                    else if (GUIManager.instance.CallBack_Object == GUIManager.instance.missionsPanel)
                    {
                        GUIManager.instance.showGUI(GUIState.Missions);
                    }
                    else if (GUIManager.instance.CallBack_Object == GUIManager.instance.upgradesPanel)
                    {
                        GUIManager.instance.showGUI(GUIState.Upgrade);
                    }
                    else
                    {
                        GUIManager.instance.ToggleMainMenuPanel(true);
                    }
                }
                GUIManager.instance.ToggleStorePanel(false);
                StoreViewCustomCharacter.instance.SetOriginalCostume();
                break;

            // Only closes the customisation popup, without leaving the store or restoring the
            // costume.
            case ClickType.CustomizationPopupRemove:
                GUIManager.instance.CustomizationPopup(false);
                break;

            // Short on coins: sets shouldGetBackToClothsStore so BackFromStore later reopens the
            // clothes store, then shows the shortfall. With enough coins, the total is charged
            // before costs are reset. Each applied piece is then marked bought, the costume kept
            // and the shop view refreshed, and the player stays in the shop.
            case ClickType.BuyNowInsideShop:

                if(DataManager.instance.GetTotalCoins() < StoreViewCustomCharacter.instance.totalcost)
                {
                    GUIManager.instance.shouldGetBackToClothsStore = true;
                    int iMissing = StoreViewCustomCharacter.instance.totalcost - DataManager.instance.GetTotalCoins();
                    GUIManager.instance.ShowInsufficientCurrencyPopup(InsufficientType.Coins,iMissing,false);

                }
                else
                {
                    DataManager.instance.adjustTotalCoins(-StoreViewCustomCharacter.instance.totalcost);
                    StoreData.instance.currentCoins.text = DataManager.instance.GetTotalCoins().ToString();
                    StoreViewCustomCharacter.instance.ResetConstimeCosts();
                    int pant = StoreViewCustomCharacter.instance.GetCurrentAppliedPant();
                    int shirt = StoreViewCustomCharacter.instance.GetCurrentAppliedShirt();
                    int shoes = StoreViewCustomCharacter.instance.GetCurrentAppliedShoes();

                    // Purchase keys are prefix plus index, so pant index 2 is stored as
                    // "PantBought_2" with value 1. BackFromStore reads these keys.
                    PlayerPrefs.SetInt("PantBought_" + pant, 1);
                    StoreViewCustomCharacter.instance.SetCurrentAppliedPant(pant);

                    PlayerPrefs.SetInt("ShirtBought_" + shirt, 1);
                    StoreViewCustomCharacter.instance.SetCurrentAppliedShirt(shirt);

                    PlayerPrefs.SetInt("ShoesBought_" + shoes, 1);
                    StoreViewCustomCharacter.instance.SetCurrentShoes(shoes);
                    StoreViewCustomCharacter.instance.KeepCurrentCostume();

                    StoreViewCustomCharacter.instance.UpdateGlowOnSelected();
                    StoreViewCustomCharacter.instance.DisplayOrHidePriceAndBuyButton();
                }

                break;

            // Same shortfall path as BuyNowInsideShop. On success the pieces are marked bought
            // before the coins are taken, and the flow then leaves the shop through the same
            // return table as RemoveAndExit, without restoring the original costume.
            case ClickType.BuyNow:
                if(DataManager.instance.GetTotalCoins() < StoreViewCustomCharacter.instance.totalcost)
                {
                    GUIManager.instance.shouldGetBackToClothsStore = true;
                    int iMissing = StoreViewCustomCharacter.instance.totalcost - DataManager.instance.GetTotalCoins();
                    GUIManager.instance.ShowInsufficientCurrencyPopup(InsufficientType.Coins,iMissing,false);

                }
                else
                {
                    int pant = StoreViewCustomCharacter.instance.GetCurrentAppliedPant();
                    int shirt = StoreViewCustomCharacter.instance.GetCurrentAppliedShirt();
                    int shoes = StoreViewCustomCharacter.instance.GetCurrentAppliedShoes();

                    PlayerPrefs.SetInt("PantBought_" + pant, 1);
                    StoreViewCustomCharacter.instance.SetCurrentAppliedPant(pant);

                    PlayerPrefs.SetInt("ShirtBought_" + shirt, 1);
                    StoreViewCustomCharacter.instance.SetCurrentAppliedShirt(shirt);

                    PlayerPrefs.SetInt("ShoesBought_" + shoes, 1);
                    StoreViewCustomCharacter.instance.SetCurrentShoes(shoes);

                    // The charge uses totalcost before ResetConstimeCosts is called, and the coin
                    // label is refreshed in between.
                    DataManager.instance.adjustTotalCoins(-StoreViewCustomCharacter.instance.totalcost);
                    StoreData.instance.currentCoins.text = DataManager.instance.GetTotalCoins().ToString();
                    StoreViewCustomCharacter.instance.ResetConstimeCosts();

                    GUIManager.instance.CustomizationPopup(false);
                    if (DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonBack); }
                    if (GUIManager.instance.CallBack_Object == GUIManager.instance.endGamePanel)
                    {
                        GUIManager.instance.showGUI(GUIState.EndGame);
                    }
                    else
                    {
                        if (GUIManager.instance.CallBack_Object == GUIManager.instance.pausePanel)
                        {
                            if (DataManager.instance.GetReviveCount() >= GameManager.instance.ReviveNeedCount)
                            {
                                GameManager.instance.pauseGame(true, true, false);
                                GUIManager.instance.TogglePauseMenu(true);
                            }
                            else
                            {
                                GUIManager.instance.isReviveUsed = false;
                                GameManager.instance.gameOver_2(GameManager.instance.Revive_GameoverType);
                            }
                        }
                        else if (GUIManager.instance.CallBack_Object == GUIManager.instance.missionsPanel)
                        {
                            GUIManager.instance.showGUI(GUIState.Missions);
                        }
                        else if (GUIManager.instance.CallBack_Object == GUIManager.instance.upgradesPanel)
                        {
                            GUIManager.instance.showGUI(GUIState.Upgrade);
                        }
                        else
                        {
                            GUIManager.instance.ToggleMainMenuPanel(true);
                        }
                    }
                    GUIManager.instance.ToggleStorePanel(false);
                }
                break;

            // Offline shows the no-network text. Online, an available free-coins video sends two
            // analytics events and plays with the cached callback; with no video the popup text is
            // set through TextFixer. The rewarded-video event is sent whenever the network is
            // reachable.
            case ClickType.FreeCoins:



                if (Application.internetReachability != NetworkReachability.NotReachable)
                {

					if(RGAdSupportManager.IsVideoAvailable(RGAdSupportManager.FREE_COINS) )	
					{
						//Analytics Event
						FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_HomeTap ( A_HomeTap.WatchVideo );
						FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Watch_Ad("Rewarded",RGAdSupportManager.FREE_COINS);
						// Built only once. Later presses reuse the stored delegate, which reads
						// GameManager.instance again when it runs.
						if(Ad_RewardedFreeCoins == null)
							Ad_RewardedFreeCoins = (adReqInfo) => {
								GameManager.instance.OnIronSourceVideoGratified(RGAdSupportManager.FREE_COINS,adReqInfo.ShouldReleaseReward && adReqInfo.IsRequestSuccessfull);
							};
						RGAdSupportManager.ShowVideoRewardAd(RGAdSupportManager.FREE_COINS,Ad_RewardedFreeCoins);
					}
					else
					{
						
						GUIManager.instance.ShowFullyUpgradePopup(true);
						GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.GetComponent<Fix3dTextCS>().TextFixer("NoVideoAvail");
					}

					RGAnalyticsManager.SendEvent_LittleSingham("Main_Menu","Rewarded_Video_Ads");
                }
                else
                {
				GUIManager.instance.ShowFullyUpgradePopup(true);
				GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.text = Globals.GetText("No_Network_Connection");
                }

                break;
               
            // Shows the character selection state.
            case ClickType.CharacterSelection:
                GUIManager.instance.showGUI(GUIState.CharacterSelection);
				
                break;

            case ClickType.OnClickKrishna:
                DebugUtils.Log1("OnClickKrishna" + LittleKrishnaManager.Instance.currentcharacter);
                // Each character button switches the panel only when CurrentCharIndex differs from
                // the index it checks, so tapping the character already shown does nothing more.
                // The log lines read the current character before the switch.
                if(CharacterSelectionPanel.Instance.CurrentCharIndex != 0)
                    CharacterSelectionPanel.Instance.SetCharacter(LittleKrishnaManager.Character.KRISHNA);
                break;

            case ClickType.OnClickKrishna_Warrior1:
                DebugUtils.Log1("OnClickKrishna warrior new" + LittleKrishnaManager.Instance.currentcharacter);
                if(CharacterSelectionPanel.Instance.CurrentCharIndex != 1)
                    CharacterSelectionPanel.Instance.SetCharacter(LittleKrishnaManager.Character.KRISHNA_WARRIOR);
                break;

            case ClickType.OnClickKrishna_mighty:
                DebugUtils.Log1("OnClickKrishna mighty" + LittleKrishnaManager.Instance.currentcharacter);
                if(CharacterSelectionPanel.Instance.CurrentCharIndex != 2)
                    CharacterSelectionPanel.Instance.SetCharacter(LittleKrishnaManager.Character.KRISHNA_MIGHTY);
                break;

            case ClickType.OnClickKrishna_Supreme:
                DebugUtils.Log1("OnClickKrishna supreme" + LittleKrishnaManager.Instance.currentcharacter);
                if(CharacterSelectionPanel.Instance.CurrentCharIndex != 3)
                    CharacterSelectionPanel.Instance.SetCharacter(LittleKrishnaManager.Character.KRISHNA_SUPREME);
                break;

            case ClickType.OnClickRadha:
                DebugUtils.Log1("OnClickRadha");

                if(CharacterSelectionPanel.Instance.CurrentCharIndex != 4)
                CharacterSelectionPanel.Instance.SetCharacter(LittleKrishnaManager.Character.RADHA);
                break;

            case ClickType.OnClickKrishna_Warrior:
                DebugUtils.Log1("OnClickKrishna_Warrior");

                if(CharacterSelectionPanel.Instance.CurrentCharIndex != 2)
                    CharacterSelectionPanel.Instance.SetCharacter(LittleKrishnaManager.Character.WARRIOR_KRISHNA);
                break;

            case ClickType.OnClickLeftArrow:
                CharacterSelectionPanel.Instance.OnClikcLeftArrow();
                break;

            case ClickType.OnClickRightArrow:
                CharacterSelectionPanel.Instance.OnClickRightArrow();
                break;

            // Purchase buttons pass their character to the selection panel's OnClick.
            case ClickType.OnClickKrishna_Purchase:
                CharacterSelectionPanel.Instance.OnClick(LittleKrishnaManager.Character.KRISHNA);
                break;

            case ClickType.OnClickKrishna_Warrior_Purchase:
                CharacterSelectionPanel.Instance.OnClick(LittleKrishnaManager.Character.KRISHNA_WARRIOR);
                break;

            case ClickType.OnClickKrishna_Supreme_Purchase:
                CharacterSelectionPanel.Instance.OnClick(LittleKrishnaManager.Character.KRISHNA_SUPREME);
                break;

            case ClickType.OnClickKrishna_Mighty_Purchase:
                CharacterSelectionPanel.Instance.OnClick(LittleKrishnaManager.Character.KRISHNA_MIGHTY);
                break;

            case ClickType.OnClickRadha_Purchase:
                CharacterSelectionPanel.Instance.OnClick(LittleKrishnaManager.Character.RADHA);
                break;

            // Sets the character on both the manager and the selection panel directly.
            case ClickType.OnClickWarrior_Purchase:
                LittleKrishnaManager.Instance.SetCharacter(LittleKrishnaManager.Character.WARRIOR_KRISHNA);
                CharacterSelectionPanel.Instance.SetCharacter (LittleKrishnaManager.Character.WARRIOR_KRISHNA);
                break;
			// hasUserGoneToSettings is set before the app's system settings page opens.
			case ClickType.Marshmallow_Yes:

				    MarshMallowManager.hasUserGoneToSettings = true;
				    AndroidPermissionUtil.OpenAppSettings();


            break ;

            // Quits the application directly.
            case ClickType.Marshmallow_No:
                Application.Quit();
                break;

            // Delegates the coin pack purchase to its manager.
            case ClickType.BuyCoinPack1:
                    LittleKrishnaManager.Instance.BuyCoinPack1();
                break ;

		// Both buttons only open the games-services UI for achievements or the leaderboard.
		case ClickType.ShowAchievementGPGS:
			GPGSManager.Instance.ShowAchievementsUI ();
			break;

		case ClickType.ShowLeaderboardGPGS:
			GPGSManager.Instance.ShowLeaderBoard ();
			break;

		// Signs out of games services, closes their panel and returns to settings. BackFromGPGS
		// below returns the same way without signing out.
		case ClickType.GPGSSignOut:
			GPGSManager.Instance.Logout ();
			GUIManager.instance.hideGPGSPanel ();
			if(DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonBack); }
			GUIManager.instance.showGUI(GUIState.Settings);
			break;

		// Closes the games-services panel, plays the back sound and returns to settings.
		case ClickType.BackFromGPGS:
			GUIManager.instance.hideGPGSPanel ();

			if (DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonBack); }
			GUIManager.instance.showGUI(GUIState.Settings);
			break;
			
			
		#region "GOOGLE_PLAY_GAME_SERVICES"
		
		// Online and already logged in opens the panel now. Online but logged out sets
		// OpenGPGSPanel as the login success handler and starts login, so the panel opens after
		// login succeeds. Offline shows the store offline text. Analytics are sent on every path.
		case ClickType.GPGSPanelOpen:
			if (Application.internetReachability != NetworkReachability.NotReachable) {
				if (GPGSManager.Instance.IsGPGSLoggedIn ())
				{
					OpenGPGSPanel ();				
				}
				else
				{
					// Clearing the handler and then assigning it leaves exactly one handler,
					// whatever a previous press stored there.
					GPGSManager.Instance.Loginsuccesshandler = null;
					GPGSManager.Instance.Loginsuccesshandler = OpenGPGSPanel;
					GPGSManager.Instance.Login ();
				}
			} else {
				GUIManager.instance.ShowFullyUpgradePopup (true);
				GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp> ().m_desc.text = PopupTexts.instance.Store_Offline ();
			}

			RGAnalyticsManager.SendEvent_LittleSingham("Main_Menu","GPGS");
			//Analytics Event
			FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_HomeTap ( A_HomeTap.GPGS );
		break;
		


			
		#endregion
			
			
		
		

            // Same pattern as FreeCoins for the coin multiplier placement, except that the
            // analytics event is sent only when a video is available. Offline shows the store
            // offline text instead of the no-network text.
            case ClickType.DoubleCoinEndGame:

                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    if (RGAdSupportManager.IsVideoAvailable(RGAdSupportManager.COIN_MULTIPLIER))
                    {
							FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Watch_Ad("Rewarded", RGAdSupportManager.COIN_MULTIPLIER );

							if(Ad_RewardedDoubleCoins == null)
								Ad_RewardedDoubleCoins = adReqInfo => {
									GameManager.instance.OnIronSourceVideoGratified(RGAdSupportManager.COIN_MULTIPLIER,adReqInfo.ShouldReleaseReward && adReqInfo.IsRequestSuccessfull);
								};
							RGAdSupportManager.ShowVideoRewardAd(RGAdSupportManager.COIN_MULTIPLIER,Ad_RewardedDoubleCoins);

                    }
                    else
                    {
					GUIManager.instance.ShowFullyUpgradePopup(true);
					GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.text = Globals.GetText("NoVideoAvail");
                    }
                }
                else
                {
				GUIManager.instance.ShowFullyUpgradePopup(true);
				GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.text = PopupTexts.instance.Store_Offline();

                }

                break;

            // Plays a rewarded video for a retry when one is available. The Revive_Popup event is
            // sent whenever the network is reachable, video or not.
            case ClickType.ReviveWatchVideo:
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    if (RGAdSupportManager.IsVideoAvailable(RGAdSupportManager.RETRY))
                    {
						// Set before the ad starts. The callback clears it before passing the
						// reward result on, so GameManager sees it false when it handles the
						// reward.
						GameManager.instance.m_watchingRetryVideo = true;

						FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Watch_Ad("Rewarded", RGAdSupportManager.RETRY );
						if(Ad_RewardedRevive == null)
							Ad_RewardedRevive = adReqInfo => {
								RGPluginsLogs.Log("#### revive ad call back recieved watching video bool is " + GameManager.instance.m_watchingRetryVideo);
								RGPluginsLogs.Log("#### OnAdRequestResult.ShouldReleaseReward:- " + adReqInfo.ShouldReleaseReward);
								RGPluginsLogs.Log("#### OnAdRequestResult.IsRequestSuccessfull:- " + adReqInfo.IsRequestSuccessfull);

								// The three log lines above record the flag and both result fields
								// before anything changes.
								GameManager.instance.m_watchingRetryVideo = false;
								GameManager.instance.OnIronSourceVideoGratified(RGAdSupportManager.RETRY, adReqInfo.ShouldReleaseReward && adReqInfo.IsRequestSuccessfull);
							};
						RGAdSupportManager.ShowVideoRewardAd(RGAdSupportManager.RETRY,Ad_RewardedRevive);
	                }
                        else
                        {
					GUIManager.instance.ShowFullyUpgradePopup(true);
					GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.text = Globals.GetText("NoVideoAvail");
                        }
				RGAnalyticsManager.SendEvent_LittleSingham("Revive_Popup","Watch_Video");
                }
                else
                {
				GUIManager.instance.ShowFullyUpgradePopup(true);
				GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.text = Globals.GetText("No_Network_Connection");

                }

                break;
			// Closes the free power-up popup, unpauses with pauseGame(false, true, false), sends
			// the Cancel events and moves on to the startup power-up screen.
			case ClickType.FreePowerUpContinue:
				DisablePopUp();
				GameManager.instance.pauseGame(false, true, false);
				RGAnalyticsManager.SendEvent_LittleSingham("Watch_Video_Freepowerup","Cancel");
				FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_FreePowerUp("Cancel", "None");
				GUIManager.instance.ShowStartupPowerUp();

			break;
            
			// Closes the reward popup through DisablePopUp.
			case ClickType.FreeFaceBookRewardOk_btn:

				DisablePopUp ();

				break;
			// Same null-safe close as DisablePopUp, written out inline.
			case ClickType.FreeFaceBookRewardClose_btn:
                RGPluginsLogs.Log("DisablePopUp() :: GUIManager.PopupObject = " + GUIManager.PopupObject);
                if (GUIManager.PopupObject != null) {
					GUIManager.PopupObject.transform.ActiveRecursively (false);
				}
				GUIManager.ispopupOn = false;
				
				break;

			// Offline only shows a toast. Online picks a random power-up, records it and requests
			// the BOOST video.
			case ClickType.FreePowerUpAdShow:
				RGAnalyticsManager.SendEvent_LittleSingham("Watch_Video_Freepowerup","Continue");
				if (Application.internetReachability == NetworkReachability.NotReachable)
				{
					GameManager.instance.ShowToastmsg("No Internet Available");
				}else
				{
				    RGPluginsLogs.Log("### Free Power Up Ad show 1");
					// With int arguments Random.Range excludes the upper bound, so Value is 0, 1
					// or 2 with equal chance: 0 gives shield, 1 magnet, 2 speed boost.
					int Value = UnityEngine.Random.Range(0,3);
					if(Value == 0){
						FreePowerUpPopUp.m_PowerUp = FreePowerUpPopUp.CurrentPowerUp.SHIELD;
						FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_FreePowerUp("Continue", "Shield");
					}else if(Value == 1)
					{
						FreePowerUpPopUp.m_PowerUp = FreePowerUpPopUp.CurrentPowerUp.MAGNET;
						FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_FreePowerUp("Continue", "Magnet");
					}else
					{
						FreePowerUpPopUp.m_PowerUp = FreePowerUpPopUp.CurrentPowerUp.SPEEDBOOST;
						FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_FreePowerUp("Continue", "Super_Speed");
					}

						FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Watch_Ad("Rewarded", RGAdSupportManager.BOOST );
						if(Ad_RewardedBoost == null)
							Ad_RewardedBoost = adReqInfo => {
							GameManager.instance.OnIronSourceVideoGratified(RGAdSupportManager.BOOST,adReqInfo.ShouldReleaseReward && adReqInfo.IsRequestSuccessfull);
							};
						RGAdSupportManager.ShowVideoRewardAd(RGAdSupportManager.BOOST,Ad_RewardedBoost);

				}
				break;

			// The three direct buttons set their own power-up instead of a random pick, then
			// request the same BOOST video, each with its own cached delegate.
			case ClickType.OnClickShieldBtn:

						FreePowerUpPopUp.m_PowerUp = FreePowerUpPopUp.CurrentPowerUp.SHIELD;
						FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_FreePowerUp("Shield", "Shield");

						FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Watch_Ad("Rewarded", RGAdSupportManager.BOOST );
						if(Ad_RewardedShield == null)
							Ad_RewardedShield = adReqInfo => {
								GameManager.instance.OnIronSourceVideoGratified(RGAdSupportManager.BOOST,adReqInfo.ShouldReleaseReward && adReqInfo.IsRequestSuccessfull);
							};
						 RGAdSupportManager.ShowVideoRewardAd(RGAdSupportManager.BOOST,Ad_RewardedShield);

				break;

			case ClickType.OnClickSpeedboost_btn:

						FreePowerUpPopUp.m_PowerUp = FreePowerUpPopUp.CurrentPowerUp.SPEEDBOOST;
						FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_FreePowerUp("Super_Speed", "Super_Speed");


						FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Watch_Ad("Rewarded", RGAdSupportManager.BOOST );
						if(Ad_RewardedSpeedBoost == null)
							Ad_RewardedSpeedBoost = adReqInfo => {
								GameManager.instance.OnIronSourceVideoGratified(RGAdSupportManager.BOOST,adReqInfo.ShouldReleaseReward && adReqInfo.IsRequestSuccessfull);
							};
						RGAdSupportManager.ShowVideoRewardAd(RGAdSupportManager.BOOST,Ad_RewardedSpeedBoost);

				break;
			case ClickType.OnClickMagnet_btn:

						FreePowerUpPopUp.m_PowerUp = FreePowerUpPopUp.CurrentPowerUp.MAGNET;
						FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_FreePowerUp("Magnet", "Magnet");


						FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Watch_Ad("Rewarded", RGAdSupportManager.BOOST );
						if(Ad_RewardedMagnet == null)
							Ad_RewardedMagnet = adReqInfo => {
								GameManager.instance.OnIronSourceVideoGratified(RGAdSupportManager.BOOST,adReqInfo.ShouldReleaseReward && adReqInfo.IsRequestSuccessfull);
							};
						RGAdSupportManager.ShowVideoRewardAd(RGAdSupportManager.BOOST,Ad_RewardedMagnet);

				break;
			
			// The source chooses the reward flow. DAILYTIMER records the screen to return to and
			// runs normal rewards as a non-super box. DIWALIGIFT sets five rewards and runs the
			// super flow. Any other source runs normal rewards with isSuperSafeBox set to true.
			case ClickType.OnClickMysteryBox_btn:
				if(MysteryBoxTimer.m_mysteryboxSource == MysteryBoxTimer.MysteryBoxSource.DAILYTIMER)
				{
					MysteryBox.m_transitionfrom = GUIManager.instance.formerState;
					MysteryBox.instance.MysteryBox_Rewards();
					MysteryBox.instance.isSuperSafeBox = false;
				}
				else if(MysteryBoxTimer.m_mysteryboxSource == MysteryBoxTimer.MysteryBoxSource.DIWALIGIFT)
				{
					// The reward count must be set before SuperMysteryBox_Rewards runs, since that
					// call follows directly.
					MysteryBox.instance._NoOfRewardsToGive = 5;
					 MysteryBox.instance.SuperMysteryBox_Rewards();
					MysteryBox.instance.isSuperSafeBox = false;
				}
				else
				{
					MysteryBox.instance.MysteryBox_Rewards();
					MysteryBox.instance.isSuperSafeBox = true;
				}

			break;

			case ClickType.OnDailyChallengeRewardClick:

					DailyChallengeReward.instance.OnDailyChallengeRewardClick();

				break;
			
			// While GachaLock is set, only the timer popup is shown. Otherwise the free timed box
			// opens: counters go up by one, the other panels are hidden, and the mystery box panel
			// shows before the timer popup closes and the timer handles the click.
			case ClickType.OnClickTimerMysteryBox:
					RGPluginsLogs.Log("GameManager.GachaLock :" + GameManager.GachaLock);
				if(!GameManager.GachaLock)
				{
					// The static instance becomes the MysteryBoxTimer on this same object, so that
					// component must be on this button or the call below throws.
					MysteryBoxTimer.instance = GetComponent<MysteryBoxTimer>();
					// formerState is saved before guiState is overwritten, so the screen in view
					// before the box stays available.
					GUIManager.instance.formerState = GUIManager.instance.guiState;
					GUIManager.instance.guiState = GUIState.TimerMysteryBox;
					MysteryBoxTimer.m_mysteryboxSource = MysteryBoxTimer.MysteryBoxSource.DAILYTIMER;
					DataManager.instance.SetTimerMysteryBoxOpenCount(DataManager.instance.GetTimerMysteryBoxOpenCount() + 1);
					DataManager.instance.SetNumOfMysteryBoxCollected(DataManager.instance.GetNumOfMysteryBoxCollected() + 1);
					GUIManager.instance.activateObject(GUIManager.instance.mainMenuPanel, false);
					GUIManager.instance.activateObject(GUIManager.instance.missionCompletedPanel, false);

					GUIManager.instance.activateObject(GUIManager.instance.storePanel, false);
					
					GUIManager.instance.activateObject(GUIManager.instance.DailyChallengePanelObj, false);
					GUIManager.instance.specialPowerUpPanel.SetActive(false);
					GUIManager.instance.ShowMysteryBoxPanel();
					MysteryBox.m_ChestSource = MysteryBox.eChestSource.FREE_BOX;
					GUIManager.instance.ShowMysterBoxTimerPopup(false);
					RGAnalyticsManager.SendEvent_LittleSingham("Main_Menu","Free_Safe_Box");
					MysteryBoxTimer.instance.OnClickTimerMysteryBox();
					PlayerPrefs.SetInt("FirstTimeGacha",1);
					//Analytics Event
					FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_HomeTap ( A_HomeTap.Gift_Box );
					FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_SBCollected("TimerBox" );
				}
				else
				{
					GUIManager.instance.ShowMysterBoxTimerPopup(true);
				}
			break;
			
			// Saves the current state as formerState before entering FreeSpin. BackFromFreeSpin
			// returns there.
			case ClickType.OnClickFreeSpin:
				GUIManager.instance.formerState = GUIManager.instance.guiState;
                if(DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.SpinWheelModeTransitionSound); }
				GUIManager.instance.showGUI(GUIState.FreeSpin);
                RGAnalyticsManager.SendEvent_LittleSingham("Main_Menu","Free_Safe_Box");
				//Analytics Event
				FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_HomeTap ( A_HomeTap.Spin_Wheel );
			break;

			case ClickType.OnClickMysteryPanel_Videobtn:
				break;

			// The legal-agreement buttons play the press sound when SFX is on and then hand the
			// click to LegalAgreementManager. EULA, privacy and terms also send an event.
			case ClickType.OnClick_Accept:


                if(DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonPress); }

				LegalAgreementManager.instance.OnAccept_Click();
				break;

			case ClickType.OnClick_Eula:


                if(DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonPress); }

				LegalAgreementManager.instance.OnEula_Click();
				RGAnalyticsManager.SendEvent_LittleSingham("Legal_Agreement","EULA");
				break;

			case ClickType.OnClick_Privacy:


                if(DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonPress); }

				LegalAgreementManager.instance.OnPrivacy_Click();
				RGAnalyticsManager.SendEvent_LittleSingham("Legal_Agreement","Privacy_Policy");
				break ; 

			case ClickType.OnClick_TermsAndConditions:

                if(DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonPress); }

				LegalAgreementManager.instance.OnTermsAndConditions_Click();
				RGAnalyticsManager.SendEvent_LittleSingham("Legal_Agreement","T&C");
				break ;

			case ClickType.OnClick_EulaOkBtn:


              if(DataManager.instance.getSFXState()) { AudioManager.instance.playSoundEffect(SoundEffects.ButtonPress); }

				 LegalAgreementManager.instance.OnPopUp_Ok();
				break ;

			// Back on the EULA menu only shows a toast.
			case ClickType.OnClick_EulaMenuBack:
				ShowToastmsg("Back Key functionality disabled");
				break ;

			// Back from the agreement acts like the popup OK button.
			case ClickType.OnClick_AgreementBack:
				LegalAgreementManager.instance.OnPopUp_Ok();
				break;

			// Starts the Android native share through NativeManager.
			case ClickType.OnNativeShare:
                    NativeManager.NativeAndroidShare();
				break;
			
			// Hides the mystery box reward panel through GUIManager.
			case ClickType.CloseMysteryBoxReward:
				GUIManager.instance.HideMysteryBoxRewardPanel();
				break;

		// Each in-game power-up button activates its power-up, takes one from its stock and hides
		// every right-panel button. These cases do not check the stock or whether a run is active.
		case ClickType.OnClickShield:
				GameManager.instance.activatePowerUp(PowerUpTypes.Invincibility , true);
				DataManager.instance.UpdateShieldCount(-1);
				InGameRightPanel.instance.DisableAll();
				break;

		case ClickType.OnClickMagnet:
				GameManager.instance.activatePowerUp(PowerUpTypes.CoinMagnet , true);
				DataManager.instance.UpdateMagnetCount(-1);
				InGameRightPanel.instance.DisableAll();
				break;

		case ClickType.OnClickSpeedBoost:
				GameManager.instance.activatePowerUp(PowerUpTypes.SpeedIncrease , true);
				DataManager.instance.UpdateSpeedBoostCount(-1);
				InGameRightPanel.instance.DisableAll();
				break;
			
		case ClickType.OnClickDoubleCoin:
			GameManager.instance.activatePowerUp(PowerUpTypes.DoubleCoin , true);
			DataManager.instance.UpdateCoinDoublerCount(-1);
			InGameRightPanel.instance.DisableAll();
			break;
		
		// Closes the mystery box timer popup.
		case ClickType.mysteryBoxTimerPopupDisable:
			GUIManager.instance.ShowMysterBoxTimerPopup(false);
			break;
		
		// Blocked with a toast while the reward panel is showing or the wheel is still spinning.
		// Otherwise menu music resumes when music is on, the spin panel closes and the GUI returns
		// to formerState, saved by OnClickFreeSpin.
		case ClickType.BackFromFreeSpin:
			if (!FreeSpinPanel.instance.rewardPanel.activeInHierarchy) 
			{
				if (!FreeSpinPanel.instance.m_spinWheelHandler.bIsSpinning) 
				{
					if(DataManager.instance.getMusicState())
					AudioManager.instance.playBackgroundMusic(true,AudioManager.instance.backgroundMusic_Menu, 0.3f);
					GUIManager.instance.freeSpinPanel.SetActive(false);
					GUIManager.instance.showGUI(GUIManager.instance.formerState);
				}
				else{
					GameManager.instance.ShowToastmsg("You can not go back at this stage");
					}
			}
			else
			GameManager.instance.ShowToastmsg("You can not go back at this stage");
		break;

		// NONE and ClaimDailyBonus run nothing. Only the press sound plays.
		case ClickType.NONE:
		break;
		
		case ClickType.ClaimDailyBonus:
		break;
		
		// Shows a toast instead of going back.
		case ClickType.NoBackKey:
		GameManager.instance.ShowToastmsg("You can not go back at this stage");
		break;
		
		// Each of the three legal links opens its page in the system browser.
		case ClickType.OnClick_PrivacyHyperlink:
			Application.OpenURL ("https://www.publisher.example/privacy-policy");
		break;
		
		case ClickType.OnClick_EulaHyperlink:
			Application.OpenURL ("https://www.publisher.example/eula");
		break;

		case ClickType.OnClick_TermsHyperlink:
			Application.OpenURL ("https://www.publisher.example/terms-conditions");
		break;

		// Reads the URL under the UI camera's last hit point from a UILabel on this same object.
		// Without a label nothing opens, and an empty or null URL is not opened.
		case ClickType.OnClick_Hyperlink:
		Debug.LogError("I am getting clicked");
			UILabel lbl = GetComponent<UILabel>();
            if (lbl != null)
            {
			    string url = lbl.GetUrlAtPosition(UICamera.lastHit.point);
			    Debug.LogError("URL: " + url);
			    if (!string.IsNullOrEmpty(url))
			        Application.OpenURL(url);
            }
		break;


		case ClickType.OnClickZaprPrivacyPolicy:
			Application.OpenURL ("http://www.zapr.in/privacy/.");
		break; 	

			// The claim is stored in PlayerPrefs first and one more collected box counted. Source,
			// transition and chest source are set before the mystery box panel opens, so
			// OnClickMysteryBox_btn later takes the five-reward DIWALIGIFT branch.
			case ClickType.DiwaliRewardClaim:
                PlayerPrefs.SetInt("DiwaliRewardClaimed",1);
            DataManager.instance.SetNumOfMysteryBoxCollected(DataManager.instance.GetNumOfMysteryBoxCollected() + 1);

			MysteryBoxTimer.m_mysteryboxSource = MysteryBoxTimer.MysteryBoxSource.DIWALIGIFT;
			MysteryBox.m_transitionfrom = GUIState.DiwaliRewardPanel;
			MysteryBox.m_ChestSource = MysteryBox.eChestSource.DIWALI_REWARD;
			GUIManager.instance.ShowMysteryBoxPanel();
			GUIManager.instance.HideDiwaliRewardPanel();

				break;
		// Acts as a toggle. Offline shows the no-network text, a valid session with a valid login
		// logs out, and otherwise the login source is set to END_SCREEN before read login starts.
		case ClickType.FacebookLogin:


            AudioManager.instance.playSoundEffect(SoundEffects.ButtonPress);
			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
				GUIManager.instance.ShowFullyUpgradePopup (true);
				GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp> ().m_desc.text = Globals.GetText ("No_Network_Connection");
			}else if(FacebookSDKManager.Instance.IsSessionValid() && FacebookSDKManager.isValidLogin)
			{
				FacebookSDKManager.Instance.Logout ();
			}else{
				GameManager._FBLoginSource = GameManager.eFacebookLoginSource.END_SCREEN;
				FacebookSDKManager.Instance.LoginWithReadPermissions(new List<string>() { "user_friends" });
			}

			break;
			
			// Returns to the main menu only when no popup is open. Otherwise the press does
			// nothing beyond the press sound.
			case ClickType.BackFromSpecialPowerUpPanel:
				if(!GUIManager.ispopupOn)
					{
						GUIManager.instance.showGUI(GUIState.MainMenu);
					}
				
			break;
			
			// Upgrades the item currently selected in the special power-up panel.
			case ClickType.UpgradeSpecialPowerUp:
				SpecialPowerUpPanel.instance.UpgradeCurrentItem();
				break;
			
			case ClickType.OnClickSpecialPowerUpPanel:
				GUIManager.instance.showGUI(GUIState.SpecialPowerUp);
				//Analytics Event
				FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_HomeTap ( A_HomeTap.Me );
			break;
			
			// Sends the spin wheel event with the current reward's name before closing the reward
			// panel.
			case ClickType.OnClickSpinPanelReward:
				FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Spinwheel(FirebaseAnalyticsManager.SharedInstance.GetRewardName(FreeSpinPanel.instance.CurrentReward),
					"Continue");
				FreeSpinPanel.instance.DisableRewardPanel();
			break;
		
		// More games open only after their manager reports that it is initialised. The home-tap
		// event is sent either way.
		case ClickType.OnClickMoreGames:
				if(RGMoreGames.RGMoreGameManger.Instance.bIsMoreGameInitilized)RGMoreGames.RGMoreGameManger.Instance.ShowMoreGames();
				FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_HomeTap ( A_HomeTap.MoreGames );
			break;
		
		// Offline shows the store offline text, otherwise sends an app request.
		case ClickType.FacebookInvite:
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				GUIManager.instance.ShowFullyUpgradePopup (true);
				GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp> ().m_desc.text = PopupTexts.instance.Store_Offline ();
			} else {
				FacebookSDKManager.Instance.SendAppRequest("Can you beat my score in little singham");
			}
			// Returns rather than breaking, so this button skips the press sound below.
			return;
        }

        // Reached after every case that ends with break. The press sound is played here without
        // the SFX check that the back-sound paths use.
        if (ClickAudioActivation)
        {
            AudioManager.instance.playSoundEffect(SoundEffects.ButtonPress);
        }

    }

	/// <summary>
	/// Also used as the login success handler from GPGSPanelOpen. Settings are hidden on every
	/// path. The games-services state opens only outside the five listed states and only when no
	/// game has started, so a login that completes on one of those screens leaves that screen in
	/// place.
	/// </summary>
	public void OpenGPGSPanel()
    {
		GUIManager.instance.settingsPanel.SetActive (false);
		
		switch(GUIManager.instance.guiState)
		{
		case GUIState.CharacterSelection:
		case GUIState.Store:
		case GUIState.DailyChallenge:
		case GUIState.TimerMysteryBox:
		case GUIState.Stats:
			break;
		default:
			if(!GUIManager.instance.GameStarted)
				GUIManager.instance.showGUI(GUIState.GPGSPanelOpen);
			break;
		
		}
    }

    /// <summary>
    /// Deactivates this object two seconds after it starts. WaitForSeconds counts scaled time, so
    /// at a timeScale of 0 it does not finish.
    /// </summary>
    IEnumerator Disable()
    {
        yield return new WaitForSeconds(2f);

        gameObject.SetActive(false);
    }

	/// <summary>
	/// Closes the popup if there is one and always clears the flag, so ispopupOn cannot stay true
	/// when PopupObject is null.
	/// </summary>
	public void DisablePopUp(){
        RGPluginsLogs.Log("DisablePopUp() :: GUIManager.PopupObject = " + GUIManager.PopupObject);
        if (GUIManager.PopupObject != null) {
			GUIManager.PopupObject.transform.ActiveRecursively (false);
		}
		GUIManager.ispopupOn = false;
	}
	/// <summary>
	/// Shows a long toast at the bottom centre through AndroidUtil.
	/// </summary>
	void ShowToastmsg(string msg)
	{
        AndroidUtil.ShowToast(msg , ToastDuration.LENGTH_LONG , ToastPosition.CENTER_BOTTOM);
	}


    /// <summary>
    /// Skips an active mission for coins at the price from GetSkipCost. With enough coins, the cost
    /// is charged and counted, the skip counter goes up, the mission is marked complete and
    /// MissionComplete shown and refreshed, all before MissionComplete() and GoToLevelUp run. Short
    /// on coins shows the shortfall: cost 300 with 120 coins gives 180.
    /// </summary>
    void BuyMission(int index)
    {

        int cost = GUIManager.instance.GetSkipCost();
        if (DataManager.instance.GetTotalCoins() >= cost)
        {

            DataManager.instance.adjustTotalCoins(-cost);
            DataManager.instance.SpentCoinOnShopping(cost);
            DataManager.instance.SetTotalSkippedMission(DataManager.instance.GetTotalSkippedMission()+1);
            // index must be a valid position in activeMissions. BuyMission1 to BuyMission3 pass 0
            // to 2.
            MissionManager.instance.activeMissions[index].MarkCompleteStatus(true);
		    GUIManager.instance.showGUI(GUIState.MissionComplete);
            MissionCompletePanel.instance.UpdateData();

            MissionManager.instance.MissionComplete(MissionManager.instance.activeMissions[index]);
            MissionCompletePanel.instance.GoToLevelUp();

		RGAnalyticsManager.SendEvent_LittleSingham("Mission_Skip",(DataManager.instance.GetProgressionLevel()+1).ToString(),MissionManager.instance.activeMissions[index].id,"","","","","","","","","Sink","1",cost.ToString(),DataManager.instance.GetTotalCoins().ToString());
            FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_MissionSkip(index, "missions");
        }
        else
        {
	       int diff = cost - DataManager.instance.GetTotalCoins();
		   GUIManager.instance.ShowInsufficientCurrencyPopup(InsufficientType.Coins,diff,false);
        }
    }

    /// <summary>
    /// Badges are checked lowest first, and each unearned one shows BadgeUnlock, is saved and
    /// returns, so one call grants at most one badge. Progression 74 (one-based 75) with none
    /// earned gives bronze now, silver on the next call and gold on the one after.
    /// </summary>
    void OnMissionCompletionNextButtonEvent()
    {
        if ((DataManager.instance.GetProgressionLevel() + 1 >= 25 && DataManager.instance.GetBronzebadge() == false))
            {
                GUIManager.instance.showGUI(GUIState.BadgeUnlock);
                DataManager.instance.SetBronzeBadge(true);
                return;
            }
            else if ((DataManager.instance.GetProgressionLevel() + 1 >= 50 && DataManager.instance.GetSilverbadge() == false))
            {
                GUIManager.instance.showGUI(GUIState.BadgeUnlock);
                DataManager.instance.SetSilverBadge(true);
                return;
            }
            else if((DataManager.instance.GetProgressionLevel() + 1 >= 75 && DataManager.instance.GetGoldbadge() == false))
            {
                GUIManager.instance.showGUI(GUIState.BadgeUnlock);
                DataManager.instance.SetGoldBadge(true);
                return;
            }
			else if((DataManager.instance.GetProgressionLevel() + 1 >= 100 && DataManager.instance.GetPlatinumbadge() == false))
			{
				GUIManager.instance.showGUI(GUIState.BadgeUnlock);
				DataManager.instance.SetPlatinumBadge(true);
				return;
			}
            else if((DataManager.instance.GetProgressionLevel() >0 && (DataManager.instance.GetProgressionLevel() + 1) % 3 == 0)
		    && DataManager.instance.GetRatePanelStatus() == false)
            {
                // Reached only when no badge was due. The rate popup appears on one-based levels
                // divisible by 3 above index 0 until the player rates or declines: index 2 gives 3
                // and shows it, index 3 gives 4 and does not. PopupObject and ispopupOn are set so
                // a back press closes it.
                GUIManager.instance.ShowRateusPopup(true);
                if (GUIManager.instance.endGamePanel.activeInHierarchy)
                    GUIManager.instance.endGamePanel.GetComponent<EndGamePanel>().EnableCharacter().SetActive(false);
                GUIManager.ispopupOn = true;
                GUIManager.PopupObject = GUIManager.instance.RateusPanel;
            }
		    // There is no return after the rate popup, so this choice still runs beneath it.
		    if (MissionManager.instance.IsLevelUp())
            {
                GUIManager.instance.showGUI(GUIState.LevelUp);
            }
            else if (MissionCompletePanel._Source == MissionCompletePanel.eSourceType.INGAME)
            {
                GUIManager.instance.showGUI(GUIState.EndGame);
            }
                else if(DataManager.instance.GetProgressionLevel()+2 < MissionManager.instance.maxLevel)
                {
                    // Shows MissionComplete only when the next one-based level is still below
                    // maxLevel: progression 7 with maxLevel 10 gives 9 < 10 and shows it, while 8
                    // gives 10 and goes to the main menu branch.
                    GUIManager.instance.showGUI(GUIState.MissionComplete);
                }

            else
                {
                    MissionCompletePanel.instance.ClosePoppedUpState();
                    GUIManager.instance.HideMissionCompletePanel(false);
                    GUIManager.instance.showGUI(GUIState.MainMenu);
                }
    }

    /// <summary>
    /// Waits half a second of scaled time and then ends without doing anything else.
    /// </summary>
    IEnumerator ApplicationKill()
    {
        yield return new WaitForSeconds(0.5f);
    }
	/// <summary>
	/// Exit interstitial callback. It resumes audio and then shows the quit popup; adReqInfo is not
	/// read, so the popup opens whatever the ad result.
	/// </summary>
	void OnExitAd(RGPlugins.AdMediation.AdRequestInfo adReqInfo)
	{
	    RGAdSupportManager.ResumeAudio();
		GUIManager.instance.ShowQuitPopup();
	}
}
