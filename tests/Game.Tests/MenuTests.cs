/*
 * Drives the game end to end. Each test gives a Harness a PlayerPrefs JSON object and device
 * environment variables, starts a Session, sends it text commands such as tap, hold, wait, net off
 * and quit, and then checks the printed output, the screen dump or the saved prefs file.
 * Persistence is tested by quitting, which saves the prefs, and then starting a second Harness on
 * the first one's PrefsPath. Dispose deletes that file, so the first harness is kept alive until
 * the method ends. The tests share process-wide environment variables and static game state, so
 * they rely on the assembly running them one at a time.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// First start (permission, age gate, legal agreement), the main menu and its popups, sound,
    /// language and display, through the start's scene and commands.
    /// </summary>
    public class MenuTests
    {

        /// <summary>
        /// Starts a player who is already past the first screens. Extra is spliced into the JSON
        /// object right after Harness.Settled, so it must be empty or begin with a comma. Device
        /// entries become environment variables that are set for this harness only.
        /// </summary>
        static Harness Settle(string extra = "", Dictionary<string, string> device = null)
        {
            return new Harness(device).Prefs("{" + Harness.Settled + extra + "}").Start();
        }

        [Fact]
        public void FirstStartAsksForStorageThenGoesOnAndASecondStartSkipsIt()
        {
            // A fresh harness writes no prefs file, so PlayerPrefs starts empty and the game opens
            // as on a first install, with the storage prompt.
            using var h = new Harness().Start();
            Assert.Contains("MarshmallowPopUp/Prompt/Yes/Label: label \"Ok\"", h.Screen());
            string printed = h.Do("tap Yes", "wait 1");
            Assert.Contains("WRITE_EXTERNAL_STORAGE granted", printed);
            Assert.Contains("AgeGate: years", h.Screen());
            h.Do("quit");

            using var again = new Harness(null, h.PrefsPath).Start();
            Assert.DoesNotContain("Prompt", again.Screen());
            Assert.Contains("AgeGate: years", again.Screen());
        }

        [Fact]
        public void NoQuitsAndAPermanentRefusalLeadsToSettingsThenExit()
        {
            // This harness is disposed before the next one starts, so its environment variables
            // and prefs file are gone and the second session has no stored grant.
            using (var h = new Harness().Start())
            {
                h.Do("tap No");
                Assert.True(h.Session.Ended);
            }

            // PERMISSION_REFUSE is set as an environment variable for this harness and cleared
            // again by its Dispose.
            using var refused = new Harness(new Dictionary<string, string> { { "PERMISSION_REFUSE", "permanent" } }).Start();
            refused.Do("tap Yes");
            Assert.Contains("Yes/Label: label \"App Settings\"", refused.Screen());
            Assert.DoesNotContain("AgeGate", refused.Screen());
            // Back from settings still refused: the dialog's "Exit" reaches onDialogClicked and quits.
            string printed = refused.Do("tap Yes");
            Assert.Contains("app settings opened", printed);
            Assert.Contains("dialog button \"Exit\" pressed", printed);
            Assert.True(refused.Session.Ended);
        }

        [Fact]
        public void AgeGateScrollsByTapAndHoldAndStoresTheSelectedAge()
        {
            // Only the storage grant is stored, so the session opens on the age gate with no year
            // chosen, which is shown as [----].
            using var h = new Harness().Prefs("{\"RGPlugins.PermissionGranted.android.permission.WRITE_EXTERNAL_STORAGE\":1}").Start();
            int year = System.DateTime.Now.Year;
            Assert.Contains("[----]", h.Screen());
            // One tap down from the dash row selects the year 13 years before the current one.
            h.Do("tap YearDown", "wait 1");
            Assert.Contains("[" + (year - 13) + "]", h.Screen());
            // Holding YearDown for 1 steps six more rows, from year − 13 to year − 19, which
            // Select then reports as age 19.
            h.Do("hold YearDown 1", "wait 1");
            Assert.Contains("[" + (year - 19) + "]", h.Screen());
            string printed = h.Do("tap Select", "quit");
            Assert.Contains("mediation started for age 19", printed);
            // The text check matches the indented JSON written by PlayerPrefs.Save, which puts a
            // space after each colon; the checks on RatePanelStatus and PlatinumBadge below rely
            // on the same form.
            Assert.Contains("\"Age_Gate_User_Age\": 19", File.ReadAllText(h.PrefsPath));

            using var again = new Harness(null, h.PrefsPath).Start();
            Assert.DoesNotContain("AgeGate", again.Screen());
        }

        [Fact]
        public void AgeGateCannotSelectTheDashRowAndAMinorIsNotAskedForPermissions()
        {
            using var h = new Harness().Prefs("{\"RGPlugins.PermissionGranted.android.permission.WRITE_EXTERNAL_STORAGE\":1}").Start();
            // While the dash row is shown, no active object is named Select, so the tap only
            // prints that message.
            Assert.Contains("nothing active named Select", h.Do("tap Select"));
            // One step up from the dash row gives year − 12, that is age 12, one less than the
            // first row below it.
            h.Do("tap YearUp", "wait 1");
            string printed = h.Do("tap Select", "quit");
            Assert.Contains("mediation started for age 12", printed);
            Assert.DoesNotContain("optional permissions", printed);
            // IsMinor is static game state read after the session; this works only because tests
            // in this assembly do not run in parallel.
            Assert.True(AgeGate.AgeGateManager.IsMinor);
        }

        [Fact]
        public void LegalAgreementShowsItsDocumentsAndAcceptingIsRemembered()
        {
            // The age is written as 20.0 so PlayerPrefs loads it as a float; a bare 20 would load
            // as an int, and GetFloat does not return ints. Language 5 sets the header text
            // checked below.
            using var h = new Harness().Prefs("{\"RGPlugins.PermissionGranted.android.permission.WRITE_EXTERNAL_STORAGE\":1,\"Age_Gate_User_Age\":20.0,\"language\":5}").Start();
            Assert.Contains("LegalAgreement/Accept", h.Screen());
            Assert.DoesNotContain("MainMenu/Play", h.Screen());
            h.Do("tap Privacy");
            Assert.Contains("PopUp_Eula/Header: label \"गोपनीयता नीति\"", h.Screen());
            Assert.Contains("PrivacyHolder", h.Screen());
            Assert.Contains("OpenURL: https://www.publisher.example/privacy-policy", h.Do("tap PrivacyLink"));
            h.Do("tap Terms");
            // Terms and privacy do not show together: opening Terms must hide the privacy holder.
            Assert.Contains("TermsHolder", h.Screen());
            Assert.DoesNotContain("PrivacyHolder", h.Screen());
            // Accepting is followed by a wait before the screen is checked for the main menu.
            h.Do("tap Ok", "tap Accept", "wait 1");
            Assert.DoesNotContain("LegalAgreement", h.Screen());
            Assert.Contains("MainMenu/Play", h.Screen());
            h.Do("quit");

            using var again = new Harness(null, h.PrefsPath).Start();
            Assert.Contains("MainMenu/Play", again.Screen());
            Assert.DoesNotContain("LegalAgreement", again.Screen());
        }

        [Fact]
        public void MenuPanelsOpenAndGoBack()
        {
            // Settle with no extra starts on the main menu, with every other stored setting left
            // unset.
            using var h = Settle();
            h.Do("tap Settings");
            Assert.Contains("SettingsPanel/Title", h.Screen());
            h.Do("tap About");
            Assert.Contains("AboutUs/Title", h.Screen());
            // Going from About back to Settings and then into Credits is also checked in the
            // printed log, where no exception may appear.
            string printed = h.Do("tap AboutToSettings", "tap Credits", "wait 1");
            Assert.DoesNotContain("Exception", printed);
            Assert.Contains("CreditsPanel/ScrollView/Content", h.Screen());
            h.Do("tap CreditsBack");
            Assert.Contains("MainMenu/Play", h.Screen());
            h.Do("tap MenuDrawer", "tap Achievements", "wait 1");
            Assert.Contains("Grid/Achievement1/ICON: sprite ach_", h.Screen());
            h.Do("tap AchievementsBack", "tap Stats");
            Assert.Contains("ProfilePanel/Title", h.Screen());
            h.Do("tap ProfileBack", "tap Quit");
            Assert.Contains("QuitPopup/Description", h.Screen());
            h.Do("tap QuitNo");
            Assert.DoesNotContain("QuitPopup", h.Screen());
            h.Do("tap Quit", "tap QuitYes");
            Assert.True(h.Session.Ended);
        }

        [Fact]
        public void FeedbackThanksOnlineSaysOfflineWhenNotAndClosesBackToSettings()
        {
            using var h = Settle();
            h.Do("tap Settings", "tap FeedbackButton");
            Assert.Contains("FeedbackPopup/Title", h.Screen());
            // The network is on at start; net off then makes the same send show the offline
            // message instead of thanks.
            h.Do("tap FeedbackSend");
            Assert.Contains("FeedbackConfirmation/Message: label \"Thank you for your feedback!\"", h.Screen());
            h.Do("tap FeedbackDoneOk", "net off", "tap FeedbackButton", "tap FeedbackSend");
            Assert.Contains("FeedbackConfirmation/Message: label \"Unable to connect to network\"", h.Screen());
            // Closing the confirmation returns to the settings panel, not to the main menu.
            h.Do("tap FeedbackDoneOk");
            Assert.DoesNotContain("FeedbackConfirmation", h.Screen());
            Assert.Contains("SettingsPanel/Title", h.Screen());
        }

        [Fact]
        public void RateUsLaterAsksAgainButNeverIsRemembered()
        {
            // Every third level, the missions' "next" asks for a rating.
            using var h = Settle(",\"ProgressionLevel\":2");
            h.Do("tap Missions", "tap NextButton");
            Assert.Contains("RateUsPopup/RateNever", h.Screen());
            h.Do("tap RateLater");
            Assert.DoesNotContain("RateUsPopup", h.Screen());
            // Later only hides the popup, so going back and pressing next again shows it once
            // more.
            h.Do("tap BackButton", "tap Missions", "tap NextButton");
            Assert.Contains("RateUsPopup/RateNever", h.Screen());
            // Never is saved as RatePanelStatus 1 on quit, and the fresh session below must read
            // it and skip the popup.
            h.Do("tap RateNever", "quit");
            Assert.Contains("\"RatePanelStatus\": 1", File.ReadAllText(h.PrefsPath));

            using var again = new Harness(null, h.PrefsPath).Start();
            again.Do("tap Missions", "tap NextButton");
            Assert.DoesNotContain("RateUsPopup", again.Screen());
        }

        [Fact]
        public void MissionsNextGivesThePlatinumBadgeAtLevelHundred()
        {
            // Level 99 starts with the three lower badges already stored. One next press reaches
            // level 100 and the platinum badge, which quit then saves.
            using var h = Settle(",\"ProgressionLevel\":99,\"BronzeBadge\":1,\"SilverBadge\":1,\"GoldBadge\":1");
            h.Do("tap Missions", "tap NextButton", "quit");
            Assert.Contains("BadgeUnlockPanel", h.Screen());
            Assert.Contains("\"PlatinumBadge\": 1", File.ReadAllText(h.PrefsPath));
        }

        [Fact]
        public void ALevelUpCollectedFromTheMissionsScreenListsTheNewLevelsMissions()
        {
            using var h = Settle(",\"TotalCoins\":3500");
            // The coins are preset so the three mission skip buttons (BuyMission1 to 3) can be
            // paid for before the level-up popup is opened and collected from the missions screen.
            h.Do("tap Missions", "tap BuyMission1", "tap BuyMission2", "tap BuyMission3", "tap LevelUpPopup", "tap CollectButton");
            string screen = h.Screen();
            Assert.Contains("MissionCompletePanel/Level: label \"2\"", screen);
            // After collecting, the level shows 2 and the first mission's skip button is bound to
            // BuyMission1 again, now for the new level's list.
            Assert.Contains("MissionCompletePanel/Mission1/SkipButton: button BuyMission1", screen);
            Assert.DoesNotContain("Run 300m in one run", screen);
        }

        [Fact]
        public void OfflineTheInfoAndErrorPopupsOpenAndCloseFromTheirButtons()
        {
            using var h = Settle();
            // Offline, opening the daily challenge shows the info popup instead of the challenge.
            h.Do("net off", "tap DailyChallengeClick");
            Assert.Contains("InfoPopup/Description: label \"No network connection.", h.Screen());
            h.Do("tap InfoOk");
            Assert.DoesNotContain("InfoPopup", h.Screen());
            // After going back, the weekly challenge's Facebook button opens the error popup with
            // a failed login message.
            h.Do("tap BackFromDailyChallenge", "tap WeeklyChallengeFacebookPopup");
            Assert.Contains("ErrorPopup/Description: label \"Facebook login failed\"", h.Screen());
            h.Do("tap ErrorNo");
            Assert.DoesNotContain("ErrorPopup", h.Screen());
            Assert.Contains("MainMenu/Play", h.Screen());
        }

        [Fact]
        public void MusicAndEffectsFollowTheStoredSettings()
        {
            // The first harness is disposed before the second starts, so each session reads only
            // its own prefs.
            using (var on = Settle())
            {
                on.Do("tap Settings");
                string screen = on.Screen();
                // With no music or sfx key stored, sound plays: the menu music at volume 0.3, the
                // tap sound and the city ambience.
                Assert.Contains("audio Main Camera: Menu_bg volume 0.3", screen);
                Assert.Contains("audio Main Camera: Gui_Tap", screen);
                Assert.Contains("audio Ambience: City_Ambience", screen);
            }
            // music 0 and sfx 0 silence every source, so the screen lists no audio line at all.
            using var off = Settle(",\"music\":0,\"sfx\":0");
            off.Do("tap Settings");
            Assert.DoesNotContain("audio ", off.Screen());
        }

        [Fact]
        public void TextsAndFontsFollowTheStoredLanguage()
        {
            // With no language key stored, the label is in English and uses the GearedSlab font.
            using (var english = Settle())
                Assert.Contains("MainMenu/Play/Label: label \"Play\" font GearedSlab", english.Screen());
            using (var hindi = Settle(",\"language\":5"))
            {
                // Language 5 switches both the label's text and its font.
                Assert.Contains("MainMenu/Play/Label: label \"खेलें\" font Hindi_Font", hindi.Screen());
                hindi.Do("tap Settings", "tap About");
                Assert.Contains("AboutText: label \"एक अंतहीन दौड़", hindi.Screen());
            }
            // The first scene's loading tips take the language's own font.
            using (var first = new Harness().Prefs("{\"language\":5}").Start())
                Assert.Contains("font Hindi_Font", first.Screen().Split('\n').Single(l => l.Contains("Background/Tip: label")));
            // Language 8 is checked only on the label text, not on its font.
            using var arabic = Settle(",\"language\":8");
            Assert.Contains("MainMenu/Play/Label: label \"بعلا\"", arabic.Screen());
        }

        [Fact]
        public void DisplayFollowsTheDevice()
        {
            // The device settings are environment variables read at start; this one pairs a
            // Mali-400 GPU with 512 of memory and a 480x800 screen.
            using (var low = Settle("", new Dictionary<string, string> { { "UNITY_GPU_NAME", "Mali-400 MP" }, { "UNITY_SCREEN_WIDTH", "480" }, { "UNITY_SCREEN_HEIGHT", "800" }, { "UNITY_SYSTEM_MEMORY", "512" } }))
            {
                // Here 480 × 0.7 = 336 and 800 × 0.7 = 560, which gives the reduced size checked
                // below.
                string screen = low.Screen();
                // Below quality 2 the resolution drops to 70%.
                Assert.Contains("display: quality 0, 336x560", screen);
                Assert.Contains("Main Camera: bloom off", screen);
            }
            using var high = Settle("", new Dictionary<string, string> { { "UNITY_GPU_NAME", "Adreno (TM) 530" }, { "UNITY_SCREEN_WIDTH", "1080" }, { "UNITY_SCREEN_HEIGHT", "2400" }, { "UNITY_SYSTEM_MEMORY", "4096" } });
            string highScreen = high.Screen();
            // Quality 5 keeps the full 1080x2400 and turns bloom on.
            Assert.Contains("display: quality 5, 1080x2400", highScreen);
            Assert.Contains("Main Camera: bloom on", highScreen);
            Assert.Contains("UI Root: panel scale 0.8", highScreen);
        }

        [Fact]
        public void AMaliWithMuchMemoryGoesHighAndAShortScreenGoesLow()
        {
            // This is the same Mali-400 as the low test, but with 3072 of memory and a tall screen
            // it reaches quality 5, so the GPU name alone does not force low quality.
            using (var mali = Settle("", new Dictionary<string, string> { { "UNITY_GPU_NAME", "Mali-400 MP" }, { "UNITY_SCREEN_WIDTH", "1080" }, { "UNITY_SCREEN_HEIGHT", "2400" }, { "UNITY_SYSTEM_MEMORY", "3072" } }))
                Assert.Contains("display: quality 5, 1080x2400", mali.Screen());
            using var shortScreen = Settle("", new Dictionary<string, string> { { "UNITY_GPU_NAME", "Adreno (TM) 530" }, { "UNITY_SCREEN_WIDTH", "480" }, { "UNITY_SCREEN_HEIGHT", "640" }, { "UNITY_SYSTEM_MEMORY", "4096" } });
            // A strong GPU with a 480x640 screen still lands at quality 0 and is scaled to 70%:
            // 480 × 0.7 = 336 and 640 × 0.7 = 448.
            Assert.Contains("display: quality 0, 336x448", shortScreen.Screen());
            Assert.Contains("Main Camera: bloom off", shortScreen.Screen());
        }
    }
}
