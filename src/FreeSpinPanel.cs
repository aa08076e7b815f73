using UnityEngine;

/// <summary>
/// The spin-wheel screen. One free spin every 12 hours (SpinWheelTimer): the wheel picks a slot by
/// the slots' weights (SpinWheelData), turns to it, and the slot's reward is credited and shown in the
/// reward panel. Between free spins the spin button gives way to the time left.
/// </summary>
public class FreeSpinPanel : MonoBehaviour
{
    public static FreeSpinPanel instance;

    public SpinWheel m_spinWheelHandler;
    public SpinWheelData spinWheelData;
    public GameObject rewardPanel;
    public UILabel rewardLabel;
    public UISprite rewardSprite;
    public GUIClickEventReceiver rewardContinueButton;
    public GUIClickEventReceiver backButton;
    public GameObject spinButton;
    public UILabel timerLabel;

    /// <summary>The reward of the last spin.</summary>
    public PowerUpDataManager.eRewardType CurrentReward = PowerUpDataManager.eRewardType.NONE;

    void Awake()
    {
        instance = this;
        if (spinWheelData == null)
        {
            // The slots are shipped as JSON in Resources (SpinWheelData: { "Data": [ {RewardType, Quantity, Probablity} ] }).
            TextAsset slots = Resources.Load("SpinWheelData", typeof(TextAsset)) as TextAsset;
            spinWheelData = ScriptableObject.CreateInstance<SpinWheelData>();
            if (slots != null)
            {
                JsonUtility.FromJsonOverwrite(slots.text, spinWheelData);
            }
        }
    }

    void OnEnable()
    {
        instance = this;
        SpinWheel.OnSpinOver += OnSpinOver;
        if (rewardContinueButton != null) rewardContinueButton.clickType = ClickType.OnClickSpinPanelReward;
        if (backButton != null) backButton.clickType = ClickType.BackFromFreeSpin;

        int[] weights = new int[spinWheelData.Data.Count];
        for (int i = 0; i < weights.Length; i++)
        {
            weights[i] = spinWheelData.Data[i].Probablity;
        }
        m_spinWheelHandler.InitializeSpinWheel(weights);
        if (rewardPanel != null)
        {
            rewardPanel.SetActive(false);
        }
        UpdateSpinState();
    }

    void OnDisable()
    {
        SpinWheel.OnSpinOver -= OnSpinOver;
    }

    void Update()
    {
        UpdateSpinState();
    }

    /// <summary>The spin button while a free spin is there, else the time left until the next.</summary>
    private void UpdateSpinState()
    {
        // Reading RemainingTime refreshes bIsFreeSpinAvail.
        string remaining = SpinWheelTimer.Instance.RemainingTime;
        bool free = SpinWheelTimer.Instance.bIsFreeSpinAvail;
        bool spinning = m_spinWheelHandler != null && m_spinWheelHandler.bIsSpinning;
        if (spinButton != null && spinButton.activeSelf != (free && !spinning))
        {
            spinButton.SetActive(free && !spinning);
        }
        if (timerLabel != null)
        {
            timerLabel.gameObject.SetActive(!free && !spinning);
            timerLabel.text = remaining;
        }
    }

    /// <summary>The spin button: spends the free spin (the 12 hours start now) and turns the wheel.</summary>
    public void OnClickSpin()
    {
        if (m_spinWheelHandler.bIsSpinning || spinWheelData.Data.Count == 0)
        {
            return;
        }
        // Reading RemainingTime refreshes bIsFreeSpinAvail.
        string remaining = SpinWheelTimer.Instance.RemainingTime;
        if (!SpinWheelTimer.Instance.bIsFreeSpinAvail)
        {
            GameManager.instance.ShowToastmsg("Next free spin in " + remaining);
            return;
        }
        SpinWheelTimer.Instance.SetSpinTime();
        if (DataManager.instance.getSFXState())
        {
            AudioManager.instance.playSoundEffect(SoundEffects.SpinWheelSound);
        }
        m_spinWheelHandler.Spin();
        UpdateSpinState();
    }

    /// <summary>The wheel stopped on slot index: its reward is credited and shown.</summary>
    private void OnSpinOver(int index)
    {
        if (index < 0 || index >= spinWheelData.Data.Count)
        {
            return;
        }
        SlotData slot = spinWheelData.Data[index];
        CurrentReward = slot.RewardType;
        GiveReward(slot.RewardType, slot.Quantity);

        if (rewardLabel != null)
        {
            rewardLabel.text = slot.Quantity + " " + FirebaseAnalyticsManager.SharedInstance.GetRewardName(slot.RewardType);
        }
        if (rewardSprite != null)
        {
            rewardSprite.spriteName = slot.RewardType.ToString();
        }
        if (rewardPanel != null)
        {
            InfiniteRunnerStarterPackUtility.ActiveRecursively(rewardPanel.transform, true);
        }
        UpdateSpinState();
    }

    private void GiveReward(PowerUpDataManager.eRewardType type, int quantity)
    {
        GameRewards rewards = GameRewards.Instance;
        switch (type)
        {
            case PowerUpDataManager.eRewardType.COINS: rewards.CoinsReward(quantity); break;
            case PowerUpDataManager.eRewardType.PREMIUM_CURRENCY: rewards.ReviveReward(quantity); break;
            case PowerUpDataManager.eRewardType.HEADSTART: rewards.HeadStartReward(quantity); break;
            case PowerUpDataManager.eRewardType.MEGAHEADSTART: rewards.MegaHeadStartReward(quantity); break;
            case PowerUpDataManager.eRewardType.SCORE_BOOSTER: rewards.ScoreBoosterReward(quantity); break;
            case PowerUpDataManager.eRewardType.SHIELD: rewards.ShieldReward(quantity); break;
            case PowerUpDataManager.eRewardType.SPEEDBOOST: rewards.SpeedboostReward(quantity); break;
            case PowerUpDataManager.eRewardType.COIN_MAGNET: rewards.MagnetReward(quantity); break;
            case PowerUpDataManager.eRewardType.COIN_DOUBLER: rewards.CoinDoublerReward(quantity); break;
            case PowerUpDataManager.eRewardType.CAP:
                // A character token goes to the next character still locked.
                if (!CharacterManager.instance.IsAllCharacterUnlocked())
                {
                    rewards.ReleaseReward(CharacterManager.instance.GetNextCharacterToken(), quantity);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>Continue on the reward panel: back to the wheel.</summary>
    public void DisableRewardPanel()
    {
        if (rewardPanel != null)
        {
            rewardPanel.SetActive(false);
        }
        UpdateSpinState();
    }
}
