/*
 * Shows the level-up reward popup. On enable it fills the level, score-multiplier and bonus-coin
 * labels from DataManager and LevelUpManager. On continue, from the button or the back key, it
 * closes itself. It then either shows the badge-unlock screen for the first threshold reached
 * whose badge is not yet awarded, or unpauses and shows the level-up state.
 */
using UnityEngine;

public class LevelUpPopup : MonoBehaviour
{
    public UILabel CurrentLevel;
    public UILabel ScoreMultiplier;
    public UILabel RewardAmount;

    void Start()
    {
    }

    void OnEnable()
    { 
        // Displays the stored progression level plus two; the multiplier uses the same value
        // clamped to 0..30. Example: a stored level of 33 shows "35" and "X30".
        CurrentLevel.text = (DataManager.instance.GetProgressionLevel() + 2).ToString();
        ScoreMultiplier.text = "X" + Mathf.Clamp(DataManager.instance.GetProgressionLevel() + 2, 0, 30).ToString();
        RewardAmount.text = LevelUpManager.instance.GetBonusCoinsForCurrentLevel().ToString();
    }

    public void OnClickContinue()
    {
           Debug.LogError("OnClickContinue().............!");
        GUIManager.instance.ShowLevelUpPopup(false);
        // Thresholds are tested against the stored level plus one, from lowest to highest, and at
        // most one badge is awarded per click. Example: at stored level 60 with no badges, the
        // bronze branch wins and silver waits for a later level-up.
        if (DataManager.instance.GetProgressionLevel() + 1 >= 25 && !DataManager.instance.GetBronzebadge())
        {
            GUIManager.instance.showGUI(GUIState.BadgeUnlock);
            DataManager.instance.SetBronzeBadge(true);
        }
        else if (DataManager.instance.GetProgressionLevel() + 1 >= 50 && !DataManager.instance.GetSilverbadge())
        {
            GUIManager.instance.showGUI(GUIState.BadgeUnlock);
            DataManager.instance.SetSilverBadge(true);
        }
        else if (DataManager.instance.GetProgressionLevel() + 1 >= 75 && !DataManager.instance.GetGoldbadge())
        {
            GUIManager.instance.showGUI(GUIState.BadgeUnlock);
            DataManager.instance.SetGoldBadge(true);
        }
        else if (DataManager.instance.GetProgressionLevel() + 1 >= 100 && !DataManager.instance.GetPlatinumbadge())
        {
            GUIManager.instance.showGUI(GUIState.BadgeUnlock);
            DataManager.instance.SetPlatinumBadge(true);
        }
        else
        {
            GUIManager.instance.TogglePauseMenu(false);
            GUIManager.instance.showGUI(GUIState.LevelUp);
        }
    }

    public void OnClick()
    {
        Debug.Log("Here in Back key presse............OnClick()..........!");
        OnClickContinue();
    }
}
