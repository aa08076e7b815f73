using UnityEngine;

/// <summary>
/// The character-selection screen: one character at a time, browsed with the arrows, with its price
/// or "selected" mark; the purchase button buys it for coins, or selects it when it is owned.
/// The index is the LittleKrishnaManager.Character value, which is also DataManager's character index.
/// </summary>
public class CharacterSelectionPanel : MonoBehaviour
{
    public static CharacterSelectionPanel Instance;

    public int CurrentCharIndex = 0;

    /// <summary>One display model per character, in LittleKrishnaManager.Character order.</summary>
    public GameObject[] characterModels;
    public string[] characterNames;

    public UILabel nameLabel;
    public UILabel priceLabel;
    public GameObject selectedMark;

    public GUIClickEventReceiver purchaseButton;
    public GUIClickEventReceiver leftArrow;
    public GUIClickEventReceiver rightArrow;
    public GUIClickEventReceiver backButton;

    private static readonly ClickType[] purchaseClickTypes =
    {
        ClickType.OnClickKrishna_Purchase,
        ClickType.OnClickKrishna_Warrior_Purchase,
        ClickType.OnClickKrishna_Mighty_Purchase,
        ClickType.OnClickKrishna_Supreme_Purchase,
        ClickType.OnClickRadha_Purchase,
        ClickType.OnClickWarrior_Purchase
    };

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        Instance = this;
        if (leftArrow != null) leftArrow.clickType = ClickType.OnClickLeftArrow;
        if (rightArrow != null) rightArrow.clickType = ClickType.OnClickRightArrow;
        if (backButton != null) backButton.clickType = ClickType.BackFromCharacterSelection;
        SetCharacter(LittleKrishnaManager.Instance.currentcharacter);
    }

    private int CharacterCount
    {
        get { return characterModels != null && characterModels.Length > 0 ? characterModels.Length : purchaseClickTypes.Length; }
    }

    public void OnClickRightArrow()
    {
        SetCharacter((LittleKrishnaManager.Character)((CurrentCharIndex + 1) % CharacterCount));
    }

    public void OnClikcLeftArrow()
    {
        SetCharacter((LittleKrishnaManager.Character)((CurrentCharIndex - 1 + CharacterCount) % CharacterCount));
    }

    /// <summary>Shows the given character: its model, name, price or selected mark, and purchase button.</summary>
    public void SetCharacter(LittleKrishnaManager.Character character)
    {
        CurrentCharIndex = (int)character;
        DataManager.instance.SetHighLightedCharacter(CurrentCharIndex);

        if (characterModels != null)
        {
            for (int i = 0; i < characterModels.Length; i++)
            {
                if (characterModels[i] != null)
                {
                    characterModels[i].SetActive(i == CurrentCharIndex);
                }
            }
        }
        if (nameLabel != null)
        {
            nameLabel.text = characterNames != null && CurrentCharIndex < characterNames.Length ? characterNames[CurrentCharIndex] : character.ToString();
        }

        int cost = DataManager.instance.getCharacterCost(CurrentCharIndex);
        bool owned = cost == -1;
        bool selected = owned && DataManager.instance.getSelectedCharacter() == CurrentCharIndex;
        if (priceLabel != null)
        {
            priceLabel.gameObject.SetActive(!owned);
            priceLabel.text = cost.ToString();
        }
        if (selectedMark != null)
        {
            selectedMark.SetActive(selected);
        }
        if (purchaseButton != null)
        {
            purchaseButton.gameObject.SetActive(!selected);
            if (CurrentCharIndex >= 0 && CurrentCharIndex < purchaseClickTypes.Length)
            {
                purchaseButton.clickType = purchaseClickTypes[CurrentCharIndex];
            }
        }
    }

    /// <summary>
    /// Buys the character for coins (or selects it when owned: a cost of -1) and makes it the one
    /// played; too few coins opens the not-enough-coins popup with the shortfall.
    /// </summary>
    public void OnClick(LittleKrishnaManager.Character character)
    {
        int index = (int)character;
        int cost = DataManager.instance.getCharacterCost(index);
        if (cost != -1)
        {
            if (DataManager.instance.GetTotalCoins() < cost)
            {
                GUIManager.instance.ShowInsufficientCurrencyPopup(InsufficientType.Coins, cost - DataManager.instance.GetTotalCoins(), false);
                return;
            }
            DataManager.instance.adjustTotalCoins(-cost);
            DataManager.instance.purchaseCharacter(index);
        }
        DataManager.instance.setSelectedCharacter(index);
        LittleKrishnaManager.Instance.SetCharacter(character);
        SetCharacter(character);
    }
}
