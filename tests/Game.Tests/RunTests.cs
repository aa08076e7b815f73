/*
 * Drives whole runs through a Harness: each test starts the game from stored preferences, sends
 * text commands (tap, swipe, hit, wait, net off), then reads the screen text, the log and
 * PlayerPrefs. The track is random, so Ahead polls the screen's track lines with a regular
 * expression until an object of a wanted kind shows, and returns its name for a hit command. Stat
 * reads numbers off the run line the same way. Begin comes first and Play starts the run; Ahead,
 * Stat and Crash only work once a run is on screen.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A run, played through the start's scene: the track is random, so the tests look
    /// on the screen for an object of the kind they need and run into it.
    /// </summary>
    public class RunTests
    {
        /// <summary>
        /// These names are dropped into regex patterns as an alternation, so each must be a valid
        /// regex fragment; Ahead wraps them in a non-capturing group before the (Clone) suffix.
        /// </summary>
        private const string Obstacle = "Barrier|LowBar|Cart";
        /// <summary>
        /// Only the timed power-ups; JetPack is added to this list where the track's placement rule
        /// is checked.
        /// </summary>
        private const string TimedPowerUp = "CoinMagnet|Invincibility|SpeedIncrease|CoinDoubler";


        /// <summary>A returning player (storage granted, adult, agreement accepted) on the main menu.</summary>
        private static Harness Begin(string prefs = "")
        {
            // Harness.Settled is joined to any extra members with a comma, so prefs must be bare
            // JSON members such as "TotalCoins":10 without braces; an empty string leaves only the
            // settled members.
            var h = new Harness().Prefs("{" + Harness.Settled + (prefs.Length > 0 ? "," + prefs : "") + "}").Start();
            // Polls at most ten times, half a second apart (about 5 s), for the menu's
            // PlaceholderTutorial button; nothing is asserted, so the caller goes on even if the
            // menu never shows.
            for (int i = 0; i < 10 && !h.Screen().Contains("button PlaceholderTutorial"); i++) h.Do("wait 0.5");
            return h;
        }

        /// <summary>Play, and the count-down.</summary>
        private static void Play(Harness h) => h.Do("tap Play", "wait 4");

        /// <summary>A number from the screen's run line ("distance", "score", "coins", "tokens").</summary>
        private static int Stat(Harness h, string name)
        {
            // Needs the literal "run: " and, later on that same line, the word name followed by a
            // space and digits; only non-negative integers match.
            Match m = Regex.Match(h.Screen(), "run: .*\\b" + name + " (\\d+)");
            // The message carries the whole screen, so a missing run line (for instance after the
            // run has ended) can be read in the test output.
            Assert.True(m.Success, "no run line on the screen:\n" + h.Screen());
            return int.Parse(m.Groups[1].Value);
        }

        /// <summary>The name of a track object of one of the kinds, running on until one is ahead.</summary>
        private static string Ahead(Harness h, string kinds, int seconds = 90)
        {
            // One look per simulated second: with the default of 90, the run may go on for 90 s of
            // game time before the search gives up.
            for (int i = 0; i < seconds; i++)
            {
                // Group 1 keeps the (Clone) suffix because the name goes straight into a hit
                // command; an optional xN count is allowed, and only a non-negative ahead distance
                // matches, so objects already behind are skipped. Example: "track: Coin(Clone) x5
                // lane 1 ahead 12" yields Coin(Clone).
                Match m = Regex.Match(h.Screen(), "track: ((?:" + kinds + ")\\(Clone\\))(?: x\\d+)? lane \\d ahead \\d+");
                if (m.Success) return m.Groups[1].Value;
                h.Do("wait 1");
            }
            // Assert.Fail throws, so the null return after it is never reached.
            Assert.Fail("no " + kinds + " came on the track:\n" + h.Screen());
            return null;
        }

        /// <summary>Runs into an obstacle and waits for the revive offer.</summary>
        private static void Crash(Harness h)
        {
            // The 1.5 s wait lets the crash settle before the revive offer is checked, so the
            // caller must be sure nothing (such as a running shield) absorbs the hit.
            h.Do("hit " + Ahead(h, Obstacle), "wait 1.5");
            // The revive panel's title is the sign that the run stopped and a revive is on offer.
            Assert.Contains("RevivePanel/Title", h.Screen());
        }

        // ==================== A run ==================== //

        [Fact]
        public void PlayCountsDownThenRunsAndSwipesSteerJumpAndSlide()
        {
            using var h = Begin();
            h.Do("tap Play");
            // Right after the tap, the first count-down label reads 3 and the run line says
            // counting down.
            Assert.Contains("Countdown/Countdown3: label \"3\"", h.Screen());
            Assert.Contains("counting down", h.Screen());
            // Four seconds outlast the count-down, so the run is moving when the screen is read.
            h.Do("wait 4");
            string screen = h.Screen();
            Assert.DoesNotContain("counting down", screen);
            Assert.Contains("InGameHUD/TopLeftPanel/PauseButton: button Pause", screen);
            // \S+ accepts any track object; this only checks that the track is being filled.
            Assert.Matches("track: \\S+ lane \\d ahead \\d+", screen);
            int distance = Stat(h, "distance");
            Assert.True(distance > 0);

            // One left swipe gives lane 0 and two right swipes from there give lane 2, so each
            // swipe moves one lane and the lanes run 0 to 2.
            h.Do("swipe left", "wait 0.5");
            Assert.Contains("player: lane 0", h.Screen());
            h.Do("swipe right", "swipe right", "wait 0.5");
            Assert.Contains("player: lane 2", h.Screen());
            h.Do("swipe up", "wait 0.1");
            Assert.Contains("jumping", h.Screen());
            // The 1.5 s wait lets the jump end first, so the slide is checked on the ground.
            h.Do("wait 1.5", "swipe down", "wait 0.1");
            Assert.Contains("sliding", h.Screen());
            h.Do("wait 5");
            // Five more seconds must add over 50 m, that is more than 10 m a second on average.
            Assert.True(Stat(h, "distance") > distance + 50);
            // Score keeps up with distance and may trail it by at most 2.
            Assert.True(Stat(h, "score") >= Stat(h, "distance") - 2);
        }

        [Fact]
        public void TheTrackKeepsItsRulesAndTheLaneStaysOnTheRoad()
        {
            using var h = Begin();
            Play(h);
            // Nothing stands in the first 40 m (a coin line reaches 4 m back); power-ups after 60 m.
            int distance = Stat(h, "distance");
            foreach (Match m in Regex.Matches(h.Screen(), "track: (\\S+)\\(Clone\\)(?: x\\d+)? lane \\d ahead (\\d+)"))
            {
                // ahead is measured from the player, so adding the current distance gives the
                // object's place on the track; e.g. distance 25 and ahead 15 put it at 40.
                int at = int.Parse(m.Groups[2].Value) + distance;
                // 34 rather than 40 allows for the 4 m a coin line reaches back, plus a little
                // slack.
                Assert.True(at >= 34, m.Value);
                // JetPack counts as a power-up for the 60 m rule; 58 again leaves slack.
                if (Regex.IsMatch(m.Groups[1].Value, TimedPowerUp + "|JetPack")) Assert.True(at >= 58, m.Value);
            }
            // Never obstacles on all three lanes of a row, so there is always a way through.
            for (int i = 0; i < 20; i++)
            {
                // Keyed by the ahead distance, so objects at one distance form one row; the
                // dictionary is rebuilt for each look at the screen.
                var lanesAt = new System.Collections.Generic.Dictionary<string, int>();
                // The single capture group is the distance, and negatives are allowed here, so
                // rows the player has just passed are counted too.
                foreach (Match m in Regex.Matches(h.Screen(), "track: (?:" + Obstacle + "|PopOutCart|Grunt)\\(Clone\\) lane \\d ahead (-?\\d+)"))
                {
                    // TryGetValue leaves n at 0 for a new distance, so the first object at a
                    // distance counts as 1.
                    lanesAt.TryGetValue(m.Groups[1].Value, out int n);
                    lanesAt[m.Groups[1].Value] = n + 1;
                }
                // Three objects at one distance would close every lane.
                Assert.All(lanesAt.Values, n => Assert.True(n <= 2));
                // Twenty looks two seconds apart sample about 40 s of track.
                h.Do("wait 2");
            }
            // More left swipes than there are lanes must leave the player held at lane 0.
            h.Do("swipe left", "swipe left", "swipe left", "wait 0.5");
            Assert.Contains("player: lane 0", h.Screen());
        }

        // ==================== Pickups ==================== //

        [Fact]
        public void CoinsTokensBoxesAndPowerUpsArePickedUp()
        {
            // With 10 coins stored, two coins picked up must bring the stored TotalCoins to 12
            // straight away, while the run line counts only this run's 2.
            using var h = Begin("\"TotalCoins\":10");
            Play(h);
            // Both calls return the name Coin(Clone); the second Ahead polls again so that a coin
            // is on screen when it is hit.
            h.Do("hit " + Ahead(h, "Coin"), "hit " + Ahead(h, "Coin"));
            Assert.Equal(2, Stat(h, "coins"));
            Assert.Equal(12, PlayerPrefs.GetInt("TotalCoins"));

            string powerUp = Ahead(h, TimedPowerUp);
            h.Do("hit " + powerUp);
            string screen = h.Screen();
            // The power-up line shows the name without (Clone) and the seconds left to one
            // decimal, e.g. power-up: CoinMagnet 9.5s.
            Assert.Matches("power-up: " + powerUp.Replace("(Clone)", "") + " \\d+\\.\\ds", screen);
            Assert.Matches("TopLeftPanel/PowerUpTimer/PowerUpIcon: sprite \\S+", screen);

            h.Do("hit " + Ahead(h, "Token"));
            Assert.Equal(1, Stat(h, "tokens"));
            // Each token is stored as a revive, so ReviveCount rises with the run's token count.
            Assert.Equal(1, PlayerPrefs.GetInt("ReviveCount"));
            // The box gets a longer search, 150 s instead of 90.
            h.Do("hit " + Ahead(h, "MysteryBox", 150));
            Assert.Equal(1, PlayerPrefs.GetInt("NumOfMysteryBoxCollected"));
        }

        [Fact]
        public void ATokenCountsOnceAndAPowerUpTimerRunsOut()
        {
            using var h = Begin();
            Play(h);
            // Each token touched counts once and leaves the track, so touching them runs out.
            string token = Ahead(h, "Token");
            // The same name is hit again and again; each hit that does not print nothing active is
            // counted, with ten as the cap so that a token that never leaves cannot loop forever.
            int touched = 0;
            while (!h.Do("hit " + token).Contains("nothing active") && touched < 10) touched++;
            // At least one token must have been there, and reaching the cap of 10 fails, since it
            // means hits kept succeeding.
            Assert.InRange(touched, 1, 9);
            // Run count and stored revives must both equal the hits, which shows that no token
            // counted twice.
            Assert.Equal(touched, Stat(h, "tokens"));
            Assert.Equal(touched, PlayerPrefs.GetInt("ReviveCount"));

            // The 11 s wait below must outlast the timer of whichever of these two is picked.
            string powerUp = Ahead(h, "CoinMagnet|CoinDoubler");
            h.Do("hit " + powerUp);
            Assert.Contains("power-up: ", h.Screen());
            h.Do("wait 11");
            Assert.DoesNotContain("power-up: ", h.Screen());
            // The HUD icon must go together with the power-up line.
            Assert.DoesNotContain("PowerUpTimer/PowerUpIcon", h.Screen());
        }

        [Fact]
        public void ATrampolineOnTheTrackThrowsThePlayerHigherThanAJump()
        {
            using var h = Begin();
            Play(h);
            // Half a second after the hit, the player is still in the air when the height is read.
            h.Do("hit " + Ahead(h, "Trampoline", 150), "wait 0.5");
            // Higher than a jump of the player's own (about 2 m).
            Assert.Matches("player: lane \\d, height [3-9]\\.\\d, jumping", h.Screen());
        }

        // ==================== Obstacles and enemies ==================== //

        [Fact]
        public void AShieldTakesOneCrashThenAnObstacleStopsTheRun()
        {
            using var h = Begin();
            Play(h);
            // The Invincibility power-up is the shield: the first obstacle hit must use it up
            // instead of ending the run.
            h.Do("hit " + Ahead(h, "Invincibility", 150));
            Assert.Contains("power-up: Invincibility", h.Screen());
            h.Do("hit " + Ahead(h, Obstacle), "wait 1.5");
            Assert.DoesNotContain("power-up: Invincibility", h.Screen());
            Assert.DoesNotContain("crashed", h.Screen());
            // The blink after the shield breaks passes through.
            h.Do("wait 1");
            // Distance is read only after the blink, so the crash below is a real one and the
            // distance must then freeze.
            int distance = Stat(h, "distance");
            Crash(h);
            Assert.Contains("crashed", h.Screen());
            h.Do("wait 1");
            // One more second with no change shows that the run stopped at the crash.
            Assert.Equal(distance, Stat(h, "distance"));
        }

        [Fact]
        public void TheBossFightRunsFromItsEntryPortalToItsExitPortal()
        {
            // One MegaHeadStart in stock is what the tap below spends from the run's
            // MegaHeadStartButton.
            using var h = Begin("\"MegaHeadStartCount\":1");
            Play(h);
            h.Do("tap MegaHeadStartButton");
            // Each fight of the run is fought afresh and pays more than the one before.
            for (int fight = 0; fight < 2; fight++)
            {
                // Waits up to 200 s for the run line to report a boss fight; nothing is asserted
                // here, the health check below fails if the fight never starts.
                for (int i = 0; i < 200 && !h.Screen().Contains("boss fight"); i++) h.Do("wait 1");
                // Each fight starts at full health, logs boss_fight_start and switches the
                // camera's music.
                Assert.Contains("boss: health 5/5", h.Screen());
                Assert.Contains("Firebase: boss_fight_start", h.Log);
                Assert.Contains("audio Main Camera: BossFight_bg", h.Screen());

                // A green ball thrown back hurts the boss; each hit fills the bar until it is beaten.
                for (int i = 0; i < 200 && h.Screen().Contains("boss fight"); i++)
                {
                    // Only green projectiles are hit; red ones crash the player (see the next
                    // test). The loop looks every half second, up to 100 s.
                    if (h.Screen().Contains("track: ProjectileGreen(Clone)")) h.Do("hit ProjectileGreen(Clone)");
                    h.Do("wait 0.5");
                }
                Assert.DoesNotContain("boss fight", h.Screen());
                Assert.Contains("Firebase: boss_fight_end Success", h.Log);
                // The reward grows by 250 a fight: 500 for the first, 750 for the second.
                Assert.Contains("TopLeftPanel/Reward/RewardLabel: label \"+" + (500 + 250 * fight) + "\"", h.Screen());
            }
            // 1250 = 500 + 750, both rewards together; any coins picked up on the way only add to
            // it.
            Assert.True(Stat(h, "coins") >= 1250);
        }

        [Fact]
        public void ARedBallOfTheBossCrashes()
        {
            using var h = Begin("\"MegaHeadStartCount\":1");
            Play(h);
            h.Do("tap MegaHeadStartButton");
            // Up to 60 s for the fight to start, without asserting.
            for (int i = 0; i < 60 && !h.Screen().Contains("boss fight"); i++) h.Do("wait 1");
            // Either size of red ball will do, with the search cut to 30 s.
            string red = Ahead(h, "ProjectileSmallRed|ProjectileLargeRed", 30);
            h.Do("wait 1", "hit " + red, "wait 1.5");
            Assert.Contains("RevivePanel/Title", h.Screen());
        }

        [Fact]
        public void PopOutsPlayAndTheGruntCastsAsThePlayerNears()
        {
            using var h = Begin();
            Play(h);
            bool popped = false, cast = false;
            // Up to 240 looks half a second apart (about two minutes), stopping once both events
            // have been seen.
            for (int i = 0; i < 240 && !(popped && cast); i++)
            {
                string screen = h.Screen();
                // A pop-out may only have popped out when under 30 m ahead: the pattern catches 30
                // to 99 and any three-digit distance.
                Assert.DoesNotMatch("PopOutCart\\(Clone\\) lane \\d ahead ([3-9]\\d|\\d{3}), popped out", screen);
                // |= keeps each flag true once set, so the two events need not show on the same
                // screen.
                popped |= Regex.IsMatch(screen, "PopOutCart\\(Clone\\) lane \\d ahead \\d+, popped out");
                cast |= Regex.IsMatch(screen, "Grunt\\(Clone\\) lane \\d ahead \\d+, casting");
                h.Do("wait 0.5");
            }
            Assert.True(popped, "no pop-out played");
            Assert.True(cast, "the grunt never cast");

            // A grunt armed (in range, not yet casting) when the run restarts comes back from the
            // pool and still casts in the next run.
            const string armed = "Grunt\\(Clone\\) lane \\d ahead (2\\d|3[0-5])\n";
            // armed matches a grunt 20 to 35 m ahead with the line ending right after the
            // distance, so a grunt already marked casting does not match; the poll runs every 0.1
            // s for up to 24 s.
            for (int i = 0; i < 240 && !Regex.IsMatch(h.Screen(), armed); i++) h.Do("wait 0.1");
            Assert.Matches(armed, h.Screen());
            // The 4 s wait covers the new run's count-down.
            h.Do("tap Pause", "tap RestartButton", "wait 4");
            for (int i = 0; i < 120; i++)
            {
                // For 30 s of the new run, no grunt may be 0 to 12 m ahead with its line ending at
                // the distance, that is, that close and still not casting.
                Assert.DoesNotMatch("Grunt\\(Clone\\) lane \\d ahead ([0-9]|1[0-2])\n", h.Screen());
                h.Do("wait 0.25");
            }
        }

        // ==================== Boosts ==================== //

        [Fact]
        public void AHeadStartBoughtInTheStoreIsSpentAtTheStartAndRunsThePlayerAhead()
        {
            using var h = Begin("\"TotalCoins\":2000");
            // The waits let the store open and the purchase settle before leaving; the 2000 stored
            // coins pay for it.
            h.Do("tap Store", "wait 1", "tap BuyHeadStart", "wait 2", "tap BackFromStore", "wait 1");
            Assert.Equal(1, PlayerPrefs.GetInt("HeadStartCount"));
            Play(h);
            Assert.Contains("InGameHUD/HeadStartButton: button ActivateHeadStart", h.Screen());
            int distance = Stat(h, "distance");
            // Three seconds of head start must add over 150 m, with the player off the ground (no
            // height 0.0).
            h.Do("tap HeadStartButton", "wait 3");
            Assert.Contains("power-up: HeadStart", h.Screen());
            Assert.DoesNotContain("height 0.0", h.Screen());
            Assert.True(Stat(h, "distance") > distance + 150);
            // The one head start moves from HeadStartCount to UsedHeadStartCount.
            Assert.Equal(0, PlayerPrefs.GetInt("HeadStartCount"));
            Assert.Equal(1, PlayerPrefs.GetInt("UsedHeadStartCount"));
            h.Do("wait 8");
            Assert.DoesNotContain("power-up: HeadStart", h.Screen());
            // Eight more seconds end the head start, and by then the run is past 500 m.
            Assert.True(Stat(h, "distance") >= 500);
        }

        [Fact]
        public void BoostButtonsShowOnlyForStockAndSpendOneEach()
        {
            using var h = Begin("\"ShieldCount\":2,\"ScoreBoosterCount\":1");
            Play(h);
            string screen = h.Screen();
            // No head starts in stock, so that button is hidden while the stocked ones show.
            Assert.DoesNotContain("HeadStartButton", screen);
            Assert.Contains("InGameRightPanel/ShieldButton/Count: label \"2\"", screen);
            h.Do("tap ScoreBoosterButton");
            // A score booster lasts 30.0 s, which is why the test waits 31 s before the next
            // boost.
            Assert.Contains("power-up: ScoreBooster 30.0s", h.Screen());
            Assert.Equal(0, PlayerPrefs.GetInt("ScoreBoosterCount"));
            h.Do("wait 31");
            h.Do("tap ShieldButton");
            Assert.Contains("power-up: Invincibility", h.Screen());
            // One of the two stored shields is spent.
            Assert.Equal(1, PlayerPrefs.GetInt("ShieldCount"));
            // The buttons go while a power-up runs.
            Assert.DoesNotContain("ShieldButton", h.Screen());
        }

        [Fact]
        public void EveryThirdRunOffersAFreePowerUpForAVideo()
        {
            // Two games already played make this the third, which brings the offer.
            using var h = Begin("\"TotalGamesPlayed\":2");
            Play(h);
            Assert.Contains("button FreePowerUpAdShow", h.Screen());
            // The offer holds the run paused until it is answered.
            Assert.Contains("paused", h.Screen());
            h.Do("tap FreePowerUpAdShow", "wait 1");
            Assert.Contains("rewarded video Boost watched to the end", h.Log);
            // The reward is one of these three power-ups.
            Assert.Matches("power-up: (Invincibility|CoinMagnet|SpeedIncrease) \\d", h.Screen());
            Assert.DoesNotContain("paused", h.Screen());
            Assert.DoesNotContain("FreePowerUpAdShow", h.Screen());
        }

        // ==================== Pause, resume, restart, quit ==================== //

        [Fact]
        public void PauseStopsTheRunResumeCountsDownRestartAndQuitAskFirst()
        {
            using var h = Begin();
            Play(h);
            h.Do("tap Pause");
            // Read right after the pause; the three-second wait must not change it.
            int distance = Stat(h, "distance");
            h.Do("wait 3");
            Assert.Contains("PausePanel/ResumeButton: button Resume", h.Screen());
            Assert.Equal(distance, Stat(h, "distance"));

            h.Do("tap ResumeButton", "wait 1");
            // Resume brings back a count-down, and the distance still holds during it.
            Assert.Contains("counting down", h.Screen());
            Assert.Equal(distance, Stat(h, "distance"));
            h.Do("wait 3");
            Assert.True(Stat(h, "distance") > distance);

            h.Do("tap Pause", "tap RestartButton", "wait 4");
            // A restart counts from zero again, so after its 4 s the distance is under 30 m.
            Assert.True(Stat(h, "distance") < 30);
            Assert.DoesNotContain("PausePanel", h.Screen());

            // Home asks first: No returns to the pause panel, MainMenuRestart goes to the menu.
            h.Do("tap Pause", "tap HomeButton");
            Assert.Contains("MainMenuPopUp", h.Screen());
            h.Do("tap MainmenupopupNo");
            Assert.Contains("PausePanel", h.Screen());
            h.Do("tap HomeButton", "tap MainMenuRestart", "wait 1");
            string menu = h.Screen();
            Assert.Contains("button PlaceholderTutorial", menu);
            // No run line means the run was left.
            Assert.DoesNotContain("run: ", menu);
        }

        // ==================== Revive ==================== //

        [Fact]
        public void ARevivePaidWithTokensGoesOnAndTheNextCostsMore()
        {
            // Three tokens stored: the first revive costs 1 and the second 2, leaving 0.
            using var h = Begin("\"ReviveCount\":3");
            Play(h);
            Crash(h);
            Assert.Contains("RevivePanel/ReviveButton/TokenCount: label \"1\"", h.Screen());
            int distance = Stat(h, "distance");
            h.Do("tap ReviveButton", "wait 4");
            Assert.Equal(2, PlayerPrefs.GetInt("ReviveCount"));
            Assert.DoesNotContain("crashed", h.Screen());
            // After the revive's 4 s, the run must be moving again.
            Assert.True(Stat(h, "distance") > distance);

            h.Do("wait 3");
            Crash(h);
            Assert.Contains("TokenCount: label \"2\"", h.Screen());
            h.Do("tap ReviveButton", "wait 4");
            Assert.Equal(0, PlayerPrefs.GetInt("ReviveCount"));
            Assert.DoesNotContain("crashed", h.Screen());
        }

        [Fact]
        public void TooFewTokensOpenTheCurrencyPopupAndTheTimerEndsTheRun()
        {
            using var h = Begin();
            // With the network off before the run, the revive panel has no video to offer.
            h.Do("net off");
            Play(h);
            Crash(h);
            // Offline no video is offered: one centre button.
            Assert.Contains("RevivePanel/ReviveCenterButton: button Revive", h.Screen());
            Assert.DoesNotContain("WatchVideoButton", h.Screen());
            h.Do("tap ReviveCenterButton");
            // No tokens are stored, so the revive cannot be paid and the popup opens.
            Assert.Contains("InsufficientCurrencyPopup", h.Screen());
            // The offer waits while the popup is open.
            h.Do("wait 8");
            // Eight seconds with the popup open must not end the run.
            Assert.DoesNotContain("EndGamePanel", h.Screen());
            h.Do("tap InsufficientClose");
            Assert.Contains("RevivePanel/Title", h.Screen());
            // Once the popup is closed the offer's timer runs again, and six seconds end the run
            // with the results.
            h.Do("wait 6");
            Assert.Contains("EndGamePanel/Title", h.Screen());
            Assert.DoesNotContain("run: ", h.Screen());
        }

        [Fact]
        public void AVideoRevivesOncePerRun()
        {
            using var h = Begin();
            Play(h);
            Crash(h);
            h.Do("tap WatchVideoButton", "wait 4");
            // The video pays the revive; the log names its placement Retry.
            Assert.Contains("rewarded video Retry", h.Log);
            Assert.DoesNotContain("crashed", h.Screen());
            h.Do("wait 3");
            Crash(h);
            // The second crash of the same run offers no video.
            Assert.DoesNotContain("WatchVideoButton", h.Screen());
        }

        // ==================== The end of a run ==================== //

        [Fact]
        public void TheResultsAddTheCoinsAndAVideoDoublesThemOnce()
        {
            using var h = Begin("\"TotalCoins\":100,\"ProgressionLevel\":4");
            Play(h);
            // Three separate searches; the exact coin count is read from the run line afterwards,
            // not assumed to be 3.
            h.Do("hit " + Ahead(h, "Coin"), "hit " + Ahead(h, "Coin"), "hit " + Ahead(h, "Coin"));
            int coins = Stat(h, "coins");
            Crash(h);
            // Six seconds let the revive offer run out and the results open.
            h.Do("wait 6");
            string results = h.Screen();
            Assert.Contains("EndGamePanel/Coins: label \"" + coins + "\"", results);
            Assert.Contains("EndGamePanel/TotalCoins: label \"" + (100 + coins) + "\"", results);
            Assert.Matches("EndGamePanel/Distance: label \"[1-9]\\d*\"", results);
            // The shown score must match the score stored as HighScore after the run.
            Assert.Contains("EndGamePanel/Score: label \"" + PlayerPrefs.GetInt("HighScore") + "\"", results);

            // Doubling pays the run's coins once more, so the total is 100 + 2 × coins (3 coins
            // give 106), and its button then goes so it cannot pay twice.
            h.Do("tap DoubleCoinsButton", "wait 1");
            Assert.Contains("EndGamePanel/FreeCoins: label \"+" + coins + "\"", h.Screen());
            Assert.Equal(100 + 2 * coins, PlayerPrefs.GetInt("TotalCoins"));
            Assert.DoesNotContain("DoubleCoinsButton", h.Screen());
            Assert.True(PlayerPrefs.GetInt("TotalDistanceCovered") > 0);
        }

        [Fact]
        public void TheLastMissionOfALevelShowsTheBadgeAndTheLevelUp()
        {
            // Level 25 (stored 24): two missions done, the third is a score of 13000 in one run.
            using var h = Begin("\"ProgressionLevel\":24,\"Mission_L24_1_done\":1,\"Mission_L24_2_done\":1,\"StarCount\":2");
            Play(h);
            // Thirty seconds of running must reach the third mission's score of 13000.
            h.Do("wait 30");
            Assert.True(Stat(h, "score") >= 13000);
            Crash(h);
            h.Do("wait 6");
            Assert.Contains("MissionCompletePanel/Mission1/Tick: sprite tick", h.Screen());
            h.Do("tap NextButton");
            Assert.Contains("BadgeUnlockPanel/Title", h.Screen());
            // Finishing level 25 unlocks the bronze badge.
            Assert.Equal(1, PlayerPrefs.GetInt("BronzeBadge"));
            h.Do("tap BadgeUnlockNext");
            // The level-up bonus of 12500 is what the stored TotalCoins becomes after Collect, as
            // no coins were stored before.
            Assert.Contains("LevelUpPanel/Bonus: label \"12500\"", h.Screen());
            h.Do("tap CollectButton");
            Assert.Equal(25, PlayerPrefs.GetInt("ProgressionLevel"));
            Assert.Equal(12500, PlayerPrefs.GetInt("TotalCoins"));
            // Stars start again from 0 for the new level.
            Assert.Equal(0, PlayerPrefs.GetInt("StarCount"));
            Assert.Contains("EndGamePanel/Title", h.Screen());
        }

        [Fact]
        public void AnAchievementReachedInARunIsMarkedInTheList()
        {
            // 9998 coins plus the two picked up in the run reach exactly 10000.
            using var h = Begin("\"TotalCoins\":9998");
            // Seen before the run too: the list is filled afresh on each visit.
            h.Do("tap MenuDrawer", "tap Achievements", "wait 1", "tap AchievementsBack");
            Play(h);
            h.Do("hit " + Ahead(h, "Coin"), "hit " + Ahead(h, "Coin"));
            Crash(h);
            h.Do("wait 6");
            // The next step, 50000, stays unreached.
            Assert.Equal(1, PlayerPrefs.GetInt("Achievement_Collect_Coins_10000"));
            Assert.Equal(0, PlayerPrefs.GetInt("Achievement_Collect_Coins_50000"));
            h.Do("tap HomeButton", "wait 1", "tap MenuDrawer", "tap Achievements", "wait 1");
            string list = h.Screen();
            // Achievement8 is ticked for the 10000 coins while Achievement9 is not, so the list
            // shows the state after the run.
            Assert.Contains("AchievementsPanel/Grid/Achievement8/Tick: sprite tick", list);
            Assert.DoesNotContain("Achievement9/Tick", list);
        }
    }
}
