using UnityEngine;

/// <summary>
/// The results screen at the end of a run: score, distance, the coins and tokens picked up, the coin
/// total and the free coins won by the double-coins video, with the chosen character standing beside
/// them.
/// </summary>
public class EndGamePanel : MonoBehaviour
{
    /// <summary>Coins added for free on this results screen (the double-coins video); 0 until then.</summary>
    public static int FreeCoinCount = 0;

    public UILabel scoreLabel;
    public UILabel distanceLabel;
    public UILabel coinsLabel;
    public UILabel tokensLabel;
    public UILabel totalCoinsLabel;
    public UILabel freeCoinsLabel;

    public GUIClickEventReceiver restartButton;
    public GUIClickEventReceiver mainMenuButton;
    public GUIClickEventReceiver storeButton;
    public GUIClickEventReceiver doubleCoinsButton;
    public GUIClickEventReceiver shareButton;

    /// <summary>One display model per character, in the selected-character index order.</summary>
    public GameObject[] characterModels;
    /// <summary>The stand the models sit on; it is what EnableCharacter returns when no model matches.</summary>
    public GameObject characterStand;

    void OnEnable()
    {
        if (restartButton != null) restartButton.clickType = ClickType.Restart;
        if (mainMenuButton != null) mainMenuButton.clickType = ClickType.MainMenu;
        if (storeButton != null) storeButton.clickType = ClickType.StoreFromEndGameScreen;
        if (doubleCoinsButton != null) doubleCoinsButton.clickType = ClickType.DoubleCoinEndGame;
        if (shareButton != null) shareButton.clickType = ClickType.facebook;

        UpdateResults();
        EnableCharacter();
    }

    /// <summary>Fills the labels from the run's values; called again when the free coins change.</summary>
    public void UpdateResults()
    {
        if (scoreLabel != null)
        {
            scoreLabel.text = DataManager.instance.getScore(true).ToString();
        }
        if (distanceLabel != null && InfiniteObjectGenerator.instance != null)
        {
            distanceLabel.text = ((int)InfiniteObjectGenerator.instance.CurrentMovingDistance).ToString();
        }
        if (coinsLabel != null)
        {
            coinsLabel.text = DataManager.instance.getLevelCoins().ToString();
        }
        if (tokensLabel != null)
        {
            tokensLabel.text = DataManager.instance.levelPremiumCoins.ToString();
        }
        if (totalCoinsLabel != null)
        {
            totalCoinsLabel.text = DataManager.instance.GetTotalCoins().ToString();
        }
        if (freeCoinsLabel != null)
        {
            freeCoinsLabel.gameObject.SetActive(FreeCoinCount > 0);
            freeCoinsLabel.text = "+" + FreeCoinCount;
        }
        // The coins can be doubled once per results screen.
        if (doubleCoinsButton != null)
        {
            doubleCoinsButton.gameObject.SetActive(FreeCoinCount == 0 && DataManager.instance.getLevelCoins() > 0);
        }
    }

    /// <summary>Shows the selected character's model (the others hidden) and returns it.</summary>
    public GameObject EnableCharacter()
    {
        GameObject shown = null;
        if (characterStand == null)
        {
            // The caller switches the returned object off (behind the rate-us popup), so it must
            // never be the panel itself.
            characterStand = new GameObject("CharacterStand");
            characterStand.transform.parent = transform;
        }
        characterStand.SetActive(true);
        if (characterModels == null)
        {
            return characterStand;
        }
        int selected = DataManager.instance.getSelectedCharacter();
        for (int i = 0; i < characterModels.Length; i++)
        {
            if (characterModels[i] == null)
            {
                continue;
            }
            bool isSelected = i == selected;
            characterModels[i].SetActive(isSelected);
            if (isSelected)
            {
                shown = characterModels[i];
            }
        }
        return shown != null ? shown : characterStand;
    }
}
