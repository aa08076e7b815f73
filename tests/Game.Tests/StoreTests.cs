/*
 * Drives the game's store screens through a Harness and checks what the player sees and what gets
 * saved. Each test seeds stored preferences as JSON, starts the game, runs text commands such as
 * "tap", "wait" and "net off", then checks the Screen() text, the printed output, Log, and the
 * Stored() preferences. The Player helper gives most tests the same starting state with only the
 * balances changed. Two tests change process-wide state: the current culture and the static
 * Unibiller.TestPays flag. Both restore it in finally blocks so that later tests start from the
 * defaults.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The coin store, real-money purchases, the "Me" panel and the costume shop,
    /// through the start's scene and commands.
    /// </summary>
    public class StoreTests
    {

        /// <summary>
        /// Builds the preferences JSON by joining strings, so extra must begin with a comma. For
        /// example, Player(0, 0, ",\"Character_ARMY_Tokens\":12") yields
        /// {Settled,"TotalCoins":0,"ReviveCount":0,"Character_ARMY_Tokens":12}. The tokens argument
        /// seeds ReviveCount, which the store shows as its token balance.
        /// </summary>
        static Harness Player(int coins, int tokens = 0, string extra = "")
        {
            var h = new Harness().Prefs("{" + Harness.Settled + ",\"TotalCoins\":" + coins + ",\"ReviveCount\":" + tokens + extra + "}").Start();
            // Lets one tick pass so the start scene is up before the first tap.
            h.Do("wait 1");
            return h;
        }

        // ------------------------------------------------------------------ coin store

        [Fact]
        public void TooFewCoinsShowTheShortfallAndBuyNothing()
        {
            using var h = Player(1500);
            // With 1500 coins, a shortfall of 3500 puts the mega head start at 5000. Hover boards
            // cost exactly 1500, which the second step below relies on.
            h.Do("tap Store", "wait 1", "tap BuyMegaHeadStart", "wait 1");
            string screen = h.Screen();
            Assert.Contains("InsufficientCurrencyPopup/Header: label \"Not Enough Coins\"", screen);
            Assert.Contains("InsufficientBy: label \"3500 more coins needed\"", screen);
            Assert.Contains("Store/Coins: label \"1500\"", screen);
            Assert.DoesNotContain("MegaHeadStartRow/Owned", screen);
            // Exactly the cost is enough: the balance ends at 0.
            h.Do("tap InsufficientClose", "tap BuyHoverBoards", "wait 2");
            Assert.Contains("Store/Coins: label \"0\"", h.Screen());
            Assert.Contains("HoverBoardsRow/Owned/Count: label \"1\"", h.Screen());
        }

        [Fact]
        public void EachBoosterRowCountsItsOwnItem()
        {
            // The score booster and the revive token are different slots of the store's data.
            using var h = Player(10000, 3);
            // 10000 coins end at 6500, so the two buys cost 3500 together. The score booster costs
            // 1000 (see the culture test), leaving 2500 for the revive token. The three seeded
            // tokens become four.
            h.Do("tap Store", "wait 1", "tap BuyScoreBooster", "wait 1", "tap BuyRevive", "wait 2");
            string screen = h.Screen();
            Assert.Contains("ScoreBoosterRow/Owned/Count: label \"1\"", screen);
            Assert.Contains("ReviveRow/Owned/Count: label \"4\"", screen);
            Assert.Contains("Store/Coins: label \"6500\"", screen);
        }

        [Fact]
        public void BoostersAreReadOnADeviceWhoseLocaleHasADecimalComma()
        {
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // French formatting uses a comma as the decimal separator, so any parsing of booster
            // data that depends on the culture would misread numbers or throw. The finally block
            // restores the culture so other tests on this thread see the usual formatting.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");
            try
            {
                using var h = Player(10000);
                h.Do("tap Store", "wait 1", "tap BuyScoreBooster", "wait 1");
                Assert.Contains("ScoreBoosterRow/Owned/Count: label \"1\"", h.Screen());
                Assert.Contains("Store/Coins: label \"9000\"", h.Screen());
                // The count and balance could look right even if an error was logged and
                // swallowed, so the log is checked as well.
                Assert.DoesNotContain("Exception", h.Log);
            }
            finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
        }

        [Fact]
        public void TokenBundlesTradeTokensForCoinsOrShowTheTokenShortfall()
        {
            // The pouch bundle is priced at 5 tokens for 1500 coins (Quantity2 and Quantity1).
            // Seven tokens pay for it and leave two.
            using var h = Player(0, 7);
            h.Do("tap Store", "wait 1");
            Assert.Contains("StackOfCoins/Quantity1: label \"1500\"", h.Screen());
            Assert.Contains("StackOfCoins/Quantity2: label \"5\"", h.Screen());

            h.Do("tap BuyPouchofCoin", "wait 2");
            string screen = h.Screen();
            Assert.Contains("InfoPopup/Description: label \"Purchase successful!\"", screen);
            Assert.Contains("Store/Coins: label \"1500\"", screen);
            Assert.Contains("Store/Tokens: label \"2\"", screen);

            h.Do("tap InfoOk", "tap BuyPotofCoin", "wait 1");
            screen = h.Screen();
            // Two tokens against a shortfall of 18 means the pot costs 20 tokens. The token
            // balance stays at two.
            Assert.Contains("InsufficientBy: label \"18 more tokens needed\"", screen);
            Assert.Contains("Store/Tokens: label \"2\"", screen);
        }

        [Fact]
        public void TheFreeTokensVideoGivesThePricingFilesCount()
        {
            using var h = Player(0);
            h.Do("tap Store", "wait 1");
            // The pricing file's FREE_TOKENS gives one token a video.
            Assert.Contains("FreeTokensVideo/Amount: label \"x1\"", h.Screen());
            // Do returns what was printed during the commands, which is where the rewarded-video
            // line appears.
            Assert.Contains("rewarded video Free_Tokens_Store watched to the end", h.Do("tap FreeTokensVideo", "wait 1"));
            Assert.Contains("Store/Tokens: label \"1\"", h.Screen());
        }

        [Fact]
        public void TheStoreAndTheMePanelShowTheBalancesAsTheyOpen()
        {
            using var h = Player(16000, 35);
            // Buying the navy character in the Me panel spends 30 of the 35 tokens. The store must
            // then show 5, not the count it held before.
            h.Do("tap Me", "wait 1", "tap Character_NAVY", "tap Select", "tap BackFromSpecialPowerUpPanel", "tap Store", "wait 1");
            Assert.Contains("Store/Tokens: label \"5\"", h.Screen());
            // The head start costs 2000 (16000 down to 14000). The Me panel is reopened
            // afterwards, so it has to read the new balance as it opens.
            h.Do("tap BuyHeadStart", "tap BackFromStore", "tap Me", "wait 2");
            Assert.Contains("MePanel/Coins: label \"14000\"", h.Screen());
        }

        [Fact]
        public void UpgradesRiseUntilFullyUpgraded()
        {
            using var h = Player(20000);
            // The first level costs 500 (20000 down to 19500), and the row then asks 1000 for the
            // next one.
            h.Do("tap Store", "wait 1", "tap Upgrade1", "wait 2");
            string screen = h.Screen();
            Assert.Contains("UpgradeRow1/Levels/Level1: sprite", screen);
            Assert.Contains("UpgradeRow1/Upgrade1/Cost: label \"1000\"", screen);
            Assert.Contains("Store/Coins: label \"19500\"", screen);

            // Four more levels take the balance from 19500 to 4500, 15000 in all. After that the
            // upgrade button is gone from the row.
            h.Do("tap Upgrade1", "tap Upgrade1", "tap Upgrade1", "tap Upgrade1", "wait 3");
            screen = h.Screen();
            Assert.Contains("UpgradeRow1/FullyUpgraded/Label: label \"Fully Upgraded\"", screen);
            Assert.DoesNotContain("UpgradeRow1/Upgrade1", screen);
            Assert.Contains("Store/Coins: label \"4500\"", screen);
        }

        // ------------------------------------------------------------------ real money

        [Fact]
        public void RealMoneyPurchasesGoToBillingAndEndUnpaid()
        {
            using var h = Player(100, 1);
            h.Do("tap Store", "wait 1");
            // TestPays is false here, so billing reports the pack as not paid. The test then
            // checks that nothing was granted and that the waiting screens were taken down.
            string printed = h.Do("tap BuyStarterpack", "wait 1");
            Assert.Contains("coinpack4 not paid", printed);
            // The nothing-granted path: the waiting screens are down, balances untouched.
            string screen = h.Screen();
            Assert.DoesNotContain("LoadingPanel", screen);
            Assert.DoesNotContain("BlockerPopup", screen);
            Assert.Contains("Store/Tokens: label \"1\"", screen);
            Assert.Contains("Store/Coins: label \"100\"", screen);
            Assert.Contains("StarterPackOffer/BuyStarterpack", screen);
            Assert.DoesNotContain("StarterPackPurchased\": 1", h.Stored());
        }

        [Fact]
        public void OfflinePurchasesShowTheNoNetworkMessage()
        {
            using var h = Player(100);
            // The network is switched off after the store opens. Each buy must stop before billing
            // prints anything and show the no-network message instead.
            h.Do("tap Store", "wait 1", "net off");
            foreach (string buy in new[] { "BuyPouchOfCurrency", "BuyStarterpack", "AdRemoval" })
            {
                string printed = h.Do("tap " + buy, "wait 1");
                Assert.DoesNotContain("Billing:", printed);
                Assert.Contains("InfoPopup/Description: label \"No network connection.", h.Screen());
                // Dismisses the popup so the next tap in the loop reaches the store.
                h.Do("tap InfoOk");
            }
        }

        [Fact]
        public void WhenBillingPaysThePackIsGranted()
        {
            using var h = Player(0, 0);
            h.Do("tap Store", "wait 1");
            // TestPays is static, so billing pays for every purchase until the finally block
            // resets it. Without that reset, later tests expecting unpaid results would fail.
            Unibill.Unibiller.TestPays = true;
            try
            {
                h.Do("tap BuyPouchOfCurrency", "wait 2");
                // Starting from zero, the pouch of currency adds 10 tokens.
                Assert.Contains("Store/Tokens: label \"10\"", h.Screen());
                h.Do("tap BuyStarterpack", "wait 3");
            }
            finally
            {
                Unibill.Unibiller.TestPays = false;
            }
            // The boosters tab shows the stored balances again; the starter pack is now owned, so the
            // store offers the runner pack instead.
            h.Do("tap StorePowerUps", "wait 1");
            string screen = h.Screen();
            Assert.Contains("Store/Coins: label \"10000\"", screen);
            Assert.Contains("ScoreBoosterRow/Owned/Count: label \"10\"", screen);
            Assert.Contains("RunnerPackOffer/BuyRunnerPack", screen);
            Assert.DoesNotContain("StarterPackOffer", screen);
            // The stored ReviveCount reaches 20 after both paid purchases, starting from 0.
            Assert.Contains("\"ReviveCount\": 20", h.Stored());
        }

        // ------------------------------------------------------------------ the "Me" panel

        [Fact]
        public void MePanelTabsListTheirItems()
        {
            // The seeded 12 army tokens show up below as 12 of the 30 the progress bar needs.
            using var h = Player(0, 0, ",\"Character_ARMY_Tokens\":12");
            h.Do("tap Me", "wait 1");
            string screen = h.Screen();
            Assert.Contains("Character_POLICE/InUse: sprite tick", screen);
            Assert.Contains("Character_ARMY/Locked: sprite lock", screen);
            Assert.Contains("Character_MAKKHI/ComingSoon: sprite coming_soon", screen);
            // A picked character shows its profile: the collected tokens on its progress bar.
            h.Do("tap Character_ARMY");
            Assert.Contains("Character_ARMY/Info/Profile/TokenProgress/Label: label \"12/30\"", h.Screen());
            // While the army character is locked, the select button shows its 15000 price in place
            // of "Select".
            Assert.Contains("CharactersPanel/Select/Label: label \"15000\"", h.Screen());

            h.Do("tap HoverboardsTab");
            screen = h.Screen();
            Assert.Contains("HoverBoard_1/Info/UpgradeItem/Cost: label \"1000\"", screen);
            Assert.Contains("HoverBoard_2/Locked: sprite lock", screen);
            // Switching tabs hides the characters panel, so only one tab's panel is on screen.
            Assert.DoesNotContain("CharactersPanel", screen);
            h.Do("tap HeadStartsTab");
            Assert.Contains("HeadStart_3/Locked", h.Screen());
            h.Do("tap MegaHeadStartsTab", "tap MegaHeadStart_2");
            Assert.Contains("MegaHeadStartsPanel/Select/Label: label \"12000\"", h.Screen());
        }

        [Fact]
        public void TheStoredCharacterKeepsItsLinkedPowerUpAfterARestart()
        {
            // The army character is seeded as unlocked and selected in stored preferences only. It
            // has to come back in use after a start, without being tapped.
            using var h = Player(0, 0, ",\"Character_ARMY_0_Unlocked\":1,\"SelectedCharacterType\":1");
            h.Do("tap Me", "wait 1");
            Assert.Contains("Character_ARMY/InUse: sprite tick", h.Screen());
            // The coin magnet linked to the army character comes a quarter more often, as when picked.
            Assert.Equal(1.25f, InfiniteObjectManager.instance.getPowerUpFrequency(PowerUpTypes.CoinMagnet));
        }

        [Fact]
        public void UpgradingAHoverboardTakesTheCostOrShowsTheShortfall()
        {
            using var h = Player(1500);
            // The first hoverboard level costs 1000, so 1500 coins leave 500. The next level asks
            // 2500.
            h.Do("tap Me", "wait 1", "tap HoverboardsTab", "tap UpgradeItem", "wait 2");
            string screen = h.Screen();
            Assert.Contains("HoverBoard_1/Levels/Level1: sprite", screen);
            Assert.Contains("HoverBoard_1/Info/UpgradeItem/Cost: label \"2500\"", screen);
            Assert.Contains("MePanel/Coins: label \"500\"", screen);

            h.Do("tap UpgradeItem", "wait 1");
            screen = h.Screen();
            // 500 coins against a 2500 cost gives the 2000 shortfall, and the level does not rise.
            Assert.Contains("InsufficientBy: label \"2000 more coins needed\"", screen);
            Assert.DoesNotContain("HoverBoard_1/Levels/Level2", screen);
            // Unlocking a locked board needs its unlock price as well.
            h.Do("tap InsufficientClose", "tap HoverBoard_2", "tap Select", "wait 1");
            // With 500 coins, a 7000 shortfall puts the second board's unlock at 7500.
            Assert.Contains("InsufficientBy: label \"7000 more coins needed\"", h.Screen());
        }

        [Fact]
        public void CharactersUnlockByCoinsOrTokensAndByRealMoneyEndUnpaid()
        {
            using var h = Player(16000, 35);
            // Unlocking the army character costs 15000 coins, so 16000 becomes 1000. The button
            // then reads "Select".
            h.Do("tap Me", "wait 1", "tap Character_ARMY", "tap Select", "wait 2");
            string screen = h.Screen();
            Assert.Contains("MePanel/Coins: label \"1000\"", screen);
            Assert.DoesNotContain("Character_ARMY/Locked", screen);
            Assert.Contains("CharactersPanel/Select/Label: label \"Select\"", screen);

            // The navy character is paid in tokens: 35 become 5, the same 30 as the earlier test.
            h.Do("tap Character_NAVY", "tap Select", "wait 2");
            Assert.Contains("MePanel/Tokens: label \"5\"", h.Screen());
            Assert.DoesNotContain("Character_NAVY/Locked", h.Screen());

            // A character sold for real money goes through billing, which does not pay here, so it
            // stays locked and is not saved.
            string printed = h.Do("tap Character_AIRFORCE", "tap Select", "wait 1");
            Assert.Contains("character_airforce not paid", printed);
            Assert.Contains("Character_AIRFORCE/Locked", h.Screen());

            // A variant waits for its character, and a coming-soon character has no buy button.
            h.Do("tap Character_MILITARY", "tap Variant2");
            Assert.Contains("CharactersPanel/InUse/Label: label \"Unlock Commando first\"", h.Screen());
            Assert.DoesNotContain("CharactersPanel/Select/", h.Screen());
            h.Do("tap Character_MAKKHI");
            Assert.DoesNotContain("CharactersPanel/Select/", h.Screen());
            // Only the two characters paid for in coins and tokens are saved as unlocked.
            string prefs = h.Stored();
            Assert.Contains("\"Character_ARMY_0_Unlocked\": 1", prefs);
            Assert.Contains("\"Character_NAVY_0_Unlocked\": 1", prefs);
            Assert.DoesNotContain("Character_AIRFORCE_0_Unlocked", prefs);
        }

        [Fact]
        public void TheCharacterSelectionBuysTheCharacterShown()
        {
            using var h = Player(40000);
            // Opens the character selection screen directly through the GUI rather than by
            // tapping.
            Play.Scenes.Gui.showGUI(GUIState.CharacterSelection);
            // The third character (30000) is bought; the fourth (50000) is then 40000 short.
            h.Do("tap RightArrow", "tap RightArrow", "tap Purchase", "tap RightArrow", "tap Purchase");
            Assert.Contains("InsufficientBy: label \"40000 more coins needed\"", h.Screen());
            string prefs = h.Stored();
            // The saved key counts from zero, so the third character is CharacterPurchased_2.
            Assert.Contains("\"CharacterPurchased_2\": 1", prefs);
            Assert.DoesNotContain("CharacterPurchased_3", prefs);
        }

        // ------------------------------------------------------------------ costume shop

        [Fact]
        public void CostumeShopPreviewsBuysAndKeepsTheOutfitAfterARestart()
        {
            using var h = Player(3000);
            h.Do("tap Store", "wait 1", "tap StoreClothes", "wait 1");
            // Before anything is picked, the preview shows the default outfit.
            Assert.Contains("PreviewCharacter: outfit shirt 0, pant 0, shoes shoes_0", h.Screen());

            h.Do("tap ShirtItem2", "tap ShowPants", "tap PantItem1", "tap ShowShoes", "tap ShoesItem3", "wait 1");
            string screen = h.Screen();
            Assert.Contains("PreviewCharacter: outfit shirt 2, pant 1, shoes shoes_3", screen);
            // The price tag shows the total for the three picked items together.
            Assert.Contains("PriceTag/Price: label \"2250\"", screen);

            h.Do("tap BuyNowInsideShop", "wait 1");
            Assert.DoesNotContain("PriceTag", h.Screen());
            // Back keeps what was bought.
            h.Do("tap RemoveAndExit", "tap Store", "tap StoreClothes", "wait 1");
            Assert.Contains("PreviewCharacter: outfit shirt 2, pant 1, shoes shoes_3", h.Screen());
            string prefs = h.Stored();
            Assert.Contains("\"ShirtBought_2\": 1", prefs);
            // 3000 coins less the 2250 outfit leaves 750.
            Assert.Contains("\"TotalCoins\": 750", prefs);

            // A second harness gets no preferences of its own and reads the first one's file. This
            // shows the outfit and the purchase survive a restart.
            using var again = new Harness(null, h.PrefsPath).Start();
            again.Do("wait 1", "tap Store", "wait 1", "tap StoreClothes", "wait 1");
            Assert.Contains("PreviewCharacter: outfit shirt 2, pant 1, shoes shoes_3", again.Screen());
            Assert.DoesNotContain("BuyNowInsideShop", again.Screen());
        }

        [Fact]
        public void LeavingWithoutBuyingRestoresTheOutfitAndTooFewCoinsBuyNothing()
        {
            using var h = Player(100);
            // The picked shirt changes the preview before anything is bought.
            h.Do("tap Store", "wait 1", "tap StoreClothes", "wait 1", "tap ShirtItem5", "wait 1");
            Assert.Contains("outfit shirt 5,", h.Screen());

            h.Do("tap BuyNowInsideShop", "wait 1");
            // 100 coins against a 1400 shortfall means shirt 5 costs 1500.
            Assert.Contains("InsufficientBy: label \"1400 more coins needed\"", h.Screen());
            // Leaving through RemoveAndExit returns to the main menu and drops the unpaid preview.
            // When the shop reopens it shows the default outfit again.
            h.Do("tap InsufficientClose", "tap RemoveAndExit", "wait 1");
            Assert.Contains("MainMenu/", h.Screen());
            h.Do("tap Store", "tap StoreClothes", "wait 1");
            Assert.Contains("outfit shirt 0, pant 0, shoes shoes_0", h.Screen());
            Assert.DoesNotContain("ShirtBought_5", h.Stored());
        }
    }
}
