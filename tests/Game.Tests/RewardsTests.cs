/*
 * Drives the game through a scripted harness from the main menu and checks each reward source: the
 * mystery box, the free box timer, the spin wheel, welcome back, the free reward video and the
 * daily challenge. Each test seeds stored preferences as a JSON string and opens the menu with
 * Open. It then sends tap, wait, net, hit and quit commands through Do, and matches the printed
 * output or the screen dump with regular expressions. Amounts parsed from that text are compared
 * with the counts Held reads back from DataManager and PlayerPrefs. Timers are seeded by writing
 * past or future DateTime values into the prefs, either as a ticks string (Ago) or as a ToBinary
 * value. The daily challenge tests work out the day's word from the bundled word list and seed
 * partial progress toward it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The mystery box, the free box timer, the spin wheel, welcome back, the free reward
    /// in the menu and the daily challenge, played from the main menu's buttons.
    /// </summary>
    public class RewardsTests
    {
        // A player past the age gate and the legal agreement, on the first launch (no welcome back).
        const string Player = "\"EULA\":1,\"Age_Gate_User_Age\":20.0";
        /// <summary>
        /// FirstLaunch lacks the first-launch-done flag and Returning sets it; the welcome back
        /// tests rely on the difference, since only Returning opens with WelcomeBackPanel.
        /// </summary>
        const string FirstLaunch = "{" + Player + "}";
        const string Returning = "{" + Player + ",\"GUIManager_FirstLaunchDone\":1}";

        /// <summary>How many of a reward (as the game names its type) the player holds.</summary>
        static int Held(string type)
        {
            // Maps a reward type name, spelled as it appears in printed or screen text, to a
            // DataManager getter; note that PREMIUM_CURRENCY reads the revive count.
            DataManager data = DataManager.instance;
            switch (type)
            {
                case "COINS": return data.GetTotalCoins();
                case "PREMIUM_CURRENCY": return data.GetReviveCount();
                case "HEADSTART": return data.GetHeadStartCount();
                case "MEGAHEADSTART": return data.GetMegaHeadStartCount();
                case "SCORE_BOOSTER": return data.GetScoreBoosterCount();
                case "SHIELD": return data.GetShieldCount();
                case "SPEEDBOOST": return data.GetSpeedBoostCount();
                case "COIN_MAGNET": return data.GetMagnetCount();
                case "COIN_DOUBLER": return data.GetCoinDoublerCount();
                // A token can go to any character, so CAP sums the per-character token prefs over
                // every CharacterType except NONE, with a missing key counting as 0.
                case "CAP": return Enum.GetValues(typeof(CharacterType)).Cast<CharacterType>().Where(t => t != CharacterType.NONE)
                        .Sum(t => UnityEngine.PlayerPrefs.GetInt("Character_" + t + "_Tokens", 0));
                case "BOXES": return data.GetNumOfMysteryBoxCollected();
            }
            // An unknown type name throws, so a test that parses a type it cannot map fails loudly
            // instead of comparing against zero.
            throw new ArgumentException(type);
        }

        /// <summary>
        /// Sum over every type Held maps, used where a reward's type is not printed in a form the
        /// test can parse, so only a rise in the total can be checked.
        /// </summary>
        static int HeldInAll()
        {
            return new[] { "COINS", "PREMIUM_CURRENCY", "HEADSTART", "MEGAHEADSTART", "SCORE_BOOSTER", "SHIELD", "SPEEDBOOST", "COIN_MAGNET", "COIN_DOUBLER", "CAP", "BOXES" }.Sum(Held);
        }

        /// <summary>Starts on the device and grants the storage permission, which opens the main menu.</summary>
        static Harness Open(string prefs, string prefsPath = null)
        {
            // With a prefsPath, the harness starts from a prefs file left by an earlier run, as in
            // the welcome back test; otherwise the JSON string is loaded fresh. The wait lets the
            // menu open before any check.
            var h = prefsPath == null ? new Harness().Prefs(prefs).Start() : new Harness(null, prefsPath).Start();
            h.Do("tap Yes", "wait 1");
            return h;
        }

        /// <summary>
        /// Ticks of local time minus the span, as a decimal string; for example, Ago(11 hours)
        /// yields the moment eleven hours before now.
        /// </summary>
        static string Ago(TimeSpan span) => (DateTime.Now - span).Ticks.ToString();

        static Match Expect(string text, string pattern)
        {
            // On failure the whole searched text is put in the message; on success the match is
            // returned so callers can read its groups.
            Match m = Regex.Match(text, pattern);
            Assert.True(m.Success, "no " + pattern + " in:\n" + text);
            return m;
        }

        // ---------------------------------------------------------------- mystery box

        [Fact]
        public void MysteryBox_OpensCreditsItsRewardDoublesItByVideoAndReturnsToTheMenu()
        {
            using var h = Open(FirstLaunch);
            h.Do("tap OnClickTimerMysteryBox");
            Assert.Contains("MysteryBoxPanel/TapLabel", h.Screen());

            // The printed line carries the reward type in group 1 and the amount in group 2; the
            // three-second wait covers the opening of the box.
            Match drawn = Expect(h.Do("tap OnClickMysteryBox_btn", "wait 3"), @"safe_box_open Home \| (\w+) \| (\d+)");
            string type = drawn.Groups[1].Value;
            int amount = int.Parse(drawn.Groups[2].Value);
            Assert.True(amount > 0);
            // The player starts with nothing, so the held count must equal the drawn amount, and
            // opening the free box leaves the collected-box count at 0.
            Assert.Equal(amount, Held(type));
            Assert.Equal(0, Held("BOXES"));
            string screen = h.Screen();
            // The trailing space stops a partial match: with an amount of 5, the label "50 COINS"
            // would match "5" but not "5 ".
            Assert.Contains("MysteryBoxPanel/RewardLabel: label \"" + amount + " ", screen);
            Assert.Contains("MysteryBoxPanel/HUD/Coins: label \"" + Held("COINS") + "\"", screen);
            Assert.Contains("MysteryBoxPanel/DoubleByVideo", screen);

            // After the video the held count doubles, for example 3 shields become 6, and the
            // button is gone, so the reward cannot be doubled twice.
            h.Do("tap DoubleByVideo");
            Assert.Equal(2 * amount, Held(type));
            screen = h.Screen();
            Assert.Contains("MysteryBoxPanel/RewardLabel: label \"" + 2 * amount + " ", screen);
            Assert.Contains("MysteryBoxPanel/HUD/Tokens: label \"" + Held("PREMIUM_CURRENCY") + "\"", screen);
            Assert.DoesNotContain("DoubleByVideo", screen);

            // No box left: the next tap goes back where the box came from.
            h.Do("tap OnClickMysteryBox_btn", "wait 1");
            screen = h.Screen();
            Assert.DoesNotContain("MysteryBoxPanel", screen);
            Assert.Contains("MainMenu/HUD/Coins: label \"" + Held("COINS") + "\"", screen);
        }

        [Fact]
        public void Videos_NeedAConnection_OfflineNothingIsOfferedOrGiven()
        {
            // Returning is used so the welcome back panel is present to be tapped while offline.
            using var h = Open(Returning);
            h.Do("net off");

            // Welcome back: the tap only says so.
            Assert.Contains("Toast: No Internet Available", h.Do("tap Reward_0"));
            // Nothing was credited, and the panel stays open with its reward still offered.
            Assert.Equal(0, Held("COINS"));
            Assert.Contains("WelcomeBackPanel/Reward_0", h.Screen());
            h.Do("tap CloseWelcomeBack");

            // The box still opens, but offers no doubling.
            h.Do("tap OnClickTimerMysteryBox", "tap OnClickMysteryBox_btn", "wait 3");
            // Opening works without a connection; only the video option is absent.
            Assert.Contains("MysteryBoxPanel/RewardLabel", h.Screen());
            Assert.DoesNotContain("DoubleByVideo", h.Screen());
            h.Do("tap OnClickMysteryBox_btn", "wait 1");

            // The locked box's popup shows the time but no video to shorten it.
            h.Do("tap OnClickTimerMysteryBox");
            string screen = h.Screen();
            Assert.Contains("MysteryBoxTimerPopup/Timer", screen);
            Assert.DoesNotContain("SpeedUpVideo", screen);
        }

        [Fact]
        public void MysteryBox_BoughtInTheStoreAfterTheFreeBox_ReturnsToTheStore()
        {
            using var h = Open("{" + Player + ",\"TotalCoins\":500}");
            // The first chain spends the free box so that the store purchase, paid from the seeded
            // 500 coins, is the box whose closing is checked.
            h.Do("tap OnClickTimerMysteryBox", "tap OnClickMysteryBox_btn", "wait 3", "tap OnClickMysteryBox_btn", "wait 1");
            h.Do("tap Store", "wait 1", "tap BuyMysteryBox", "tap OnClickMysteryBox_btn", "wait 3", "tap OnClickMysteryBox_btn", "wait 1");
            Assert.Contains("Store/BackFromStore", h.Screen());
            Assert.DoesNotContain("MainMenu/", h.Screen());
        }

        // ---------------------------------------------------------------- free box timer

        [Fact]
        public void FreeBox_ThenCountsDownWithAReminder_AndAVideoShortensTheWait()
        {
            using var h = Open(FirstLaunch);
            string printed = h.Do("tap OnClickTimerMysteryBox");
            // 14400 s is four hours, which matches the 3:59:5x countdown read after the box is
            // spent.
            Assert.Contains("Notification: #1001 \"Coin Doublers, Speed Boosts and what not. Claim your Free Mystery Box NOW!\" in 14400 s", printed);
            h.Do("tap OnClickMysteryBox_btn", "wait 3", "tap OnClickMysteryBox_btn", "wait 1");

            // Locked: the button opens the countdown instead of a box.
            h.Do("tap OnClickTimerMysteryBox");
            string screen = h.Screen();
            // The digit wildcard tolerates a few seconds of test time since the box was opened.
            Expect(screen, "MysteryBoxTimerPopup/Timer: label \"3:59:5\\d\"");
            Expect(screen, "MainMenu/FreeBox/Timer: label \"3:59:5\\d\"");
            Assert.DoesNotContain("MysteryBoxPanel", screen);
            Assert.Equal(0, Held("BOXES"));

            // One video takes 30 minutes off: 3:59:5x becomes 3:29:5x.
            h.Do("tap SpeedUpVideo", "wait 1");
            Expect(h.Screen(), "MysteryBoxTimerPopup/Timer: label \"3:29:5\\d\"");
            // The end time is stored as a ToBinary long in string form; 240 minus 30 leaves
            // between 209 and 210 minutes.
            DateTime end = DateTime.FromBinary(long.Parse(UnityEngine.PlayerPrefs.GetString("unbiasedTimerGacha")));
            Assert.InRange((end - DateTime.Now).TotalMinutes, 209, 210);

            // Three speed-ups in all: later videos take nothing more off.
            h.Do("tap SpeedUpVideo", "tap SpeedUpVideo", "tap SpeedUpVideo", "tap SpeedUpVideo", "wait 1");
            // Four more taps take only 60 more minutes: three speed-ups of 30 minutes, or 90 in
            // all, bring 240 down to 150, shown as 2:29:5x.
            Expect(h.Screen(), "MysteryBoxTimerPopup/Timer: label \"2:29:5\\d\"");
        }

        [Fact]
        public void FreeBox_StoredWaitHoldsAcrossStarts_AndOpensOnceItHasPassed()
        {
            // FirstTimeGacha marks the free box as already used once, and the end time is written
            // as now plus the offset in ToBinary form.
            string Stored(TimeSpan fromNow) => "{" + Player + ",\"FirstTimeGacha\":1,\"unbiasedTimerGacha\":\"" + (DateTime.Now + fromNow).ToBinary() + "\"}";

            using (var h = Open(Stored(TimeSpan.FromHours(1))))
            {
                h.Do("tap OnClickTimerMysteryBox");
                Expect(h.Screen(), "MysteryBoxTimerPopup/Timer: label \"0:59:5\\d\"");
                Assert.DoesNotContain("MysteryBoxPanel", h.Screen());
            }
            // A negative offset puts the end five seconds in the past, so the button opens the box
            // instead of the countdown.
            using (var h = Open(Stored(TimeSpan.FromSeconds(-5))))
            {
                h.Do("tap OnClickTimerMysteryBox");
                Assert.Contains("MysteryBoxPanel/TapLabel", h.Screen());
                Assert.DoesNotContain("MysteryBoxTimerPopup", h.Screen());
            }
            // A speed-up past the end frees the box (its button has a collider).
            using (var h = Open(Stored(TimeSpan.FromMinutes(20))))
            {
                // Twenty minutes left is less than one 30-minute speed-up, so a single video ends
                // the wait.
                h.Do("tap OnClickTimerMysteryBox", "tap SpeedUpVideo", "wait 1");
                Assert.True(MysteryBoxTimer.instance.IsFreeMysteryBoxAvailable);
                Assert.DoesNotContain("FreeBox/Timer", h.Screen());
            }
        }

        // ---------------------------------------------------------------- spin wheel

        [Fact]
        public void FreeSpin_GivesItsSlotsReward_AndTheNextIsTwelveHoursAway()
        {
            using var h = Open(FirstLaunch);
            Assert.Contains("FreeSpin/TapToSpin", h.Screen());
            h.Do("tap OnClickFreeSpin");
            // Slot9 on the disc confirms the wheel and its slots are drawn before spinning.
            Assert.Contains("FreeSpinPanel/Wheel/Disc/Slot9", h.Screen());

            // Six seconds lets the wheel stop and the reward panel appear.
            h.Do("tap SpinButton", "wait 6");
            Match won = Expect(h.Screen(), "FreeSpinPanel/RewardPanel/Reward: label \"(\\d+) (\\w+)\"");
            int amount = int.Parse(won.Groups[1].Value);
            string type = won.Groups[2].Value;
            // The won amount and type must also be the label of one of the single-digit slots.
            Assert.Matches("Slot\\d: label \"" + amount + " " + type + "\"", h.Screen());
            Assert.Equal(amount, Held(type));

            h.Do("tap OnClickSpinPanelReward");
            string screen = h.Screen();
            // The next spin is twelve hours out, so the countdown reads 11:59:5x.
            Expect(screen, "FreeSpinPanel/NextSpin: label \"11:59:5\\d\"");
            Assert.DoesNotContain("SpinButton", screen);

            h.Do("tap BackFromFreeSpin");
            screen = h.Screen();
            Assert.DoesNotContain("FreeSpinPanel", screen);
            Assert.Contains("FreeSpin/SpinLater", screen);
            Assert.DoesNotContain("TapToSpin", screen);
        }

        [Fact]
        public void FreeSpin_ComesBackOnlyAfterTwelveHours()
        {
            // PREV_SPIN_TIME is stored as a ticks string, so Ago places the last spin the given
            // number of hours back.
            string LastSpin(double hoursAgo) => "{" + Player + ",\"PREV_SPIN_TIME\":\"" + Ago(TimeSpan.FromHours(hoursAgo)) + "\"}";

            // Eleven hours ago leaves one hour to wait: 0:59:5x.
            using (var h = Open(LastSpin(11)))
            {
                h.Do("tap OnClickFreeSpin");
                string screen = h.Screen();
                Expect(screen, "FreeSpinPanel/NextSpin: label \"0:59:5\\d\"");
                Assert.DoesNotContain("SpinButton", screen);
            }
            // 12.01 hours is about 36 seconds past the limit, so the spin button is back.
            using (var h = Open(LastSpin(12.01)))
            {
                h.Do("tap OnClickFreeSpin");
                Assert.Contains("FreeSpinPanel/SpinButton", h.Screen());
                Assert.DoesNotContain("NextSpin", h.Screen());
            }
        }

        // ---------------------------------------------------------------- welcome back

        [Fact]
        public void WelcomeBack_EachVideoGivesItsReward()
        {
            using var h = Open(Returning);
            string screen = h.Screen();
            // The coin reward is a fixed 500, while the bonus quantity is only checked to be a
            // number.
            Assert.Contains("WelcomeBackPanel/CoinReward/Quantity: label \"Get 500\"", screen);
            Expect(screen, "WelcomeBackPanel/BonusReward/Quantity: label \"Get (\\d+)\"");

            h.Do("tap Reward_0");
            // The first video credits exactly the 500 coins shown.
            Assert.Equal(500, Held("COINS"));
            int before = HeldInAll();
            string printed = h.Do("tap Reward_1");
            Assert.Contains("Ad: rewarded video Welcome_Back watched to the end", printed);
            // The bonus type is not parsed, so the test only checks that the total across all
            // types rose.
            Assert.True(HeldInAll() > before, printed);
            Assert.Contains("Toast:", printed);

            screen = h.Screen();
            // Both rewards now show as claimed and neither button remains.
            Assert.Contains("WelcomeBackPanel/CoinClaimed", screen);
            Assert.Contains("WelcomeBackPanel/BonusClaimed", screen);
            Assert.DoesNotContain("Reward_0", screen);
            Assert.DoesNotContain("Reward_1", screen);
        }

        [Fact]
        public void WelcomeBack_GreetsOnlyAReturningPlayer_OnceASession()
        {
            // The quit run leaves its prefs at first.PrefsPath, and starting the second run from
            // that file makes it a returning player.
            using var first = Open(FirstLaunch);
            Assert.DoesNotContain("WelcomeBackPanel", first.Screen());
            first.Do("quit");

            using var second = Open(null, first.PrefsPath);
            Assert.Contains("WelcomeBackPanel/Reward_0", second.Screen());
            second.Do("tap CloseWelcomeBack");
            Assert.DoesNotContain("WelcomeBackPanel", second.Screen());
            // Going to another panel and back does not show the greeting again in the same
            // session.
            second.Do("tap OnClickFreeSpin", "tap BackFromFreeSpin");
            Assert.Contains("MainMenu", second.Screen());
            Assert.DoesNotContain("WelcomeBackPanel", second.Screen());
        }

        // ---------------------------------------------------------------- free reward

        [Fact]
        public void FreeCoinsVideo_GivesARewardFromTheTable()
        {
            using var h = Open(FirstLaunch);
            string printed = h.Do("tap FreeCoins");
            Assert.Contains("Ad: rewarded video Free_Coins watched to the end", printed);
            // The toast gives the amount in group 1 and the type in group 2.
            Match toast = Expect(printed, "Toast: (\\d+) (\\w+) added");
            int amount = int.Parse(toast.Groups[1].Value);
            string type = toast.Groups[2].Value;
            Assert.Equal(amount, Held(type));

            // Reads the same table file the test build ships and checks that the won type and
            // amount are one of its rows.
            var table = UnityEngine.JsonUtility.FromJson<FreeCoinsTable>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "FreeCoinsMenuData.txt")));
            Assert.Contains(table.FreeCoinsMenuDataList, r => r.Reward.ToString() == type && r.Quantity == amount);
            // Offline no video is shown and nothing is given.
            Assert.DoesNotContain("added", h.Do("net off", "tap FreeCoins", "wait 1"));
        }

        [Fact]
        public void FreeCoinsVideo_ATokenAddsToTheCharactersTokens()
        {
            using var h = Open("{" + Player + ",\"Character_ARMY_Tokens\":12}");
            string printed = "";
            // Rewards are drawn at random, so the video is replayed up to 60 times until a token
            // comes up.
            for (int i = 0; i < 60 && !printed.Contains("1 CAP added"); i++) printed = h.Do("tap FreeCoins", "wait 1");
            Assert.Contains("1 CAP added", printed);
            // The seeded 12 tokens rise by exactly one, to 13.
            Assert.Equal(13, UnityEngine.PlayerPrefs.GetInt("Character_ARMY_Tokens", 0));
        }

        [Fact]
        public void FreeCoinsVideo_WithoutItsTableGivesNothingAndThrowsNothing()
        {
            // The table is moved aside, and the finally block puts it back even if Open throws, so
            // later tests still find it.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", "FreeCoinsMenuData.txt"), away = Path.Combine(AppContext.BaseDirectory, "FreeCoinsMenuData.away");
            File.Move(file, away);
            Harness h;
            try { h = Open(FirstLaunch); }
            finally { File.Move(away, file); }
            using (h)
            {
                string printed = h.Do("tap FreeCoins", "wait 1");
                Assert.Contains("Ad: rewarded video Free_Coins watched to the end", printed);
                Assert.DoesNotContain("added", printed);
                // The harness log is checked as well as the printed output, so a caught and logged
                // exception also fails the test.
                Assert.DoesNotContain("Exception", h.Log);
            }
        }

        /// <summary>
        /// Mirrors the table file's JSON for JsonUtility, which needs the Serializable attribute
        /// and a field name equal to the JSON key.
        /// </summary>
        [Serializable]
        public class FreeCoinsTable
        {
            public System.Collections.Generic.List<FreeCoinsMenuReward> FreeCoinsMenuDataList;
        }

        // ---------------------------------------------------------------- daily challenge

        static string TodaysWord()
        {
            // Lines are trimmed and uppercased, and blank lines are dropped, so an empty trailing
            // line does not shift the index.
            string[] words = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "DailyChallengeWords.txt"))
                .Select(w => w.Trim().ToUpperInvariant()).Where(w => w.Length > 0).ToArray();
            // Uses the local day of year modulo the word count; for example, day 45 with 30 words
            // gives index 15.
            return words[DateTime.Now.DayOfYear % words.Length];
        }

        [Fact]
        public void DailyChallenge_LetterCollectedInARunFillsTheWord()
        {
            string word = TodaysWord();
            // Seeds every letter but the last, so a single pickup completes the word.
            using var h = Open("{" + Player + ",\"ActiveDailyChallengePickedUpWord\":\"" + word.Substring(0, word.Length - 1) + "\"}");
            h.Do("tap Play");
            Match letter = Match.Empty;
            for (int i = 0; i < 40 && !letter.Success; i++)
            {
                h.Do("wait 1");
                // Polls for up to 40 seconds for a letter clone on the track, then hits it by its
                // clone name.
                letter = Regex.Match(h.Screen(), @"track: (21_Letter\d\(Clone\))");
            }
            Assert.True(letter.Success, "no letter on the track");
            h.Do("hit " + letter.Groups[1].Value, "wait 2");

            Assert.Equal(word, DataManager.instance.GetActiveDailyChallengePickedUpWord());
            string screen = h.Screen();
            Assert.Contains("Word complete!", screen);
            for (int i = 0; i < word.Length; i++)
                Assert.Contains("DailyChallengeWord/Letters/Letter" + (i + 1) + ": label \"" + word[i] + "\"", screen);
        }

        [Fact]
        public void DailyChallenge_LettersPickedOutOfOrderCompleteTheWord()
        {
            string word = TodaysWord();
            // Two letters are missing, so two distinct letter objects must appear on the track at
            // the same time.
            using var h = Open("{" + Player + ",\"ActiveDailyChallengePickedUpWord\":\"" + word.Substring(0, word.Length - 2) + "\"}");
            h.Do("tap Play");
            MatchCollection letters = null;
            for (int i = 0; i < 60 && (letters == null || letters.Count < 2); i++)
            {
                h.Do("wait 1");
                // Each match captures the clone name and the letter it shows; the lane and
                // distance are only matched, not read.
                letters = Regex.Matches(h.Screen(), @"track: (21_Letter\d\(Clone\)) lane \d ahead \d+, letter (\w)");
            }
            Assert.True(letters.Count == 2 && letters[0].Groups[1].Value != letters[1].Groups[1].Value, "no two letters on the track");

            // The player passes by the nearer letter and takes the farther one first.
            h.Do("hit " + letters[1].Groups[1].Value, "hit " + letters[0].Groups[1].Value, "wait 2");
            // Only the length is compared, so the order in which the two letters are stored is not
            // pinned.
            Assert.Equal(word.Length, DataManager.instance.GetActiveDailyChallengePickedUpWord().Length);
            Assert.Contains("Word complete!", h.Screen());
        }

        [Fact]
        public void DailyChallenge_AMissedLetterComesBackAndNoneIsShownTwice()
        {
            string word = TodaysWord();
            using var h = Open("{" + Player + ",\"ActiveDailyChallengePickedUpWord\":\"" + word.Substring(0, word.Length - 2) + "\"}");
            h.Do("tap Play");
            var seen = new System.Collections.Generic.HashSet<string>();
            // Samples the track every second for 150 seconds; at no sample may a letter appear
            // twice.
            for (int i = 0; i < 150; i++)
            {
                h.Do("wait 1");
                string[] shown = Regex.Matches(h.Screen(), @"track: 21_Letter\d\(Clone\) .*, letter (\w)").Select(m => m.Groups[1].Value).ToArray();
                Assert.True(shown.Distinct().Count() == shown.Length, "a letter shown twice at " + i + " s: " + string.Join(" ", shown));
                // Letters are gathered only from the 110th second on, after the run's first
                // letters have passed.
                if (i >= 110) seen.UnionWith(shown);
            }
            // Neither missing letter is held back after the run's first letters have gone by.
            Assert.Equal(new[] { word[word.Length - 2].ToString(), word[word.Length - 1].ToString() }.OrderBy(l => l), seen.OrderBy(l => l));
        }

        [Fact]
        public void DailyChallenge_CompletedWordGivesItsBoxOnceADay()
        {
            string word = TodaysWord();
            // The full word is seeded, so the panel shows complete progress and a reward to claim.
            using var h = Open("{" + Player + ",\"ActiveDailyChallengePickedUpWord\":\"" + word + "\"}");
            h.Do("tap DailyChallengeClick");
            string screen = h.Screen();
            Assert.Contains("DailyChallengePanel/Progress: label \"" + word.Length + "/" + word.Length + "\"", screen);
            Assert.Contains("DailyChallengePanel/Word/Letter0: label \"" + word[0] + "\"", screen);

            h.Do("tap OnDailyChallengeRewardClick");
            // Claiming grants one mystery box, which opens at once; opening it brings the
            // collected count back to 0.
            Assert.Equal(1, Held("BOXES"));
            Assert.Contains("MysteryBoxPanel/TapLabel", h.Screen());
            h.Do("tap OnClickMysteryBox_btn", "wait 3", "tap OnClickMysteryBox_btn", "wait 1");

            screen = h.Screen();
            Assert.Contains("DailyChallengePanel/Claimed", screen);
            // The trailing slash separates the Claim button's children from the Claimed label.
            Assert.DoesNotContain("DailyChallengePanel/Claim/", screen);
            Assert.Equal(0, Held("BOXES"));
        }

        [Fact]
        public void DailyChallenge_UnfinishedWordHasNoReward()
        {
            string word = TodaysWord();
            using var h = Open("{" + Player + ",\"ActiveDailyChallengePickedUpWord\":\"" + word.Substring(0, 2) + "\"}");
            h.Do("tap DailyChallengeClick");
            string screen = h.Screen();
            Assert.Contains("DailyChallengePanel/Progress: label \"2/" + word.Length + "\"", screen);
            // Without a slash this prefix also rules out Claimed, so neither claim state is shown.
            Assert.DoesNotContain("DailyChallengePanel/Claim", screen);
        }

        [Fact]
        public void DailyChallenge_AnotherDaysWordGivesTodaysNoProgress()
        {
            // Picks whichever of two fixed words is not today's, so the seeded progress belongs to
            // another day and counts as 0.
            string word = TodaysWord(), other = word == "CHASE" ? "TOKEN" : "CHASE";
            using var h = Open("{" + Player + ",\"ActiveDailyChallengePickedUpWord\":\"" + other + "\"}");
            h.Do("tap DailyChallengeClick");
            Assert.Contains("DailyChallengePanel/Progress: label \"0/" + word.Length + "\"", h.Screen());
            Assert.DoesNotContain("DailyChallengePanel/Claim", h.Screen());
        }
    }
}
