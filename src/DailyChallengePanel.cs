using UnityEngine;

/// <summary>
/// The daily-challenge screen: the day's word, one slot a letter. A letter collected in its place
/// shows in m_LetterColor, the others in m_TintColor (the same colours the run's letter grid uses).
/// When the whole word is collected the reward can be claimed (DailyChallengeReward).
/// </summary>
public class DailyChallengePanel : MonoBehaviour
{
    public Color m_TintColor = new Color(0.5f, 0.5f, 0.5f, 1f);
    public Color m_LetterColor = new Color(1f, 0.8f, 0f, 1f);

    /// <summary>The letter slots, left to right; slots beyond the word's length are hidden.</summary>
    public UILabel[] letterLabels;
    public UILabel progressLabel;
    public GUIClickEventReceiver backButton;
    public DailyChallengeReward reward;

    void OnEnable()
    {
        if (backButton != null) backButton.clickType = ClickType.BackFromDailyChallenge;
        UpdatePanel();
    }

    public void UpdatePanel()
    {
        string word = GameManager.instance.GetDailyChallengeWord();
        string picked = DataManager.instance.GetActiveDailyChallengePickedUpWord();
        if (word == null) word = string.Empty;
        if (picked == null) picked = string.Empty;

        if (letterLabels != null)
        {
            for (int i = 0; i < letterLabels.Length; i++)
            {
                if (letterLabels[i] == null)
                {
                    continue;
                }
                bool inWord = i < word.Length;
                letterLabels[i].gameObject.SetActive(inWord);
                if (!inWord)
                {
                    continue;
                }
                letterLabels[i].text = word[i].ToString();
                bool collected = i < picked.Length && picked[i] == word[i];
                letterLabels[i].color = collected ? m_LetterColor : m_TintColor;
            }
        }
        if (progressLabel != null)
        {
            progressLabel.text = Mathf.Min(picked.Length, word.Length) + "/" + word.Length;
        }
        if (reward != null)
        {
            reward.UpdateState();
        }
    }
}
