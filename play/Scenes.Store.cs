/*
 * Builds the store screens at runtime under UIRoot, creating each object, adding its components
 * and filling their fields. BuildStore adds a StoreManager to Managers, then builds the coin
 * store, the "Me" panel, the costume shop and the character-selection screen in that order, and
 * finally puts a "Me" button on the main menu, so Gui.mainMenuPanel must already exist. The St*
 * helpers make the buttons and labels the screens share, and StCaption decides which captions are
 * localised. Results go to the public statics below, to fields on Scenes.Gui, and to the StoreData
 * and UpgradeData components on Managers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// The shops: the coin store (upgrades, boosters, coin and token packs, real-money packs), the
    /// "Me" panel (characters, hoverboards, head starts, mega head starts), the costume shop with its
    /// preview character, and the character-selection screen; each linked on Scenes.Gui as the editor
    /// would have linked it.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>
        /// Root objects of the four screens, set once by BuildStore's steps. Store is created
        /// active and the other three inactive.
        /// </summary>
        public static GameObject Store, MePanel, ClothShop, CharacterSelect;

        static partial void BuildStore()
        {
            // StoreManager goes on the shared Managers object rather than on a screen, so it
            // exists even while the screens are hidden.
            Kit.Add<StoreManager>(Managers);
            BuildCoinStore();
            BuildMePanel();
            BuildClothShop();
            // The Me button is added last. Every screen object already exists by then, so nothing
            // it reaches is still unbuilt.
            BuildCharacterSelection();
            // The main menu's way into the "Me" panel (its Store button is the menu part's).
            StClick(Gui.mainMenuPanel, "Me", ClickType.OnClickSpecialPowerUpPanel, "Me");
        }

        // ------------------------------------------------------------------ helpers

        private static GUIClickEventReceiver StClick(GameObject parent, string name, ClickType type, string caption = null, bool active = true)
        {
            // The active flag is passed straight to Kit.Click. A null caption gives no label,
            // which is how StTab gets a button it can dress with a sprite label instead.
            GUIClickEventReceiver button = Kit.Click(parent, name, type, active);
            // Only a non-null caption goes through StCaption. An empty caption still makes a
            // label.
            if (caption != null) StCaption(button.gameObject, caption);
            return button;
        }

        private static StoreEventListener StBuy(GameObject parent, string name, StoreEventType type, string caption = null)
        {
            // Unlike StClick, a purchase button is a plain object with a StoreEventListener rather
            // than a click receiver. Which purchase it makes depends only on clickType.
            GameObject go = Kit.Obj(name, parent);
            // NGUI delivers taps only to objects that have a collider, so the listener would never
            // fire without this.
            go.AddComponent<BoxCollider>();
            StoreEventListener button = go.AddComponent<StoreEventListener>();
            button.clickType = type;
            if (caption != null) StCaption(go, caption);
            return button;
        }

        /// <summary>
        /// A button's caption: the texts the game has (Texts.json) are localised by their id, other
        /// captions are the editor's plain text.
        /// </summary>
        private static UILabel StCaption(GameObject go, string caption)
        {
            // The lookup is an exact, case-sensitive match against this list. "Back" goes through
            // StText and gets a Fix3dTextCS id, while "Clothes" or "Starter Pack" become plain
            // labels showing the caption as written.
            string[] localised = { "Back", "Buy", "Upgrade", "Select", "Selected", "Free", "Login", "Store", "Free_Coins", "Mystery_Box" };
            // In both cases the label is named "Label" under the button, so code that finds the
            // caption by name finds it either way.
            return localised.Contains(caption) ? StText(go, "Label", caption) : Kit.Label(go, "Label", caption);
        }

        /// <summary>A label localised by its text id (Fix3dTextCS), as the editor's fixed texts are.</summary>
        private static UILabel StText(GameObject parent, string name, string labelId)
        {
            UILabel label = Kit.Label(parent, name, labelId);
            // Localised labels get font size 40. Plain Kit labels keep whatever size Kit.Label
            // gives them.
            label.fontSize = 40;
            // The visible text starts as the id itself, and the LabelID tells Fix3dTextCS which
            // entry to show in its place.
            label.gameObject.AddComponent<Fix3dTextCS>().LabelID = labelId;
            return label;
        }

        /// <summary>A label whose text the code sets through Fix3dTextCS.TextFixer.</summary>
        private static UILabel StFixedLabel(GameObject parent, string name)
        {
            UILabel label = Kit.Label(parent, name);
            label.fontSize = 40;
            // The only difference from StText is that no id is given, so the text shown comes from
            // code at run time rather than from the text table.
            label.gameObject.AddComponent<Fix3dTextCS>().LabelID = string.Empty;
            return label;
        }

        /// <summary>An object whose taps send inputFunction(buttonId) to target (PanelInputButton).</summary>
        private static PanelInputButton StInput(GameObject go, GameObject target, string function, int id = 0)
        {
            // The component is added, not reused, so calling StInput twice on one object gives two
            // PanelInputButtons. ClothItems relies on this to send several messages from one tap.
            PanelInputButton input = go.AddComponent<PanelInputButton>();
            input.inputTarget = target;
            input.inputFunction = function;
            // buttonId defaults to 0. Callers that list items pass the item's index so the
            // receiving method can tell the items apart.
            input.buttonId = id;
            return input;
        }

        private static GameObject StInputButton(GameObject parent, string name, GameObject target, string function, int id = 0, string caption = null)
        {
            // Used both for the Me panel's tabs and cards and for its select buttons. Target is
            // MePanel in every call in this file.
            GameObject go = Kit.Obj(name, parent);
            // The collider lets NGUI send the tap to PanelInputButton, just as with StBuy.
            go.AddComponent<BoxCollider>();
            StInput(go, target, function, id);
            if (caption != null) StCaption(go, caption);
            return go;
        }

        private static StorePanel.StoreIAPItem StIAPItem(string name, GameObject row, int quantities, bool offer)
        {
            StorePanel.StoreIAPItem item = new StorePanel.StoreIAPItem();
            item.name = name;
            // quantities may be 0, as for REMOVE_ADS and FREE_TOKENS, which gives an empty array.
            // Labels are named Quantity1 to QuantityN, so a quantities of 2 gives Quantity1 and
            // Quantity2.
            item.quantityLabels = new UILabel[quantities];
            for (int i = 0; i < quantities; i++)
            {
                item.quantityLabels[i] = Kit.Label(row, "Quantity" + (i + 1));
            }
            // Starts as an empty array rather than null. Items without an offer therefore still
            // give StorePanel an array to loop over.
            item.additionalLabels = new UILabel[0];
            if (offer)
            {
                item.offerLabel = Kit.Label(row, "Offer");
                item.offerImage = Kit.Sprite(row, "OfferBadge", "offer_badge");
                // An offer item's only additional label is OldPrice, next to the offer text and
                // the badge.
                item.additionalLabels = new[] { Kit.Label(row, "OldPrice") };
            }
            return item;
        }

        private static Material StMaterial(string name)
        {
            // Each preview mesh and character gets its own material. Changing one therefore never
            // changes another through a shared material.
            Material mat = new Material((Shader)null);
            mat.name = name;
            // The 1x1 texture is named after the material. That name is what DescribeStoreModel
            // reports for the shoes.
            mat.mainTexture = new Texture2D(1, 1) { name = name };
            return mat;
        }

        /// <summary>A mesh of the 3D preview: a renderer with its own blank material.</summary>
        private static GameObject StMesh(GameObject parent, string name, bool active = true)
        {
            GameObject go = Kit.Obj(name, parent, active);
            // sharedMaterial is set to the fresh material, so the mesh starts out showing it,
            // named after the object.
            go.AddComponent<MeshRenderer>().sharedMaterial = StMaterial(name);
            return go;
        }

        /// <summary>The boosters of the store's data file, in its order: name and coin cost.</summary>
        private static List<KeyValuePair<string, string>> StBoosterRows()
        {
            var rows = new List<KeyValuePair<string, string>>();
            // The boosters come from the GD_PowerUp_ROW text asset in Resources, read as XML.
            TextAsset file = (TextAsset)Resources.Load("GD_PowerUp_ROW", typeof(TextAsset));
            XmlDocument doc = new XmlDocument();
            // Without a resolver, the XML parse cannot fetch an external DTD or entity while
            // loading the text.
            doc.XmlResolver = null;
            doc.LoadXml(file.text);
            // Rows keep the document order of the Power elements. BuildStoreBoosters matches them
            // to its five buy types by position alone.
            foreach (XmlNode node in doc.GetElementsByTagName("Power"))
            {
                // Cost is trimmed so whitespace around the number in the XML does not end up in
                // the price label. Name is kept as written.
                rows.Add(new KeyValuePair<string, string>(node.SelectSingleNode("Name").InnerText, node.SelectSingleNode("Cost").InnerText.Trim()));
            }
            return rows;
        }

        // ------------------------------------------------------------------ coin store

        private static void BuildCoinStore()
        {
            // Active at load, as in the editor: its Awake sets StorePanel.instance, which the store
            // buttons use before the store is shown; GUIManager's Start then hides it.
            Store = Kit.Obj("Store", UIRoot);
            // StorePanel is added while Store is active. Its Awake therefore runs now, as the
            // comment above says.
            StorePanel sp = Store.AddComponent<StorePanel>();
            Gui.storePanel = Store;
            // Both components are read from Managers, so they must already be there. A missing one
            // makes GetComponent return null, and the assignments below would fail.
            StoreData data = Managers.GetComponent<StoreData>();
            UpgradeData upgrades = Managers.GetComponent<UpgradeData>();

            sp.BackButton = StClick(Store, "BackFromStore", ClickType.BackFromStore, "Back");
            // Tabs show a sprite for their label rather than text, so no caption is passed and
            // StTab adds the sprite.
            sp.UpgradeButton = StTab(Store, "UpgradesTab", ClickType.StoreUpgrades, "label_upgrade");
            sp.IAPButton = StTab(Store, "CoinsTab", ClickType.StoreNaans, "label_Coins");
            sp.PowerUpsButton = StTab(Store, "BoostersTab", ClickType.StorePowerUps, "label_powerups");
            StClick(Store, "StoreClothes", ClickType.StoreClothes, "Clothes");
            sp.centerSprite = Kit.Sprite(Store, "Center", "store_center");

            // The balance header: the coin label is also the store data's coin label.
            sp.CurrentCoins = Kit.Label(Store, "Coins", "0");
            // The store data writes coin counts to the same UILabel the header shows, so both
            // views stay the same.
            data.currentCoins = sp.CurrentCoins;
            sp.CurrentPremiumCoins = Kit.Label(Store, "Tokens", "0");

            // One scroll list holds the three sections; each tab springs it to its section.
            GameObject scroll = Kit.Obj("ScrollView", Store);
            sp.scrollPanel = scroll.AddComponent<UIPanel>();
            // The scroll view is kept as a one-element array, the form storeScrollViews takes.
            sp.storeScrollViews = new[] { scroll.AddComponent<UIScrollView>() };
            // GetComponent finds the UIScrollView added on the line above, the only one on this
            // object.
            scroll.GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
            GameObject upgradeSection = Kit.Obj("UpgradesSection", scroll);
            GameObject boosterSection = Kit.Obj("BoostersSection", scroll);
            GameObject coinSection = Kit.Obj("CoinsSection", scroll);
            upgradeSection.transform.localPosition = new Vector3(0f, 0f, 0f);
            // Sections are placed 1200 units apart down the list, at 0, -1200 and -2400. The tabs
            // use these positions to spring the list to a section.
            boosterSection.transform.localPosition = new Vector3(0f, -1200f, 0f);
            coinSection.transform.localPosition = new Vector3(0f, -2400f, 0f);
            // The "free stuff" transform is the upgrades section, because FreeStuff is built
            // inside that section.
            sp.transFreeStuff = upgradeSection.transform;
            sp.transBooster = boosterSection.transform;
            sp.transIAP = coinSection.transform;

            // Upgrades must be built before coins. BuildStoreUpgrades sets sp.WatchVideo_Btn and
            // sp.FbLogin, and BuildStoreCoins uses both as rows for IAP slots 5 and 9.
            BuildStoreUpgrades(sp, upgrades, upgradeSection);
            BuildStoreBoosters(sp, data, boosterSection);
            BuildStoreCoins(sp, coinSection);
        }

        private static GUIClickEventReceiver StTab(GameObject parent, string name, ClickType type, string labelSprite)
        {
            GUIClickEventReceiver tab = StClick(parent, name, type);
            // The tab's own sprite is its button face, and the Label child holds the label sprite
            // passed in, such as "label_Coins".
            tab.gameObject.AddComponent<UISprite>().spriteName = "ButtonOn";
            Kit.Sprite(tab.gameObject, "Label", labelSprite);
            return tab;
        }

        /// <summary>The upgrade rows, in the order of Upgrade1..Upgrade5 and of UpgradeData's items.</summary>
        private static void BuildStoreUpgrades(StorePanel sp, UpgradeData upgrades, GameObject section)
        {
            // Index i links the row name, the Upgrade(i+1) click type and upgradeDisplay[i]. All
            // three arrays must stay in the same order and have five entries.
            string[] names = { "COIN MAGNET", "DOUBLE COIN", "Power_up_3", "Power_up_4", "JETPACK" };
            ClickType[] types = { ClickType.Upgrade1, ClickType.Upgrade2, ClickType.Upgrade3, ClickType.Upgrade4, ClickType.Upgrade5 };
            GUIClickEventReceiver[] buttons = new GUIClickEventReceiver[5];
            // A new array replaces any earlier upgradeDisplay, so building again leaves only these
            // five rows.
            upgrades.upgradeDisplay = new UpgradeData.UpgradeDisplay[5];
            for (int i = 0; i < 5; i++)
            {
                GameObject row = Kit.Obj("UpgradeRow" + (i + 1), section);
                StText(row, "Name", names[i]);
                UpgradeData.UpgradeDisplay display = new UpgradeData.UpgradeDisplay();
                display.levelGrid = Kit.Obj("Levels", row);
                // Five level bars per row, one for each possible level of an upgrade.
                for (int j = 0; j < 5; j++)
                {
                    Kit.Sprite(display.levelGrid, "Level" + (j + 1), "upgrade_bar");
                }
                buttons[i] = StClick(row, "Upgrade" + (i + 1), types[i]);
                display.upgradeButton = buttons[i].gameObject;
                display.cost = Kit.Label(display.upgradeButton, "Cost");
                // FullyUpgraded starts hidden and sits beside the button. It is a sibling of the
                // button, not a child, so hiding the button leaves it visible.
                display.fullyUpgraded = Kit.Obj("FullyUpgraded", row, false);
                StText(display.fullyUpgraded, "Label", "Fully_Upgraded");
                upgrades.upgradeDisplay[i] = display;
            }
            sp.Upgrade1 = buttons[0];
            sp.Upgrade2 = buttons[1];
            sp.Upgrade3 = buttons[2];
            sp.Upgrade4 = buttons[3];
            sp.Upgrade5 = buttons[4];
            // UpgradeData5 is the whole fifth row, found as the parent of the Upgrade5 button, so
            // the row can be shown or hidden as one.
            sp.UpgradeData5 = buttons[4].transform.parent.gameObject;

            // The free stuff beside the upgrades: free tokens by video, the Facebook gift, invite and like.
            GameObject free = Kit.Obj("FreeStuff", section);
            sp.WatchVideo_Btn = StBuy(free, "FreeTokensVideo", StoreEventType.VideoAd, "Free Tokens").gameObject;
            // The video button has two receivers for a tap: its StoreEventListener of type VideoAd
            // and a UIButton that calls sp.WatchAd directly.
            sp.WatchVideo_Btn.AddComponent<UIButton>().onClick.Add(new EventDelegate(sp.WatchAd));
            sp.freeTokensLabel = Kit.Label(sp.WatchVideo_Btn, "Amount");
            sp.FbLogin = Kit.Obj("FacebookGift", free);
            sp.FbLoginbtn = StBuy(sp.FbLogin, "FacebookLogin", StoreEventType.FacebookLogin);
            // The Facebook login button's text is set by code through a Fix3dTextCS with no id,
            // not by a fixed caption.
            StFixedLabel(sp.FbLoginbtn.gameObject, "Label");
            sp.Invite_Friends = Kit.Obj("InviteFriends", free);
            sp.FacebookInvite = StBuy(sp.Invite_Friends, "FacebookInvite", StoreEventType.FacebookInvite, "Invite");
            // This caption is not in StCaption's list, so it shows as written, with the amount in
            // the text.
            GameObject like = StBuy(free, "FbLikeButton", StoreEventType.FacebookLike, "Like us: 1000 coins").gameObject;
            like.AddComponent<UISprite>().spriteName = "button_facebook";
            Gui.facebookLikeUsButton = like;
            // VideoAd is the StoreEventListener that StBuy put on the video button a few lines up,
            // not a new component.
            sp.VideoAd = sp.WatchVideo_Btn.GetComponent<StoreEventListener>();
        }

        /// <summary>
        /// The boosters for coins, in the data file's order (head start, mega head start, score
        /// booster, hoverboard, revive token): name, cost, the count owned and its buy button. The
        /// mystery box is sold here too.
        /// </summary>
        private static void BuildStoreBoosters(StorePanel sp, StoreData data, GameObject section)
        {
            // Five types, matched by position to the data file's rows. If the file has fewer rows,
            // the missing ones show the type name and an empty cost.
            StoreEventType[] types = { StoreEventType.BuyHeadStart, StoreEventType.BuyMegaHeadStart, StoreEventType.BuyScoreBooster, StoreEventType.BuyHoverBoards, StoreEventType.BuyRevive };
            List<KeyValuePair<string, string>> rows = StBoosterRows();
            // powerUpDisplay is replaced here too, with one entry per type.
            data.powerUpDisplay = new StoreData.PowerUpDisplay[types.Length];
            StoreEventListener[] buttons = new StoreEventListener[types.Length];
            for (int i = 0; i < types.Length; i++)
            {
                // Dropping the first three characters removes "Buy", so BuyHeadStart gives the
                // object name "HeadStartRow".
                GameObject row = Kit.Obj(types[i].ToString().Substring(3) + "Row", section);
                Kit.Label(row, "Name", i < rows.Count ? rows[i].Key : types[i].ToString());
                StoreData.PowerUpDisplay display = new StoreData.PowerUpDisplay();
                // The owned count is a label on a count background. StoreData keeps both, so it
                // can change the number and also hide the background.
                display.StatusBg = Kit.Sprite(row, "Owned", "count_bg").gameObject;
                display.Status = Kit.Label(display.StatusBg, "Count", "0");
                data.powerUpDisplay[i] = display;
                // The buy button is named after the full type, for example "BuyRevive", and its
                // cost label comes from the same data row as the name.
                buttons[i] = StBuy(row, types[i].ToString(), types[i]);
                Kit.Label(buttons[i].gameObject, "Cost", i < rows.Count ? rows[i].Value : string.Empty);
            }
            // Indexes follow the types array: 0 head start, 1 mega head start, 2 score booster, 4
            // revive.
            sp.BuyHeadStart = buttons[0];
            sp.BuyMegaHeadStart = buttons[1];
            sp.BuyScoreBooster = buttons[2];
            sp.BuyRevive = buttons[4];

            GameObject box = Kit.Obj("MysteryBoxRow", section);
            StText(box, "Name", "Mystery_Box");
            sp.MysteryBox = StBuy(box, "BuyMysteryBox", StoreEventType.BuyMysteryBox);
            // Unlike the boosters, the mystery box's cost is fixed here at 500 and is not read
            // from the data file.
            Kit.Label(sp.MysteryBox.gameObject, "Cost", "500");
            sp.ViewMysteryBoxPrice = StBuy(box, "ViewMysteryBoxPrice", StoreEventType.ViewMysteryBoxPrice, "View");
        }

        /// <summary>
        /// The coin section: the combo packs (starter pack, runner pack), ad removal and the token
        /// packs for real money, the coin bundles for tokens and the mobile payment. IAPItems follow
        /// the slot order StorePanel reads.
        /// </summary>
        private static void BuildStoreCoins(StorePanel sp, GameObject section)
        {
            // Ten slots, filled by index. Each index must match the slot StorePanel reads for that
            // product, so the numbers below are positions, not an order of creation.
            var items = new StorePanel.StoreIAPItem[10];

            sp.starterpackobj = Kit.Obj("StarterPackOffer", section);
            sp.StarterPack = StBuy(sp.starterpackobj, "BuyStarterpack", StoreEventType.BuyStarterpack, "Starter Pack");
            sp.StarterpackPrice = Kit.Label(sp.StarterPack.gameObject, "Price");
            // Starter pack is slot 0, with three quantity labels and an offer.
            items[0] = StIAPItem("STARTER_PACK", sp.starterpackobj, 3, true);

            sp.runnerpackobj = Kit.Obj("RunnerPackOffer", section);
            StoreEventListener runner = StBuy(sp.runnerpackobj, "BuyRunnerPack", StoreEventType.BuyRunnerPack, "Runner Pack");
            // The runner pack has a price label but no IAP slot, so none of the ten items points
            // at it.
            sp.RunnerpackPrice = Kit.Label(runner.gameObject, "Price");

            sp.remove_ads_obj = Kit.Obj("RemoveAdsOffer", section);
            sp.AdRemoval = StBuy(sp.remove_ads_obj, "AdRemoval", StoreEventType.AdRemoval, "Remove Ads");
            sp.NoAdPrice = Kit.Label(sp.AdRemoval.gameObject, "Price");
            // Ad removal has no quantities and no offer, so it only needs the row.
            items[1] = StIAPItem("REMOVE_ADS", sp.remove_ads_obj, 0, false);

            // Token packs: slot 2 the chest (barrel), 3 the heap (pot), 4 the bunch (pouch).
            GameObject barrel = Kit.Obj("ChestOfTokens", section);
            sp.CurrencyBarrel = StBuy(barrel, "BuyBarrelOfCurrency", StoreEventType.BuyBarrelOfCurrency);
            sp.BarrelPrice = Kit.Label(sp.CurrencyBarrel.gameObject, "Price");
            // Each token pack has one quantity label plus an offer badge and old price.
            items[2] = StIAPItem("CHEST_OF_TOKENS", barrel, 1, true);
            GameObject pot = Kit.Obj("HeapOfTokens", section);
            sp.CurrencyPot = StBuy(pot, "BuyPotOfCurrency", StoreEventType.BuyPotOfCurrency);
            sp.PotPrice = Kit.Label(sp.CurrencyPot.gameObject, "Price");
            items[3] = StIAPItem("HEAP_OF_TOKENS", pot, 1, true);
            GameObject pouch = Kit.Obj("BunchOfTokens", section);
            sp.CurrencyPouch = StBuy(pouch, "BuyPouchOfCurrency", StoreEventType.BuyPouchOfCurrency);
            sp.PouchPrice = Kit.Label(sp.CurrencyPouch.gameObject, "Price");
            items[4] = StIAPItem("BUNCH_OF_TOKENS", pouch, 1, true);

            // Slot 5 uses the video button made in BuildStoreUpgrades as its row, which is why the
            // upgrades are built first.
            items[5] = StIAPItem("FREE_TOKENS", sp.WatchVideo_Btn, 0, false);

            // Coin bundles for tokens: slot 6 the chest (barrel), 7 the pile (pot), 8 the stack (pouch);
            // each shows the coins given, then the token cost.
            GameObject coinBarrel = Kit.Obj("ChestOfCoins", section);
            sp.CoinBarrel = StBuy(coinBarrel, "BuyBarrelofCoin", StoreEventType.BuyBarrelofCoin);
            // Coin bundles have two quantity labels, the coins given and then the token cost, as
            // the comment above says.
            items[6] = StIAPItem("CHEST_OF_COINS", coinBarrel, 2, true);
            GameObject coinPot = Kit.Obj("PileOfCoins", section);
            sp.CoinPot = StBuy(coinPot, "BuyPotofCoin", StoreEventType.BuyPotofCoin);
            items[7] = StIAPItem("PILE_OF_COINS", coinPot, 2, true);
            GameObject coinPouch = Kit.Obj("StackOfCoins", section);
            sp.CoinPouch = StBuy(coinPouch, "BuyPouchofCoin", StoreEventType.BuyPouchofCoin);
            items[8] = StIAPItem("STACK_OF_COINS", coinPouch, 2, true);

            // The Facebook gift's contents: coins, tokens, head starts.
            items[9] = StIAPItem("FB_REWARD", sp.FbLogin, 3, false);
            // The array is set only once all ten slots are filled, so StorePanel never sees a
            // partly built list.
            sp.IAPItems = items;

            // Mobile payment (Fortumo) for coins.
            if (Gui.Fortumo == null)
            {
                // The Fortumo object is created only when Gui.Fortumo is still null, so building
                // again adds no second billing object.
                Gui.Fortumo = Kit.Obj("Fortumo", Managers);
                Gui.Fortumo.AddComponent<mp.demo.FortumoBilling>();
            }
            // The pay-by-mobile button is added every time, whether or not Fortumo was just
            // created.
            StBuy(section, "BuyFortumoCoins", StoreEventType.BuyFortumoCoins, "Pay by mobile");
        }

        // ------------------------------------------------------------------ "Me" panel

        private static void BuildMePanel()
        {
            // Built inactive. The main menu's Me button added in BuildStore opens it.
            MePanel = Kit.Obj("MePanel", UIRoot, false);
            SpecialPowerUpPanel panel = MePanel.AddComponent<SpecialPowerUpPanel>();
            Gui.specialPowerUpPanel = MePanel;
            // textDefault is set to white here.
            panel.textDefault = Color.white;

            StClick(MePanel, "BackFromSpecialPowerUpPanel", ClickType.BackFromSpecialPowerUpPanel, "Back");
            panel.CurrentCoins = Kit.Label(MePanel, "Coins", "0");
            panel.CurrentPremiumCoins = Kit.Label(MePanel, "Tokens", "0");
            // The tick is made once on the panel as a template object, apart from any card.
            panel.dummyTick = Kit.Sprite(MePanel, "DummyTick", "tick").gameObject;
            panel.buttonBGElements = Kit.Obj("ButtonBG", MePanel);

            // The tabs, reached by PanelInputButton's SendMessage.
            panel.characterButton = MeTab(MePanel, "CharactersTab", "EnableCharactersPanel", "Characters");
            // Each tab sends its named method to MePanel when tapped, for example
            // EnableHoverboardPanel.
            panel.hoverBoardButton = MeTab(MePanel, "HoverboardsTab", "EnableHoverboardPanel", "Hoverboards");
            panel.headStartButton = MeTab(MePanel, "HeadStartsTab", "EnableHeadStartPanel", "HeadStarts");
            panel.megaHeadStartButton = MeTab(MePanel, "MegaHeadStartsTab", "EnableMegaHeadStartPanel", "MegaHeadStarts");

            // The four content panels and their drag areas start hidden. The tab methods decide
            // which one shows.
            panel.charactersPanel = Kit.Obj("CharactersPanel", MePanel, false);
            panel.hoverboardPanel = Kit.Obj("HoverboardsPanel", MePanel, false);
            panel.headStartPanel = Kit.Obj("HeadStartsPanel", MePanel, false);
            panel.megaHeadStartPanel = Kit.Obj("MegaHeadStartsPanel", MePanel, false);
            panel.dragCharacters = Kit.Obj("DragCharacters", MePanel, false);
            panel.dragHoverBoard = Kit.Obj("DragHoverboards", MePanel, false);
            panel.dragHeadStart = Kit.Obj("DragHeadStarts", MePanel, false);
            panel.dragMegaHeadStart = Kit.Obj("DragMegaHeadStarts", MePanel, false);

            // The select button of each tab, in SelectableType's order.
            GameObject[] tabs = { panel.charactersPanel, panel.hoverboardPanel, panel.headStartPanel, panel.megaHeadStartPanel };
            // Slot i of these three arrays belongs to the tab at tabs[i]. The tabs array lists
            // them as characters, hoverboards, head starts, mega head starts.
            panel.selectButtonTexts = new UILabel[4];
            panel.coinsOnButton = new GameObject[4];
            panel.lockedButton = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                // Every select button sends SelectCurrentSP with id 0. The panel works out from
                // its own state which tab it applies to.
                GameObject select = StInputButton(tabs[i], "Select", MePanel, "SelectCurrentSP");
                panel.selectButtonTexts[i] = Kit.Label(select, "Label");
                panel.coinsOnButton[i] = Kit.Sprite(select, "Coin", "icon_coin").gameObject;
                panel.lockedButton[i] = Kit.Obj("InUse", tabs[i], false);
                // Only the characters tab gets a text label on its InUse object, set by code, and
                // a token icon next to the coin. The other tabs show the fixed localised
                // "Selected".
                if (i == 0)
                {
                    panel.LockedButtonText = Kit.Label(panel.lockedButton[i], "Label");
                    panel.tokensOnButton = new[] { Kit.Sprite(select, "Token", "icon_token").gameObject };
                }
                else
                {
                    StText(panel.lockedButton[i], "Label", "Selected");
                }
            }

            // The three power-up kinds share one card layout and differ only in name prefix and in
            // the method each card sends.
            panel.hoverBoardsUI = MeCards(panel.hoverboardPanel, "HoverBoard_", "OnButton_Hoverboard");
            panel.headStartsUI = MeCards(panel.headStartPanel, "HeadStart_", "OnButton_Bike");
            panel.megaHeadStartsUI = MeCards(panel.megaHeadStartPanel, "MegaHeadStart_", "OnButton_Car");
            panel.charactersUI = new List<CharactersUI>();
            // Enum.GetValues lists characters in order of their values, so cards are added in that
            // order. NONE is skipped, so it gets no card.
            foreach (CharacterType type in System.Enum.GetValues(typeof(CharacterType)))
            {
                // Each card gets the character's int value as its button id, so a tap names the
                // character directly.
                if (type != CharacterType.NONE) panel.charactersUI.Add(MeCharacterCard(panel.charactersPanel, type));
            }

            // The strip that tells how far the last collected character token has come.
            GameObject strip = Kit.Obj("CharacterTokenNotification", panel.charactersPanel);
            // The notification strip lives inside the characters panel, so it shows only while
            // that panel does.
            CharacterTokenNotification note = strip.AddComponent<CharacterTokenNotification>();
            note.title = Kit.Label(strip, "Title");
            note.titleDesc = Kit.Label(strip, "Description");
            GameObject bar = Kit.Obj("Progress", strip);
            note.progress = bar.AddComponent<UIProgressBar>();
            // The fill sprite is only a child of the bar object here. It is not assigned to the
            // UIProgressBar.
            Kit.Sprite(bar, "Fill", "progress_fill");
            note.progressLabel = Kit.Label(bar, "Label");
            note.militaryCap = Kit.Sprite(strip, "ArmyCap", "cap_army").gameObject;
            note.NavyCap = Kit.Sprite(strip, "NavyCap", "cap_navy").gameObject;
            note.AirforceCap = Kit.Sprite(strip, "AirforceCap", "cap_airforce").gameObject;
        }

        private static UIButton MeTab(GameObject parent, string name, string function, string caption)
        {
            // Tabs are input buttons aimed at MePanel, so a tap reaches the panel through
            // PanelInputButton's message, not through a ClickType.
            GameObject go = StInputButton(parent, name, MePanel, function);
            go.AddComponent<UISprite>().spriteName = "Button_Normal";
            Kit.Label(go, "Label", caption);
            // The UIButton is added last, after the sprite and label, and is returned as the tab's
            // field value.
            return go.AddComponent<UIButton>();
        }

        /// <summary>Three cards of one special power-up kind, in the data's order.</summary>
        private static SpecialPowerUpsUI[] MeCards(GameObject parent, string prefix, string function)
        {
            // Three cards per kind. The card's position in the array and its button id are both i,
            // from 0 to 2.
            var cards = new SpecialPowerUpsUI[3];
            for (int i = 0; i < cards.Length; i++)
            {
                GameObject card = StInputButton(parent, prefix + (i + 1), MePanel, function, i);
                SpecialPowerUpsUI ui = new SpecialPowerUpsUI();
                // The image sprite is the prefix in lower case plus a number starting at 1. For
                // example "HoverBoard_" gives the card "HoverBoard_1" with the sprite
                // "hoverboard_1".
                ui.objPowerup = Kit.Sprite(card, "Image", prefix.ToLower() + (i + 1)).gameObject;
                ui.displayName = Kit.Label(card, "Name");
                ui.description = Kit.Label(card, "Description");
                ui.selected = Kit.Sprite(card, "InUse", "tick");
                ui.locked = Kit.Sprite(card, "Locked", "lock");
                ui.lockedGrid = Kit.Obj("LockedGrid", card);
                ui.upgradeGrid = Kit.Obj("Levels", card);
                // Power-up cards have four level bars, one fewer than the store's upgrade rows.
                for (int j = 0; j < 4; j++)
                {
                    Kit.Sprite(ui.upgradeGrid, "Level" + (j + 1), "upgrade_bar");
                }
                ui.objSelectionFrame = Kit.Sprite(card, "Frame", "frame_selected").gameObject;
                ui.info = Kit.Obj("Info", card, false);
                // Unlock and upgrade share one click type. Which of the two the player sees
                // decides what that click means.
                ui.unlockButton = StClick(ui.info, "UnlockItem", ClickType.UpgradeSpecialPowerUp, "Unlock").gameObject;
                ui.upgradeButton = StClick(ui.info, "UpgradeItem", ClickType.UpgradeSpecialPowerUp, "Upgrade").gameObject;
                ui.cost = Kit.Label(ui.upgradeButton, "Cost");
                ui.fullyUpgraded = Kit.Obj("FullyUpgraded", ui.info, false);
                StText(ui.fullyUpgraded, "Label", "Fully_Upgraded");
                cards[i] = ui;
            }
            return cards;
        }

        /// <summary>
        /// One character card: name, picture, lock and in-use marks; when picked, its profile with the
        /// description, the linked power-up, the token progress and the three variants; and the
        /// character's model with its three materials.
        /// </summary>
        private static CharactersUI MeCharacterCard(GameObject parent, CharacterType type)
        {
            // The button id is the enum's int value, so OnButton_Character gets the character
            // itself, not a list position.
            GameObject card = StInputButton(parent, "Character_" + type, MePanel, "OnButton_Character", (int)type);
            CharactersUI ui = new CharactersUI();
            ui.displayName = Kit.Label(card, "Name");
            ui.spriteCharImage = Kit.Sprite(card, "Image");
            ui.selected = Kit.Sprite(card, "InUse", "tick");
            ui.locked = Kit.Sprite(card, "Locked", "lock");
            ui.greyedImage = Kit.Sprite(card, "Greyed", "greyed");
            ui.comingSoonPatch = Kit.Sprite(card, "ComingSoon", "coming_soon");
            ui.objSelectionFrame = Kit.Sprite(card, "Frame", "frame_selected").gameObject;

            ui.objCharacter = Kit.Obj("Model", card);
            PlayerMaterialSwaper swaper = ui.objCharacter.AddComponent<PlayerMaterialSwaper>();
            swaper.characterType = type;
            // The three material names are the lower-case type plus _0, _1 and _2, one for each
            // variant shown below.
            swaper.mats = new[] { StMaterial(type.ToString().ToLower() + "_0"), StMaterial(type.ToString().ToLower() + "_1"), StMaterial(type.ToString().ToLower() + "_2") };
            GameObject body = Kit.Obj("Body", ui.objCharacter);
            // The swapper changes material only on the one Body renderer, and its skinned list is
            // empty rather than null.
            swaper.meshMats = new[] { body.AddComponent<MeshRenderer>() };
            swaper.skinMeshMats = new SkinnedMeshRenderer[0];
            // The dummy gets its own Animator on the same model object, added here, not looked up.
            PlayerDummy dummy = ui.objCharacter.AddComponent<PlayerDummy>();
            dummy.characterType = type;
            dummy.animator = ui.objCharacter.AddComponent<Animator>();
            ui.materialSwaper = swaper;

            // The profile starts hidden inside Info and is shown when the card is picked.
            GameObject info = Kit.Obj("Info", card, false);
            ui.characterProfileHolder = Kit.Obj("Profile", info);
            ui.description = Kit.Label(ui.characterProfileHolder, "Description");
            GameObject powerup = Kit.Obj("LinkedPowerup", ui.characterProfileHolder);
            ui.powerupImage = Kit.Sprite(powerup, "Image");
            ui.powerupDesc = Kit.Label(powerup, "Description");
            ui.notification = Kit.Obj("PowerupNote", ui.characterProfileHolder);
            ui.objTokenProgress = Kit.Obj("TokenProgress", ui.characterProfileHolder);
            ui.progressLabel = Kit.Label(ui.objTokenProgress, "Label");
            ui.cap = Kit.Sprite(ui.characterProfileHolder, "Cap", "cap").gameObject;
            ui.spriteFrame = new UISprite[3];
            ui.objLock = new GameObject[3];
            for (int k = 0; k < 3; k++)
            {
                // The variant buttons send OnButton_CharacterCustomization with ids 0 to 2, the
                // same indexes as swaper.mats, spriteFrame and objLock.
                GameObject variant = StInputButton(ui.characterProfileHolder, "Variant" + k, MePanel, "OnButton_CharacterCustomization", k);
                ui.spriteFrame[k] = variant.AddComponent<UISprite>();
                ui.objLock[k] = Kit.Sprite(variant, "Lock", "lock").gameObject;
            }
            return ui;
        }

        // ------------------------------------------------------------------ costume shop

        private static void BuildClothShop()
        {
            // Built inactive. The store's Clothes button leads here.
            ClothShop = Kit.Obj("ClothShop", UIRoot, false);
            Gui.storeClothPanel = ClothShop;
            CharacterCustomization shop = ClothShop.AddComponent<CharacterCustomization>();

            StClick(ClothShop, "RemoveAndExit", ClickType.RemoveAndExit, "Back");
            GameObject scroll = Kit.Obj("ScrollView", ClothShop);
            scroll.AddComponent<UIPanel>();
            // The shop's ScrollView is the component on this object. The three grids below are
            // created as its children.
            shop.ScrollView = scroll.AddComponent<UIScrollView>();

            // The preview character: shirts and pants are meshes switched on one at a time, the shoes
            // one mesh whose texture changes.
            GameObject model = Kit.Obj("PreviewCharacter", ClothShop);
            // The Animator must be added before the PlayerDummy below, which gets it through
            // GetComponent. Added in the other order, the dummy would get null.
            model.AddComponent<Animator>();
            StoreViewCustomCharacter view = model.AddComponent<StoreViewCustomCharacter>();
            model.AddComponent<PlayerDummy>().animator = model.GetComponent<Animator>();
            AddCharacterMaterial skin = model.AddComponent<AddCharacterMaterial>();
            skin.CharacterMaterial = new[] { StMaterial("skin_0"), StMaterial("skin_1"), StMaterial("skin_2") };
            // The full dress starts hidden, so the outfit begins as separate shirt, pants and
            // shoes.
            view._Full_Dress = StMesh(model, "FullDress", false);
            view._Shirt_ = new GameObject[6];
            // Only index 0 starts active, so the preview first wears shirt 0 and pants 0, the free
            // defaults.
            for (int i = 0; i < view._Shirt_.Length; i++) view._Shirt_[i] = StMesh(model, "Shirt" + i, i == 0);
            view._Pant_ = new GameObject[5];
            for (int i = 0; i < view._Pant_.Length; i++) view._Pant_[i] = StMesh(model, "Pant" + i, i == 0);
            view._shoe_ = StMesh(model, "Shoes");
            // There are more textures than meshes: 13 shirt and 11 pant materials against 6 and 5
            // meshes. The shoes use their four materials on one mesh.
            view._Shirtmaterials = new Material[13];
            for (int i = 0; i < view._Shirtmaterials.Length; i++) view._Shirtmaterials[i] = StMaterial("shirt_tex_" + i);
            view._Pantmaterials = new Material[11];
            for (int i = 0; i < view._Pantmaterials.Length; i++) view._Pantmaterials[i] = StMaterial("pant_tex_" + i);
            view._Shoematerials = new Material[4];
            for (int i = 0; i < view._Shoematerials.Length; i++) view._Shoematerials[i] = StMaterial("shoes_" + i);

            // The tabs, each with its selection ring and its price tag.
            view.shirtsButton = ClothTab(ClothShop, "ShowShirts", ClickType.ShowShirts);
            view.pantsButton = ClothTab(ClothShop, "ShowPants", ClickType.ShowPants);
            view.shoesButton = ClothTab(ClothShop, "ShowShoes", ClickType.ShowShoes);
            // The shop and the preview point at the same three tab objects, so either one can
            // highlight the current tab.
            shop.ShirtsTab = view.shirtsButton;
            shop.PantsTab = view.pantsButton;
            shop.ShoesTab = view.shoesButton;

            // The grids of items: a tap previews the item, prices it and shows the buy button.
            shop.ShirtsGrid = view.ShirtsGridParent = Kit.Obj("ShirtsGrid", scroll);
            shop.PantsGrid = view.PantsGridParent = Kit.Obj("PantsGrid", scroll);
            shop.ShoesGrid = view.ShoesGridParent = Kit.Obj("ShoesGrid", scroll);
            view.ShirtsGridParent.AddComponent<ShowSelectedShirt>();
            view.PantsGridParent.AddComponent<ShowSelectedPant>();
            view.ShoesGridParent.AddComponent<ShowSelectedShoes>();
            // The item counts (6, 5, 4) equal the shirt meshes, the pant meshes and the shoe
            // materials.
            ClothItems(view.ShirtsGridParent, model, "Shirt", 6, "SetCharacterShirt", "SetCurrentAppliedShirt", "SetShirtPrice");
            ClothItems(view.PantsGridParent, model, "Pant", 5, "SetCharacterPant", "SetCurrentAppliedPant", "SetPantPrice");
            ClothItems(view.ShoesGridParent, model, "Shoes", 4, "SetCharacterShoe", "SetCurrentShoes", "SetSoePrice");

            view.storeClothPriceBG = Kit.Sprite(ClothShop, "PriceTag", "price_bg").gameObject;
            // The price label is also published on Gui, so code outside the shop can update it.
            Gui.storeClothPriceTag = Kit.Label(view.storeClothPriceBG, "Price", "0");
            view.storeClothBuyButton = StClick(ClothShop, "BuyNowInsideShop", ClickType.BuyNowInsideShop, "Buy").gameObject;
        }

        private static GameObject ClothTab(GameObject parent, string name, ClickType type)
        {
            // Dropping the first four characters removes "Show", so the captions are Shirts, Pants
            // and Shoes. These are not in StCaption's list, so they show as written.
            GameObject tab = StClick(parent, name, type, name.Substring(4)).gameObject;
            // The ring and tag start hidden and are switched on for the chosen tab.
            Kit.Sprite(tab, "Ring", "ring").gameObject.SetActive(false);
            Kit.Sprite(tab, "Tag", "price_tag").gameObject.SetActive(false);
            return tab;
        }

        /// <summary>
        /// The items of one grid. Item 0 is the default one and costs nothing; item N is priced by the
        /// costume data's entry N - 1. Each item has its glow for the applied one.
        /// </summary>
        private static void ClothItems(GameObject grid, GameObject model, string kind, int count, string preview, string apply, string price)
        {
            for (int i = 0; i < count; i++)
            {
                GameObject item = Kit.Obj(kind + "Item" + i, grid);
                // The collider makes the item tappable. One tap then sends every message added
                // below to the preview model.
                item.AddComponent<BoxCollider>();
                // The icon sprite is the lower-case kind plus the index, for example "pant_3".
                Kit.Sprite(item, "Icon", kind.ToLower() + "_" + i);
                Kit.Sprite(item, "Glow", "glow").gameObject.SetActive(false);
                StInput(item, model, preview, i);
                StInput(item, model, apply, i);
                // Item 0 sends -1 rather than 0, which marks the free default item. Item 3 sends
                // 3, which the price method reads as costume data entry 2.
                StInput(item, model, price, i == 0 ? -1 : i);
                // These last two messages carry no item id, so they use the default 0.
                StInput(item, model, "DisplayOrHidePriceAndBuyButton");
                StInput(item, model, "UpdateGlowOnSelected");
            }
        }

        // ------------------------------------------------------------------ character selection

        /// <summary>The character-selection screen of the other version: a model a character, arrows, buy and back.</summary>
        private static void BuildCharacterSelection()
        {
            // Built inactive and also linked on Gui as CharacterSelectionPanel.
            CharacterSelect = Kit.Obj("CharacterSelection", UIRoot, false);
            Gui.CharacterSelectionPanel = CharacterSelect;
            CharacterSelectionPanel panel = CharacterSelect.AddComponent<CharacterSelectionPanel>();
            // One model a character of the screen's list (six); the name label shows the character's own name.
            panel.characterModels = Enumerable.Range(0, 6).Select(i => StMesh(CharacterSelect, "Model" + i, false)).ToArray();
            panel.nameLabel = Kit.Label(CharacterSelect, "Name");
            panel.priceLabel = Kit.Label(CharacterSelect, "Price");
            panel.selectedMark = Kit.Sprite(CharacterSelect, "Selected", "tick").gameObject;
            // The arrows have no caption, so no label is made for them.
            panel.leftArrow = StClick(CharacterSelect, "LeftArrow", ClickType.OnClickLeftArrow);
            panel.rightArrow = StClick(CharacterSelect, "RightArrow", ClickType.OnClickRightArrow);
            // The purchase button's click type follows the character shown (set on enable).
            panel.purchaseButton = StClick(CharacterSelect, "Purchase", ClickType.NONE, "Buy");
            panel.backButton = StClick(CharacterSelect, "BackFromCharacterSelection", ClickType.BackFromCharacterSelection, "Back");
        }

        /// <summary>The costume on the shop's preview character, or the material on a "Me" panel model.</summary>
        private static string DescribeStoreModel(Component c)
        {
            // c must be either a PlayerMaterialSwaper or a StoreViewCustomCharacter. Any other
            // type fails the cast further down.
            PlayerMaterialSwaper swaper = c as PlayerMaterialSwaper;
            if (swaper != null)
            {
                // Only the first mesh renderer is checked. If there is no renderer, or it has no
                // material, the result is null.
                Material worn = swaper.meshMats != null && swaper.meshMats.Length > 0 && swaper.meshMats[0] != null ? swaper.meshMats[0].sharedMaterial : null;
                return worn != null ? "material " + worn.name : null;
            }
            StoreViewCustomCharacter view = (StoreViewCustomCharacter)c;
            // FindIndex gives the first active shirt, or -1 when none is active or the array is
            // null.
            int shirt = view._Shirt_ == null ? -1 : System.Array.FindIndex(view._Shirt_, g => g != null && g.activeSelf);
            int pant = view._Pant_ == null ? -1 : System.Array.FindIndex(view._Pant_, g => g != null && g.activeSelf);
            Renderer shoes = view._shoe_ != null ? view._shoe_.GetComponent<Renderer>() : null;
            Texture tex = shoes != null && shoes.sharedMaterial != null ? shoes.sharedMaterial.mainTexture : null;
            // Right after BuildClothShop, shirt 0 and pant 0 are active and the shoes keep their
            // own texture, so this returns "outfit shirt 0, pant 0, shoes Shoes".
            return "outfit shirt " + shirt + ", pant " + pant + ", shoes " + (tex != null ? tex.name : "-");
        }
    }
}
