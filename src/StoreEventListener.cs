/*
 * Handles one store button: OnClick branches on the inspector-set clickType to spend coins or
 * tokens on power-ups, coin packs or a mystery box, to start real-money purchases through
 * IAPManager, or to open social and store panels. Coin-priced power-ups read their cost from
 * storeData.powerUpData and refresh the storeData.powerUpDisplay row with the same index, while
 * token-priced coin packs read StorePanel.instance.IAPItems. The public OnBuy*, ConsumeProduct and
 * OnAdRemoval methods add rewards or set flags, refresh the store labels and log analytics.
 * storeData is cached in Awake, and ConsumeProduct relies on storeData.productIndexForIAP, which
 * the PopupCoinPack4 case sets. Cases that end in break play the button sound; cases that return
 * skip it.
 */
using UnityEngine;
using System;

public class StoreEventListener : MonoBehaviour
{
	public delegate void IAPHandler ();
	
	/// <summary>
	/// Chooses which case of OnClick runs for this button instance.
	/// </summary>
	public StoreEventType clickType;
	/// <summary>
	/// Cached from StoreData.instance in Awake, so that singleton must already be set when Awake
	/// runs; every coin-priced case and ConsumeProduct index into its arrays.
	/// </summary>
	private StoreData storeData;
	private bool playSoundEffect = true;
	
	/// <summary>
	/// Read only by the RealMoney_Panel case, which checks it for null first.
	/// </summary>
	public GameObject UpgradePanel;
	public GameObject pleaseWaitPanel;

	public GameObject DisablePopUp;

	/// <summary>
	/// Labels of a two-button dialog; the PopupCoinPack4 case writes the product name into
	/// Desc_Txt.
	/// </summary>
	[System.Serializable]
	public class PopupText
	{
		public UILabel Desc_Txt;
		public UILabel Yes_Btn_Txt;	
		public UILabel No_Btn_Txt;		
	}
    
    /// <summary>
    /// One-button counterpart of PopupText, holding only a description and a confirm label.
    /// </summary>
    [System.Serializable]
    public class OneButtonPopupText
    {
        public UILabel Desc_Txt;
        public UILabel Yes_Btn_Txt;
    }

    /// <summary>
    /// Static, so one value is shared by every listener; the PopupCoinPack4 case sets it to true
    /// and nothing in this class sets it back.
    /// </summary>
    public static bool isIAPEventLogEnebled;

	/// <summary>
	/// Its Desc_Txt receives the product name when the PopupCoinPack4 case opens the IAP popup.
	/// </summary>
	public PopupText storeDialogPopup;
	public OneButtonPopupText singleButtonPopup;

	public void Awake ()
	{
		// Caching here means storeData is ready before any click reaches OnClick.
		storeData = StoreData.instance;
	}

	/// <summary>
	/// Adds 10 to the revive count, which this class also uses as the token balance: TokenUpdate
	/// follows, and the token-priced coin packs check GetReviveCount.
	/// </summary>
	public void OnBuyPouchOfCurrency ()
	{
		DataManager.instance.UpdateReviveCount (10);
		StorePanel.instance.TokenUpdate ();
		// Sent after the update, so the last argument is the token balance after the grant; in
		// these events "3" tags tokens and "1" tags coins.
		RGAnalyticsManager.SendEvent_LittleSingham ("Store", "BunchOfTokens", "com.ralletec.littlesinghamrun.coinpack1", "Successfull", string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "Source", "3", "25", DataManager.instance.GetReviveCount().ToString());
	}

	public void OnBuyPotOfCurrency ()
	{
		DataManager.instance.UpdateReviveCount (25);
		StorePanel.instance.TokenUpdate ();
		RGAnalyticsManager.SendEvent_LittleSingham ("Store", "HeapOfTokens", "com.ralletec.littlesinghamrun.coinpack2", "Successfull", string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "Source", "3", "150",DataManager.instance.GetReviveCount().ToString());
	}
	
	public void OnBuyBarrelOfCurrency ()
	{
		// Same pattern as the pouch with 100 tokens added; the event again carries the balance
		// after the grant.
		DataManager.instance.UpdateReviveCount (100);
		StorePanel.instance.TokenUpdate ();
		RGAnalyticsManager.SendEvent_LittleSingham ("Store", "ChestOfTokens", "com.ralletec.littlesinghamrun.coinpack3", "Successfull", string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "Source", "3", "325",DataManager.instance.GetReviveCount().ToString());
	}
	
	/// <summary>
	/// Grants 10 tokens, 10000 coins and 10 score boosters, and sets StarterPackPurchased so a
	/// later BuyStarterpack click shows OwnedPopup instead of buying again.
	/// </summary>
	public void OnBuyStarterpack ()
	{
		DataManager.instance.UpdateReviveCount (10);
		DataManager.instance.adjustTotalCoins (10000);
		DataManager.instance.UpdateScoreBoosterCount (10);
		DataManager.instance.StarterPackPurchased = true;
		// One event per currency; the score booster event leaves its type and balance fields
		// empty.
		RGAnalyticsManager.SendEvent_LittleSingham ("Store", "Starterpack", "COINS",
			"Successful", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, "Source", "1", "10000", DataManager.instance.GetTotalCoins().ToString());
		RGAnalyticsManager.SendEvent_LittleSingham ("Store", "Starterpack", "TOKENS",
			"Successful", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, "Source", "3", "10",DataManager.instance.GetReviveCount().ToString());
		RGAnalyticsManager.SendEvent_LittleSingham ("Store", "Starterpack", "SCORE BOOSTER",
			"Successful", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, "Source", string.Empty, "10", string.Empty);
	}


	/// <summary>
	/// Every real-money case calls this when the device is offline: it closes the IAP and loading
	/// panels and reuses the fully-upgrade popup as a message box with the localized no-network
	/// text.
	/// </summary>
	public void NoInternetOnPurchase ()
	{
		GUIManager.instance.ShowIAPPopup (false);
		GUIManager.instance.ShowLoadingPanel (false);		
		GUIManager.instance.ShowFullyUpgradePopup (true);
		GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.text = Globals.GetText ("No_Network_Connection", true);		
	}

	/// <summary>
	/// Same popup as NoInternetOnPurchase, but the text goes through Fix3dTextCS.TextFixer with the
	/// "Already_Purchased" key.
	/// </summary>
	public void OwnedPopup ()
	{
		GUIManager.instance.ShowIAPPopup (false);
		GUIManager.instance.ShowLoadingPanel (false);	
		GUIManager.instance.ShowFullyUpgradePopup (true);
		GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.GetComponent<Fix3dTextCS>().TextFixer("Already_Purchased");
	}


	public void OnAdRemoval ()
	{
		// Stores 1 and then reads it back, so the cached AdRemoval field matches the stored value.
		DataManager.instance.SetAdRemoval (1);
		DataManager.instance.AdRemoval = DataManager.instance.getAdRemoval ();
	}
	
	/// <summary>
	/// Filled by ConsumeProduct from the product's price string.
	/// </summary>
	private int amount;
	
	/// <summary>
	/// Adds the coins of iapData[productIndexForIAP], so the index must be set first; the
	/// PopupCoinPack4 case sets it to 3.
	/// </summary>
	public void ConsumeProduct ()
	{
		DataManager.instance.adjustTotalCoins (storeData.iapData [storeData.productIndexForIAP].getCoins ());
		// TryParse does not throw; a price string that is not a plain integer leaves amount at 0.
		int.TryParse (storeData.iapData [storeData.productIndexForIAP].getPrice (), out amount);
		
		// Product index 4 also switches on the coin doubler through DataManager.
		if (storeData.productIndexForIAP == 4) {
			DataManager.instance.SetCoinDoublerActive ();
		} else {
			StorePanel.instance.CoinUpdate ();
		}
		
		StorePanel.instance.CoinUpdate ();
	}

	public void OnClick ()
	{
		// Stays true in every case here, so the sound at the end depends only on whether a case
		// breaks or returns.
		bool play = true;
		
		// Assigned separately in each priced case: from powerUpData, from IAPItems, or the fixed
		// mystery box price.
		int cost;
		
		switch (clickType) {
		// Real money 
		case StoreEventType.BuyFortumoCoins:
			// Passes the request to a billing component on GUIManager's Fortumo object; this case
			// changes no balance.
			GUIManager.instance.Fortumo.GetComponent<mp.demo.FortumoBilling>().MakePaymentRequest();
			break;
		// Power ups
		case StoreEventType.BuyHoverBoards:
			// Slot 3 is the hover board for both cost and display row; the other power-up cases
			// follow this pattern with their own slot.
			cost = storeData.powerUpData [3].getCost ();
				
			// A balance equal to the cost is enough: a cost of 300 with 300 coins passes and
			// leaves 0.
			if (DataManager.instance.GetTotalCoins () >= cost) {
				// Logged before the deduction, so the last argument is the balance before the
				// purchase.
				RGAnalyticsManager.SendEvent_LittleSingham ("Single_Use", "HOVER BOARD",
				                                              string.Empty, string.Empty, string.Empty, string.Empty,
				                                              string.Empty, string.Empty, string.Empty, string.Empty,
				                                              string.Empty,
				                                              "Sink", "1", cost.ToString (),
				                                              	DataManager.instance.GetTotalCoins ().ToString ());
				// The coins are removed from the balance and also added to the spent-on-shopping
				// total.
				DataManager.instance.adjustTotalCoins (-cost);
				DataManager.instance.SpentCoinOnShopping (cost);
				DataManager.instance.UpdateHoverBoardCount (1);
				
				storeData.powerUpDisplay [3].Status.text = DataManager.instance.GetHoverBoardCount ().ToString ();
				// The null check lets display rows without a background object still show the
				// count.
				if (storeData.powerUpDisplay [3].StatusBg != null) {
					storeData.powerUpDisplay [3].StatusBg.SetActive (DataManager.instance.GetHoverBoardCount () > 0);
				}
				StorePanel.instance.CoinUpdate ();
			} else {
				// Shortfall passed to the popup: a cost of 300 with 250 coins gives 50.
				int missingCoins = cost - DataManager.instance.GetTotalCoins ();
				GUIManager.instance.ShowInsufficientCurrencyPopup (InsufficientType.Coins, missingCoins, false);
			}
			break;
			
		case StoreEventType.BuyMegaHeadStart:
			// Slot 1 holds the mega head start for both cost and display row.
			cost = storeData.powerUpData [1].getCost ();
				
			if (DataManager.instance.GetTotalCoins () >= cost) {
				RGAnalyticsManager.SendEvent_LittleSingham ("Single_Use", "SUPER SPEED MODE",
				                                              string.Empty, string.Empty, string.Empty, string.Empty,
				                                              string.Empty, string.Empty, string.Empty, string.Empty,
				                                              string.Empty,
				                                              "Sink", "1", cost.ToString (),
				                                              DataManager.instance.GetTotalCoins ().ToString ());
				DataManager.instance.adjustTotalCoins (-cost);
				DataManager.instance.SpentCoinOnShopping (cost);
				DataManager.instance.UpdateMegaHeadStartCount (1);
				
				storeData.powerUpDisplay [1].Status.text = DataManager.instance.GetMegaHeadStartCount ().ToString ();
				if (storeData.powerUpDisplay [1].StatusBg != null) {
					storeData.powerUpDisplay [1].StatusBg.SetActive (DataManager.instance.GetMegaHeadStartCount () > 0);
				}
				StorePanel.instance.CoinUpdate ();
			} else {
				int missingCoins = cost - DataManager.instance.GetTotalCoins ();
				GUIManager.instance.ShowInsufficientCurrencyPopup (InsufficientType.Coins, missingCoins, false);
			}
			break;
			
		case StoreEventType.BuyHeadStart:
			// Slot 0 holds the head start for both cost and display row.
			cost = storeData.powerUpData [0].getCost ();
			
			if (DataManager.instance.GetTotalCoins () >= cost) {
				DataManager.instance.adjustTotalCoins (-cost);
				DataManager.instance.SpentCoinOnShopping (cost);
				
				DataManager.instance.UpdateHeadStartCount (1);
				storeData.powerUpDisplay [0].Status.text = DataManager.instance.GetHeadStartCount ().ToString ();
				if (storeData.powerUpDisplay [0].StatusBg != null) {
					storeData.powerUpDisplay [0].StatusBg.SetActive (DataManager.instance.GetHeadStartCount () > 0);
				}
				// Unlike the other power-up cases, this event comes after the deduction, so its
				// last argument is the balance after the purchase.
				RGAnalyticsManager.SendEvent_LittleSingham ("Single_Use", "SPEED MODE",
				                                              string.Empty, string.Empty, string.Empty, string.Empty,
				                                              string.Empty, string.Empty, string.Empty, string.Empty,
				                                              string.Empty,
				                                              "Sink", "1", cost.ToString (),
				                                              DataManager.instance.GetTotalCoins ().ToString ());
				StorePanel.instance.CoinUpdate ();
			} else {
				int missingCoins = cost - DataManager.instance.GetTotalCoins ();
				GUIManager.instance.ShowInsufficientCurrencyPopup (InsufficientType.Coins, missingCoins, false);
			}
			break;
			
		case StoreEventType.BuyRevive:
			// Slot 4 drives the revive cost and display row; no analytics event is sent for this
			// purchase.
			cost = storeData.powerUpData [4].getCost ();
			if (DataManager.instance.GetTotalCoins () >= cost) {
				DataManager.instance.adjustTotalCoins (-cost);
				DataManager.instance.SpentCoinOnShopping (cost);
				DataManager.instance.UpdateReviveCount (1);
				
				storeData.powerUpDisplay [4].Status.text = DataManager.instance.GetReviveCount ().ToString ();
				if (storeData.powerUpDisplay [4].StatusBg != null) {
					storeData.powerUpDisplay [4].StatusBg.SetActive (DataManager.instance.GetReviveCount () > 0);
				}
				StorePanel.instance.CoinUpdate ();
			} else {
				int missingCoins = cost - DataManager.instance.GetTotalCoins ();
				GUIManager.instance.ShowInsufficientCurrencyPopup (InsufficientType.Coins, missingCoins, false);
			}
			break;
			
		case StoreEventType.BuyScoreBooster:
			// Slot 2 is the score booster for both cost and display row.
			cost = storeData.powerUpData [2].getCost ();
			if (DataManager.instance.GetTotalCoins () >= cost) {
				RGAnalyticsManager.SendEvent_LittleSingham ("Single_Use", "SCORE BOOSTER",
				                                              string.Empty, string.Empty, string.Empty, string.Empty,
				                                              string.Empty, string.Empty, string.Empty, string.Empty,
				                                              string.Empty,
				                                              "Sink", "1", cost.ToString (),
				                                              DataManager.instance.GetTotalCoins ().ToString ());
				DataManager.instance.adjustTotalCoins (-cost);
				DataManager.instance.SpentCoinOnShopping (cost);
				DataManager.instance.UpdateScoreBoosterCount (1);
				
				storeData.powerUpDisplay [2].Status.text = DataManager.instance.GetScoreBoosterCount ().ToString ();
				if (storeData.powerUpDisplay [2].StatusBg != null) {
					storeData.powerUpDisplay [2].StatusBg.SetActive (DataManager.instance.GetScoreBoosterCount () > 0);
				}
				StorePanel.instance.CoinUpdate ();
			} else {
				int missingCoins = cost - DataManager.instance.GetTotalCoins ();
				GUIManager.instance.ShowInsufficientCurrencyPopup (InsufficientType.Coins, missingCoins, false);
			}
			break;

		// Only shows the no-network message when offline; online, nothing else happens here, and
		// the return skips the button sound.
		case StoreEventType.VideoAd:
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				GUIManager.instance.ShowFullyUpgradePopup (true);                        
				GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.text = Globals.GetText ("No_Network_Connection", true);
			}
			return;

		case StoreEventType.FacebookInvite:
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				GUIManager.instance.ShowFullyUpgradePopup (true);                        
				GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.text = Globals.GetText ("No_Network_Connection", true);
			} else {
				// Runs only when online; it sends an app request with a fixed message.
				FacebookSDKManager.Instance.SendAppRequest ("Can you beat my score in little singham");
			}
			return;
		case StoreEventType.FacebookLike:
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				GUIManager.instance.ShowFullyUpgradePopup (true);                        
				GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.text = Globals.GetText ("No_Network_Connection", true);
			} else {
				// The PlayerPrefs key makes the 1000-coin reward a one-time grant; once it is 1,
				// later online clicks do nothing.
				if (PlayerPrefs.GetInt ("IsFacebookLiked", 0) == 0) {
					// The key is written before the page opens and the coins are added, so the
					// reward is recorded as given first.
					PlayerPrefs.SetInt ("IsFacebookLiked", 1);
					// Swaps the button to its disabled sprite and hides its first child as a
					// visible sign that the reward is used.
					GUIManager.instance.facebookLikeUsButton.GetComponent<UISprite> ().spriteName = "button_facebook_disable";                    
					GUIManager.instance.facebookLikeUsButton.transform.GetChild (0).gameObject.SetActive (false);
					Application.OpenURL ("https://www.facebook.com/galrilor");
					DataManager.instance.adjustTotalCoins (1000);
					StorePanel.instance.CoinUpdate ();
				}
			}
			return;
		// These three pack popups return at once, with no purchase and no sound.
		case StoreEventType.PopupCoinPack1:
		case StoreEventType.PopupCoinPack2:
		case StoreEventType.PopupCoinPack3:
			return;
		case StoreEventType.PopupCoinPack4:
			// Index 3 is the product ConsumeProduct reads later through productIndexForIAP.
			storeData.productIndexForIAP = 3;
			isIAPEventLogEnebled = true;
			GUIManager.instance.ShowIAPPopup (true);
			// The product name goes through Fix3dTextCS.Arabic together with the target label
			// before it is shown.
			storeDialogPopup.Desc_Txt.text = Fix3dTextCS.Arabic (storeData.iapData [storeData.productIndexForIAP].getProductName (), storeDialogPopup.Desc_Txt);
			break;
			
		case StoreEventType.BuyPouchOfCurrency:
			{
				// Refreshes the coin label first, then checks reachability; offline it goes to
				// NoInternetOnPurchase and returns without the sound.
				StorePanel.instance.CoinUpdate ();
				if (Application.internetReachability == NetworkReachability.NotReachable) {
					NoInternetOnPurchase ();
					return;
				} else {
					string IAPName = "com.ralletec.littlesinghamrun.coinpack5";
					GUIManager.instance.HideBuyMoreCoinsPopup ();
					// The loading panel and blocker are shown before PurchaseIAPItem, so the store
					// cannot be used while the request runs; this case adds no reward itself.
					GUIManager.instance.ShowLoadingPanel (true);
					GUIManager.instance.EnableBlockerPopup (true);
					IAPManager.Instance.PurchaseIAPItem (IAPName, RGPlugins.Billing.RGPurchaseType.CONSUMABLE, string.Empty);
				}
			}
			break;
			
		case StoreEventType.BuyPotOfCurrency:
			{
				StorePanel.instance.CoinUpdate ();
				if (Application.internetReachability == NetworkReachability.NotReachable) {
					NoInternetOnPurchase ();
					return;
				} else {
					string IAPName = "com.ralletec.littlesinghamrun.coinpack2";
					GUIManager.instance.HideBuyMoreCoinsPopup ();
					GUIManager.instance.ShowLoadingPanel (true);
					GUIManager.instance.EnableBlockerPopup (true);
					IAPManager.Instance.PurchaseIAPItem (IAPName, RGPlugins.Billing.RGPurchaseType.CONSUMABLE, string.Empty);
				}
			}
			break;
			
		case StoreEventType.BuyBarrelOfCurrency:
			{
				// Same flow as the other real-money packs, differing only in the product name
				// passed to IAPManager.
				StorePanel.instance.CoinUpdate ();
				if (Application.internetReachability == NetworkReachability.NotReachable) {
					NoInternetOnPurchase ();
					return;
				} else {
					string IAPName = "com.ralletec.littlesinghamrun.coinpack3";
					
					GUIManager.instance.HideBuyMoreCoinsPopup ();
					GUIManager.instance.ShowLoadingPanel (true);
					GUIManager.instance.EnableBlockerPopup (true);
					IAPManager.Instance.PurchaseIAPItem (IAPName, RGPlugins.Billing.RGPurchaseType.CONSUMABLE, string.Empty);
				}
			}
			break;

		case StoreEventType.BuyStarterpack:
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				NoInternetOnPurchase ();
				return;
			} else {
				// An owned starter pack shows OwnedPopup and ends with break, so the sound still
				// plays.
				if (DataManager.instance.StarterPackPurchased) {
					OwnedPopup ();
				} else {
					string IAPName = "com.ralletec.littlesinghamrun.coinpack4";
					// StopCoroutine with a string stops only a coroutine that was started with the
					// same string name.
					MainMenuPanel.instance.StopCoroutine ("DisplayStarterPack");
					MainMenuPanel.instance.HideStarterPack ();
					GUIManager.instance.HideBuyMoreCoinsPopup ();
					GUIManager.instance.ShowLoadingPanel (true);
					GUIManager.instance.EnableBlockerPopup (true);
					IAPManager.Instance.PurchaseIAPItem (IAPName, RGPlugins.Billing.RGPurchaseType.CONSUMABLE, string.Empty);
				}
			}
			break;
			
		case StoreEventType.BuyPouchofCoin:
			// Token-priced coin pack: Price1 of IAPItems[8] is the token cost and Price2 the coins
			// granted.
			cost = StorePanel.instance.IAPItems [8].item.Price1;
			// With Price1 of 5 and 3 tokens, the check fails and diff is 2, shown in a tokens
			// popup.
			if (DataManager.instance.GetReviveCount () >= cost) {
				DataManager.instance.UpdateReviveCount (-cost);
				DataManager.instance.adjustTotalCoins (StorePanel.instance.IAPItems [8].item.Price2);
				
				// Two events follow: a token sink with the balance after spending, then a coin
				// source with the new coin balance.
				RGAnalyticsManager.SendEvent_LittleSingham ("Store", "StackOfCoins", string.Empty,
				                                              string.Empty, string.Empty, string.Empty,
				                                              string.Empty, string.Empty, string.Empty,
				                                              string.Empty, string.Empty, "Sink", "3", cost.ToString (),
				                                              DataManager.instance.GetReviveCount ().ToString ());
				
				RGAnalyticsManager.SendEvent_LittleSingham ("Store", "StackOfCoins", string.Empty,
				                                              string.Empty, string.Empty, string.Empty,
				                                              string.Empty, string.Empty, string.Empty,
				                                              string.Empty, string.Empty, "Source", "1", "5000",
				                                              DataManager.instance.GetTotalCoins ().ToString ());
				StorePanel.instance.CoinUpdate ();
				StorePanel.instance.TokenUpdate ();
				GUIManager.instance.ShowFullyUpgradePopup (true);
				GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.GetComponent<Fix3dTextCS>().TextFixer("Purchase_Successful");
			} else {
				int diff = cost - DataManager.instance.GetReviveCount ();
				GUIManager.instance.ShowInsufficientCurrencyPopup (InsufficientType.Tokens, diff, false);
			}
			break;
			
		case StoreEventType.BuyPotofCoin:
			// Same as the case above, using IAPItems[7] for the token cost and the coin reward.
			cost = StorePanel.instance.IAPItems [7].item.Price1;
			if (DataManager.instance.GetReviveCount () >= cost) {
				DataManager.instance.UpdateReviveCount (-cost);
				DataManager.instance.adjustTotalCoins (StorePanel.instance.IAPItems [7].item.Price2);
				RGAnalyticsManager.SendEvent_LittleSingham ("Store", "PileOfCoins", string.Empty,
				                                              string.Empty, string.Empty, string.Empty,
				                                              string.Empty, string.Empty, string.Empty,
				                                              string.Empty, string.Empty, "Sink", "3", cost.ToString (),
				                                              DataManager.instance.GetReviveCount ().ToString ());
				RGAnalyticsManager.SendEvent_LittleSingham ("Store", "PileOfCoins", string.Empty,
				                                              string.Empty, string.Empty, string.Empty,
				                                              string.Empty, string.Empty, string.Empty,
				                                              string.Empty, string.Empty, "Source", "1", "12000",
				                                              DataManager.instance.GetTotalCoins ().ToString ());
				StorePanel.instance.CoinUpdate ();
				StorePanel.instance.TokenUpdate ();
				GUIManager.instance.ShowFullyUpgradePopup (true);
				GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.GetComponent<Fix3dTextCS>().TextFixer("Purchase_Successful");
			} else {
				int diff = cost - DataManager.instance.GetReviveCount ();
				GUIManager.instance.ShowInsufficientCurrencyPopup (InsufficientType.Tokens, diff, false);
			}
			break;
			
		case StoreEventType.BuyBarrelofCoin:
			// Same as the case above, using IAPItems[6] for the token cost and the coin reward.
			cost = StorePanel.instance.IAPItems [6].item.Price1;
			if (DataManager.instance.GetReviveCount () >= cost) {
				DataManager.instance.UpdateReviveCount (-cost);
				DataManager.instance.adjustTotalCoins (StorePanel.instance.IAPItems [6].item.Price2);
				RGAnalyticsManager.SendEvent_LittleSingham ("Store", "ChestOfCoins", string.Empty,
				                                              string.Empty, string.Empty, string.Empty,
				                                              string.Empty, string.Empty, string.Empty,
				                                              string.Empty, string.Empty, "Sink", "3", cost.ToString (),
				                                              DataManager.instance.GetReviveCount ().ToString ());
				RGAnalyticsManager.SendEvent_LittleSingham ("Store", "ChestOfCoins", string.Empty,
				                                              string.Empty, string.Empty, string.Empty,
				                                              string.Empty, string.Empty, string.Empty,
				                                              string.Empty, string.Empty, "Source", "1", "30000",
				                                              DataManager.instance.GetTotalCoins ().ToString ());
				StorePanel.instance.CoinUpdate ();
				StorePanel.instance.TokenUpdate ();
				GUIManager.instance.ShowFullyUpgradePopup (true);
				GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.GetComponent<Fix3dTextCS>().TextFixer("Purchase_Successful");
			} else {
				int diff = cost - DataManager.instance.GetReviveCount ();
				GUIManager.instance.ShowInsufficientCurrencyPopup (InsufficientType.Tokens, diff, false);
			}
			break;
			
		case StoreEventType.BuyMysteryBox:
			// The mystery box has a fixed price of 500 coins instead of a value read from
			// storeData.
			cost = 500;
			if (DataManager.instance.GetTotalCoins () >= cost) {
				DataManager.instance.adjustTotalCoins (-cost);
				DataManager.instance.SpentCoinOnShopping (cost);
				// Writes the new balance straight to storeData.currentCoins instead of calling
				// StorePanel.CoinUpdate.
				storeData.currentCoins.text = DataManager.instance.GetTotalCoins ().ToString ();
				// The static transition and source fields are set before ShowMysteryBoxPanel is
				// called; the chest source is set after it.
				MysteryBox.m_transitionfrom = GUIState.Store;
				MysteryBoxTimer.m_mysteryboxSource = MysteryBoxTimer.MysteryBoxSource.NONE;
				// Two separate counters go up: boxes collected and boxes bought.
				DataManager.instance.SetNumOfMysteryBoxCollected (DataManager.instance.GetNumOfMysteryBoxCollected () + 1);
                GUIManager.instance.ShowMysteryBoxPanel();
				MysteryBox.m_ChestSource = MysteryBox.eChestSource.SHOP_BOX;
				RGAnalyticsManager.SendEvent_LittleSingham ("Single_Use", "SafeBox",
				                                              string.Empty, string.Empty, string.Empty, string.Empty,
				                                              string.Empty, string.Empty, string.Empty, string.Empty,
				                                              string.Empty, "Sink", "1", cost.ToString (),
				                                              DataManager.instance.GetTotalCoins ().ToString ());
				FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_SBCollected ("Store");
				DataManager.instance.SetBoughtMysteryBoxCount (DataManager.instance.GetBoughtMysteryBoxCount () + 1);
				// Uses >= rather than ==, so the unlock is requested on the 100th purchase and on
				// every purchase after it.
				if ((DataManager.instance.GetBoughtMysteryBoxCount () >= 100)) {
					MBSingleton<GPGSManager>.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID");
				}
			} else {
				int missingCoins = cost - DataManager.instance.GetTotalCoins ();
				GUIManager.instance.ShowInsufficientCurrencyPopup (InsufficientType.Coins, missingCoins, false);
			}
			break;
			
		case StoreEventType.ViewMysteryBoxPrice:
			// Opens the reward panel and sends a click event with no values.
			GUIManager.instance.ShowMysteryBoxRewardPanel ();
        
			RGAnalyticsManager.SendEvent_LittleSingham ("Safe_Box", "Click_View",
			                                              string.Empty, string.Empty,
			                                              string.Empty, string.Empty,
			                                              string.Empty, string.Empty,
			                                              string.Empty, string.Empty,
			                                              string.Empty, string.Empty,
			                                              string.Empty, string.Empty,
			                                              string.Empty);
			break;
		case StoreEventType.FacebookLogin:
			StorePanel.instance.OnClickFbLogin ();
			break;
		case StoreEventType.None:
			// Deactivates this button's parent and its children, which closes the panel holding
			// the button.
			InfiniteRunnerStarterPackUtility.ActiveRecursively (transform.parent, false);
			break;
		
		case StoreEventType.RealMoney_Panel:
			GUIManager.instance.CustomizationPopup (false);
			GUIManager.instance.ShowStoreNaans ();
			GUIManager.instance.HideBuyMoreCoinsPopup ();
			if (UpgradePanel != null) {
				// The upgrade panel is stored as GUIManager's callback object only if it was
				// visible; it is deactivated either way.
				if (UpgradePanel.activeInHierarchy) {
					GUIManager.instance.CallBack_Object = UpgradePanel;
				}
				InfiniteRunnerStarterPackUtility.ActiveRecursively (UpgradePanel.transform, false);
			}
			break;
		
		case StoreEventType.AdRemoval:
			{
				if (Application.internetReachability == NetworkReachability.NotReachable) {
					NoInternetOnPurchase ();
					return;
				} else {
					
					// The ad-removal offer counts as owned only when ads are off and this
					// character is unlocked; any other mix opens the subscription popup.
					Character Data = CharacterManager.instance.GetCharacterData (CharacterType.CRICKETER);
					if (DataManager.instance.ShowAds () == false && (Data.bIsUnlocked)) {
						OwnedPopup ();
						return;
					} else {
						
						GUIManager.instance.ShowSubscriptionPopup ();
					}
				}
			}
			break;
			
		case StoreEventType.RestorePurchase:
			{
				// Builds a one-item product list, then logs the start with Debug.LogError and
				// sends a settings event.
				string[] m_IAPNames = new string[] { "com.ralletec.littlesinghamrun.noads" };
				
				Debug.LogError ("$$$ Restore Purchase Initiated");

				RGAnalyticsManager.SendEvent_LittleSingham ("Setting", "Restore_Purchase",
				                                              string.Empty, string.Empty,
				                                              string.Empty, string.Empty,
				                                              string.Empty, string.Empty,
				                                              string.Empty, string.Empty,
				                                              string.Empty, string.Empty,
				                                              string.Empty, string.Empty,
				                                              string.Empty);
			}
			break;
			
		case StoreEventType.BuyRunnerPack:
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				NoInternetOnPurchase ();
				return;
			} else {
				// Works like the starter pack with the RunnerPackPurchased flag, but leaves the
				// main menu panel alone.
				if (DataManager.instance.RunnerPackPurchased) {
					OwnedPopup ();
				} else {
					string IAPName = "com.ralletec.littlesinghamrun.coinpack44";
					
					GUIManager.instance.HideBuyMoreCoinsPopup ();
					GUIManager.instance.ShowLoadingPanel (true);
					GUIManager.instance.EnableBlockerPopup (true);
					IAPManager.Instance.PurchaseIAPItem (IAPName, RGPlugins.Billing.RGPurchaseType.CONSUMABLE, string.Empty);
				}
			}
			break;
		}
		
		if (play) {
			// Reached only by cases that end with break; any case that returns skips the press
			// sound.
			AudioManager.instance.playSoundEffect (SoundEffects.ButtonPress, 0);
		}
	}
}
