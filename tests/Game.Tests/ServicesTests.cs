/*
 * Checks the game's outside services (Facebook login, gifts and sharing, Google Play Games, ads,
 * remote settings files and an experiment payload) by starting the game through a Harness, sending
 * commands and reading what it prints, shows, logs and stores. Player builds the preferences of a
 * settled player with a chosen age and coin count. WithSettings rewrites a settings file beside
 * the build for one body and restores it afterwards. Offline behaviour comes from "net off", and a
 * second Harness opened on an earlier one's PrefsPath starts from what that one saved.
 */
using System;
using System.IO;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Facebook, Google Play Games, ads, remote settings and prices, through the
    /// start's scene and commands.
    /// </summary>
    public class ServicesTests
    {
        // A player past the first screens: storage granted, age and agreement stored.
        const string Settled = "\"RGPlugins.PermissionGranted.android.permission.WRITE_EXTERNAL_STORAGE\":1,\"ExternalGranted\":1,\"EULA\":1";

        /// <summary>
        /// age is written with one decimal in the invariant culture so a comma separator cannot
        /// break the JSON; extra is appended as is, so it must begin with a comma.
        /// </summary>
        static Harness Player(int coins, float age = 20f, string extra = "")
        {
            var h = new Harness().Prefs("{" + Settled + ",\"Age_Gate_User_Age\":" + age.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + ",\"TotalCoins\":" + coins + extra + "}").Start();
            // One second for the menu to come up.
            h.Do("wait 1");
            return h;
        }

        // ------------------------------------------------------------------ Facebook

        [Fact]
        public void StoreLoginGivesTheFacebookGiftOnceAndHidesItsButton()
        {
            using var h = Player(100);
            h.Do("tap Store", "wait 1");
            // Before login the store offers a 500-coin gift.
            Assert.Contains("FacebookGift/Quantity1: label \"500\"", h.Screen());
            // Do returns the text its commands printed, which is where the login result shows.
            string printed = h.Do("tap FacebookLogin", "wait 1");
            Assert.Contains("Facebook: logged in as local-player", printed);
            string screen = h.Screen();
            Assert.Contains("InfoPopup/Description: label \"Facebook reward claimed!\"", screen);
            // 100 stored + 500 gift = 600 coins; the gift also adds tokens and a head start.
            Assert.Contains("Store/Coins: label \"600\"", screen);
            Assert.Contains("Store/Tokens: label \"2\"", screen);
            Assert.DoesNotContain("FacebookGift", screen);
            string prefs = h.Stored();
            // FbClaim marks the gift as taken, and the next start reads it from the same stored
            // preferences.
            Assert.Contains("\"FbClaim\": 1", prefs);
            Assert.Contains("\"HeadStartCount\": 1", prefs);

            // A second start: the store has no login button and another login gives nothing.
            using var again = new Harness(null, h.PrefsPath).Start();
            // This second harness starts from the first one's saved preferences.
            again.Do("wait 1", "tap Store", "wait 1");
            Assert.DoesNotContain("FacebookGift", again.Screen());
            // The weekly challenge's login leads to its screen.
            again.Do("tap BackFromStore", "tap WeeklyChallengeButton");
            Assert.Contains("Facebook: logged in", again.Do("tap FbGiftLoginButton", "wait 1"));
            Assert.Contains("WeeklyChallengePanel/Title", again.Screen());
            // Coins stay at 600: the weekly challenge's login pays no second gift.
            Assert.Contains("\"TotalCoins\": 600", again.Stored());
        }

        [Fact]
        public void LoginFromTheLeaderboardPopupShowsTheLeaderboardAndTheMenuGoesOn()
        {
            using var h = Player(100);
            // Leaderboards opens a popup with its own login button.
            Assert.Contains("Facebook: logged in", h.Do("tap Leaderboards", "tap FbGiftLoginButton", "wait 1"));
            Assert.Contains("LeaderboardPanel/Title", h.Screen());
            // The 5 s wait covers the count-down, so the run line is on screen.
            h.Do("tap LeaderboardBack", "tap Play", "wait 5");
            Assert.Contains("run: distance", h.Screen());
        }

        [Fact]
        public void OfflineLoginFailsAndAMinorNeverSeesTheLoginButton()
        {
            using (var h = Player(100))
            {
                // The network goes off once the store is open, so the login attempt fails.
                h.Do("tap Store", "wait 1", "net off");
                string printed = h.Do("tap FacebookLogin", "wait 1");
                Assert.DoesNotContain("Facebook: logged in", printed);
                string screen = h.Screen();
                Assert.Contains("InfoPopup/Description: label \"The store is not available offline.", screen);
                // The login button stays, as nothing was claimed.
                Assert.Contains("FacebookGift/FacebookLogin", screen);
                Assert.Contains("Store/Coins: label \"100\"", screen);
                // The weekly challenge offline: the error popup.
                h.Do("tap InfoOk", "tap BackFromStore", "tap WeeklyChallengeButton");
                Assert.Contains("ErrorPopup/Description: label \"Facebook login failed\"", h.Screen());
            }

            // The legal age comes from the remote settings (13): a 12-year-old is a minor.
            using var minor = Player(100, 12f);
            minor.Do("tap Store", "wait 1");
            // Age 12 is under the legal age of 13: the gift login is hidden while the invite
            // stays.
            Assert.DoesNotContain("FacebookGift", minor.Screen());
            Assert.Contains("InviteFriends/FacebookInvite", minor.Screen());
            minor.Do("tap BackFromStore", "tap Leaderboards");
            Assert.DoesNotContain("FaceBookLogingGift", minor.Screen());
            // The legal age from the remote settings is stored in the preferences.
            Assert.Contains("\"Age_Gate_Legal_Age\": 13", minor.Stored());
        }

        [Fact]
        public void ShareInviteLikeAndBadgeShareAreSentToFacebook()
        {
            using var h = Player(0, 20f, ",\"ProgressionLevel\":30");
            h.Do("tap Store", "wait 1");
            Assert.Contains("Facebook: invite sent", h.Do("tap FacebookInvite"));
            Assert.Contains("facebook.com", h.Do("tap FbLikeButton"));
            h.Do("wait 2");
            // After 2 s the like has paid 1000 coins, and a second tap prints no link.
            Assert.Contains("Store/Coins: label \"1000\"", h.Screen());
            Assert.DoesNotContain("facebook.com", h.Do("tap FbLikeButton"));

            // The badge panel's share: offline the retry popup, online the badge's message.
            Play.Scenes.Gui.showGUI(GUIState.BadgeUnlock);
            // Offline the share shows a retry popup; BadgeShareYes then shares once the network is
            // back.
            h.Do("net off", "tap ShareBadgeButton");
            Assert.Contains("BadgeShareErrorPopup", h.Screen());
            h.Do("net on");
            string printed = h.Do("tap BadgeShareYes");
            Assert.Contains("Facebook: feed share", printed);
            Assert.Contains("\"The fun has just started, Keep playing and unlock Silver Badge\" http://www.badges.example/badge_bronze.png", printed);

            // The results' share logs in first, then shares the game's link.
            Play.Scenes.Gui.showGUI(GUIState.EndGame);
            printed = h.Do("tap ShareButton");
            Assert.Contains("Facebook: logged in", printed);
            Assert.Contains("Facebook: shared link https://play.example/runner \"#GetGaming\"", printed);
            string prefs = h.Stored();
            // Coins stay at 1000, and FirstFbLoginDone records the share's login.
            Assert.Contains("\"TotalCoins\": 1000,", prefs);
            Assert.Contains("\"FirstFbLoginDone\": 1", prefs);
        }

        // ------------------------------------------------------------------ Google Play Games

        [Fact]
        public void GooglePlayGamesSignsInShowsItsScreensAndUnlocksAchievements()
        {
            using var h = Player(10000);
            // 10000 stored coins unlock the collect-coins achievement at start.
            Assert.Contains("GPGS: achievement unlocked ACHIEVEMENT_ID_COLLECT_COINS_10000", h.Log);
            h.Do("tap Settings");
            Assert.Contains("GPGS: signed in", h.Do("tap GPGSButton"));
            Assert.Contains("GPGSPanel/GPGSAchievements", h.Screen());
            Assert.Contains("GPGS: achievements shown", h.Do("tap GPGSAchievements"));
            Assert.Contains("GPGS: leaderboard shown", h.Do("tap GPGSLeaderboards"));
            Assert.Contains("GPGS: signed out", h.Do("tap GPGSSignOut"));
            // Signing out closes the panel.
            Assert.DoesNotContain("GPGSPanel/", h.Screen());

            // Offline the sign-in is not tried.
            string printed = h.Do("net off", "tap GPGSButton");
            // Offline, an info popup shows instead of a sign-in.
            Assert.DoesNotContain("GPGS: signed in", printed);
            Assert.Contains("InfoPopup/Description", h.Screen());
        }

        // ------------------------------------------------------------------ ads

        [Fact]
        public void PopupsShowAndHideBannersAndLeavingTheStoreShowsAnInterstitial()
        {
            using var h = Player(0);
            // Opening a popup shows its banner and closing it hides it; leaving the store shows an
            // interstitial.
            Assert.Contains("Ad: banner shown Banner_PopUps", h.Do("tap Leaderboards"));
            Assert.Contains("Ad: banner hidden Banner_PopUps", h.Do("tap FbGiftCloseButton"));
            Assert.Contains("Ad: interstitial Main_Menu shown", h.Do("tap Store", "wait 1", "tap BackFromStore"));
        }

        // ------------------------------------------------------------------ remote settings and prices

        /// <summary>
        /// Runs the body with a changed copy of a settings file that the program reads (its copy
        /// beside the build), then puts the shipped text back.
        /// </summary>
        static void WithSettings(string name, Action<Newtonsoft.Json.Linq.JObject> change, Action body)
        {
            // The file under the test's base directory is the copy the program reads while the
            // test runs.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", name);
            // The shipped text is kept as is, so finally can restore it even if parsing, change or
            // body throws.
            string shipped = File.ReadAllText(file);
            try
            {
                var json = Newtonsoft.Json.Linq.JObject.Parse(shipped);
                change(json);
                // JObject.ToString writes indented JSON, so the file's layout differs from the
                // shipped one until finally restores it.
                File.WriteAllText(file, json.ToString());
                body();
            }
            finally
            {
                File.WriteAllText(file, shipped);
            }
        }

        [Fact]
        public void TheFestivalFileSetsTheRunsFestivalMeter()
        {
            using (var plain = Player(0))
            {
                plain.Do("tap Play", "wait 3");
                // Without a festival set, no meter is shown.
                Assert.DoesNotContain("Meter", plain.Screen());
            }
            // Independence Day (4) collects modaks, 7 to a reward.
            WithSettings("FestivalConfig.json", json =>
            {
                // festival 4 selects the Independence Day meter, which counts modaks.
                json["festival"] = 4;
                json["modakData"]["collectionTarget"] = 7;
            }, () =>
            {
                using var h = Player(0);
                h.Do("tap Play", "wait 3");
                Assert.Contains("IndependenceDayMeter/MeterCount: label \"0/7\"", h.Screen());
                // Each modak picked up fills the meter a step.
                for (int i = 0; i < 60 && !h.Screen().Contains("track: Modak(Clone)"); i++) h.Do("wait 1");
                // The loop above waits up to 60 s for a modak; the hit then gets 2 s to show on
                // the meter.
                h.Do("hit Modak(Clone)", "wait 2");
                Assert.Contains("IndependenceDayMeter/MeterCount: label \"1/7\"", h.Screen());
            });
        }

        [Fact]
        public void AFullFestivalMeterPaysWhenItsFillDurationEnds()
        {
            // Two modaks to a reward, each filling over 3 s.
            WithSettings("FestivalConfig.json", json =>
            {
                json["festival"] = 4;
                json["modakData"]["collectionTarget"] = 2;
                // Each modak fills the meter over 3 s.
                json["modakData"]["fillDuration"] = 3;
            }, () =>
            {
                using var h = Player(0);
                h.Do("tap Play", "wait 3");
                for (int n = 0; n < 2; n++)
                {
                    for (int i = 0; i < 60 && !h.Screen().Contains("track: Modak(Clone)"); i++) h.Do("wait 1");
                    // The first hit waits 3.5 s, past its 3 s fill; the second only 0.5 s, so the
                    // meter reads 2/2 while that fill is still running.
                    h.Do("hit Modak(Clone)", n == 0 ? "wait 3.5" : "wait 0.5");
                }
                Assert.Contains("IndependenceDayMeter/MeterCount: label \"2/2\"", h.Screen());
                h.Do("wait 3");
                // When the last fill ends, the meter starts again at 0/2 and the run has 200
                // coins.
                Assert.Contains("IndependenceDayMeter/MeterCount: label \"0/2\"", h.Screen());
                Assert.Contains("coins 200", h.Screen());
            });
        }

        [Fact]
        public void TheShippedExperimentStartsAndItsPayloadIsStored()
        {
            using var h = Player(0);
            Assert.Contains("GOW: experiment revive_cost started", h.Log);
            // The payload is stored as a JSON string inside the preferences, hence the escaped
            // quotes.
            Assert.Contains("\"GOW_EXPERIMENT\": \"{\\\"ReviveCost\\\":[1,2,4,8]}\"", h.Stored());
        }
    }
}
