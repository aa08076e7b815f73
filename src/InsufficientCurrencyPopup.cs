/*
 * Runs the popup shown when the player lacks tokens or coins. On enable it reads the shortage type
 * and amount from GameManager, shows the matching group of packs and fills the labels, and it
 * listens to IAPManager's purchase-complete event until disabled. Start launches a coroutine that
 * waits for the pricing tool and then fills three token rows and three coin rows with amounts,
 * prices and discount badges. The token-pack buttons check the network and start a store purchase
 * that returns through OnPurchase; the coin-pack buttons spend tokens directly. OnPurchase
 * refreshes whichever currency panels are enabled, then closes the popup through HideScreen.
 */
using I2.Loc;
using RGPlugins;
using RGPlugins.Billing;
using System.Collections;
using UnityEngine;
public class InsufficientCurrencyPopup : MonoBehaviour
{
    public Transform transTokens;
    public Transform transCoins;

    /// <summary>
    /// The coroutine assigns items at indexes 0 to 2 by fixed pricing-tool keys, so each array
    /// needs at least three entries set in the inspector. Its loops then visit every entry in the
    /// array.
    /// </summary>
    public StorePanel.StoreIAPItem[] TokenItems;
    public StorePanel.StoreIAPItem[] CoinItems;

    public UILabel labelInsufficientBy;
    public UILabel labelPopupHeader;
    void Start()
    {
        // The coroutine is started by its name as a string, so renaming
        // UpdateValuesFromPricingTool means changing this string too.
        StartCoroutine("UpdateValuesFromPricingTool");
    }
    private void OnEnable()
    {
        // This is paired with the removal in OnDisable, so only an enabled popup reacts to
        // completed purchases. The event name is spelled as IAPManager declares it.
        IAPManager.OnPurcahseComplete += OnPurchase;
        // Both groups are hidden first so that exactly one is visible after the branch. Any
        // shortage type other than Tokens takes the coin branch.
        transTokens.gameObject.SetActive(false);
        transCoins.gameObject.SetActive(false);
        if (GameManager.instance.eInsufficientType == InsufficientType.Tokens)
        {
            transTokens.gameObject.SetActive(true);
            // Example: a shortage of 40 gives "40 " followed by the localized insufficient_tokens
            // text.
            labelInsufficientBy.text = GameManager.instance.iInsufficientBy + " " + Globals.GetText("insufficient_tokens");
            labelPopupHeader.text = Globals.GetText("Not Enough Currency");
        }
        else
        {
            transCoins.gameObject.SetActive(true);
            labelInsufficientBy.text = GameManager.instance.iInsufficientBy + " " + Globals.GetText("insufficient_coins");
            labelPopupHeader.text = Globals.GetText("Not Enough Coins");

        }
    }

    private void OnDisable()
    {
        IAPManager.OnPurcahseComplete -= OnPurchase;
    }

    public IEnumerator UpdateValuesFromPricingTool()
    {
        // Polls every frame, so the lookups below run only after GameManager reports that the
        // pricing tool is ready.
        yield return new WaitUntil(() => GameManager.instance.isPricingToolInitialized);

        // The row order here must match GetIAPPrice's index mapping, because row i shows the store
        // price looked up for index i in its second quantity label.
        TokenItems[0].item = GameManager.instance.GetPricingToolItem("CHEST_OF_TOKENS");
        TokenItems[1].item = GameManager.instance.GetPricingToolItem("HEAP_OF_TOKENS");
        TokenItems[2].item = GameManager.instance.GetPricingToolItem("BUNCH_OF_TOKENS");

        for (int i = 0; i < TokenItems.Length; i++)
        {
            // A token row shows Price1 in its first label and the store's price string in its
            // second. Offer widgets are optional per row and are skipped when offerLabel is null.
            TokenItems[i].quantityLabels[0].text = TokenItems[i].item.Price1.ToString();
            TokenItems[i].quantityLabels[1].text = GetIAPPrice(i);
            if (TokenItems[i].offerLabel != null)
            {
                if (TokenItems[i].item.IsOnDiscount)
                {
                    TokenItems[i].offerLabel.text = TokenItems[i].item.Discount;
                    TokenItems[i].offerImage.enabled = true;
                }
                else
                {
                    // A row without a discount has its offer text cleared, its badge image hidden
                    // and every additional label blanked. A discounted row leaves its additional
                    // labels unchanged.
                    TokenItems[i].offerLabel.text = string.Empty;
                    TokenItems[i].offerImage.enabled = false;
                    for (int j = 0; j < TokenItems[i].additionalLabels.Length; j++)
                    {
                        TokenItems[i].additionalLabels[j].text = string.Empty;
                    }
                }
            }
        }

        CoinItems[0].item = GameManager.instance.GetPricingToolItem("CHEST_OF_COINS");
        CoinItems[1].item = GameManager.instance.GetPricingToolItem("PILE_OF_COINS");
        CoinItems[2].item = GameManager.instance.GetPricingToolItem("STACK_OF_COINS");

        for (int i = 0; i < CoinItems.Length; i++)
        {
            // Coin rows are filled differently from token rows: the first label shows Price2 and
            // the second shows Price1, both from the pricing-tool item, with no store lookup.
            CoinItems[i].quantityLabels[0].text = CoinItems[i].item.Price2.ToString();
            CoinItems[i].quantityLabels[1].text = CoinItems[i].item.Price1.ToString();
            if (CoinItems[i].offerLabel != null)
            {
                if (CoinItems[i].item.IsOnDiscount)
                {
                    CoinItems[i].offerLabel.text = CoinItems[i].item.Discount;
                    CoinItems[i].offerImage.enabled = true;
                }
                else
                {
                    CoinItems[i].offerLabel.text = string.Empty;
                    CoinItems[i].offerImage.enabled = false;
                    for (int j = 0; j < CoinItems[i].additionalLabels.Length; j++)
                    {
                        CoinItems[i].additionalLabels[j].text = string.Empty;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps a row index to a store product ID and asks IAPManager for that product's price string.
    /// Indexes 0, 1 and 2 use the same IDs that BuyBarrelOfCurrency, BuyPotOfCurrency and
    /// BuyPouchOfCurrency buy. Any other index falls through to the literal "BUY".
    /// </summary>
    string GetIAPPrice(int index)
    {
        switch (index)
        {
            case 0:
                return IAPManager.instance.GetIAPPrice("com.ralletec.littlesinghamrun.coinpack3");
            case 1:
                return IAPManager.instance.GetIAPPrice("com.ralletec.littlesinghamrun.coinpack2");
            case 2:
                return IAPManager.instance.GetIAPPrice("com.ralletec.littlesinghamrun.coinpack5");
        }
        return "BUY";
    }

    /// <summary>
    /// Called by IAPManager after a store purchase and called directly by the token-spending buy
    /// methods. A panel is refreshed only when its singleton exists and its component is enabled;
    /// the popup then closes.
    /// </summary>
    void OnPurchase()
    {
        if (MissionCompletePanel.instance != null && MissionCompletePanel.instance.enabled)
        {
            MissionCompletePanel.instance.CoinUpdate();
        }

        if (MissionCompletePanel.instance != null && MissionCompletePanel.instance.enabled)
        {
            MissionCompletePanel.instance.TokenUpdate();
        }

        if (SpecialPowerUpPanel.instance != null && SpecialPowerUpPanel.instance.enabled)
        {
            SpecialPowerUpPanel.instance.CoinUpdate();
        }

        if (SpecialPowerUpPanel.instance != null && SpecialPowerUpPanel.instance.enabled)
        {
            SpecialPowerUpPanel.instance.TokenUpdate();
        }

        if (StorePanel.instance != null && StorePanel.instance.enabled)
        {
            StorePanel.instance.CoinUpdate();
        }
        if (StorePanel.instance != null && StorePanel.instance.enabled)
        {
            StorePanel.instance.TokenUpdate();
        }
        HideScreen();
    }

    /// <summary>
    /// If the popup was opened during a revive, this clears the popup flag and the revive flag and
    /// resets the revive state before GUIManager hides the popup. Otherwise it only hides the
    /// popup.
    /// </summary>
    public void HideScreen()
    {
        if (GameManager.instance.bIsReviving)
        {
            GUIManager.ispopupOn = false;
            GameManager.instance.bIsReviving = false;
            GameManager.instance.ResetToRevive();
        }
        GUIManager.instance.HideInsufficientCurrencyPopup();
    }

    /// <summary>
    /// Spends tokens, read through GetReviveCount, to buy coins with store entry 6: Price1 is the
    /// token cost and Price2 is the number of coins granted. Example: a cost of 20 with 25 held
    /// leaves 5 and adds Price2 coins. With 15 held, this popup is swapped for a token-shortage
    /// popup asking for 5.
    /// </summary>
    public void BuyBarrelOfCoin()
    {
        int price = StorePanel.instance.IAPItems[6].item.Price1;
        if (DataManager.instance.GetReviveCount() >= price)
        {
            DataManager.instance.UpdateReviveCount(-price);
            DataManager.instance.adjustTotalCoins(StorePanel.instance.IAPItems[6].item.Price2);

            // Two analytics events record the trade. The first is a sink with the price and the
            // remaining balance; the second is a source with a fixed amount string and the new
            // coin total.
            RGAnalyticsManager.SendEvent_LittleSingham("Store", "ChestOfCoins", string.Empty, string.Empty, string.Empty,
                                                        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                                                        string.Empty, "Sink", "3", price.ToString(), DataManager.instance.GetReviveCount().ToString());
            
            RGAnalyticsManager.SendEvent_LittleSingham("Store", "ChestOfCoins", string.Empty, string.Empty, string.Empty,
                                                        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                                                        string.Empty, "Source", "1", "30000", DataManager.instance.GetTotalCoins().ToString());
            // Refreshes the open panels and closes this popup before the confirmation popup
            // appears with the localized success text.
            OnPurchase();
            GUIManager.instance.ShowFullyUpgradePopup(true);
            GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.GetComponent<Fix3dTextCS>().TextFixer("Purchase_Successful");
        }
        else
        {
            // Hides this popup first so it can reopen with the new shortfall. The shortfall is the
            // price minus the current balance, which is positive in this branch.
            HideScreen();
            GUIManager.instance.ShowInsufficientCurrencyPopup(InsufficientType.Tokens, price - DataManager.instance.GetReviveCount(), false);
        }
    }

    /// <summary>
    /// Works the same way as BuyBarrelOfCoin but uses store entry 7.
    /// </summary>
    public void BuyPotofCoin()
    {
        int price = StorePanel.instance.IAPItems[7].item.Price1;
        if (DataManager.instance.GetReviveCount() >= price)
        {
            DataManager.instance.UpdateReviveCount(-price);
            DataManager.instance.adjustTotalCoins(StorePanel.instance.IAPItems[7].item.Price2);

            RGAnalyticsManager.SendEvent_LittleSingham("Store", "PileOfCoins", string.Empty, string.Empty, string.Empty,
                                                        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                                                        string.Empty, "Sink", "3", price.ToString(), DataManager.instance.GetReviveCount().ToString());

            RGAnalyticsManager.SendEvent_LittleSingham("Store", "PileOfCoins", string.Empty, string.Empty, string.Empty,
                                                        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                                                        string.Empty, "Source", "1", "12000", DataManager.instance.GetTotalCoins().ToString());
            OnPurchase();
            GUIManager.instance.ShowFullyUpgradePopup(true);
            GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.GetComponent<Fix3dTextCS>().TextFixer("Purchase_Successful");
        }
        else
        {
            HideScreen();
            GUIManager.instance.ShowInsufficientCurrencyPopup(InsufficientType.Tokens, price - DataManager.instance.GetReviveCount(), false);
        }
    }

    /// <summary>
    /// Works the same way as BuyBarrelOfCoin but uses store entry 8.
    /// </summary>
    public void BuyPouchofCoin()
    {
        int price = StorePanel.instance.IAPItems[8].item.Price1;
        if (DataManager.instance.GetReviveCount() >= price)
        {
            DataManager.instance.UpdateReviveCount(-price);
            DataManager.instance.adjustTotalCoins(StorePanel.instance.IAPItems[8].item.Price2);

            RGAnalyticsManager.SendEvent_LittleSingham("Store", "StackOfCoins", string.Empty, string.Empty, string.Empty,
                                                        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                                                        string.Empty, "Sink", "3", price.ToString(), DataManager.instance.GetReviveCount().ToString());

            RGAnalyticsManager.SendEvent_LittleSingham("Store", "StackOfCoins", string.Empty, string.Empty, string.Empty,
                                                        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                                                        string.Empty, "Source", "1", "5000", DataManager.instance.GetTotalCoins().ToString());
            OnPurchase();
            GUIManager.instance.ShowFullyUpgradePopup(true);
            GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.GetComponent<Fix3dTextCS>().TextFixer("Purchase_Successful");
        }
        else
        {
            HideScreen();
            GUIManager.instance.ShowInsufficientCurrencyPopup(InsufficientType.Tokens, price - DataManager.instance.GetReviveCount(), false);
        }
    }

    /// <summary>
    /// Refreshes the store's coin display first. With no network it shows the no-connection message
    /// and stops. Otherwise it shows the loading panel and the input blocker and starts a
    /// consumable store purchase, whose completion arrives through OnPurchase.
    /// </summary>
    public void BuyBarrelOfCurrency()
    {
        StorePanel.instance.CoinUpdate();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInternetOnPurchase();
            return;
        }
        string coinID = "com.ralletec.littlesinghamrun.coinpack3";
        GUIManager.instance.ShowLoadingPanel(true);
        GUIManager.instance.EnableBlockerPopup(true);
        IAPManager.Instance.PurchaseIAPItem(coinID, RGPurchaseType.CONSUMABLE, string.Empty);
    }

    /// <summary>
    /// Works the same way as BuyBarrelOfCurrency with the product ID that GetIAPPrice maps to index
    /// 2.
    /// </summary>
    public void BuyPouchOfCurrency()
    {
        StorePanel.instance.CoinUpdate();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInternetOnPurchase();
            return;
        }
        string coinID = "com.ralletec.littlesinghamrun.coinpack5";
        GUIManager.instance.ShowLoadingPanel(true);
        GUIManager.instance.EnableBlockerPopup(true);
        IAPManager.Instance.PurchaseIAPItem(coinID, RGPurchaseType.CONSUMABLE, string.Empty);
    }

    /// <summary>
    /// Works the same way as BuyBarrelOfCurrency with the product ID that GetIAPPrice maps to index
    /// 1.
    /// </summary>
    public void BuyPotOfCurrency()
    {
        StorePanel.instance.CoinUpdate();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInternetOnPurchase();
            return;
        }
        string coinID = "com.ralletec.littlesinghamrun.coinpack2";
        GUIManager.instance.ShowLoadingPanel(true);
        GUIManager.instance.EnableBlockerPopup(true);
        IAPManager.Instance.PurchaseIAPItem(coinID, RGPurchaseType.CONSUMABLE, string.Empty);
    }

    /// <summary>
    /// Reuses the upgrade confirmation popup and overwrites its description with the localized
    /// no-network text.
    /// </summary>
    public void NoInternetOnPurchase()
    {
        GUIManager.instance.ShowFullyUpgradePopup(true);
        GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.text = Globals.GetText("No_Network_Connection");
    }
}
