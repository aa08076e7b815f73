using UnityEngine;

/// <summary>
/// The missions screen: the three active missions with their state and a skip button each, the
/// player's level, coins and tokens. Opened from the main menu, or popped up at the end of a run
/// (_Source INGAME), in which case its back and next buttons run the end-of-run flow.
/// </summary>
public class MissionCompletePanel : MonoBehaviour
{
    public enum eSourceType
    {
        MAINMENU,
        INGAME
    }

    public static MissionCompletePanel instance;
    public static eSourceType _Source = eSourceType.MAINMENU;

    /// <summary>True while the panel is showing as the end-of-run popup.</summary>
    public bool popped = false;

    public UILabel[] missionLabels = new UILabel[3];
    public GameObject[] missionTicks = new GameObject[3];
    public GUIClickEventReceiver[] skipButtons = new GUIClickEventReceiver[3];
    public UILabel[] skipCostLabels = new UILabel[3];

    public UILabel levelLabel;
    public UILabel coinsLabel;
    public UILabel tokensLabel;

    public GUIClickEventReceiver nextButton;
    public GUIClickEventReceiver backButton;

    private static readonly ClickType[] skipClickTypes = { ClickType.BuyMission1, ClickType.BuyMission2, ClickType.BuyMission3 };

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        instance = this;
        popped = _Source == eSourceType.INGAME;
        for (int i = 0; i < skipButtons.Length && i < skipClickTypes.Length; i++)
        {
            if (skipButtons[i] != null)
            {
                skipButtons[i].clickType = skipClickTypes[i];
            }
        }
        if (nextButton != null) nextButton.clickType = ClickType.MissionCompletionNextButton;
        if (backButton != null) backButton.clickType = ClickType.BackFromMissionCompletePanel;
        UpdateData();
    }

    /// <summary>Refreshes every mission row, the level and the balances.</summary>
    public void UpdateData()
    {
        int skipCost = GUIManager.instance.GetSkipCost();
        for (int i = 0; i < missionLabels.Length; i++)
        {
            bool hasMission = MissionManager.instance != null && MissionManager.instance.activeMissions != null
                && i < MissionManager.instance.activeMissions.Count && MissionManager.instance.activeMissions[i] != null;
            bool completed = hasMission && MissionManager.instance.activeMissions[i].isCompleted;

            if (missionLabels[i] != null)
            {
                missionLabels[i].text = hasMission ? MissionManager.instance.activeMissions[i].description : string.Empty;
            }
            if (i < missionTicks.Length && missionTicks[i] != null)
            {
                missionTicks[i].SetActive(completed);
            }
            // A mission can be skipped for coins while it is still open.
            if (i < skipButtons.Length && skipButtons[i] != null)
            {
                skipButtons[i].gameObject.SetActive(hasMission && !completed);
            }
            if (i < skipCostLabels.Length && skipCostLabels[i] != null)
            {
                skipCostLabels[i].text = skipCost.ToString();
            }
        }
        if (levelLabel != null)
        {
            levelLabel.text = (DataManager.instance.GetProgressionLevel() + 1).ToString();
        }
        CoinUpdate();
        TokenUpdate();
    }

    public void CoinUpdate()
    {
        if (coinsLabel != null)
        {
            coinsLabel.text = DataManager.instance.GetTotalCoins().ToString();
        }
    }

    public void TokenUpdate()
    {
        if (tokensLabel != null)
        {
            tokensLabel.text = DataManager.instance.GetReviveCount().ToString();
        }
    }

    /// <summary>After a mission is completed here: a level reached shows the level-up popup.</summary>
    public void GoToLevelUp()
    {
        UpdateData();
        if (MissionManager.instance.IsLevelUp())
        {
            GUIManager.instance.ShowLevelUpPopup(true);
        }
    }

    /// <summary>Leaves the end-of-run popup state: the panel then behaves as opened from the menu.</summary>
    public void ClosePoppedUpState()
    {
        popped = false;
        _Source = eSourceType.MAINMENU;
    }
}
