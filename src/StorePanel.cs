/*
 * Runs the store screen. It wires click types onto its buttons, fills price and quantity labels
 * from pricing items and the IAP manager, grants the Facebook login reward, starts rewarded videos
 * for free tokens, animates the coin and token counters, and scrolls one scroll view to the
 * section of the chosen tab. Awake must run before anything else: it caches the tab sprites that
 * highlighting compares and the scroll targets that tab switching and drag handling use. Setting
 * _estore calls ActivatePanel, which refreshes every section and then highlights and scrolls to
 * one tab. While the panel is enabled, finishing a drag re-highlights the tab whose section the
 * scroll position has reached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RGPlugins;
using RGPlugins.AdMediation;
using UnityEngine;

public class StorePanel : MonoBehaviour
{
//Components attached to the Store
	public GUIClickEventReceiver BackButton;
	/// <summary>
	/// These three are the tab buttons. Awake reads a UISprite from each of them, and the sprite
	/// name on each one records whether its tab is selected.
	/// </summary>
	public GUIClickEventReceiver UpgradeButton;
	public GUIClickEventReceiver IAPButton;
	public GUIClickEventReceiver PowerUpsButton;
	
	/// <summary>
	/// OnEnable gives each of the five upgrade receivers its matching ClickType every time the
	/// panel is enabled.
	/// </summary>
	public GUIClickEventReceiver Upgrade1;
	public GUIClickEventReceiver Upgrade2;
	public GUIClickEventReceiver Upgrade3;
	public GUIClickEventReceiver Upgrade4;
	public GUIClickEventReceiver Upgrade5;
	
	//Currency without money
	public StoreEventListener BuyHeadStart;
	/// <summary>
	/// Of these listeners, OnEnable assigns a clickType to the head start, mega head start, score
	/// booster and pouch ones. The Facebook invite listener is assigned only when it is set.
	/// </summary>
	public StoreEventListener BuyMegaHeadStart;
	public StoreEventListener BuyRevive; //Revives
	public StoreEventListener BuyScoreBooster; //Score Boosters
	public StoreEventListener CurrencyPouch;
	public StoreEventListener FacebookInvite;
	public StoreEventListener VideoAd;
	
	//Currency with money
	public StoreEventListener CurrencyPot;
	public StoreEventListener CurrencyBarrel;
	public StoreEventListener StarterPack;
	public StoreEventListener AdRemoval;

    // Coins
    public StoreEventListener CoinPouch;
    public StoreEventListener CoinPot;
    public StoreEventListener CoinBarrel;
    public StoreEventListener MysteryBox;
    public StoreEventListener ViewMysteryBoxPrice;
    public StoreEventListener FbLoginbtn;

	//Labels to hold the money values
	public UILabel PouchPrice;
	public UILabel PotPrice;
	public UILabel BarrelPrice;
	public UILabel StarterpackPrice;
	public UILabel NoAdPrice;
	public UILabel RunnerpackPrice;
	public UILabel CurrentCoins;
	public UILabel CurrentPremiumCoins;
	public UILabel freeTokensLabel;

	/// <summary>
	/// InitializeIAPItems fills slots 0 to 9 by index with fixed pricing keys. The inspector array
	/// needs at least ten entries in that order. Entries 0, 2 to 4 and 6 to 9 need the quantity
	/// labels that method writes to.
	/// </summary>
	[Header("Store IAPs")]
	public StoreIAPItem[] IAPItems;
	/// <summary>
	/// InitializeScrollPosition reads the local positions of these three section roots once, in
	/// Awake, to compute the scroll targets.
	/// </summary>
	public Transform transIAP;
	public Transform transBooster;
	public Transform transFreeStuff;
	public UIPanel scrollPanel;

	/// <summary>
	/// With NONE, ActivatePanel highlights no tab and UpdateScrollPosition leaves the scroll view
	/// where it is.
	/// </summary>
	public enum eStore
	{
		NONE,
		UPGRADE,
		COINS,
		ONE_TIME_USE
	}

	/// <summary>
	/// Set in Awake, so it refers to whichever StorePanel woke last.
	/// </summary>
	public static StorePanel instance;

	/// <summary>
	/// Because this is a struct, the writes to IAPItems[i].item in InitializeIAPItems go straight
	/// into the array element. Copying an element into a local variable first would change only the
	/// copy.
	/// </summary>
	[Serializable]
	public struct StoreIAPItem
	{
		public string name;
		public PricingItem item;
		public UILabel offerLabel;
		public UISprite offerImage;
		public UILabel[] additionalLabels;
		public UILabel[] quantityLabels;
	}

	public GameObject FbLogin;
	public GameObject starterpackobj;
	public GameObject Invite_Friends;
	public GameObject remove_ads_obj;
	public GameObject runnerpackobj;
	public GameObject UpgradeData5;
	public GameObject WatchVideo_Btn;
	public UIScrollView[]    storeScrollViews;
	private GUIManager       guimanager;
	public UITexture Home_Greedy_Texture;
	public UISprite centerSprite;
	
	/// <summary>
	/// The setter calls ActivatePanel even when the value has not changed, so assigning the same
	/// tab again still refreshes every section.
	/// </summary>
	public eStore _estore
	{
		get
		{
			return m_estore;
		}
		set
		{
			m_estore = value;
			ActivatePanel();
		}
	}

	private eStore m_estore;

	[Serializable]
	public class ItemQuantities
	{
		public string[] quantities;
	}

	/// <summary>
	/// Added to each section's y before the position is negated, so each scroll target sits 5 units
	/// past its section.
	/// </summary>
	private float scrollOffset = 5.0f;
	/// <summary>
	/// OnDragFinished uses this distance: a tab counts as reached only once the scroll view is this
	/// far below that tab's target y.
	/// </summary>
	private float tabOffset    = 750.0f;

	private UISprite upgradesButton;
	private UISprite storeButton;
	private UISprite singleUseButton;
	/// <summary>
	/// These strings are the sprite names that mark a tab button as unselected or selected.
	/// Highlight_ActivatedPanel and OnDragFinished compare against them as they stand.
	/// </summary>
	public string unselectedButtonText = "ButtonOn";
	public string selectedButtonText = "ButtonoOff";

	/// <summary>
	/// Scroll-view local positions, one per section. Each is the negated section position, so
	/// moving the scroll content there brings that section into view.
	/// </summary>
	private Vector3 IAPPos;
	private Vector3 BoosterPos;
	private Vector3 FreeStuffPos;
	
	private static AdMediationManager.OnAdRequestResult bef;

	
	/// <summary>
	/// Caches the instance, the GUI manager and the three tab sprites, then sizes the centre sprite
	/// and computes the scroll targets. Each tab button must carry a UISprite on the same object.
	/// </summary>
	private void Awake()
	{
		instance = this;
		guimanager = GUIManager.instance;
		
		upgradesButton = UpgradeButton.GetComponent<UISprite>();
		storeButton = IAPButton.GetComponent<UISprite>();
		singleUseButton = PowerUpsButton.GetComponent<UISprite>();
		
		ResizeUIButtons();
		InitializeScrollPosition();
	}
	
	private void ResizeUIButtons()
	{
		// Width works out to 640 * width / height, and the height stays fixed at 232. Example: on
		// 1920x1080, scale is 0.28125 and the width becomes 1137 after truncation.
		float scale = ( 720f * Screen.height ) / ( 1440f * Screen.width );
		this.centerSprite.SetDimensions((int)(320 / scale), 232);
	}
	
	/// <summary>
	/// Pricing lookups run in Start rather than Awake, after every Awake in the loaded scene has
	/// run.
	/// </summary>
	private void Start()
	{
		InitializeIAPItems();
	}

	/// <summary>
	/// Copies each pricing item into its slot, writes the item's numbers into that slot's quantity
	/// labels, shows or clears the discount badge, and ends by refreshing the store price labels.
	/// </summary>
	public void InitializeIAPItems()
	{
		IAPItems[0].item = GameManager.instance.GetPricingToolItem("STARTER_PACK");
		IAPItems[1].item = GameManager.instance.GetPricingToolItem("REMOVE_ADS");
        IAPItems[2].item = GameManager.instance.GetPricingToolItem("CHEST_OF_TOKENS");
        IAPItems[3].item = GameManager.instance.GetPricingToolItem("HEAP_OF_TOKENS");
        IAPItems[4].item = GameManager.instance.GetPricingToolItem("BUNCH_OF_TOKENS");
		IAPItems[5].item = GameManager.instance.GetPricingToolItem("FREE_TOKENS");
        IAPItems[6].item = GameManager.instance.GetPricingToolItem("CHEST_OF_COINS");
        IAPItems[7].item = GameManager.instance.GetPricingToolItem("PILE_OF_COINS");
        IAPItems[8].item = GameManager.instance.GetPricingToolItem("STACK_OF_COINS");
		IAPItems[9].item = GameManager.instance.GetPricingToolItem("FB_REWARD");

		// The starter pack shows Price2, Price1 and Price3 in label order. Slot 9 uses the same
		// order, and OnClickFbLogin grants its Price1 as revives, Price2 as coins and Price3 as
		// head starts.
		IAPItems[0].quantityLabels[0].text = IAPItems[0].item.Price2.ToString();
		IAPItems[0].quantityLabels[1].text = IAPItems[0].item.Price1.ToString();
		IAPItems[0].quantityLabels[2].text = IAPItems[0].item.Price3.ToString();
        // The token packs in slots 2 to 4 show Price1 on every one of their quantity labels,
        // however many there are.
        for (int i = 2;i < 5;i++)
        {
            for (int j = 0; j < IAPItems[i].quantityLabels.Length; j++)
            {
                IAPItems[i].quantityLabels[j].text = IAPItems[i].item.Price1.ToString();
            }
        }
	    // The coin packs in slots 6 to 8 show Price2 on their first label and Price1 on their
	    // second.
	    for (int i = 6; i < 9; i++)
	    {
            IAPItems[i].quantityLabels[0].text = IAPItems[i].item.Price2.ToString();
            IAPItems[i].quantityLabels[1].text = IAPItems[i].item.Price1.ToString();
        }
		IAPItems[9].quantityLabels[0].text = IAPItems[9].item.Price2.ToString();
		IAPItems[9].quantityLabels[1].text = IAPItems[9].item.Price1.ToString();
		IAPItems[9].quantityLabels[2].text = IAPItems[9].item.Price3.ToString();

		// Slots with no offerLabel are skipped. A discounted item gets its Discount text and a
		// visible badge image. Any other item gets an empty label, a hidden image and blanked
		// additionalLabels, so a slot with an offerLabel also needs its offerImage and
		// additionalLabels set.
		for (int i = 0; i < IAPItems.Length; i++)
		{
			if (IAPItems[i].offerLabel != null)
			{
				if (IAPItems[i].item.IsOnDiscount)
				{
					IAPItems[i].offerLabel.text = IAPItems[i].item.Discount;
					IAPItems[i].offerImage.enabled = true;
					
				}
				else
				{
					IAPItems[i].offerLabel.text = string.Empty;
					IAPItems[i].offerImage.enabled = false;
					
					for (int j = 0; j < IAPItems[i].additionalLabels.Length; j++)
					{
						IAPItems[i].additionalLabels[j].text = string.Empty;
					}
				}
			}
		}
        // Refreshes the price strings that come from the IAP manager, which are separate from the
        // pricing-item numbers above.
        UpdateIAPPrice();
    }


	/// <summary>
	/// Example: if transBooster sits at (0, -800, 0), BoosterPos becomes -(0, -795, 0), which is
	/// (0, 795, 0). The x and z components are negated too.
	/// </summary>
	private void InitializeScrollPosition()
	{
		IAPPos		=	new Vector3(transIAP.localPosition.x, transIAP.localPosition.y + scrollOffset, transIAP.localPosition.z);
		IAPPos	= -IAPPos;

		BoosterPos	=	new Vector3(transBooster.localPosition.x, transBooster.localPosition.y + scrollOffset, transBooster.localPosition.z);
		BoosterPos	= -BoosterPos;

		FreeStuffPos	=	new Vector3(transFreeStuff.localPosition.x, transFreeStuff.localPosition.y + scrollOffset, transFreeStuff.localPosition.z);
		FreeStuffPos = -FreeStuffPos;
	}

	/// <summary>
	/// Runs each time the store is shown. It refreshes the free token count, reassigns every click
	/// type, updates the Facebook button and subscribes to drag-finished events on the first scroll
	/// view.
	/// </summary>
	private void OnEnable()
	{
        if(InGameRightPanel.instance != null)
        {
            InGameRightPanel.instance.ForceDisableHoverBoard();
        }
		freeTokensLabel.text = "x" + GameManager.instance.freeTokens;
		Debug.LogError("Clipping Rect" + scrollPanel.baseClipRegion);
		var isVideoAvail = RGAdSupportManager.IsVideoAvailable(RGAdSupportManager.FREE_TOKENS_STORE);
		BackButton.clickType = ClickType.BackFromStore;
		UpgradeButton.clickType = ClickType.StoreUpgrades;
		IAPButton.clickType = ClickType.StoreNaans;
		PowerUpsButton.clickType = ClickType.StorePowerUps;
		
		Upgrade1.clickType = ClickType.Upgrade1;
		Upgrade2.clickType = ClickType.Upgrade2;
		Upgrade3.clickType = ClickType.Upgrade3;
		Upgrade4.clickType = ClickType.Upgrade4;
		Upgrade5.clickType = ClickType.Upgrade5;

        BuyHeadStart.clickType = StoreEventType.BuyHeadStart;
		BuyMegaHeadStart.clickType = StoreEventType.BuyMegaHeadStart;
		BuyScoreBooster.clickType = StoreEventType.BuyScoreBooster;
			
		CurrencyPouch.clickType = StoreEventType.BuyPouchOfCurrency;
		CurrencyPot.clickType = StoreEventType.BuyPotOfCurrency;
		CurrencyBarrel.clickType = StoreEventType.BuyBarrelOfCurrency;
		
		// Coins
        CoinPouch.clickType = StoreEventType.BuyPouchofCoin;
        CoinPot.clickType = StoreEventType.BuyPotofCoin;
        CoinBarrel.clickType = StoreEventType.BuyBarrelofCoin;

        // The ad removal and Facebook invite listeners may be left empty, so they are
        // null-checked. The other listeners here are used without a check.
        if (AdRemoval != null)
        {
            AdRemoval.clickType = StoreEventType.AdRemoval;
        }

        MysteryBox.clickType = StoreEventType.BuyMysteryBox;
        ViewMysteryBoxPrice.clickType = StoreEventType.ViewMysteryBoxPrice;

        if (FacebookInvite != null)
		{
			FacebookInvite.clickType = StoreEventType.FacebookInvite;
		}

        FbLoginbtn.clickType = StoreEventType.FacebookLogin;
        UpdateFbButton();
        // Once the Facebook reward has been claimed, the login object is destroyed rather than
        // hidden. From then on IsFBClaimed is true, so UpdateFbButton only reaches FbLogin through
        // its null-checked branch.
        if (PlayerPrefsX.GetBool("FbClaim"))
        {
            if (FbLogin != null)
            {
                Destroy(FbLogin);
            }
        }
        StartCoroutine(ResetStoreScrollViews());
        Debug.LogError("### Restore Purchase Initiated");

		// OnDisable removes this same handler, so enabling and disabling the panel repeatedly
		// never adds a second subscription.
		storeScrollViews[0].onDragFinished += OnDragFinished;
	}
	private void OnDisable()
	{
		storeScrollViews[0].onDragFinished -= OnDragFinished;
    }

	public void OnGreedyClick()
	{
	}

	/// <summary>
	/// Resets all three tab sprites to the unselected name and then marks the given object as
	/// selected. The object passed in must carry a UISprite.
	/// </summary>
	internal void Highlight_ActivatedPanel(GameObject obj)
	{
		upgradesButton.spriteName = unselectedButtonText;
		storeButton.spriteName = unselectedButtonText;
		singleUseButton.spriteName = unselectedButtonText;
		obj.GetComponent<UISprite>().spriteName = selectedButtonText;
	}

	/// <summary>
	/// Swaps the first child sprite on each tab button to its alternate label sprite and resizes it
	/// to 200 by 60.
	/// </summary>
	void ChangeStoreLabels_Hindi()
	{
		UpgradeButton.gameObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = "label_upgrade 1";
		UpgradeButton.gameObject.transform.GetChild(0).GetComponent<UISprite>().SetDimensions(200, 60);
		IAPButton.gameObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = "label_Coins 1";
		IAPButton.gameObject.transform.GetChild(0).GetComponent<UISprite>().SetDimensions(200, 60);
		PowerUpsButton.gameObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = "label_powerups 1";
		PowerUpsButton.gameObject.transform.GetChild(0).GetComponent<UISprite>().SetDimensions(200, 60);

	}

	/// <summary>
	/// Restores the default label sprites. The power-ups label is wider, at 185 by 38, than the
	/// other two.
	/// </summary>
	void ChangeStoreLabels_English()
	{
		UpgradeButton.gameObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = "label_upgrade";
		UpgradeButton.gameObject.transform.GetChild(0).GetComponent<UISprite>().SetDimensions(154, 38);
		IAPButton.gameObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = "label_Coins";
		IAPButton.gameObject.transform.GetChild(0).GetComponent<UISprite>().SetDimensions(154, 38);
		PowerUpsButton.gameObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = "label_powerups";
		PowerUpsButton.gameObject.transform.GetChild(0).GetComponent<UISprite>().SetDimensions(185, 38);
    }

	/// <summary>
	/// Checks are made in this order: a minor, then an already claimed reward, then a completed
	/// first login; any of the three hides the login object. Only when none applies does the button
	/// stay visible with its label set to "Login". Each hiding path also starts
	/// ResetStoreScrollViews.
	/// </summary>
	public void UpdateFbButton()
	{
        if (AgeGate.AgeGateManager.IsMinor)
        {
            if(FbLogin != null)
            {
                FbLogin.SetActive(false);
            }
            StartCoroutine(ResetStoreScrollViews());
            return;
        }


        if (IsFBClaimed())
		{
			if (FbLogin != null)
            {
                FbLogin.SetActive(false);
            }
            StartCoroutine(ResetStoreScrollViews());
		}
		else
		{
			FbLogin.SetActive(true);
			if (GameManager.instance.FirstFbLoginDone)
			{
				FbLogin.SetActive(false);
				StartCoroutine(ResetStoreScrollViews());
				return;
			}
			FbLoginbtn.transform.GetChild(0).GetComponent<Fix3dTextCS>().LabelID = "Login";
			FbLoginbtn.transform.GetChild(0).GetComponent<Fix3dTextCS>().TextFixer("Login");
		}
	}

	/// <summary>
	/// Without a first login, being offline with no valid session shows an offline popup. No
	/// session or an invalid login starts a login that asks for user_friends. Otherwise the reward
	/// is granted. After a first login the reward is granted straight away. Either way,
	/// UpdateFbButton runs afterwards.
	/// </summary>
	public void OnClickFbLogin()
	{
		if (!GameManager.instance.FirstFbLoginDone)
		{
			if (Application.internetReachability == NetworkReachability.NotReachable
				&& !FacebookSDKManager.Instance.IsSessionValid())
			{
				GUIManager.instance.ShowFullyUpgradePopup(true);
			    GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.text = PopupTexts.instance.Store_Offline();
			}
			else if (!FacebookSDKManager.Instance.IsSessionValid()
				|| !FacebookSDKManager.isValidLogin
				)
			{
				// The store is recorded as the login source before the login is requested.
				GameManager._FBLoginSource = GameManager.eFacebookLoginSource.STORE;
				FacebookSDKManager.Instance.LoginWithReadPermissions(new List<string>{"user_friends"});
			}
			else
			{
				// give rewards here
				GUIManager.instance.ShowFullyUpgradePopup(true);
				GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.GetComponent<Fix3dTextCS>().TextFixer("FacebookRewardsClaimed");

                // The grant gives slot 9's Price1 as revives, Price2 as coins and Price3 as head
                // starts, then animates both counters up to the new totals.
                DataManager.instance.UpdateReviveCount(IAPItems[9].item.Price1);
				DataManager.instance.adjustTotalCoins(IAPItems[9].item.Price2);
				DataManager.instance.UpdateHeadStartCount(IAPItems[9].item.Price3);
				CoinUpdate();
                TokenUpdate();
                // Setting FbClaim makes IsFBClaimed true, so the UpdateFbButton call below hides
                // the login object and the next OnEnable destroys it.
                PlayerPrefsX.SetBool("FbClaim", true);
                // The first event reports the coins granted and the new coin total, and the second
                // reports the revives granted and the new revive count.
                RGAnalyticsManager.SendEvent_LittleSingham("Shop", "FacebookClaim", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "Source", "1", IAPItems[9].item.Price2.ToString(), DataManager.instance.GetTotalCoins().ToString());
                RGAnalyticsManager.SendEvent_LittleSingham("Shop", "FacebookClaim", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "Source", "3", IAPItems[9].item.Price1.ToString(), DataManager.instance.GetReviveCount().ToString());
            }
		}
		else
		{
			// give rewards here
			GUIManager.instance.ShowFullyUpgradePopup(true);
            GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.GetComponent<Fix3dTextCS>().TextFixer("FacebookRewardsClaimed");

            // This grant matches the one in the first-login branch step for step.
            DataManager.instance.UpdateReviveCount(IAPItems[9].item.Price1);
			DataManager.instance.adjustTotalCoins(IAPItems[9].item.Price2);
            DataManager.instance.UpdateHeadStartCount(IAPItems[9].item.Price3);
			CoinUpdate();
            TokenUpdate();
            PlayerPrefsX.SetBool("FbClaim", true);
            RGAnalyticsManager.SendEvent_LittleSingham("Shop", "FacebookClaim", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "Source", "1", IAPItems[9].item.Price2.ToString(), DataManager.instance.GetTotalCoins().ToString());
            RGAnalyticsManager.SendEvent_LittleSingham("Shop", "FacebookClaim", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "Source", "3", IAPItems[9].item.Price1.ToString(), DataManager.instance.GetReviveCount().ToString());
        }
        UpdateFbButton();
	}
	public bool IsFBClaimed()
    {
        return PlayerPrefsX.GetBool("FbClaim");
    }

    /// <summary>
    /// Shows or hides the Facebook login and invite objects together.
    /// </summary>
    public void EnableDisableFacebookObjects(bool enable)
	{
		FbLogin.SetActive(enable);
		Invite_Friends.SetActive(enable);
	}
	
	/// <summary>
	/// Refreshes the coins section: it logs the shop stage, updates the Facebook button state and
	/// rewrites the store price labels.
	/// </summary>
	public void ActiveCoinsPanel()
	{
		FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_ShopStage(A_ShopStages.Store);
		base.StartCoroutine(this.ResetStoreScrollViews());
		this.UpdateFbButton();
		this.UpdateIAPPrice();
		var isVideoAvail = RGAdSupportManager.IsVideoAvailable(RGAdSupportManager.FREE_TOKENS_STORE);
        Debug.LogError(GameManager.instance.Free_Tokens_Store_count +" IsVideoAdAvailable>>" + isVideoAvail);
    }

    /// <summary>
    /// Each label takes its localized price string from the IAP manager by product id. The no-ads
    /// label uses the subscription manager's current product id rather than a fixed one.
    /// </summary>
    void UpdateIAPPrice()
	{
		this.PouchPrice.text = IAPManager.instance.GetIAPPrice("com.ralletec.littlesinghamrun.coinpack5");
		this.PotPrice.text = IAPManager.instance.GetIAPPrice("com.ralletec.littlesinghamrun.coinpack2");
		this.BarrelPrice.text = IAPManager.instance.GetIAPPrice("com.ralletec.littlesinghamrun.coinpack3");
		this.StarterpackPrice.text = IAPManager.instance.GetIAPPrice("com.ralletec.littlesinghamrun.coinpack4");
		this.RunnerpackPrice.text = IAPManager.instance.GetIAPPrice("com.ralletec.littlesinghamrun.coinpack44");
		this.NoAdPrice.text = IAPManager.instance.GetIAPPrice(SubscriptionManager.Instance.ProductId);
	}

	/// <summary>
	/// Redraws the upgrade data and logs the Upgrades shop stage.
	/// </summary>
	public void ActiveUpgradePanel()
	{
		FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_ShopStage(A_ShopStages.Upgrades);
		UpgradeData.instance.ShowUpgradeData();
		base.StartCoroutine(this.ResetStoreScrollViews());
		this.DisableUpgrade5();
		var isVideoAvail = RGAdSupportManager.IsVideoAvailable(RGAdSupportManager.FREE_TOKENS_STORE);
		Debug.LogError(GameManager.instance.Free_Tokens_Store_count + " IsVideoAdAvailable>>" + isVideoAvail);

	}

	public void ActivateOneTimeUsePanel()
	{
		FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_ShopStage(A_ShopStages.Boosters);
		var isVideoAvail = RGAdSupportManager.IsVideoAvailable(RGAdSupportManager.FREE_TOKENS_STORE);
		Debug.LogError(GameManager.instance.Free_Tokens_Store_count + " IsVideoAdAvailable>>" + isVideoAvail);
    }

	/// <summary>
	/// All three section refreshers and the combo pack update run whatever the tab is. Only the
	/// highlight and the scroll target depend on _estore.
	/// </summary>
	public void ActivatePanel()
	{
       
		ActiveUpgradePanel();
		ActiveCoinsPanel();
		ActivateOneTimeUsePanel();
		UpdateComboPack();

		switch (_estore)
		{
                
			case eStore.UPGRADE:
				Highlight_ActivatedPanel(UpgradeButton.gameObject);
				break;
			case eStore.COINS:
				Highlight_ActivatedPanel(IAPButton.gameObject);
				break;
			case eStore.ONE_TIME_USE:
				Highlight_ActivatedPanel(PowerUpsButton.gameObject);
				break;
		}
		
		UpdateScrollPosition(_estore);
	}

	public void DisableUpgrade5()
	{
	}

	public IEnumerator ResetStoreScrollViews()
	{
		yield return null;
	}

	/// <summary>
	/// The coroutine is stopped and restarted by name, so a new call cancels any animation still
	/// running. The new animation then starts from whatever value the label is currently showing.
	/// </summary>
	public void CoinUpdate()
	{
		StopCoroutine("CoinUpdateAnimation");
		StartCoroutine("CoinUpdateAnimation");
	}

	/// <summary>
	/// Steps the coin label toward the stored total every 0.1 seconds in roughly ten steps,
	/// clamping at the end. Example: a label of 100 with a real total of 155 gives a step of 5,
	/// reaching 155 after 11 updates. A real total of 40 gives a step of -6 and reaches 40 in 10
	/// updates.
	/// </summary>
	private IEnumerator CoinUpdateAnimation()
	{
		// int.Parse throws if the label does not hold a plain integer, so CurrentCoins must always
		// show a number.
		int count = int.Parse(CurrentCoins.text);
		int real = DataManager.instance.GetTotalCoins();
		// Integer division truncates toward zero, so any difference under 10 in either direction
		// gives a step of 0. The next check turns that into 1 or -1. When the values are equal,
		// the step is 1 and the loop never runs.
		int step = (real - count) / 10;
		if (step == 0)
		{
			step = real >= count ? 1 : -1;
		}
		if (step > 0)
		{
			while (count < real)
			{ 
				count += step;
				if (count > real)
				{
					count = real;
				}
				CurrentCoins.text = count.ToString();
				yield return new WaitForSeconds(.1f);
			}
		}
		else
		{
			while (count > real)
			{
				count += step;
				if (count < real)
				{
					count = real;
				}
				CurrentCoins.text = count.ToString();
				yield return new WaitForSeconds(.1f);
			}
		}		
	}

	public void TokenUpdate()
	{
		StopCoroutine("TokenUpdateAnimation");
		StartCoroutine("TokenUpdateAnimation");
	}

	/// <summary>
	/// Uses the same stepping as CoinUpdateAnimation, but reads the premium label and drives it
	/// toward the revive count.
	/// </summary>
	private IEnumerator TokenUpdateAnimation()
	{
		int count = int.Parse(CurrentPremiumCoins.text);
		int real = DataManager.instance.GetReviveCount();
		int step = (real - count) / 10;
		if (step == 0)
		{
			step = real >= count ? 1 : -1;
		}
		if (step > 0)
		{
			while (count < real)
			{
				count += step;
				if (count > real)
				{
					count = real;
				}
				CurrentPremiumCoins.text = count.ToString();
				yield return new WaitForSeconds(.1f);
			}
		}
		else
		{
			while (count > real)
			{
				count += step;
				if (count < real)
				{
					count = real;
				}
				CurrentPremiumCoins.text = count.ToString();
				yield return new WaitForSeconds(.1f);
			}
		}
	}

	/// <summary>
	/// Waits half a second and then re-evaluates the Facebook button.
	/// </summary>
	IEnumerator FBLoginCheck()
	{
		yield return new WaitForSeconds(.5f);
		UpdateFbButton();
	}

	/// <summary>
	/// When focus returns while the login button is showing, FBLoginCheck refreshes the button
	/// state after a short delay.
	/// </summary>
	void OnApplicationFocus(bool focus)
	{
		if (focus && FbLoginbtn.isActiveAndEnabled)
		{
			Debug.LogError("StorePauseCheck");
			StartCoroutine(FBLoginCheck());
		}
	}

	/// <summary>
	/// Stops with a popup when the device is offline, when no video is available or when the
	/// free-token count is zero or below. Otherwise it logs the watch and shows a rewarded video.
	/// </summary>
	public void WatchAd()
	{
	    if (Debug.isDebugBuild)
	    {
	        Debug.Log(">> StorePanel >> WatchAd >>  Free_Tokens_Store_count = "+GameManager.instance.Free_Tokens_Store_count);
	    }
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
		    if (Debug.isDebugBuild)
		    {
                Debug.LogError(">> StorePanel >> WatchAd >> NetworkReachability.NotReachable");
                }
            GUIManager.instance.ShowFullyUpgradePopup(true);
			GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.text = Globals.GetText("No_Network_Connection");
		    return;
		}
		if (!RGAdSupportManager.IsVideoAvailable(RGAdSupportManager.FREE_TOKENS_STORE) || GameManager.instance.Free_Tokens_Store_count <= 0)
		{
            if (Debug.isDebugBuild)
            {
                Debug.LogError(">> StorePanel >> WatchAd >>  NoVideoAvail "+ GameManager.instance.Free_Tokens_Store_count);
            }
            GUIManager.instance.ShowFullyUpgradePopup(true);
			GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.text = Globals.GetText("NoVideoAvail");
			return;
		}

        if (Debug.isDebugBuild)
	    {
            Debug.LogError(">> StorePanel >> WatchAd >> showAds");
        }
		FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Watch_Ad("Rewarded", RGAdSupportManager.FREE_TOKENS_STORE);
        RGAdSupportManager.ShowVideoRewardAd(RGAdSupportManager.FREE_TOKENS_STORE,
            ( (AdRequestInfo adReqInfo) =>
            {
                // The result goes to GameManager, with the reward flag true only when the request
                // succeeded and the reward should be released.
                GameManager.instance.OnIronSourceVideoGratified(RGAdSupportManager.FREE_TOKENS_STORE, adReqInfo.ShouldReleaseReward && adReqInfo.IsRequestSuccessfull);
            }));
	}

	/// <summary>
	/// Logs the starter pack's quantity label texts as JSON in the form {"quantities":[...]}.
	/// ItemQuantities is marked Serializable so JsonUtility can write its field.
	/// </summary>
	public void ShowStarterPackJson()
	{
		ItemQuantities itemQuantities = new ItemQuantities();
		itemQuantities.quantities = new string[IAPItems[0].quantityLabels.Length];
		for (int i = 0; i < itemQuantities.quantities.Length; i++)
		{
            itemQuantities.quantities[i] = IAPItems[0].quantityLabels[i].text;
		}

		Debug.Log(JsonUtility.ToJson(itemQuantities));
	}

	public void OnClickFreeSpin()
	{
		// The current GUI state is saved as formerState before switching to FreeSpin. The
		// transition sound plays only when SFX is on.
		GUIManager.instance.formerState = GUIManager.instance.guiState;
		if (DataManager.instance.getSFXState())
			AudioManager.instance.playSoundEffect(SoundEffects.SpinWheelModeTransitionSound);
		GUIManager.instance.showGUI(GUIState.FreeSpin);
		FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_HomeTap(A_HomeTap.Spin_Wheel);
	}

	/// <summary>
	/// Exactly one of the two packs is shown: the runner pack once the starter pack has been
	/// bought, and the starter pack before that.
	/// </summary>
	public void UpdateComboPack()
	{
		starterpackobj.SetActive(false);
		runnerpackobj.SetActive(false);

		if (DataManager.instance.StarterPackPurchased)
		{
			runnerpackobj.SetActive(true);
		}
		else
		{
			starterpackobj.SetActive(true);
		}
	}

	/// <summary>
	/// Springs the first scroll view toward the section's target with strength 8. The UPGRADE tab
	/// goes to the free-stuff target, and NONE leaves the view where it is.
	/// </summary>
	public void UpdateScrollPosition(eStore eTab)
    {
        switch (eTab)
        {
            case eStore.COINS:
                {
					SpringPanel.Begin(storeScrollViews[0].gameObject, IAPPos, 8.0f);
                }
                break;

            case eStore.ONE_TIME_USE:
                {
					SpringPanel.Begin(storeScrollViews[0].gameObject, BoosterPos, 8.0f);
                }
                break;

			case eStore.UPGRADE:
				{
					SpringPanel.Begin(storeScrollViews[0].gameObject, FreeStuffPos, 8.0f);
				}
				break;
            
        }
    }

	/// <summary>
	/// Picks the tab from how far the view has scrolled, checking the coins threshold first.
	/// Example: with BoosterPos.y at 795, any y below 45 highlights the coins tab. The highlight
	/// changes only when that tab's sprite still shows the unselected name, so an already selected
	/// tab is left as it is.
	/// </summary>
	private void OnDragFinished()
	{
		if (storeScrollViews[0].transform.localPosition.y < BoosterPos.y - tabOffset)
		{
			if (storeButton.spriteName == unselectedButtonText)
			{
				Highlight_ActivatedPanel(IAPButton.gameObject);
			}
		}
		else
			if (storeScrollViews[0].transform.localPosition.y < FreeStuffPos.y - tabOffset)
			{
				// Reached when the view is past the free-stuff threshold but not past the booster
				// one, which highlights the power-ups tab.
				if (singleUseButton.spriteName == unselectedButtonText)
				{
					Highlight_ActivatedPanel(PowerUpsButton.gameObject);
				}
			}
			else
			if (upgradesButton.spriteName == unselectedButtonText)
			{
				// The fallback when neither threshold has been crossed: the upgrades tab is
				// highlighted.
				Highlight_ActivatedPanel(UpgradeButton.gameObject);
			}
    }
}
