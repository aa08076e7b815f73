/*
 * Runs the reward chest screen: opening a chest, granting its reward and returning to the screen
 * it was opened from. A tap goes to MysteryBox_Rewards for single chests or
 * SuperMysteryBox_Rewards for a run of several. Either one plays the opening animation, then
 * ProbabilityCalculate picks a reward. That reward is either a weighted table entry from
 * DataManager data (CalculateProbabilityAndReward) or a character add-on piece
 * (CheckCharactersFullyUnlocked, CalculateRandomCharacterAndAdon, AdOnCalculation). Every grant
 * shows one child of Rewards through Activatedeactivatepowerup, updates the labels and sends
 * analytics. The static m_transitionfrom decides where control goes once no chests remain, and the
 * readyToOpen and m_showSuperMysteryBox flags block taps while an opening is in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using System.Linq;
using UnityEngine.UI;
using System;
using Newtonsoft.Json;

public class MysteryBox : MonoBehaviour
{
    #region Vars
    /// <summary>
    /// Set in Start, so it stays null until this component has started at least once.
    /// </summary>
    public static MysteryBox instance;
    // ==================== Start inspector visible variables ==================== //

    public float rotationSpeed = 2;

    // Get the gameobjects
    public GameObject label;
    public GameObject poweruplabel;
    public GameObject powerupDescLabel;
    /// <summary>
    /// The object that is scaled, animated and hidden during an opening; OnEnable always points it
    /// at MysteryBoxChest.
    /// </summary>
    private GameObject box;             // actual box the player detect
    public bool isSuperSafeBox;
    public GameObject MysteryBoxChest;     //normal chest
    public GameObject MileStoneBoxChest;    //LU milestonechest
    public GameObject Rewards;
    public GameObject Video_btn;

    // get the objects / material textures for the box
    public GameObject mysterybox_effects;
    public Texture GreyTexture;
    public Texture YellowTexture;

    // ==================== End inspector visible variables ===================== //

    // Get the interaction state
    private bool isRotating = false;

    // Status: open and closed
    private bool State_Chest = false;
    /// <summary>
    /// State_Chest is written after each opening (true while chests remain), but this class never
    /// reads either flag.
    /// </summary>
    private bool State_Reward = true;

    //save the box position (mostly, this will be 12, -191, -281, that the last scene neck position
    private Vector3 box_defaultposition;
    /// <summary>
    /// Gates MysteryBox_Rewards: it goes false when an opening starts and back to true at the end
    /// of Animate_Box, so taps during the 2.6 s animation are ignored.
    /// </summary>
    private bool readyToOpen = true;

    public UILabel m_AdonRequireLabel;
    public UILabel m_remainingMysteryboxcount;
    public Animator animator;
    /// <summary>
    /// Static so other screens can set it before showing this one; this class only resets it to
    /// NONE once the last chest has been handled.
    /// </summary>
    public static eChestSource m_ChestSource = eChestSource.NONE;
    /// <summary>
    /// The screen the player came from, read when no chests remain to choose where to go next. It
    /// is reset to None after use, so a stale value can't leak into the next visit.
    /// </summary>
    public static GUIState m_transitionfrom = GUIState.None;
    /// <summary>
    /// 21 localisation keys in three groups of seven pieces, one group per character.
    /// GiveAdonReward reads entry index - 9, so Rewards children 9 to 29 map to entries 0 to 20.
    /// </summary>
    private string[] adonlocalization = new string[] { "K1_Crown", "K1_Bracelets", "K1_Bottom piece", "K1_Shoes", "K1_Belt", "K1_Chest plate", "K1_Anklet",
                                                        "K2_Crown","K2_Bracelets", "K2_Bottom piece", "K2_Shoes", "K2_Belt", "K2_Chest plate", "K2_Anklet",
                                                        "K3_Crown","K3_Bracelets", "K3_Bottom piece", "K3_Shoes", "K3_Belt", "K3_Chest plate", "K3_Anklet"};

    #region HDR-RealisticRoadEnvironment
    /// <summary>
    /// Number of Rewards children that Activatedeactivatepowerup walks through, so Rewards must
    /// have at least 30 children. Passing 30 as the index matches none of them and hides them all.
    /// </summary>
    private int totalreward = 30;
    /// <summary>
    /// Fixed rewards for the DIWALIGIFT source, picked in ProbabilityCalculate by m_rewardsCount -
    /// 1. The first chest of a run gives score booster 10, the second 10000 coins, and so on
    /// through the five entries.
    /// </summary>
    List<RewardData> RewardDataList = new List<RewardData>() { new RewardData(PowerUpDataManager.eRewardType.SCORE_BOOSTER, 10),
                                                                new RewardData(PowerUpDataManager.eRewardType.COINS, 10000),
                                                                new RewardData(PowerUpDataManager.eRewardType.COIN_MAGNET, 10),
                                                                new RewardData(PowerUpDataManager.eRewardType.HEADSTART, 10),
                                                                new RewardData(PowerUpDataManager.eRewardType.PREMIUM_CURRENCY, 10),
                                                            };

    #endregion

    #endregion

    #region Events

    /// <summary>
    /// Tap gate for SuperMysteryBox_Rewards: cleared when a chest starts opening and set back by
    /// TouchControl, so each tap opens at most one chest.
    /// </summary>
    internal bool m_showSuperMysteryBox = false;
    /// <summary>
    /// How many chests the current multi-chest run should open; reset to 1 when the run ends.
    /// </summary>
    public int _NoOfRewardsToGive = 0;
    /// <summary>
    /// Chests opened so far in the current run; OnEnable zeroes it, and SuperMysteryBox_Rewards
    /// increments it before each opening.
    /// </summary>
    int m_rewardsCount = 0;
    #endregion

    #region Notifications

    /// <summary>
    /// Returns the screen to its closed-chest state: the box selected and scaled, every reward
    /// model and label hidden, the prompt text reset, and the remaining-chest count shown.
    /// OnDisable and Start call it too.
    /// </summary>
    void OnEnable()
    {
        box = MysteryBoxChest;
        
        // Hides every reward child first so the model from the previous reward is gone before the
        // next opening.
        for (int i = 0; i < Rewards.transform.childCount; i++)
        {
            activateObject(Rewards.transform.GetChild(i).gameObject, false);
        }

        // The text component's own OnEnable is called by hand before TextFixer, presumably so its
        // state is ready even when this runs before that component is enabled.
        label.GetComponent<Fix3dTextCS>().OnEnable();
        activateObject(m_AdonRequireLabel.gameObject, false);
        label.GetComponent<Fix3dTextCS>().TextFixer("Tap To Open");

        box.transform.localScale = new Vector3(480, 480, 480);
        box_defaultposition = new Vector3(12, -191, -281);
        ResetMysteryBox();
        MysteryBox_Effects(false);
        activateObject(poweruplabel, false);
        activateObject(powerupDescLabel, false);
        Video_btn.SetActive(false);
        // Arms the multi-chest tap gate and restarts the count for a new run.
        m_showSuperMysteryBox = true;
        m_rewardsCount = 0;
        // Index 30 matches no child, so this hides every reward model again.
        Activatedeactivatepowerup(totalreward);
        m_remainingMysteryboxcount.text = DataManager.instance.GetNumOfMysteryBoxCollected().ToString();
    }
    void ChangeMaterialToGrey(Transform T)
    {
    }
    void ChangeMaterialToYellow(Transform T)
    {
    }
    #endregion

    /// <summary>
    /// Restores the music volume lowered during opening, then reruns the reset so the panel is
    /// already in its closed state the next time it is shown.
    /// </summary>
    void OnDisable()
    {
        AudioManager.instance.backgroundAudio.volume = 0.3f;
        OnEnable();
    }

    /// <summary>
    /// Unity calls OnEnable before Start, so on first activation the reset in OnEnable runs twice;
    /// the second call happens after instance and the flags are set.
    /// </summary>
    void Start()
    {
        instance = this;
        State_Chest = false;
        State_Reward = true;
        readyToOpen = true;
        OnEnable();
    }

    void MysteryBox_Effects(bool _active) // Effect Visible and hidden
    {
        mysterybox_effects.SetActive(_active);
    }

    /// <summary>
    /// Wraps the helper that sets active state on the object and its whole hierarchy, so nested
    /// label and model parts follow their parent.
    /// </summary>
    void activateObject(GameObject obj, bool activate)
    {
        InfiniteRunnerStarterPackUtility.ActiveRecursively(obj.transform, activate);
    }
    private void ProbabilityCalculate()
    {
        bool value = true;
        if (!value)
        {
            int roll = UnityEngine.Random.Range(0, 100);
            if (roll < 50)
            {
                CommonRewards();
            }
            else if (roll < 80)
            {
                EpicRewards();
            }
            else if (roll < 100)
            {
                RareRewards();
            }
        }
        else
        {
            // Chests from this source skip the weighted tables and use the fixed RewardDataList.
            // The count is decremented here directly, and the on-screen count label is not
            // refreshed.
            if (MysteryBoxTimer.m_mysteryboxSource==MysteryBoxTimer.MysteryBoxSource.DIWALIGIFT)
            {
                RewardData m_selectedReward = RewardDataList[m_rewardsCount - 1];
                GivePowerUpReward(m_selectedReward.Reward, m_selectedReward.value);
                DataManager.instance.SetNumOfMysteryBoxCollected(DataManager.instance.GetNumOfMysteryBoxCollected() - 1);
            }
            else
            {
                // The 0.2 s delay lets the opening effects show before the reward model and text
                // appear.
                StartCoroutine(RewardAppearanceDelay());
            }
        }
    }
    public IEnumerator RewardAppearanceDelay()
    {
        yield return new WaitForSeconds(0.2f);
        CalculateProbabilityAndReward();
    }
    /// <summary>
    /// Handles a tap on a single chest. With no regular chests and no milestone rewards left, it
    /// routes back to the screen in m_transitionfrom. Otherwise it starts one opening, if none is
    /// already running.
    /// </summary>
    public void MysteryBox_Rewards()
    {
        if (DataManager.instance.GetNumOfMysteryBoxCollected() <= 0 && DataManager.instance.numOfMilestonePowerUpCollected <= 0)
        {
            readyToOpen = true;
            if (m_transitionfrom == GUIState.Store)
            {
                // The store is reopened on its one-time-use tab, so the player lands back where
                // chests are sold.
                StorePanel.instance._estore = StorePanel.eStore.ONE_TIME_USE;
                GUIManager.instance.showGUI(GUIState.Store);
            }
            else if (m_transitionfrom == GUIState.DailyChallenge)
            {
                GUIManager.instance.showGUI(GUIState.DailyChallenge);
            }
            else if(m_transitionfrom == GUIState.TimerMysteryBox)
            {
                GUIManager.instance.showGUI(GUIState.MainMenu);
            }
            else if(m_transitionfrom == GUIState.DiwaliRewardPanel)
            {
                GUIManager.instance.showGUI(GUIState.MainMenu);
            }
            else if (m_transitionfrom == GUIState.MissionComplete)
            {
                GUIManager.instance.showGUI(GUIState.MissionComplete);
            }
            // The free box opened from the main menu records MainMenu (the state before the box).
            else if (m_transitionfrom == GUIState.None || m_transitionfrom == GUIState.MainMenu)
            {
                GUIManager.instance.showGUI(GUIState.MainMenu);
            }
            else if(m_transitionfrom == GUIState.Pause)
            {
                // From pause, the store opens with the flag telling GUIManager it was entered from
                // the end-game flow.
                GUIManager.bStoreFromEndGameScreen = true;
                GUIManager.instance.showGUI(GUIState.Store);
            }
            else if(m_transitionfrom == GUIState.SpecialPowerUp)
            {
                GUIManager.instance.showGUI(GUIState.SpecialPowerUp);
            }
            else
            {
                // Any state not listed above, such as EndGame or InGame, returns to the run result
                // screen.
                GUIManager.instance.showGUI(GUIState.EndGame);
            }
            DebugUtils.Log1(m_transitionfrom.ToString());
            // Clearing both statics here means the next screen must set them again before showing
            // this one.
            m_transitionfrom = GUIState.None;
            m_ChestSource = eChestSource.NONE;
        }
        else if (readyToOpen)
        {
            if (DataManager.instance.getSFXState())
            {
                // Music is lowered to 0.1 only when sound effects are on, so the opening sound is
                // heard; OnDisable restores it to 0.3.
                AudioManager.instance.backgroundAudio.volume = 0.1f;
                AudioManager.instance.playSoundEffect(SoundEffects.SafeBox_Opening);
            }
            StopCoroutine(Animate_Box());
            StartCoroutine(Animate_Box());

            // Cleared after the coroutine starts; Animate_Box sets it back to true when it
            // finishes.
            readyToOpen = false;
        }
    }
    /// <summary>
    /// Handles a tap during a run of several chests. While m_rewardsCount is below
    /// _NoOfRewardsToGive, each tap opens one chest; a tap after the last one routes away. Taps are
    /// dropped while m_showSuperMysteryBox is false.
    /// </summary>
    public void SuperMysteryBox_Rewards()
    {
        if (m_showSuperMysteryBox)
        {
            if (m_rewardsCount < _NoOfRewardsToGive)
            {
                m_showSuperMysteryBox = false;
                m_rewardsCount++;

                // If the box is still visible (first chest of the run), the full opening animation
                // plays. Later chests find it hidden by AnimateSuperMystery_Box, so their reward
                // is revealed directly and taps are blocked for 0.7 s instead.
                if (box.activeInHierarchy)
                {
                    if (DataManager.instance.getSFXState()) {
                        AudioManager.instance.backgroundAudio.volume = 0.1f;
                        AudioManager.instance.playSoundEffect(SoundEffects.SafeBox_Opening);
                    }
                    StartCoroutine(AnimateSuperMystery_Box());
                }
                else {
                    if (DataManager.instance.getSFXState())
                    {
                        AudioManager.instance.backgroundAudio.volume = 0.1f;
                        AudioManager.instance.playSoundEffect(SoundEffects.SafeBox_Opening);
                    }
                    // The label is turned off and on again so it is refreshed along with the two
                    // reward labels.
                    activateObject(label, false);
                    activateObject(poweruplabel, true);
                    activateObject(powerupDescLabel, true);
                    activateObject(label, true);
                    StartCoroutine(TouchControl(.7f));
                    ProbabilityCalculate();
                }

            }
            else if (m_rewardsCount == _NoOfRewardsToGive)
            {
                // m_rewardsCount is not reset here; OnEnable zeroes it on the next visit. With
                // _NoOfRewardsToGive at 1 and the count still at the old total, further taps match
                // neither branch and do nothing.
                _NoOfRewardsToGive = 1;

                // Same routing as MysteryBox_Rewards, minus the MainMenu, Pause and SpecialPowerUp
                // branches, so those states fall through to EndGame here.
                if (m_transitionfrom == GUIState.Store)
                {
                    GUIManager.instance.showGUI(GUIState.Store);
                }
                else if (m_transitionfrom == GUIState.DailyChallenge)
                {
                    GUIManager.instance.showGUI(GUIState.DailyChallenge);
                }
                else if(m_transitionfrom == GUIState.TimerMysteryBox)
                {
                    GUIManager.instance.showGUI(GUIState.MainMenu);
                }
                else if (m_transitionfrom == GUIState.DiwaliRewardPanel)
                {
                    GUIManager.instance.showGUI(GUIState.MainMenu);
                }
                else if (m_transitionfrom == GUIState.MissionComplete)
                {
                    GUIManager.instance.showGUI(GUIState.MissionComplete);
                }
                else if (m_transitionfrom == GUIState.None)
                {
                    GUIManager.instance.showGUI(GUIState.MainMenu);
                }
                else
                {
                    GUIManager.instance.showGUI(GUIState.EndGame);
                } 

                m_transitionfrom = GUIState.None;
            }
        }
    }


    /// <summary>
    /// Re-arms the multi-chest tap gate after the given delay. It also records the first-time flag,
    /// but only when the chest came from the daily timer and the flag is not already 1.
    /// </summary>
    private IEnumerator TouchControl(float _deltaTime)
    {
        yield return new WaitForSeconds(_deltaTime);
        m_showSuperMysteryBox = true;
        if (PlayerPrefs.GetInt("FirstTimeGacha") != 1)
        {
            if(MysteryBoxTimer.m_mysteryboxSource == MysteryBoxTimer.MysteryBoxSource.DAILYTIMER)
            {
                PlayerPrefs.SetInt("FirstTimeGacha", 1);
            }
        }
    }

    /// <summary>
    /// Pairs a reward type with the amount to grant; used for the fixed rewards in RewardDataList.
    /// </summary>
    public class RewardData
    {
        public PowerUpDataManager.eRewardType Reward;
        public int value;
        public RewardData(PowerUpDataManager.eRewardType Reward, int value)
        {
            this.Reward = Reward;
            this.value = value;
        }
    }

    #region Rewards
    
    // Coins Rewards 300-999
    public void CommonRewards()
    {
        // Random.Range with integers excludes the upper bound, so 1000 is never returned.
        int coins = UnityEngine.Random.Range(300, 1000);
        DataManager.instance.addToCoins(coins);
        poweruplabel.GetComponent<Fix3dTextCS>().TextFixer("Soft_Currency");
        poweruplabel.GetComponent<UILabel>().text = coins.ToString() + " " + poweruplabel.GetComponent<UILabel>().text;
        label.GetComponent<Fix3dTextCS>().TextFixer("Tap_To_Continue");
        // Child 0 is the coin model; Epic and Rare rewards use children 1 to 4 in the same way.
        Activatedeactivatepowerup(0);
    }
    /// <summary>
    /// Shows only child childIndex and hides every other one. Passing totalreward (30) matches no child, so
    /// all are hidden. Children above 8 are add-on pieces. They are tinted semi-transparent grey
    /// until Count equals totalcount, and drawn full white once the piece is complete.
    /// </summary>
    public void Activatedeactivatepowerup(int childIndex, int Count = 0, int totalcount = 0)
    {
        // Visits exactly totalreward children, so a hierarchy with fewer than 30 makes GetChild
        // throw.
        for (int i = 0; i < totalreward; i++)
        {
            if (i == childIndex)
            {
                activateObject(Rewards.transform.GetChild(i).gameObject, true);
                if (childIndex > 8)
                {
                    if (Count != totalcount)
                    {
                        // Dividing by 255 turns the byte values into 0–1 colour channels: about
                        // 0.875 grey at 0.82 alpha.
                        Rewards.transform.GetChild(i).gameObject.GetComponent<MeshRenderer>().material.color = new Color(223, 223, 223, 210) / 255f;
                    }
                    else
                    {
                        Rewards.transform.GetChild(i).gameObject.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 1);
                    }
                }
            }
            else
            {
                activateObject(Rewards.transform.GetChild(i).gameObject, false);
            }
        }
    }
    /// <summary>
    /// Each branch takes 50 of the 100 roll values (0–49 and 50–99) and grants one unit.
    /// </summary>
    public void EpicRewards()
    {
        int roll = UnityEngine.Random.Range(0, 100);
        
        if (roll < 50)
        {
            DataManager.instance.UpdateReviveCount(1);
            poweruplabel.GetComponent<Fix3dTextCS>().TextFixer("Hard_Currency");        
            label.GetComponent<Fix3dTextCS>().TextFixer("Tap_To_Continue");
            Activatedeactivatepowerup(1);
        }
        else
        {
            DataManager.instance.UpdateHeadStartCount(1);
            poweruplabel.GetComponent<Fix3dTextCS>().TextFixer("Booster_2");
            label.GetComponent<Fix3dTextCS>().TextFixer("Tap_To_Continue");
            Activatedeactivatepowerup(2);
        }
    }
    /// <summary>
    /// Same 50/50 split as EpicRewards, between mega head start (child 3) and score booster (child
    /// 4).
    /// </summary>
    public void RareRewards()
    {
        int roll = UnityEngine.Random.Range(0, 100);
        
        if (roll < 50)
        {
            DataManager.instance.UpdateMegaHeadStartCount(1);
            poweruplabel.GetComponent<Fix3dTextCS>().TextFixer("Booster_3");
            label.GetComponent<Fix3dTextCS>().TextFixer("Tap_To_Continue");
            Activatedeactivatepowerup(3);
        }
        else
        {
            DataManager.instance.UpdateScoreBoosterCount(1);
            poweruplabel.GetComponent<Fix3dTextCS>().TextFixer("Booster_4");
            label.GetComponent<Fix3dTextCS>().TextFixer("Tap_To_Continue");
            Activatedeactivatepowerup(4);
        }
    }
    #endregion

    /// <summary>
    /// Opening sequence for a single chest. The Open trigger runs for 1.6 s, the animator object is
    /// then hidden, and effects play for 1 s before the labels and the reward are shown.
    /// Re-enabling readyToOpen at the end lets the next tap open another chest.
    /// </summary>
    IEnumerator Animate_Box()
    {
        activateObject(label, false);
        animator.SetTrigger("Open");
        yield return new WaitForSeconds(1.6f);
        animator.gameObject.SetActive(false);//turned this on to make that box invisible

        MysteryBox_Effects(true);
        yield return new WaitForSeconds(1f);
        activateObject(poweruplabel, true);
        activateObject(powerupDescLabel, true);
        activateObject(label, true);

        ProbabilityCalculate();

        // Because the weighted reward is granted 0.2 s later by RewardAppearanceDelay, these
        // counts are read before that grant decrements them.
        if (DataManager.instance.GetNumOfMysteryBoxCollected() == 0 && DataManager.instance.numOfMilestonePowerUpCollected == 0)
        {
            State_Chest = false;
        }
        else
        {
            State_Chest = true;
        }

        ResetMysteryBox();
        StartCoroutine(TouchControl(0));
        readyToOpen = true;
    }

    /// <summary>
    /// Same timing as Animate_Box, but it hides box itself, which is what makes
    /// SuperMysteryBox_Rewards take its direct-reveal path for later chests. It does not touch
    /// readyToOpen.
    /// </summary>
    IEnumerator AnimateSuperMystery_Box()
    {
        activateObject(label, false);
        animator.SetTrigger("Open");
        yield return new WaitForSeconds(1.6f);
        activateObject(box, false);
        MysteryBox_Effects(true);
        yield return new WaitForSeconds(1f);
        activateObject(poweruplabel, true);
        activateObject(powerupDescLabel, true);
        activateObject(label, true);
        ProbabilityCalculate();
        ResetMysteryBox();
        StartCoroutine(TouchControl(0));
        Debug.LogError("Gatcha here");
    }


    /// <summary>
    /// Milestone rewards are used up before regular chests: while any remain, each opening gives a
    /// character add-on and decrements that count instead of the chest count.
    /// </summary>
    void CalculateProbabilityAndReward()
    {
        if (DataManager.instance.numOfMilestonePowerUpCollected != 0)
        {
            CheckCharactersFullyUnlocked();
            DataManager.instance.numOfMilestonePowerUpCollected--;
        }
        else
        {
            int rand = UnityEngine.Random.Range(0, 100);
            // Takes the first MYSTERY_BOX entry from the data; the second Find repeats the same
            // filter on the already filtered list.
            List<MysteryBoxData> dataList = DataManager.instance.m_datahandler.m_MysteryBoxData.FindAll(x => x.m_MysteryBoxType == MysteryBoxData.eMysteryBoxType.MYSTERY_BOX);
            MysteryBoxData data = dataList.Find(x => x.m_MysteryBoxType == MysteryBoxData.eMysteryBoxType.MYSTERY_BOX);
            // Cumulative roll over the reward tiers. For tier probabilities 60, 30 and 10, a roll
            // of 75 fails tier 0 (75 < 60 is false) and hits tier 1 (75 < 90). A roll not below
            // the running total of any tier leaves selectedrewardtype at 0.
            int high = data.m_MysteryBoxReward[0].m_Probability;
            int selectedrewardtype = 0;
            if (rand < high)
            {
                Debug.LogError("Common Here you go");
            }
            else
            {
                for (int i = 1; i < data.m_MysteryBoxReward.Count; i++)
                {
                    high += data.m_MysteryBoxReward[i].m_Probability;
                    if (rand < high)
                    {
                        selectedrewardtype = i;
                        break;
                    }
                }
            }

            // Each entry in the chosen tier is equally likely.
            int randomReward = UnityEngine.Random.Range(0, data.m_MysteryBoxReward[selectedrewardtype].m_MysteryBoxRewardData.Count);

            // Both values are kept in fields so DoubleIt can grant the same reward again after an
            // ad.
            powerupreward = data.m_MysteryBoxReward[selectedrewardtype].m_MysteryBoxRewardData[randomReward].m_RewardType;
            rewardValue = 0;
            if (powerupreward == PowerUpDataManager.eRewardType.COINS)
            {
                // Coin amounts come in steps of 10, with bounds rounded down first. Min 250 and
                // max 1000 give 25 to 100 (the +1 makes max inclusive), then ×10 gives 250 to
                // 1000.
                int multilpleOf = 10;
                int min = data.m_MysteryBoxReward[selectedrewardtype].m_MysteryBoxRewardData[randomReward].m_MinMax.Min / multilpleOf;
                int max = data.m_MysteryBoxReward[selectedrewardtype].m_MysteryBoxRewardData[randomReward].m_MinMax.Max / multilpleOf;
                rewardValue = UnityEngine.Random.Range(min, max + 1) * multilpleOf;
            }
            else if (powerupreward == PowerUpDataManager.eRewardType.PREMIUM_CURRENCY)
            {
                int min = data.m_MysteryBoxReward[selectedrewardtype].m_MysteryBoxRewardData[randomReward].m_MinMax.Min;
                int max = data.m_MysteryBoxReward[selectedrewardtype].m_MysteryBoxRewardData[randomReward].m_MinMax.Max;
                rewardValue = UnityEngine.Random.Range(min, max + 1);
            }
            else
            {
                // Non-currency rewards use the fixed m_Value from the entry, with no range.
                rewardValue = data.m_MysteryBoxReward[selectedrewardtype].m_MysteryBoxRewardData[randomReward].m_Value;
            }

            bool videoAvailable = RGAdSupportManager.IsVideoAvailable(RGAdSupportManager.SAFE_BOX_REWARD_DOUBLE);
            Debug.LogError(GameManager.instance.Safe_Box_Reward_Double_count + " IsVideoAdAvailable>>" + videoAvailable);
            // The double-reward button is shown only when the network is reachable, a video is
            // ready and the remaining double count is at least 1.
            if (Application.internetReachability == NetworkReachability.NotReachable || !videoAvailable || GameManager.instance.Safe_Box_Reward_Double_count < 1)
            {
                Video_btn.SetActive(false);
            }
            else
            {
                Video_btn.SetActive(true);
            }

            GivePowerUpReward(powerupreward, rewardValue);
            // The chest is counted as used only after the reward is granted, and the label shows
            // the new count.
            DataManager.instance.SetNumOfMysteryBoxCollected(DataManager.instance.GetNumOfMysteryBoxCollected() - 1);
            m_remainingMysteryboxcount.text = DataManager.instance.GetNumOfMysteryBoxCollected().ToString();
        }
    }

    /// <summary>
    /// Grants the stored reward a second time, then rewrites the label with twice the amount.
    /// GivePowerUpReward has already written the single amount into the label, so it is reset to
    /// the bare name before the doubled number is prepended. The second grant also sends the
    /// analytics events again.
    /// </summary>
    public void DoubleIt()
    {
        GivePowerUpReward(powerupreward, rewardValue);
        int doubledValue = 2 * rewardValue;
        switch (powerupreward)
        {
            case PowerUpDataManager.eRewardType.COINS:
                poweruplabel.GetComponent<Fix3dTextCS>().TextFixer("Soft_Currency");
                break;
            case PowerUpDataManager.eRewardType.SHIELD:
                poweruplabel.GetComponent<Fix3dTextCS>().TextFixer("Power_up_3");
                break;
            case PowerUpDataManager.eRewardType.PREMIUM_CURRENCY:
                poweruplabel.GetComponent<Fix3dTextCS>().TextFixer("Hard_Currency");
                break;
            case PowerUpDataManager.eRewardType.HEADSTART:
                poweruplabel.GetComponent<Fix3dTextCS>().TextFixer("Booster_2");
                break;
            case PowerUpDataManager.eRewardType.MEGAHEADSTART:
                poweruplabel.GetComponent<Fix3dTextCS>().TextFixer("Booster_3");
                break;
            case PowerUpDataManager.eRewardType.SCORE_BOOSTER:
                poweruplabel.GetComponent<Fix3dTextCS>().TextFixer("Booster_4");
                break;
            case PowerUpDataManager.eRewardType.SPEEDBOOST:
                poweruplabel.GetComponent<Fix3dTextCS>().TextFixer("Power_up_4");
                break;
            case PowerUpDataManager.eRewardType.COIN_MAGNET:
                poweruplabel.GetComponent<Fix3dTextCS>().TextFixer("Power_up_1");
                break;
            case PowerUpDataManager.eRewardType.COIN_DOUBLER:
                poweruplabel.GetComponent<Fix3dTextCS>().TextFixer("Power_up_2");
                break;
        }
        // For 500 coins the label ends as "1000 " followed by the localised coin text.
        poweruplabel.GetComponent<UILabel>().text = doubledValue.ToString() + " " + poweruplabel.GetComponent<UILabel>().text;
        panelHUD.Updatelabels();
        Video_btn.SetActive(false);
    }
    public HUDPanel panelHUD;
    /// <summary>
    /// Logs the ad request and shows a rewarded video. The callback reports success to GameManager
    /// only when the request succeeded and the reward should be released.
    /// </summary>
    public void WatchAd()
    {
        FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Watch_Ad("Rewarded", RGAdSupportManager.SAFE_BOX_REWARD_DOUBLE);
        RGAdSupportManager.ShowVideoRewardAd(RGAdSupportManager.SAFE_BOX_REWARD_DOUBLE, delegate (RGPlugins.AdMediation.AdRequestInfo adReqInfo)
        {
            // Hands the result to GameManager instead of doubling here; this method never calls
            // DoubleIt itself.
            GameManager.instance.OnIronSourceVideoGratified(RGAdSupportManager.SAFE_BOX_REWARD_DOUBLE, adReqInfo.ShouldReleaseReward && adReqInfo.IsRequestSuccessfull);
        });
    }
    PowerUpDataManager.eRewardType powerupreward;
    int rewardValue;
    /// <summary>
    /// Single entry point for granting a typed reward. It logs the opening, applies the amount
    /// through the matching *Reward method (which also sets the labels), shows the reward model and
    /// sends a second analytics event. Types not listed in the switch are logged and shown but add
    /// nothing.
    /// </summary>
    private void GivePowerUpReward(PowerUpDataManager.eRewardType powerupreward, int value)
    {
        // When the current screen is the timer chest screen, the previous screen is reported as
        // the source instead.
        FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_SBOpen(GetSourceName(GUIManager.instance.guiState != GUIState.TimerMysteryBox ? GUIManager.instance.guiState: GUIManager.instance.formerState), FirebaseAnalyticsManager.SharedInstance.GetRewardName(powerupreward), value);
        switch (powerupreward)
        {
            case PowerUpDataManager.eRewardType.COINS:
                CoinsReward(value);
                break;
            case PowerUpDataManager.eRewardType.SHIELD:
                ShieldReward(value);
                break;
            case PowerUpDataManager.eRewardType.PREMIUM_CURRENCY:
                ReviveReward(value);
                break;
            case PowerUpDataManager.eRewardType.HEADSTART:
                HeadStartReward(value);
                break;
            case PowerUpDataManager.eRewardType.MEGAHEADSTART:
                MegaHeadStartReward(value);
                break;
            case PowerUpDataManager.eRewardType.SCORE_BOOSTER:
                ScoreBoosterReward(value);
                break;
            case PowerUpDataManager.eRewardType.SPEEDBOOST:
                SpeedboostReward(value);
                break;
            case PowerUpDataManager.eRewardType.COIN_MAGNET:
                MagnetReward(value);
                break;
            case PowerUpDataManager.eRewardType.COIN_DOUBLER:
                CoinDoublerReward(value);
                break;
        }
        // The reward model child is the enum value minus one, so the eRewardType order must match
        // the order of the Rewards children.
        Activatedeactivatepowerup((int)powerupreward - 1);

        string source = GetSourceName(GUIManager.instance.guiState != GUIState.TimerMysteryBox ? GUIManager.instance.guiState : GUIManager.instance.formerState);

        if (powerupreward == PowerUpDataManager.eRewardType.COINS) {
            // Coin and premium grants report the new balance in the last field; other power-ups
            // report only the amount.
            RGAnalyticsManager.SendEvent_LittleSingham("Safe_Box", (DataManager.instance.GetProgressionLevel() + 1).ToString(), powerupreward.ToString(), "Coins", source, "SafeBox", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 
                                                                            "Source", "1", value.ToString(), DataManager.instance.GetTotalCoins().ToString());
        }
        else if (powerupreward == PowerUpDataManager.eRewardType.PREMIUM_CURRENCY)
        {
            RGAnalyticsManager.SendEvent_LittleSingham("Safe_Box", (DataManager.instance.GetProgressionLevel() + 1).ToString(), powerupreward.ToString(), "Premium Currency", source, "SafeBox", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                                                                            "Source", "3", value.ToString(), DataManager.instance.GetReviveCount().ToString());
        }
        else
        {
            RGAnalyticsManager.SendEvent_LittleSingham("Safe_Box", (DataManager.instance.GetProgressionLevel() + 1).ToString(), GetRewardName(powerupreward), "PowerUps", source, "SafeBox", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,string.Empty, value.ToString(), string.Empty, string.Empty);
        }

    }

    /// <summary>
    /// Returns an empty string for COINS, PREMIUM_CURRENCY and any other unlisted type;
    /// GivePowerUpReward only calls it for the remaining types.
    /// </summary>
    public string GetRewardName(PowerUpDataManager.eRewardType input)
    {
        string rewardname = string.Empty;
        switch (input)
        {
            case PowerUpDataManager.eRewardType.SHIELD:
                rewardname = "BODY ARMOUR";
                break;
            case PowerUpDataManager.eRewardType.SPEEDBOOST:
                rewardname = "POWER BOOTS";
                break;
            case PowerUpDataManager.eRewardType.HEADSTART:
                rewardname = "SPEED MODE";
                break;
            case PowerUpDataManager.eRewardType.MEGAHEADSTART:
                rewardname = "SUPER SPEED MODE";
                break;
            case PowerUpDataManager.eRewardType.COIN_DOUBLER:
                rewardname = "DOUBLE COIN";
                break;
            case PowerUpDataManager.eRewardType.SCORE_BOOSTER:
                rewardname = "SCORE BOOSTER";
                break;
            case PowerUpDataManager.eRewardType.COIN_MAGNET:
                rewardname = "COIN MAGNET";
                break;
            default:
                break;
        }
        return rewardname;
    }

    /// <summary>
    /// Unlisted states, TimerMysteryBox among them, map to an empty string; EndGame and InGame
    /// share one name, as do MissionComplete and Missions.
    /// </summary>
    public string GetSourceName(GUIState input)
    {
        string source = string.Empty;
        switch (input)
        {
            case GUIState.MainMenu:
                source = "Home";
                break;
            case GUIState.EndGame:
                source = "Run_Result_screen";
                break;
            case GUIState.InGame:
                source = "Run_Result_screen";
                break;
            case GUIState.Store:
                source = "Store";
                break;
            case GUIState.DailyChallenge:
                source = "Daily_Challenges";
                break;
            case GUIState.MissionComplete:
                source = "Missions";
                break;
            case GUIState.Missions:
                source = "Missions";
                break;
        }
        return source;
    }

    /// <summary>
    /// Each *Reward method adds the amount to one stored count, sets the name and description
    /// texts, and puts the amount in front of the localised name.
    /// </summary>
    public void CoinsReward(int value)
    {
        DataManager.instance.adjustTotalCoins(value);
        poweruplabel.GetComponent<Fix3dTextCS>().TextFixer("Soft_Currency");
        poweruplabel.GetComponent<UILabel>().text = value.ToString() + " " + poweruplabel.GetComponent<UILabel>().text;
        powerupDescLabel.GetComponent<Fix3dTextCS>().TextFixer("Reward_desc_coins");
        label.GetComponent<Fix3dTextCS>().TextFixer("Tap_To_Continue");
    }
    public void ReviveReward(int value)
    {
        DataManager.instance.UpdateReviveCount(value);
        poweruplabel.GetComponent<Fix3dTextCS>().TextFixer("Hard_Currency");
        poweruplabel.GetComponent<UILabel>().text = value.ToString() + " " + poweruplabel.GetComponent<UILabel>().text;
        powerupDescLabel.GetComponent<Fix3dTextCS>().TextFixer("Reward_desc_tokens");
        label.GetComponent<Fix3dTextCS>().TextFixer("Tap_To_Continue");
    }
    public void HeadStartReward(int value)
    {
        DataManager.instance.UpdateHeadStartCount(value);
        poweruplabel.GetComponent<Fix3dTextCS>().TextFixer("Booster_2");
        poweruplabel.GetComponent<UILabel>().text = value.ToString() + " " + poweruplabel.GetComponent<UILabel>().text;
        powerupDescLabel.GetComponent<Fix3dTextCS>().TextFixer("Reward_desc_headstart");
        label.GetComponent<Fix3dTextCS>().TextFixer("Tap_To_Continue");
    }
    public void MegaHeadStartReward(int value)
    {
        DataManager.instance.UpdateMegaHeadStartCount(value);
        poweruplabel.GetComponent<Fix3dTextCS>().TextFixer("Booster_3");
        poweruplabel.GetComponent<UILabel>().text = value.ToString() + " " + poweruplabel.GetComponent<UILabel>().text;
        powerupDescLabel.GetComponent<Fix3dTextCS>().TextFixer("Reward_desc_megaheadstart");
        label.GetComponent<Fix3dTextCS>().TextFixer("Tap_To_Continue");
    }

    public void ScoreBoosterReward(int value)
    {
        DataManager.instance.UpdateScoreBoosterCount(value);
        poweruplabel.GetComponent<Fix3dTextCS>().TextFixer("Booster_4");
        poweruplabel.GetComponent<UILabel>().text = value.ToString() + " " + poweruplabel.GetComponent<UILabel>().text;
        powerupDescLabel.GetComponent<Fix3dTextCS>().TextFixer("Reward_desc_scorebooster");
        label.GetComponent<Fix3dTextCS>().TextFixer("Tap_To_Continue");
    }

    public void ShieldReward(int value)
    {
        DataManager.instance.UpdateShieldCount(value);
        poweruplabel.GetComponent<Fix3dTextCS>().TextFixer("Power_up_3");
        poweruplabel.GetComponent<UILabel>().text = value.ToString() + " " + poweruplabel.GetComponent<UILabel>().text;
        powerupDescLabel.GetComponent<Fix3dTextCS>().TextFixer("Reward_desc_bodyarmor");
        label.GetComponent<Fix3dTextCS>().TextFixer("Tap_To_Continue");
    }

    public void SpeedboostReward(int value)
    {
        DataManager.instance.UpdateSpeedBoostCount(value);
        poweruplabel.GetComponent<Fix3dTextCS>().TextFixer("Power_up_4");
        poweruplabel.GetComponent<UILabel>().text = value.ToString() + " " + poweruplabel.GetComponent<UILabel>().text;
        powerupDescLabel.GetComponent<Fix3dTextCS>().TextFixer("Reward_desc_powerboots");
        label.GetComponent<Fix3dTextCS>().TextFixer("Tap_To_Continue");
    }

    public void MagnetReward(int value)
    {
        DataManager.instance.UpdateMagnetCount(value);
        poweruplabel.GetComponent<Fix3dTextCS>().TextFixer("Power_up_1");
        poweruplabel.GetComponent<UILabel>().text = value.ToString() + " " + poweruplabel.GetComponent<UILabel>().text;
        powerupDescLabel.GetComponent<Fix3dTextCS>().TextFixer("Reward_desc_coinmagnet");
        label.GetComponent<Fix3dTextCS>().TextFixer("Tap_To_Continue");
    }

    public void CoinDoublerReward(int value)
    {
        DataManager.instance.UpdateCoinDoublerCount(value);
        poweruplabel.GetComponent<Fix3dTextCS>().TextFixer("Power_up_2");
        poweruplabel.GetComponent<UILabel>().text = value.ToString() + " " + poweruplabel.GetComponent<UILabel>().text;
        powerupDescLabel.GetComponent<Fix3dTextCS>().TextFixer("Reward_desc_doublecoin");
        label.GetComponent<Fix3dTextCS>().TextFixer("Tap_To_Continue");
    }

    /// <summary>
    /// Maps a character and add-on to a Rewards child: 7 pieces per character, starting after the
    /// first 9 power-up children. For a character value of 2 and add-on value 1, index is 8 + 0 + 1
    /// = 9, which reads localisation entry 0.
    /// </summary>
    private void GiveAdonReward(CharacterData.eCharacter m_character, Add_On_Rewards.eAddOns m_adons)
    {
        int index = (8 + ((int)m_character - 2) * 7) + (int)m_adons;
        poweruplabel.GetComponent<Fix3dTextCS>().TextFixer(adonlocalization[index - 9]);
        label.GetComponent<Fix3dTextCS>().TextFixer("Tap To Continue");
        Activatedeactivatepowerup(index);
    }

    /// <summary>
    /// Same mapping with a character enum offset by one, plus the progress label. For character
    /// value 1 and add-on value 3, index is 8 + 0 + 3 = 11, showing child 11 and entry 2.
    /// </summary>
    private void GiveAdonReward(LittleKrishnaManager.Character m_character, Add_On_Rewards.eAddOns m_adons,int Count,int totalcount)
    {
        int index = (8 + ((int)m_character - 1) * 7) + (int)m_adons;
        poweruplabel.GetComponent<Fix3dTextCS>().TextFixer(adonlocalization[index - 9]);
        label.GetComponent<Fix3dTextCS>().TextFixer("Tap To Continue");
        activateObject(m_AdonRequireLabel.gameObject,true);
        int remaining = totalcount - Count;
        // With 1 of 3 collected the label reads "1/3 Owned"; once Count equals totalcount it reads
        // "Unlocked".
        if (remaining != 0)
        {
            m_AdonRequireLabel.text = Count + "/" + totalcount + " Owned";
        }
        else
        {
            m_AdonRequireLabel.text = "Unlocked";
        }
        Activatedeactivatepowerup(index,Count,totalcount);
    }

    /// <summary>
    /// Suffix added to a character's enum name to form the PlayerPrefs key that stores its
    /// CharacterState.
    /// </summary>
    private const string postplayerprefkey = "state";
    List<LittleKrishnaManager.Character> m_lockedcharacter;
    /// <summary>
    /// Splits the three characters into those at STAGE2 and the rest, then rolls with the number at
    /// STAGE2. m_lockedcharacter keeps the order of m_allcharacter, and
    /// CalculateRandomCharacterAndAdon indexes it by position.
    /// </summary>
    private void CheckCharactersFullyUnlocked()
    {
        List<LittleKrishnaManager.Character> m_allcharacter = new List<LittleKrishnaManager.Character>() { LittleKrishnaManager.Character.KRISHNA_WARRIOR, LittleKrishnaManager.Character.KRISHNA_MIGHTY, LittleKrishnaManager.Character.KRISHNA_SUPREME };
        m_lockedcharacter = new List<LittleKrishnaManager.Character>();
        // A character counts as unlocked only if its stored state parses to STAGE2; an empty value
        // or any other stage puts it in the locked list. A stored string that isn't a
        // CharacterState name makes Enum.Parse throw.
        var UnlockedCharacter = m_allcharacter.FindAll(x => PlayerPrefs.GetString(x + postplayerprefkey) != string.Empty
                                                            && (CharacterEquip.CharacterState)Enum.Parse(typeof(CharacterEquip.CharacterState), PlayerPrefs.GetString(x + postplayerprefkey))
                                                            == CharacterEquip.CharacterState.STAGE2);

        m_lockedcharacter = m_allcharacter.FindAll(x => PlayerPrefs.GetString(x + postplayerprefkey) == string.Empty
                                                    || (CharacterEquip.CharacterState)Enum.Parse(typeof(CharacterEquip.CharacterState), PlayerPrefs.GetString(x + postplayerprefkey))
                                                    != CharacterEquip.CharacterState.STAGE2);
        CalculateRandomCharacterAndAdon(UnlockedCharacter.Count);
    }

    /// <summary>
    /// With all three characters at STAGE2 there is nothing to unlock, so 300 coins are given
    /// instead. Otherwise the probability row for this count picks one locked character by
    /// cumulative roll.
    /// </summary>
    private void CalculateRandomCharacterAndAdon(int unlockedCount)
    {
        if (unlockedCount == 3)
        {
            GivePowerUpReward(PowerUpDataManager.eRewardType.COINS, 300);
        }
        else
        {
            // Rows are indexed by how many characters are already unlocked, so the data needs one
            // row each for 0, 1 and 2.
            ProbabilityData.Probability characterOdds = DataManager.instance.m_datahandler.m_ProbabilityData[0].m_probability[unlockedCount];
            int character_num = UnityEngine.Random.Range(0, 100);
            for (int i = 0; i < characterOdds.m_probability.Count; i++)
            {
                // Running total of entries 0 to i. For odds of 70 and 30, a roll of 80 misses i =
                // 0 (total 70) and hits i = 1 (total 100), picking the second locked character.
                int probability = characterOdds.m_probability[0].probability;
                for (int j = 1; j <= i; j++)
                {
                    probability += characterOdds.m_probability[j].probability;
                }

                if (character_num < probability)
                {
                    LittleKrishnaManager.Character m_Character = m_lockedcharacter[i];
                    MileStoneRewards m_selectedcharData = DataManager.instance.m_datahandler.m_MileStoneReward.Find(delegate (MileStoneRewards x) { return x.m_Character == m_Character; });

                    AdOnCalculation(m_Character, m_selectedcharData);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Picks an add-on tier for the character, then one piece from that tier that it doesn't
    /// already own, and advances its collection count. Progress is saved to PlayerPrefs as JSON,
    /// and the piece is marked collected once its required count is reached.
    /// </summary>
    void AdOnCalculation(LittleKrishnaManager.Character character,MileStoneRewards milestoneRewards)
    {       
        int type = 0;
        if (PlayerPrefs.GetString(character + postplayerprefkey) != string.Empty && (CharacterEquip.CharacterState)Enum.Parse(typeof(CharacterEquip.CharacterState),
         PlayerPrefs.GetString(character + postplayerprefkey)) == CharacterEquip.CharacterState.STAGE1)
        {
            // A character at STAGE1 always draws from tier 1 with no roll.
            type = (1);                                                                    //handle the progression level for stage 1 of this character
        }
        else
        {
            int rand = UnityEngine.Random.Range(0, 100);
            for (int i = 0; i < milestoneRewards.m_AdonsDataList.Count; i++)
            {
                // Same cumulative roll as the character pick: tier i is chosen when the roll falls
                // below the sum of probabilities 0 to i.
                int high = milestoneRewards.m_AdonsDataList[i].probability;
                for (int j = 0; j < i; j++)
                {
                    high += milestoneRewards.m_AdonsDataList[j].probability;
                }

                if (rand < high)
                {
                    type = (i);
                    break;
                }

            }
        }

        // Only pieces the character doesn't already own are candidates, so a finished piece is
        // never offered again.
        List<MileStoneRewards.UnlockAdonsData> candidates = milestoneRewards.m_AdonsDataList[type].m_UnlockAdonsDatalist.FindAll(delegate (MileStoneRewards.UnlockAdonsData x) { return !DataManager.instance.HasCharacterAdons(character.ToString(), x.m_adons); });

        // The saved list is reloaded every time, so it replaces whatever DataManager held in
        // memory.
        if (!PlayerPrefs.HasKey("CharacterAdonsCollectionList"))
        {
            DataManager.instance.CharacterAdonsCollectionList = new List<DataManager.MileStoneRewards>();
        }
        else
        {
            DataManager.instance.CharacterAdonsCollectionList = JsonConvert.DeserializeObject<List<DataManager.MileStoneRewards>>(PlayerPrefs.GetString("CharacterAdonsCollectionList"));
        }

        // With no candidates, Random.Range(0, 0) returns 0, the bounds check below fails, and the
        // 300-coin fallback is given.
        int selectedAdon = UnityEngine.Random.Range(0, candidates.Count);                                                                              //selsct random adon
        if (selectedAdon < candidates.Count && candidates.ElementAt(selectedAdon) != null)
        {
            MileStoneRewards.UnlockAdonsData m_adon = candidates[selectedAdon];
            Add_On_Rewards.eAddOns eAdon = m_adon.m_adons;
            if (!DataManager.instance.CharacterAdonsCollectionList.Any(x => x.m_Character == character && x.m_adons == eAdon))
            {
                DataManager.instance.CharacterAdonsCollectionList.Add(new DataManager.MileStoneRewards(character, eAdon, 1));
                PlayerPrefs.SetString("CharacterAdonsCollectionList", JsonConvert.SerializeObject(DataManager.instance.CharacterAdonsCollectionList));
                // A piece that needs only one copy is marked collected on its first draw.
                if (m_adon.count == 1)
                {
                    DataManager.instance.SaveCollectedAdons(character.ToString(), eAdon);
                }
                GiveAdonReward(character, eAdon, 1, m_adon.count);
            }
            else
            {
                // The updated entry is written back at the same index, so the list keeps its order
                // in the saved JSON.
                int index = DataManager.instance.CharacterAdonsCollectionList.FindIndex(x => x.m_Character == character && x.m_adons == eAdon);
                DataManager.MileStoneRewards data = DataManager.instance.CharacterAdonsCollectionList[index];
                data.count++;
                DataManager.instance.CharacterAdonsCollectionList.RemoveAt(index);
                DataManager.instance.CharacterAdonsCollectionList.Insert(index, data);
                // Once the copy count reaches the piece's required count (for example a third copy
                // of a piece needing 3), the piece is saved as collected and drops out of future
                // candidates.
                if (data.count == m_adon.count)
                {
                    DataManager.instance.SaveCollectedAdons(character.ToString(), eAdon);
                }
                PlayerPrefs.SetString("CharacterAdonsCollectionList", JsonConvert.SerializeObject(DataManager.instance.CharacterAdonsCollectionList));
                GiveAdonReward(character, eAdon, data.count, m_adon.count);
            }
        }
        else
        {
            // Fallback when the tier has nothing left to give.
            GivePowerUpReward(PowerUpDataManager.eRewardType.COINS, 300);
        }
    }

    /// <summary>
    /// Where a chest came from; stored in the static m_ChestSource.
    /// </summary>
    public enum eChestSource
    {
        NONE,
        FREE_BOX,
        INGAME_BOX,
        SHOP_BOX,
        DAILY_CHALLENGE_BOX,
        DIWALI_REWARD
    }
    #region Extra

    public void ResetMysteryBox()
    {

    } 

    #endregion
}
