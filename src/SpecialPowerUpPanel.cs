/*
 * Runs a shop screen with four tabs (hoverboards, head starts, mega head starts and characters),
 * where the player browses items, unlocks them with coins, tokens, an in-app purchase or a
 * subscription, upgrades powerups and picks the active one. A tab change goes through EnablePanel,
 * which shows one tab and calls UpdatePanelDetails. Tapping an item stores its index in one of the
 * selected* fields and refreshes the highlight, then UpdateSelectbutton redraws the shared action
 * button from activePanel and that index. SelectCurrentSP either equips the item, sends a locked
 * powerup to UpgradeCurrentItem, or passes characters to SelectCharacter. Item data is read and
 * changed in place on SpecialPowerUpManager and CharacterManager, balances come from DataManager,
 * and coroutines animate the coin and token labels.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Panel in shop UI, which enables users to select/buy/upgrade specialPowerups
/// </summary>
public class SpecialPowerUpPanel : MonoBehaviour {

	/// <summary>
	/// Set in Awake to the last instance that woke, so other code can reach this panel without a
	/// reference.
	/// </summary>
	public static SpecialPowerUpPanel instance;

	/// <summary>
	/// The tab currently shown. Its integer value also indexes selectButtonTexts, coinsOnButton and
	/// lockedButton, so those arrays must follow the order of the SelectableType values.
	/// </summary>
	public SelectableType activePanel;

	/// <summary>
	/// Per-tab lists of item slots. Slot i is paired with entry i of the matching data array in
	/// SpecialPowerUpManager, so the data array needs at least as many entries as there are slots.
	/// </summary>
	public SpecialPowerUpsUI[] hoverBoardsUI;
	public SpecialPowerUpsUI[] headStartsUI;
	public SpecialPowerUpsUI[] megaHeadStartsUI;
    /// <summary>
    /// Indexed by casting CharacterType to int, so entry i must be the card for character type i.
    /// </summary>
    public System.Collections.Generic.List<CharactersUI> charactersUI;

    /// <summary>
    /// Each tab has a drag area and a content root. EnablePanel turns off all of them before
    /// turning on the pair for the chosen tab.
    /// </summary>
    public GameObject dragHoverBoard;
	public GameObject dragHeadStart;
	public GameObject dragMegaHeadStart;
	public GameObject dragCharacters;
	public GameObject hoverboardPanel;
	public GameObject headStartPanel;
	public GameObject megaHeadStartPanel;
	public GameObject charactersPanel;

	/// <summary>
	/// Tab buttons. Only their normalSprite changes, switched between the SELECTED and UNSELECTED
	/// sprite names.
	/// </summary>
	public UIButton megaHeadStartButton;
	public UIButton headStartButton;
	public UIButton hoverBoardButton;
	public UIButton characterButton;

	public int selectedHoverBoard;							//current selected buttonID in hoverboard panel, Buttons are organized in the exact same order as IDs in specialPowerupData
	public int selectedHeadStart;							//current selected buttonID in headstart panel
	public int selectedMegaHeadStart;						//current selected buttonID in megaHeadstart panel
	public int selectedCharacter;							//current selected buttonID in characters panel
	/// <summary>
	/// Variant of the browsed character: 0 is the base character and n &gt; 0 maps to
	/// chardata.subCharacter[n - 1]. The card draws three variant frames, so the values used are 0
	/// to 2.
	/// </summary>
	public int selectedSubCharacter;

	public UILabel CurrentCoins;
	public UILabel CurrentPremiumCoins;
	/// <summary>
	/// One entry per tab, indexed by (int)activePanel. tokensOnButton is only read at index 0 and
	/// serves as the token icon for the character tab.
	/// </summary>
	public UILabel[] selectButtonTexts;
	public GameObject[] lockedButton;	
	public GameObject[] coinsOnButton;	
	public GameObject[] tokensOnButton;

	/// <summary>
	/// Text on the lockedButton object. The character tab sets it to the localized "Selected" or to
	/// an unlock-first message.
	/// </summary>
	public UILabel LockedButtonText;

	/// <summary>
	/// Sprite names assigned to a tab button's normalSprite for the shown tab and for the others.
	/// </summary>
	private const string SELECTED = "Button_Selected";
	private const string UNSELECTED = "Button_Normal";

	private const string SELECTED_BG = "day-selected";
	private const string UNSELECTED_BG = "day-deselected";

	//Display values for the select text
	private const string DISPLAY_UNLOCK = "";
	/// <summary>
	/// Localized button texts are filled once in Awake, so a language change after this point does
	/// not reach them.
	/// </summary>
	private string DISPLAY_SELECT;
	private string DISPLAY_SELECTED;
	private string DISPLAY_SUBSCRIBE;

	//for showing different texts on buttons
	public enum SelectionStates
	{
		Select=0,
		Selected=1,
		Unlocked=2,
	}

	/// <summary>
	/// Description colour for unlocked items. Locked items are drawn in grey instead.
	/// </summary>
	public Color textDefault;

	public GameObject dummyTick;
	public GameObject buttonBGElements;

	/// <summary>
	/// Awake runs before OnEnable. That order means the first EnablePanel call in OnEnable already
	/// sees activePanel set to characters.
	/// </summary>
	private void Awake()
	{
		instance = this;
		DISPLAY_SELECT = Globals.GetText("Select");
		DISPLAY_SELECTED = Globals.GetText("Selected");
		DISPLAY_SUBSCRIBE = Globals.GetText("Subscribe");
		ResizeUIButtons();
		activePanel = SelectableType.characters;
	}

	// Use this for initialization
	void Start () 
	{
		// Start runs after the first OnEnable. The character selection and variant are synced from
		// CharacterManager here, and every card and level bar is drawn once.
		UpdateAllPanelDetails();
		UpdateAllLevelBars();
	}

	/// <summary>
	/// The purchase handler is attached only while the panel is enabled, and OnDisable removes it,
	/// so repeated enable/disable cycles never stack subscriptions. Re-enabling reopens whichever
	/// tab was last shown.
	/// </summary>
	void OnEnable()
	{		
		IAPManager.OnPurcahseComplete += OnPurchase;
		EnablePanel(activePanel);
	}

	void OnDisable()
	{		
		// Detaching here keeps purchase events from refreshing a hidden panel.
		IAPManager.OnPurcahseComplete -= OnPurchase;
	}

	private void ResizeUIButtons()
	{
	}

	/// <summary>
	/// Enables the panel by its type: Hoverboard/Head Start/Mega HeadStart
	/// </summary>
	/// <param name="panel">Panel.</param>
	public void EnablePanel(SelectableType panel)
	{
		// Every tab root, drag area and button sprite is reset first. After that only the chosen
		// tab is turned back on, so at most one tab is visible.
		activePanel = panel; 
		hoverboardPanel.SetActive(false);			
		headStartPanel.SetActive(false);			
		megaHeadStartPanel.SetActive(false);			
		charactersPanel.SetActive(false);			
		dragHoverBoard.SetActive(false);			
		dragMegaHeadStart.SetActive(false);	
		dragHeadStart.SetActive(false);		
		dragCharacters.SetActive(false);	
		hoverBoardButton.normalSprite = UNSELECTED;
		headStartButton.normalSprite = UNSELECTED;
		megaHeadStartButton.normalSprite = UNSELECTED;
		characterButton.normalSprite = UNSELECTED;
		
		// A SelectableType value without a case here leaves all tabs hidden.
		switch(panel)
		{
		case SelectableType.hoverBoard:
			hoverboardPanel.SetActive(true);
			dragHoverBoard.SetActive(true);
			hoverBoardButton.normalSprite = SELECTED;
			break;
		case SelectableType.headStart:
			headStartPanel.SetActive(true);
			dragHeadStart.SetActive(true);
			headStartButton.normalSprite = SELECTED;
			break;
		case SelectableType.megaHeadStart:
			megaHeadStartPanel.SetActive(true);
			dragMegaHeadStart.SetActive(true);
			megaHeadStartButton.normalSprite = SELECTED;
			break;
		case SelectableType.characters:
			charactersPanel.SetActive(true);
			dragCharacters.SetActive(true);
			characterButton.normalSprite = SELECTED;
			break;
		}	
		// For the characters tab, UpdatePanelDetails matches no case and does nothing. The
		// character card is rebuilt by UpdateCharacterPanelInfo instead.
		UpdatePanelDetails(panel);
	}	

	/// <summary>
	/// The click sound plays only when DataManager reports sound effects as on. The three other tab
	/// handlers follow the same pattern.
	/// </summary>
	public void EnableHoverboardPanel()
	{
		if (DataManager.instance.getSFXState ()) {
			AudioManager.instance.playSoundEffect (SoundEffects.ButtonPress);
		}
		EnablePanel(SelectableType.hoverBoard);
	}

	public void EnableHeadStartPanel()
	{
		if (DataManager.instance.getSFXState ()) {
			AudioManager.instance.playSoundEffect (SoundEffects.ButtonPress);
		}
		EnablePanel(SelectableType.headStart);
	}

	public void EnableMegaHeadStartPanel()
	{
		if (DataManager.instance.getSFXState ()) {
			AudioManager.instance.playSoundEffect (SoundEffects.ButtonPress);
		}
		EnablePanel(SelectableType.megaHeadStart);
	}

	public void EnableCharactersPanel()
	{
		if (DataManager.instance.getSFXState ()) {
			AudioManager.instance.playSoundEffect (SoundEffects.ButtonPress);
		}
		EnablePanel(SelectableType.characters);
	}
	
	/// <summary>
	/// Update the character panel details for the currently selected character
	/// </summary>
	private void UpdateAllPanelDetails()
	{
		// The browsed character starts as the one currently equipped, and its variant starts as
		// that character's CurrentActive variant.
		selectedCharacter = (int)CharacterManager.instance.CurrentSelChar;
		selectedSubCharacter = CharacterManager.instance.GetCharacterData ((CharacterType)selectedCharacter).CurrentActive;
		UpdateAllCharacterProfiles();
		UpdateCharacterPanelInfo();
	}

	/// <summary>
	/// Updates the select text and its button based on the current status : unloced/select/selected
	/// </summary>
	private void  UpdateSelectbutton()
	{
		// The label, coin icon and locked-state object are picked by the tab's integer value, so
		// these arrays need one entry per tab in SelectableType order.
		UILabel selectText = selectButtonTexts[(int)activePanel];

		GameObject coin = coinsOnButton[(int)activePanel];
		GameObject lockText = lockedButton[(int)activePanel];
		// The token icon is hidden at the start of the character case and shown again only for the
		// PremiumCurrency unlock.
		GameObject jewel = tokensOnButton [0];

		switch(activePanel)
		{
		case SelectableType.hoverBoard:
			// Each powerup tab has three outcomes. A locked item shows its unlock cost with the
			// coin icon. An unlocked item that is already active hides the select button and shows
			// the locked-state object. Any other unlocked item shows the "Select" text.
			if (SpecialPowerUpManager.instance.specialPowerUpData.data.hoverBoards [selectedHoverBoard].status != SpecialPowerUpSelectionStates.locked) {
				// The comparison is against the manager's active index, the equipped item, not the
				// index being browsed.
				if (SpecialPowerUpManager.instance.activeHoverBoard == selectedHoverBoard) {
					selectText.transform.parent.gameObject.SetActive (false);
					coin.SetActive (false);
					lockText.SetActive (true);
				} else {
					selectText.text = DISPLAY_SELECT;
					selectText.transform.parent.gameObject.SetActive (true);
					coin.SetActive (false);
					lockText.SetActive (false);
				}
			} else {
				// The unlock cost becomes the button text. For example, an unlockCost of 500 shows
				// "500" next to the coin icon.
				selectText.text = string.Empty + SpecialPowerUpManager.instance.specialPowerUpData.data.hoverBoards [selectedHoverBoard].unlockCost.ToString ();
				selectText.transform.parent.gameObject.SetActive (true);
				coin.SetActive (true);
				lockText.SetActive (false);
			}
			break;
		case SelectableType.headStart:
			if (SpecialPowerUpManager.instance.specialPowerUpData.data.headStarts [selectedHeadStart].status != SpecialPowerUpSelectionStates.locked) {
				int currentLvl = SpecialPowerUpManager.instance.specialPowerUpData.data.headStarts [selectedHeadStart].currentLevel;
				if (SpecialPowerUpManager.instance.activeHeadStart == selectedHeadStart) {
					selectText.transform.parent.gameObject.SetActive (false);
					coin.SetActive(false);
					lockText.SetActive (true);	
				} else {
					selectText.text = DISPLAY_SELECT;
					selectText.transform.parent.gameObject.SetActive (true);
					coin.SetActive(false);
					lockText.SetActive (false);	
				}
			} else {
				selectText.text = string.Empty + SpecialPowerUpManager.instance.specialPowerUpData.data.headStarts [selectedHeadStart].unlockCost.ToString ();
				selectText.transform.parent.gameObject.SetActive (true);
				coin.SetActive(true);
				lockText.SetActive (false);
			}
			break;
		case SelectableType.megaHeadStart:
			if (SpecialPowerUpManager.instance.specialPowerUpData.data.megaHeadStarts [selectedMegaHeadStart].status != SpecialPowerUpSelectionStates.locked) {
				int currentLvl = SpecialPowerUpManager.instance.specialPowerUpData.data.megaHeadStarts [selectedMegaHeadStart].currentLevel;
				if (SpecialPowerUpManager.instance.activeMegaHeadStart == selectedMegaHeadStart) {
					selectText.transform.parent.gameObject.SetActive (false);
					coin.SetActive (false);
					lockText.SetActive (true);
				} else {
					selectText.text = DISPLAY_SELECT;
					selectText.transform.parent.gameObject.SetActive (true);
					coin.SetActive (false);
					lockText.SetActive (false);
				}
			} else {
				selectText.text = string.Empty + SpecialPowerUpManager.instance.specialPowerUpData.data.megaHeadStarts [selectedMegaHeadStart].unlockCost.ToString ();
				selectText.transform.parent.gameObject.SetActive (true);
				coin.SetActive (true);
				lockText.SetActive (false);
			}
			break;
		case SelectableType.characters:
			
				// The Hindi language setting switches the button label to a different bitmap font
				// before any text is set.
				if (DataManager.instance.getLanguage () == LanguageSelectionType.Hindi) 
				{
					selectText.bitmapFont = GameManager.instance.referenceFont_GearedSlab ;
				}
			Character chardata = CharacterManager.instance.GetCharacterData ((CharacterType)selectedCharacter);
			// The label defaults to "Selected". It is replaced below only for the unlock-first
			// message.
			LockedButtonText.text = Globals.GetText("Selected");
			jewel.SetActive(false);
			// if character at zero is selected but the zero is locked, we hence show the message saying user to first unlock it first
			if (selectedSubCharacter > 0 && !CharacterManager.instance.IsCharacterUnlocked ((CharacterType)selectedCharacter, 0)) {
				// A variant above 0 can't be bought while variant 0 of the same character is still
				// locked. The select button is hidden and the message names the base variant
				// through the key "Character_{n}_0", where n is selectedCharacter + 1. Browsing
				// character 2 gives "Character_3_0".
				selectText.transform.parent.gameObject.SetActive (false);
				coin.SetActive (false);
				lockText.SetActive (true);
				
				if (DataManager.instance.getLanguage () == LanguageSelectionType.Hindi) 
				{
					LockedButtonText.bitmapFont = GameManager.instance.English_Font ;
					// In Hindi the message and the name are read with GetEnglishText and drawn
					// with the English font, so the button text stays in English.
					LockedButtonText.text  = string.Format(Globals.GetEnglishText("Unlock_x_First"), Globals.GetEnglishText ("Character_" + (selectedCharacter + 1).ToString () + "_" + 0));

				}
				else{
					LockedButtonText.text  = string.Format(Globals.GetText("Unlock_x_First"), Globals.GetText ("Character_" + (selectedCharacter + 1).ToString () + "_" + 0));
				}
			} else {
				// The character's button counts as "selected" only when both the equipped
				// character and its CurrentActive variant match what is being browsed. Any other
				// unlocked combination offers "Select".
				if (CharacterManager.instance.IsCharacterUnlocked ((CharacterType)selectedCharacter, selectedSubCharacter)) {
					if ((int)CharacterManager.instance.CurrentSelChar == selectedCharacter && selectedSubCharacter == chardata.CurrentActive) {
						selectText.transform.parent.gameObject.SetActive (false);
						coin.SetActive (false);
						lockText.SetActive (true);
					} else {
						selectText.text = DISPLAY_SELECT;
						selectText.transform.parent.gameObject.SetActive (true);
						coin.SetActive (false);
						lockText.SetActive (false);
					}
				} else {
					// For a coming-soon character the select button is hidden and nothing can be
					// bought.
					if (!chardata.comingSoon) {
						selectText.transform.parent.gameObject.SetActive (true);
						//if subcharacter is locked use his method of unlock
						UnlockingMethod method = chardata.unlockBy;
						// A variant uses its own unlock method, read from subCharacter[variant -
						// 1]. Variant 2, for example, reads subCharacter[1].
						if (selectedSubCharacter > 0) {
							method = chardata.subCharacter [selectedSubCharacter - 1].unlockBy;
						}

						// Each method sets its own button text and icon. NONE leaves the text and
						// icons as they were.
						switch (method) {
						case UnlockingMethod.NONE:
							break;
						case UnlockingMethod.IAP:
							if (DataManager.instance.getLanguage () == LanguageSelectionType.Hindi) 
							{
								selectText.bitmapFont = GameManager.instance.English_Font;
							}
							// For in-app purchases the label shows the store price string that
							// IAPManager returns for the variant's product id. No currency icon is
							// shown.
							selectText.text = IAPManager.instance.GetIAPPrice (CharacterManager.instance.GetProductId ((CharacterType)selectedCharacter, selectedSubCharacter));
							coin.SetActive (false);
							jewel.SetActive (false);
							break;
						case UnlockingMethod.GrindCurrency:
							selectText.text = string.Empty + CharacterManager.instance.GetCharacterUnlockAmount ((CharacterType)selectedCharacter, selectedSubCharacter);
							coin.SetActive (true);
							jewel.SetActive (false);
							break;
						case UnlockingMethod.PremiumCurrency:
							selectText.text = string.Empty + CharacterManager.instance.GetCharacterUnlockAmount ((CharacterType)selectedCharacter, selectedSubCharacter);
							coin.SetActive (false);
							jewel.SetActive (true);
							break;
						// Subscription unlocks show the localized "Subscribe" text instead of a
						// price.
						case UnlockingMethod.Subscription:
							selectText.text = DISPLAY_SUBSCRIBE;
							coin.SetActive (false);
							jewel.SetActive (false);
							break;
						default:
							jewel.SetActive (false);
							break;

						}
					} else {
						selectText.transform.parent.gameObject.SetActive (false);
					}
					// The locked-state object is hidden for every locked character, whether or not
					// it is coming soon.
					lockText.SetActive (false);
				}
			}
			break;		
		}
    }

	public void UpdateBG()
	{
	}

    /// <summary>
    /// Maps a powerup type to its localization key. Any type without a case, such as None, returns
    /// an empty string.
    /// </summary>
    public string GetPowerupLabelId(PowerUpTypes type)
    {
        switch (type)
        {
            case PowerUpTypes.CoinMagnet: return "COIN MAGNET";
            case PowerUpTypes.DoubleCoin: return "DOUBLE COIN";
            case PowerUpTypes.Invincibility:return "Power_up_3";            
            case PowerUpTypes.JetPack: return "JETPACK";
            case PowerUpTypes.SpeedIncrease:return "Power_up_4";            
            default: return string.Empty;
        }
    }

    /// <summary>
    /// Maps a powerup type to a sprite name for the character card. Any type without a case returns
    /// an empty string.
    /// </summary>
    public string GetSpriteNameForPowerup(PowerUpTypes type)
    {
        switch (type)
        {
            case PowerUpTypes.CoinMagnet:return "shop_coinmagnet";
            case PowerUpTypes.DoubleCoin: return "shop_double coin";
            case PowerUpTypes.Invincibility: return "shop_shield";
            case PowerUpTypes.JetPack: return "Shop_Jepack";            
            case PowerUpTypes.SpeedIncrease: return "shop_speedboost";            
            default: return string.Empty;
        }
    }
	/// <summary>
	/// The fully-upgraded popup is reused to show the localized no-network message. Its text is
	/// replaced after the popup is shown.
	/// </summary>
	public void NoInternetOnPurchase(){
		GUIManager.instance.ShowFullyUpgradePopup(true);
		GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.text = Globals.GetText("No_Network_Connection");
	}

 

	/// <summary>
	/// Only the characters tab refreshes after a completed purchase. On the other tabs the event
	/// leaves the panel unchanged.
	/// </summary>
	private void OnPurchase()
	{
		switch(activePanel)
		{
		case SelectableType.hoverBoard:
			
			break;
		case SelectableType.headStart:
			
			break;
		case SelectableType.megaHeadStart:
			
			break;
		case SelectableType.characters:
			UpdateCharacterPanelInfo();
			break;
		}
	}

	void OnButton_Character(int buttonId)
	{
		// Picking a new character resets the browsed variant to that character's CurrentActive
		// variant, so its card opens on the variant in use.
		selectedCharacter = buttonId;
		selectedSubCharacter = CharacterManager.instance.GetCharacterData ((CharacterType)selectedCharacter).CurrentActive;
		UpdateCharacterPanelInfo();
	}
	void OnButton_CharacterCustomization(int buttonId)
	{
		// Changes only the variant and keeps the browsed character.
		selectedSubCharacter = buttonId;
		UpdateCharacterPanelInfo();
	}

	void OnButton_Bike(int buttonId)
	{
		// OnButton_Bike stores the index as the selected head start and refreshes the head start
		// tab. OnButton_Car and OnButton_Hoverboard do the same for mega head starts and
		// hoverboards.
		selectedHeadStart = buttonId;
		UpdatePanelInfo(headStartsUI, selectedHeadStart);
	}

	void OnButton_Car(int buttonId)
	{
		selectedMegaHeadStart = buttonId;
		UpdatePanelInfo(megaHeadStartsUI, selectedMegaHeadStart);
	}

	void OnButton_Hoverboard(int buttonId)
	{
		selectedHoverBoard = buttonId;
		UpdatePanelInfo(hoverBoardsUI, selectedHoverBoard);
	}

	/// <summary>
	/// Updates the panel information by given ID: shows information for the passed ID. 
	/// </summary>
	/// <param name="powerUpsUI">Array of SpecialPowerupUI information</param>
	/// <param name="infoID">Info ID.</param>
	private void UpdatePanelInfo(SpecialPowerUpsUI[] powerUpsUI, int infoID)
	{
		// The slot at infoID shows its info, frame and a 0.1 s scale tween to 1.2. Every other
		// slot is hidden and its scale reset to 1. An infoID outside the array leaves all slots
		// hidden.
		for (int i = 0; i < powerUpsUI.Length; i++) 
		{
			if(i != infoID)
			{
				powerUpsUI[i].info.SetActive(false); 
				if(powerUpsUI[i].objSelectionFrame != null)
					powerUpsUI[i].objSelectionFrame.SetActive(false);
				if(powerUpsUI[i].objPowerup != null)
					powerUpsUI[i].objPowerup.transform.localScale = Vector3.one;
			}else 
			{
				powerUpsUI[i].info.SetActive(true);  
				if(powerUpsUI[i].objSelectionFrame != null)
					powerUpsUI[i].objSelectionFrame.SetActive(true);
				if(powerUpsUI[i].objPowerup != null)
					TweenScale.Begin(powerUpsUI[i].objPowerup, 0.1f,new Vector3(1.2f,1.2f));
			}
		}
		
		// The select button is redrawn for activePanel, not for the array passed in, so callers
		// pass the active tab's slots.
		UpdateSelectbutton();
	}

	/// <summary>
	/// Updates the panel details: identifies the active panel and passes here current panel's array of powerupUI's and data of each specialpowerups
	/// </summary>
	/// <param name="panel">Panel.</param>
	private void UpdatePanelDetails(SelectableType panel)
	{
		// Empty arrays are the fallback, so for the characters tab the loop below does not run.
		SpecialPowerUpsUI[] currentPowerUpUI = new SpecialPowerUpsUI[0];
        SpecialPowerUps[] currentSpecialPowerups = new SpecialPowerUps[0];

		int activePowerUp = 0;

		// Each case also reapplies the stored selection highlight through UpdatePanelInfo, which
		// redraws the select button as well.
		switch(panel)
		{
		case SelectableType.hoverBoard:
			currentPowerUpUI = hoverBoardsUI;
			currentSpecialPowerups = SpecialPowerUpManager.instance.specialPowerUpData.data.hoverBoards;
			activePowerUp = SpecialPowerUpManager.instance.activeHoverBoard ;
			UpdatePanelInfo(hoverBoardsUI, selectedHoverBoard);
			break;
		case SelectableType.headStart:
			currentPowerUpUI = headStartsUI;
			currentSpecialPowerups = SpecialPowerUpManager.instance.specialPowerUpData.data.headStarts;
			activePowerUp = SpecialPowerUpManager.instance.activeHeadStart ;
			UpdatePanelInfo(headStartsUI, selectedHeadStart);
			break;
		case SelectableType.megaHeadStart:
			currentPowerUpUI = megaHeadStartsUI;
			currentSpecialPowerups = SpecialPowerUpManager.instance.specialPowerUpData.data.megaHeadStarts;
			activePowerUp = SpecialPowerUpManager.instance.activeMegaHeadStart ;
			UpdatePanelInfo(megaHeadStartsUI, selectedMegaHeadStart);
			break;
		}
        
        // Slot i and data entry i describe the same item. The data array must be at least as long
        // as the slot array.
        for (int i = 0; i < currentPowerUpUI.Length; i++)
        {
            currentPowerUpUI[i].displayName.text = Globals.GetText(currentSpecialPowerups[i].displayName);
			currentPowerUpUI [i].description.text = Globals.GetText ( currentSpecialPowerups [i].description);

			// The cost label shows the price of the next level, and only while one exists. With
			// five upgradeCost entries and currentLevel 2 it shows upgradeCost[3]. At level 4 the
			// label keeps its old text.
			if (currentSpecialPowerups[i].currentLevel < currentSpecialPowerups[i].upgradeCost.Length - 1) {
				currentPowerUpUI[i].cost.text = currentSpecialPowerups[i].upgradeCost[currentSpecialPowerups[i].currentLevel + 1].ToString(); 
			}
	
			// Locked items show the unlock button and lock grid and grey out their description.
			// Unlocked items hide them and show either the upgrade button or the fully-upgraded
			// marker.
			switch (currentSpecialPowerups [i].status)
			{
				case SpecialPowerUpSelectionStates.locked:
					currentPowerUpUI[i].unlockButton.SetActive(true); 
					currentPowerUpUI[i].lockedGrid.SetActive(true); 
					currentPowerUpUI[i].locked.gameObject.SetActive(true);  
					currentPowerUpUI[i].upgradeButton.SetActive(false); 
					currentPowerUpUI[i].fullyUpgraded.SetActive(false);
					currentPowerUpUI[i].description.color = Color.grey;
					currentPowerUpUI[i].selected.gameObject.SetActive(false);
					break;
				case SpecialPowerUpSelectionStates.unLocked:
					currentPowerUpUI[i].unlockButton.SetActive(false); 
					currentPowerUpUI[i].lockedGrid.SetActive(false); 
					currentPowerUpUI[i].locked.gameObject.SetActive(false);  
					// The last level is upgradeCost.Length - 1. With five costs, level 4 is fully
					// upgraded.
					if(currentSpecialPowerups [i].currentLevel == currentSpecialPowerups [i].upgradeCost.Length - 1)
					{
						currentPowerUpUI[i].upgradeButton.SetActive(false); 
						currentPowerUpUI[i].fullyUpgraded.SetActive(true); 
					}
					else
					{
						currentPowerUpUI[i].upgradeButton.SetActive(true);
						currentPowerUpUI[i].fullyUpgraded.SetActive(false); 
					}
					currentPowerUpUI [i].description.color = textDefault;
					currentPowerUpUI [i].selected.gameObject.SetActive(false);
					break;
			}

			// The "selected" badge marks the equipped powerup, activePowerUp taken from the
			// manager, which may differ from the slot being browsed. Locked items never show it.
			if (currentSpecialPowerups[i].status == SpecialPowerUpSelectionStates.unLocked) 
			{
				if (i == activePowerUp) {
					currentPowerUpUI [i].selected.gameObject.SetActive (true);					//To highlight the active powerup
				} else {
					currentPowerUpUI [i].selected.gameObject.SetActive (false);
				}
			}
        }
    }
	
	/// <summary>
	/// Updates current panel info level bars depending on current upgrade level.
	/// </summary>
	private void UpdateCurrentLevelBars()
	{
		// Redraws the level bar of just the browsed item on the active powerup tab.
		// UpgradeCurrentItem calls it after an upgrade.
		SpecialPowerUpsUI[] currentPowerUpUI = new SpecialPowerUpsUI[0];
        SpecialPowerUps[] currentSpecialPowerups = new SpecialPowerUps[0];

		int activePowerUp = 0;
		
		switch(activePanel)
		{
		case SelectableType.hoverBoard:
			currentPowerUpUI = hoverBoardsUI;
			currentSpecialPowerups = SpecialPowerUpManager.instance.specialPowerUpData.data.hoverBoards;
			activePowerUp = selectedHoverBoard;
			break;
		case SelectableType.headStart:
			currentPowerUpUI = headStartsUI;
			currentSpecialPowerups = SpecialPowerUpManager.instance.specialPowerUpData.data.headStarts;
			activePowerUp = selectedHeadStart;
			break;
		case SelectableType.megaHeadStart:
			currentPowerUpUI = megaHeadStartsUI;
			currentSpecialPowerups = SpecialPowerUpManager.instance.specialPowerUpData.data.megaHeadStarts;
			activePowerUp = selectedMegaHeadStart;
			break;
		}
		
		// Child j of the upgrade grid is lit when j < currentLevel. At level 3 with five children,
		// children 0 to 2 are lit and 3 to 4 are dark.
		for(int j = 0; j < currentPowerUpUI[activePowerUp].upgradeGrid.transform.childCount; j++)
		{
			if(j < currentSpecialPowerups[activePowerUp].currentLevel) 
			{
				currentPowerUpUI[activePowerUp].upgradeGrid.transform.GetChild(j).GetComponent<UISprite>().enabled = true;
			}else
			{
				currentPowerUpUI[activePowerUp].upgradeGrid.transform.GetChild(j).GetComponent<UISprite>().enabled = false;
			}
		} 			
	}

	/// <summary>
	/// Updates the panel level bars, based on panel:e.g. Hoverboard/Head Start/ Mega HeadStart etc 
	/// </summary>
	/// <param name="panel">Panel.</param>
	private void UpdateLevelBars(SelectableType panel)
	{
		// Same rule as UpdateCurrentLevelBars, applied to every slot of one tab.
		SpecialPowerUpsUI[] currentPowerUpUI = new SpecialPowerUpsUI[0];
        SpecialPowerUps[] currentSpecialPowerups = new SpecialPowerUps[0];

		int maxItems = 0;

		switch(panel)
		{
		case SelectableType.hoverBoard:
			currentPowerUpUI = hoverBoardsUI;
			currentSpecialPowerups = SpecialPowerUpManager.instance.specialPowerUpData.data.hoverBoards;
			maxItems = hoverBoardsUI.Length;
			break;
		case SelectableType.headStart:
			currentPowerUpUI = headStartsUI;
			currentSpecialPowerups = SpecialPowerUpManager.instance.specialPowerUpData.data.headStarts;
			maxItems = headStartsUI.Length;
			break;
		case SelectableType.megaHeadStart:
			currentPowerUpUI = megaHeadStartsUI;
			currentSpecialPowerups = SpecialPowerUpManager.instance.specialPowerUpData.data.megaHeadStarts;
			maxItems = megaHeadStartsUI.Length;
			break;
		}
		
		// maxItems is the slot count. Data entries past that count are never drawn.
		for (int i = 0; i < maxItems; i++) 
		{
			for(int j = 0; j < currentPowerUpUI[i].upgradeGrid.transform.childCount; j++)
			{
				if(j < currentSpecialPowerups[i].currentLevel) 
				{
					currentPowerUpUI[i].upgradeGrid.transform.GetChild(j).GetComponent<UISprite>().enabled = true;
				}else
				{
					currentPowerUpUI[i].upgradeGrid.transform.GetChild(j).GetComponent<UISprite>().enabled = false;
				}
			} 			
		}
	}

	/// <summary>
	/// Updates all level bars, by invoking updateLevelBars of all powerups
	/// </summary>
	private void UpdateAllLevelBars()
	{

		// The characters tab has no level bars, so only the three powerup tabs are redrawn.
		UpdateLevelBars(SelectableType.headStart);

		UpdateLevelBars(SelectableType.megaHeadStart);

		UpdateLevelBars(SelectableType.hoverBoard);
	}


	/// <summary>
	/// Upgrades or unlocks the current powerup of the active panel
	/// </summary>

	public void UpgradeCurrentItem()
	{
		// The item to act on is the browsed one on the active tab. For the characters tab the
		// arrays stay empty.
		SpecialPowerUpsUI[] currentPowerUpUI = new SpecialPowerUpsUI[0];
        SpecialPowerUps[] currentSpecialPowerups = new SpecialPowerUps[0];

		int activePowerUp = 0;

		switch(activePanel)
		{
		case SelectableType.hoverBoard:
			currentPowerUpUI = hoverBoardsUI;
			currentSpecialPowerups = SpecialPowerUpManager.instance.specialPowerUpData.data.hoverBoards;
			activePowerUp = selectedHoverBoard;
			break;
		case SelectableType.headStart:
			currentPowerUpUI = headStartsUI;
			currentSpecialPowerups = SpecialPowerUpManager.instance.specialPowerUpData.data.headStarts;
			activePowerUp = selectedHeadStart;
			break;
		case SelectableType.megaHeadStart:
			currentPowerUpUI = megaHeadStartsUI;
			currentSpecialPowerups = SpecialPowerUpManager.instance.specialPowerUpData.data.megaHeadStarts;
			activePowerUp = selectedMegaHeadStart;
			break;
		}

		// Unlocked items are upgraded by one level and locked items are unlocked. Both pay with
		// coins.
		if (currentSpecialPowerups [activePowerUp].status != SpecialPowerUpSelectionStates.locked) {
			//upgrade
			int upgradeCost = (int)currentSpecialPowerups [activePowerUp].upgradeCost [currentSpecialPowerups [activePowerUp].currentLevel + 1];
			// The price is the next level's entry, upgradeCost[currentLevel + 1]. At level 1 that
			// is upgradeCost[2].
			if (DataManager.instance.GetTotalCoins () >= upgradeCost) {
				// The level is raised and the coins deducted before the new level is saved through
				// specialPowerUpData.
				currentSpecialPowerups [activePowerUp].currentLevel++;
                DataManager.instance.adjustTotalCoins(-upgradeCost);
				SpecialPowerUpManager.instance.specialPowerUpData.SaveLevel (currentSpecialPowerups [activePowerUp]);
			} else {
				GUIManager.instance.CallBack_Object = GUIManager.instance.specialPowerUpPanel;
                // The shortfall is passed to the insufficient-currency popup. A cost of 500 with
                // 320 coins gives a deficit of 180. CallBack_Object is set first so GUIManager
                // knows which panel raised the popup.
                int deficit = (upgradeCost - DataManager.instance.GetTotalCoins());
                GUIManager.instance.ShowInsufficientCurrencyPopup(InsufficientType.Coins, deficit);
			}
		} else {
			//unlock
			int unlockPrice = currentSpecialPowerups [activePowerUp].unlockCost;
			// Unlocking uses unlockCost and the same coin check. The status is changed and saved
			// before the coins are deducted.
			if (DataManager.instance.GetTotalCoins () >= unlockPrice) {
				currentSpecialPowerups[activePowerUp].status = SpecialPowerUpSelectionStates.unLocked;
				SpecialPowerUpManager.instance.specialPowerUpData.SaveStatus(currentSpecialPowerups[activePowerUp]);
                DataManager.instance.adjustTotalCoins(-unlockPrice);
			} else {
				GUIManager.instance.CallBack_Object = GUIManager.instance.specialPowerUpPanel;
                int deficit = (unlockPrice - DataManager.instance.GetTotalCoins());
                GUIManager.instance.ShowInsufficientCurrencyPopup(InsufficientType.Coins, deficit);
			}
		} 
		// The panel is redrawn whether or not the purchase went through: slot states, the browsed
		// item's level bar, the animated coin label and the select button.
		UpdatePanelDetails(activePanel);
		UpdateCurrentLevelBars();
        CoinUpdate();
		UpdateSelectbutton();
	}

	/// <summary>
	/// Selects the current special power up for the active panel
	/// </summary>
	public void SelectCurrentSP()
	{
		// A tap made with more than one finger on screen is ignored.
		if (Input.touchCount > 1) {
		   return;
		}

		switch(activePanel)
		{
		case SelectableType.hoverBoard:
			if(SpecialPowerUpManager.instance.specialPowerUpData.data.hoverBoards[selectedHoverBoard].status != SpecialPowerUpSelectionStates.locked)
			{
				// Selecting an unlocked powerup only changes the manager's active index. The new
				// badge appears after the refresh at the end.
				SpecialPowerUpManager.instance.activeHoverBoard = selectedHoverBoard;
			}else
			{
				// A locked powerup goes to UpgradeCurrentItem, which tries to unlock it with coins
				// because its status is locked.
				UpgradeCurrentItem();
			}				
			break;
		case SelectableType.headStart:
			if(SpecialPowerUpManager.instance.specialPowerUpData.data.headStarts[selectedHeadStart].status != SpecialPowerUpSelectionStates.locked)
			{
				SpecialPowerUpManager.instance.activeHeadStart = selectedHeadStart;
			}else
			{
				UpgradeCurrentItem();
			}
			break;
		case SelectableType.megaHeadStart:
			if(SpecialPowerUpManager.instance.specialPowerUpData.data.megaHeadStarts[selectedMegaHeadStart].status != SpecialPowerUpSelectionStates.locked)
			{
				SpecialPowerUpManager.instance.activeMegaHeadStart = selectedMegaHeadStart;
			}else
			{
				UpgradeCurrentItem();
			}
			break;
		case SelectableType.characters:
			// Character picking goes through SelectCharacter.
			SelectCharacter();
			break;
		}
		// Every tab is refreshed here. For the characters tab UpdatePanelDetails does nothing and
		// only the select button is redrawn.
		UpdatePanelDetails(activePanel);
		UpdateSelectbutton();
	}

	/// <summary>
	/// Animates the displayed coin count towards the current total.
	/// </summary>
	public void CoinUpdate()
	{
		// The coroutine is started by name, so StopCoroutine with the same name cancels a running
		// animation and the new one starts from the label's current text.
		StopCoroutine("CoinUpdateAnimation");
		StartCoroutine("CoinUpdateAnimation");
	}

	private IEnumerator CoinUpdateAnimation(){
		// int.Parse needs the label to hold a plain integer, with no separators or other text.
		int count = int.Parse(CurrentCoins.text);
		int real = DataManager.instance.GetTotalCoins();
		// A tenth of the gap is added every 0.1 s, and the last step is clamped to the real value.
		// From 100 to 135 the step is 3, so the label shows 103, 106, … 133, then 135, which takes
		// 12 steps.
		int step = (real - count)/10;
		// A gap under 10 divides to 0 in integer maths, so the step is forced to one unit towards
		// the real value.
		if(step == 0){
			step = real < count ? -1 : 1;
		}
		// The direction comes from the step's sign, and the loop condition stops as soon as the
		// label reaches the real value.
		if(step >0){
			while(count < real){
                count += step;
				if(count > real)
					count = real;
				CurrentCoins.text = count.ToString();
				yield return new WaitForSeconds(0.1f);
			}
		}else{
			while(count > real){
				count += step;
				if(count < real)
					count = real;
				CurrentCoins.text = count.ToString();
				yield return new WaitForSeconds(0.1f);
			}
		}
	}

	public void TokenUpdate()
	{
		// Same stop-then-start pattern as CoinUpdate, for the premium label.
		StopCoroutine("TokenUpdateAnimation");
		StartCoroutine("TokenUpdateAnimation");
	}

	private IEnumerator TokenUpdateAnimation(){

		// Same rules as CoinUpdateAnimation: the label must hold a plain integer, and a gap under
		// 10 is stepped by one unit towards the real value.
		int count = int.Parse(CurrentPremiumCoins.text);
		// The premium label follows DataManager's revive count. SelectCharacter spends the same
		// count for PremiumCurrency unlocks.
		int real = DataManager.instance.GetReviveCount ();
		int step = (real - count)/10;
		if(step == 0){
			step = real < count ? -1 : 1;
		}
		if(step >0){
			while(count < real){
				count += step;
				if(count > real)
					count = real;
				CurrentPremiumCoins.text = count.ToString();
				yield return new WaitForSeconds(0.1f);
			}
		}else{
			while(count > real){
				count += step;
				if(count < real)
					count = real;
				CurrentPremiumCoins.text = count.ToString();
				yield return new WaitForSeconds(0.1f);
			}
		}
	}

	//character profile card related
	#region Character Card {

	/// <summary>
	/// Update the card for currently active character panel
	/// </summary>
	public void UpdateCharacterPanelInfo()
	{
		// Every card is reset each call. Only the card at selectedCharacter is expanded and filled
		// in.
		for(int i = 0;i < charactersUI.Count;i++)
		{
			// The loop index is cast to CharacterType, so card i and data for type i must line up.
			Character chardata = CharacterManager.instance.GetCharacterData ((CharacterType)i);
			charactersUI[i].displayName.text =  CharacterManager.GetCharacterName ((CharacterType)i);  
			charactersUI[i].selected.gameObject.SetActive (false);
			charactersUI[i].locked.gameObject.SetActive (false);
			// The portrait sprite name is the type name in lower case plus "_" and the active
			// variant. Variant 1 of a type named "Abc" gives "abc_1".
			charactersUI[i].spriteCharImage.spriteName = chardata.type.ToString().ToLower() + "_" + chardata.CurrentActive;
			// The browsed card shows its profile, frame and a 0.1 s scale tween to 1.2. All other
			// cards are collapsed and scaled back to 1 in the else branch.
			if (i == selectedCharacter) {

				charactersUI[i].characterProfileHolder.transform.parent.gameObject.SetActive (true);
				if(charactersUI[i].objSelectionFrame != null)
					charactersUI[i].objSelectionFrame.SetActive(true);
				if(charactersUI[i].objCharacter != null)
					TweenScale.Begin(charactersUI[i].objCharacter, 0.1f,new Vector3(1.2f,1.2f));
				// Both calls read the browsed variant's data, so they must run before the
				// description and lock icons below.
				UpdateLinkedPowerUpDetails (i, chardata, selectedSubCharacter);
				UpdateCharacterProfile (i, chardata);
				//we show description as per the subchar selected
				UnlockingMethod method = chardata.unlockBy;
				// The browsed variant's unlock method decides whether the token progress bar is
				// shown.
				if(selectedSubCharacter > 0)
				{
					method = chardata.subCharacter [selectedSubCharacter-1].unlockBy;
				}
				// The description key is "Character_{i+1}_{variant}". The first character with
				// variant 2 uses "Character_1_2".
				charactersUI[i].description.text = Globals.GetText("Character_"+(i+1)  + "_"  + selectedSubCharacter); 
				switch(method)
				{
					case UnlockingMethod.NONE:
						charactersUI[i].objTokenProgress.gameObject.SetActive(false);
						break;
					
					case UnlockingMethod.IAP:
					    charactersUI[i].objTokenProgress.gameObject.SetActive(false);
						break;

					case UnlockingMethod.Subscription:
						charactersUI[i].objTokenProgress.gameObject.SetActive(false);
						break;
					
					case UnlockingMethod.GrindCurrency:
						// Token progress appears only for the base variant of a currency-unlocked
						// character that needs at least one token. Variants and IAP or
						// subscription unlocks never show it.
						if(selectedSubCharacter == 0 && chardata.ReqCharToken >0)
						{
							charactersUI[i].objTokenProgress.gameObject.SetActive(true);
							UpdateCharacterProgressBar(i,chardata);

						}else
						{
							charactersUI[i].objTokenProgress.gameObject.SetActive(false);
						}
					break;
					
					case UnlockingMethod.PremiumCurrency:
						if(selectedSubCharacter == 0 && chardata.ReqCharToken >0)
						{
							charactersUI[i].objTokenProgress.gameObject.SetActive(true);
							UpdateCharacterProgressBar(i,chardata);
						}	
						else
						{
							charactersUI[i].objTokenProgress.gameObject.SetActive(false);
						}
						break;
				}
				//if hardcoded that this character is not to be unlocked, we do that here
				if(chardata.comingSoon)
				{
					charactersUI[i].description.text = Globals.GetText("Coming_Soon");			
				}
				
				//the cap is shown only if the selected character is not obtained thru IAP
				if(!chardata.UnlockByIAP)
				{
					charactersUI[i].cap.SetActive(true);
				}else
				{
					charactersUI[i].cap.SetActive(false);
				}		
				// There are exactly three variant frames. The one matching selectedSubCharacter
				// gets the selected sprite and the rest get the deselected one.
				for (int variant = 0; variant < 3;variant++)
				{
					if (variant == selectedSubCharacter) {
						charactersUI[i].spriteFrame [variant].spriteName = "Me_select";
					} else {
						charactersUI[i].spriteFrame [variant].spriteName = "Me_Deselect";
					}
				}
				// Lock icon 0 follows the base character. Icons 1 and 2 follow subCharacter[0] and
				// subCharacter[1], so each character needs at least two sub-character entries.
				if (chardata.bIsUnlocked)
					charactersUI [i].objLock [0].SetActive (false);
				else
					charactersUI [i].objLock [0].SetActive (true);

				if (chardata.subCharacter [0].bIsUnlocked)
					charactersUI [i].objLock [1].SetActive (false);
				else
					charactersUI [i].objLock [1].SetActive (true);

				if (chardata.subCharacter [1].bIsUnlocked)
					charactersUI [i].objLock [2].SetActive (false);
				else
					charactersUI [i].objLock [2].SetActive (true);

				// The character model's material is switched to the browsed variant.
				charactersUI [i].materialSwaper.SwapMaterial (selectedSubCharacter);

			} else {
				charactersUI [i].characterProfileHolder.transform.parent.gameObject.SetActive (false);
				if(charactersUI[i].objSelectionFrame != null)
					charactersUI[i].objSelectionFrame.SetActive(false);
				if(charactersUI[i].objCharacter != null)
					charactersUI[i].objCharacter.transform.localScale = Vector3.one;
			}

			//check is the character is already selected, if so adding the status
			if(i == (int)CharacterManager.instance.CurrentSelChar )
			{
				// This badge marks the equipped character, which may differ from the card being
				// browsed.
				charactersUI[i].selected.gameObject.SetActive(true);
			}

			// The lock badge uses the single-argument IsCharacterUnlocked overload, checked per
			// character type.
			if (!CharacterManager.instance.IsCharacterUnlocked ((CharacterType)i)) {
				charactersUI[i].locked.gameObject.SetActive(true);
			}
		}
		// The select button is redrawn once, after every card has been updated.
		UpdateSelectbutton();
	}

	/// <summary>
	/// Update all the character cards
	/// </summary>
	void UpdateAllCharacterProfiles()
	{
		// Sets the coming-soon look of every card. Start calls it so cards not yet browsed still
		// show the right state.
		for(int i = 0;i < charactersUI.Count;i++)
		{
			UpdateCharacterProfile (i, CharacterManager.instance.GetCharacterData ((CharacterType)i));
		}
	}


	/// <summary>
	/// Updates the character profile card.
	/// </summary>
	/// <param name="i">Index</param>
	/// <param name="chardata">Chardata.</param>
	void UpdateCharacterProfile(int i, Character chardata)
	{
		// A coming-soon card hides its profile and shows the patch and greyed image. Any other
		// card does the reverse.
		if (chardata.comingSoon) {
			charactersUI [i].characterProfileHolder.gameObject.SetActive (false);
			charactersUI [i].comingSoonPatch.gameObject.SetActive (true);
			charactersUI [i].greyedImage.gameObject.SetActive (true);
		} else {
			charactersUI [i].characterProfileHolder.gameObject.SetActive (true);
			if (charactersUI [i].comingSoonPatch) {
				charactersUI [i].comingSoonPatch.gameObject.SetActive (false);
			}
			charactersUI [i].greyedImage.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// progress bar to show whehter we have the count of tokens we want to unlock the current character profile
	/// </summary>
	/// <param name="i">index</param>
	/// <param name="chardata">data</param>
	void UpdateCharacterProgressBar(int i,Character chardata)
	{
		// Once the character is unlocked the bar always reads full, as required/required, whatever
		// was collected.
		if(CharacterManager.instance.IsCharacterUnlocked((CharacterType)i))
		{
			charactersUI[i].progressLabel.text = chardata.ReqCharToken + "/" + chardata.ReqCharToken;
		}else
		{
			// Otherwise it shows collected over required tokens, such as "4/10".
			charactersUI[i].progressLabel.text = chardata.CollectedTokens+ "/" + chardata.ReqCharToken;
		}
	}
	#endregion


	/// <summary>
	/// just to show the powerups card if any on the character card
	/// </summary>
	/// <param name="i">The index.</param>
	void UpdateLinkedPowerUpDetails(int i, Character chardata,int subtype)
	{
		// The linked powerup comes from the browsed variant. Variant 0 uses the character's own
		// field and variant n uses subCharacter[n - 1].
		PowerUpTypes type = chardata.LinkedPowerup;
		if(subtype > 0)
		{
			type = chardata.subCharacter[subtype-1].LinkedPowerup;
		}

		// With no linked powerup the notification and the powerup image's parent are hidden.
		if(type != PowerUpTypes.None)
		{
			charactersUI[i].notification.SetActive(true);
            charactersUI[i].powerupImage.transform.parent.gameObject.SetActive(true); 
			string labelId = GetPowerupLabelId(type);
			if (DataManager.instance.getLanguage () == LanguageSelectionType.Hindi) 
			{
				string powerupName = Globals.GetEnglishText (labelId);
				charactersUI[i].powerupDesc.bitmapFont = GameManager.instance.English_Font ;
				// In Hindi the text is built from English strings in the English font. The format
				// argument ends the outer NGUI colour tag, wraps the powerup name in a second
				// colour tag, and reopens the first colour for the rest of the sentence.
				charactersUI[i].powerupDesc.text = string.Format("[424F7BFF]" +  Globals.GetEnglishText("powerup_desc") +  "[-]","[-] " + "[FE7400FF]" + powerupName + "[-]" + " [424F7BFF]");
			}
			else
			{
				string powerupName = Globals.GetText (labelId);
				charactersUI[i].powerupDesc.text =  string.Format("[424F7BFF]" +  Globals.GetText("powerup_desc") +  "[-]","[-] " + "[FE7400FF]"  + powerupName + "[-]" +" [424F7BFF]") ;
			}	
			// The sprite comes from GetSpriteNameForPowerup, which returns an empty name for types
			// it doesn't list.
			charactersUI[i].powerupImage.spriteName = GetSpriteNameForPowerup(type);
		}else
		{
			charactersUI[i].notification.SetActive(false);
            charactersUI[i].powerupImage.transform.parent.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Selects the character by the active character for current panel
	/// </summary>
	public void SelectCharacter()
	{
		// Plays the click sound when sound effects are on, then either unlocks or equips the
		// browsed character variant.
		if (DataManager.instance.getSFXState ()) {
			AudioManager.instance.playSoundEffect (SoundEffects.ButtonPress);	 
		}
		//if we haven't unlocked the current char,unlock him, otherwise select him
		if( !CharacterManager.instance.IsCharacterUnlocked((CharacterType)selectedCharacter,selectedSubCharacter))
		{
			// A locked variant is handled by its own unlock method. A successful unlock does not
			// equip it, so a second select is needed to make it active.
			Character chardata = CharacterManager.instance.GetCharacterData((CharacterType)selectedCharacter);

			UnlockingMethod method = chardata.unlockBy;
			if(selectedSubCharacter > 0)
			{
				method = chardata.subCharacter [selectedSubCharacter-1].unlockBy;
			}
			switch(method)
			{
				case UnlockingMethod.NONE:
					break;
				case UnlockingMethod.IAP:
					// Both store-backed methods check reachability first and show the no-network
					// popup without starting anything.
					if( Application.internetReachability == NetworkReachability.NotReachable )
					{
						NoInternetOnPurchase();
						return;
					}
					string productId = CharacterManager.instance.GetProductId((CharacterType)selectedCharacter, selectedSubCharacter);
					// The blocker popup is raised before the non-consumable purchase starts. The
					// result arrives through IAPManager's completion event, which OnPurchase
					// handles.
					GUIManager.instance.EnableBlockerPopup(true);
					IAPManager.Instance.PurchaseIAPItem(productId,
						RGPlugins.Billing.RGPurchaseType.NON_CONSUMABLE, "");
					break;
				case UnlockingMethod.GrindCurrency:
					// Coin unlock: the price comes from CharacterManager for this character and
					// variant. The coins are deducted before the variant is marked unlocked, then
					// the label is animated and the card rebuilt.
					int unlockAmt = CharacterManager.instance.GetCharacterUnlockAmount((CharacterType)selectedCharacter, selectedSubCharacter);
					if(DataManager.instance.GetTotalCoins() >= unlockAmt)
					{
						DataManager.instance.adjustTotalCoins(-unlockAmt);
						CharacterManager.instance.SetCharacterUnlocked((CharacterType)selectedCharacter, selectedSubCharacter);
						CoinUpdate();
						UpdateCharacterPanelInfo();
					}else
					{
						GUIManager.instance.CallBack_Object = GUIManager.instance.specialPowerUpPanel;
                        int deficit = (unlockAmt - DataManager.instance.GetTotalCoins());
                        GUIManager.instance.ShowInsufficientCurrencyPopup(InsufficientType.Coins, deficit);
					}
					break;
				case UnlockingMethod.PremiumCurrency:
					int unlockAmtPremium = CharacterManager.instance.GetCharacterUnlockAmount((CharacterType)selectedCharacter, selectedSubCharacter);
					// Premium unlock spends the revive count as tokens, and a shortfall opens the
					// popup with InsufficientType.Tokens.
					if(DataManager.instance.GetReviveCount() >= unlockAmtPremium)
					{
						DataManager.instance.UpdateReviveCount(-unlockAmtPremium);
						CharacterManager.instance.SetCharacterUnlocked((CharacterType)selectedCharacter, selectedSubCharacter);
						TokenUpdate();
						UpdateCharacterPanelInfo();
					}else
					{
						GUIManager.instance.CallBack_Object = GUIManager.instance.specialPowerUpPanel;
                        int deficit = unlockAmtPremium - DataManager.instance.GetReviveCount();
                        GUIManager.instance.ShowInsufficientCurrencyPopup(InsufficientType.Tokens, deficit);
					}			
			break;

				case UnlockingMethod.Subscription:
					if( Application.internetReachability == NetworkReachability.NotReachable )
					{
						NoInternetOnPurchase();
						return;
					}
					// Subscription unlocks only open the subscription popup here. Nothing is
					// unlocked locally.
					GUIManager.instance.ShowSubscriptionPopup ();
				break;
			}
		} else
        {
			//for any character selected, we update the current select subchar to that and write it into the data
			CharacterManager.instance.CurrentSelChar = (CharacterType)selectedCharacter;
			Character chardata = CharacterManager.instance.GetCharacterData((CharacterType)selectedCharacter);
			// The browsed variant becomes the character's CurrentActive and is written out through
			// WriteCutomizationData.
			chardata.CurrentActive = selectedSubCharacter;
			CharacterManager.instance.WriteCutomizationData((CharacterType)selectedCharacter);


			// An analytics select_content event is sent with the tab name and the character's
			// English name.
			FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_select_content(activePanel.ToString (), CharacterManager.GetCharacterNameInEnglish((CharacterType)selectedCharacter).ToString());

            UpdateCharacterPanelInfo();
			// The card is rebuilt first. Then the narrative, the active character in GameManager
			// and the powerup spawn frequency are refreshed from the newly equipped character.
			NarrativeManager.instance.InitializeNarrative ();
			GameManager.instance.UpdateActiveCharacter();

			// The spawn settings use the linked powerup and frequency that CharacterManager
			// reports for the equipped character.
			InfiniteObjectManager.instance.SetPowerupFrequency (CharacterManager.instance.GetLinkedPowerup(CharacterManager.instance.CurrentSelChar),CharacterManager.instance.GetPowerupFrequency(CharacterManager.instance.CurrentSelChar));

        }
	}
	public void OnTapPowerup()
	{
        // Shows the notification object on the browsed character's card. selectedCharacter must be
        // a valid index into charactersUI.
        charactersUI[selectedCharacter].notification.gameObject.SetActive(true);
	}
}
