using UnityEngine;
using System;

/// <summary>
/// The daily challenge's reward: once the day's word is complete, a mystery box that can be claimed
/// once for that word on that day. The box opens on the mystery-box screen and returns here.
/// </summary>
public class DailyChallengeReward : MonoBehaviour
{
    public static DailyChallengeReward instance;

    private const string CLAIMED_KEY = "DailyChallengeRewardClaimed";

    public GUIClickEventReceiver claimButton;
    public GameObject claimedMark;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        instance = this;
        if (claimButton != null) claimButton.clickType = ClickType.OnDailyChallengeRewardClick;
        UpdateState();
    }

    private static string TodayKey()
    {
        return GameManager.instance.GetDailyChallengeWord() + "|" + DateTime.Now.ToString("yyyyMMdd");
    }

    private bool IsWordComplete()
    {
        string word = GameManager.instance.GetDailyChallengeWord();
        string picked = DataManager.instance.GetActiveDailyChallengePickedUpWord();
        return !string.IsNullOrEmpty(word) && picked != null && picked.Length >= word.Length;
    }

    private bool IsClaimed()
    {
        return PlayerPrefs.GetString(CLAIMED_KEY, string.Empty) == TodayKey();
    }

    /// <summary>The claim button shows once the word is complete and the reward not yet taken.</summary>
    public void UpdateState()
    {
        bool claimed = IsClaimed();
        if (claimButton != null)
        {
            claimButton.gameObject.SetActive(IsWordComplete() && !claimed);
        }
        if (claimedMark != null)
        {
            claimedMark.SetActive(claimed);
        }
    }

    public void OnDailyChallengeRewardClick()
    {
        if (!IsWordComplete() || IsClaimed())
        {
            UpdateState();
            return;
        }
        PlayerPrefs.SetString(CLAIMED_KEY, TodayKey());
        PlayerPrefs.Save();
        DataManager.instance.SetNumOfMysteryBoxCollected(DataManager.instance.GetNumOfMysteryBoxCollected() + 1);

        MysteryBoxTimer.m_mysteryboxSource = MysteryBoxTimer.MysteryBoxSource.NONE;
        MysteryBox.m_transitionfrom = GUIState.DailyChallenge;
        MysteryBox.m_ChestSource = MysteryBox.eChestSource.DAILY_CHALLENGE_BOX;
        UpdateState();
        GUIManager.instance.ShowMysteryBoxPanel();
    }
}
