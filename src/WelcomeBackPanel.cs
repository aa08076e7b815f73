/*
 * Shows a welcome-back panel with two rewards, each claimed by watching a rewarded video. On
 * enable it reloads the config from the plugin, and ShowPanel fills in the coin offer and a second
 * offer picked at random from the ladder. That second offer becomes the config's alternative
 * reward when every character is already unlocked. WatchAd checks connectivity and ad
 * availability, and the ad callback hands the tapped object to GiveRewards, which tells the offers
 * apart by its name. ShowPanel must run first, because GiveRewards reuses its RewardIndex and
 * cached cap type.
 */
using UnityEngine;

public class WelcomeBackPanel : MonoBehaviour
{
    private WelcomeBackConfig welcomeBackConfig;
    /// <summary>
    /// Stays NONE until a token sprite is needed; once picked it is kept for this component's
    /// lifetime, so GiveRewards grants the same character the panel showed.
    /// </summary>
    private CharacterType CapType = CharacterType.NONE;

    public RewardSprite coinReward;
    public RewardSprite otherReward;

    public GameObject CoinAdButton;
    public GameObject OtherAdButton;

    public GameObject CoinClaimed;
    public GameObject OtherClaimed;

    /// <summary>
    /// Ladder entry picked in ShowPanel; GiveRewards reads it so the granted reward matches the
    /// displayed one.
    /// </summary>
    private int RewardIndex;
    /// <summary>
    /// Static flag set true each time the panel is filled; this class does not clear it.
    /// </summary>
    public static bool bIsShown = false;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnEnable()
    {
        // Reload before caching the reference, so every enable reads fresh data and also rolls a
        // new ladder entry.
        GameManager.instance.welcomeBackConfig.ReadDataFromPlugin();
        welcomeBackConfig = GameManager.instance.welcomeBackConfig;
        ShowPanel();
    }

    private void ShowPanel()
    {
        coinReward.Quantity.text = Globals.GetText("get_text", true) + " " + welcomeBackConfig.data.RewardCoins;

        // Integer Random.Range excludes the max, so with 4 entries the index is 0 to 3; LadderList
        // must hold at least one entry for the lookups below.
        RewardIndex = UnityEngine.Random.Range(0, welcomeBackConfig.data.LadderList.Count);

        // Only the entry's first sub-reward decides the display; for a character token, text and
        // sprite depend on whether any character is still locked.
        if (welcomeBackConfig.data.LadderList[RewardIndex].RewardsList[0].SubRewardType == SubRewardType.CHARACTER_TOKEN)
        {
            if (CharacterManager.instance.IsAllCharacterUnlocked())
            {
                // Every character is unlocked, so the config's alternative reward is shown in
                // place of a token.
                otherReward.Quantity.text = Globals.GetText("get_text", true) + " " + welcomeBackConfig.data.CTAlternativeReward.RewardQty;
                otherReward.Sprite.spriteName = GetSpriteName(welcomeBackConfig.data.CTAlternativeReward.SubRewardType);
            }
            else
            {
                otherReward.Quantity.text = Globals.GetText("get_text", true) + " " + welcomeBackConfig.data.LadderList[RewardIndex].RewardsList[0].RewardQty;
                // This call also picks and caches CapType, which GiveRewards later grants.
                otherReward.Sprite.spriteName = GetCharacterTokenSpriteName();
            }
        }
        else
        {
            otherReward.Quantity.text = Globals.GetText("get_text", true) + " " + welcomeBackConfig.data.LadderList[RewardIndex].RewardsList[0].RewardQty;
            otherReward.Sprite.spriteName = GetSpriteName(welcomeBackConfig.data.LadderList[RewardIndex].RewardsList[0].SubRewardType);
        }

        // Reset both offers to unclaimed, since an earlier showing may have left the claimed
        // markers on.
        CoinClaimed.SetActive(false);
        OtherClaimed.SetActive(false);
        CoinAdButton.SetActive(true);
        OtherAdButton.SetActive(true);
        bIsShown = true;
    }

    /// <summary>
    /// All five power-up kinds share one sprite; character tokens, like any unlisted kind, give an
    /// empty name because their sprites come from GetCharacterTokenSpriteName.
    /// </summary>
    private string GetSpriteName(SubRewardType type)
    {
        switch (type)
        {
            case SubRewardType.COINS:
                return "coin";

            case SubRewardType.PREMIUM_CURRENCY:
                return "shop_revive";

            case SubRewardType.CHARACTER_TOKEN:
                break;

            case SubRewardType.POWERUP_SHIELD:
            case SubRewardType.POWERUP_SPEEDBOOST:
            case SubRewardType.POWERUP_COIN_MAGNET:
            case SubRewardType.POWERUP_COIN_DOUBLER:
            case SubRewardType.POWERUP_SCORE_BOOSTER:
                return "Modak";

            case SubRewardType.BOOSTER_HEADSTART:
                return "Headstart";

            case SubRewardType.BOOSTER_MEGAHEADSTART:
                return "Megaheadstart";

            case SubRewardType.MYSTERYBOX:
                return "Silver_misteryBox";
        }

        return string.Empty;
    }

    private string GetCharacterTokenSpriteName()
    {
        if (CharacterType.NONE == CapType)
        {
            CapType = CharacterManager.instance.GetNextCharacterToken();
        }

        // Army, navy and air force have their own cap sprites; every other type, NONE included,
        // falls back to the police cap.
        switch (CapType)
        {
            case CharacterType.ARMY:
                return "Military_cap_s";

            case CharacterType.NAVY:
                return "Navy_cap_s";

            case CharacterType.AIRFORCE:
                return "Airforce_cap_s";

            case CharacterType.MILITARY:
                return "Police_cap_s";

            case CharacterType.CRICKETER:
                return "Police_cap_s";

            case CharacterType.MAKKHI:
                return "Police_cap_s";

            case CharacterType.MINER:
                return "Police_cap_s";

            case CharacterType.PETROLMAN:
                return "Police_cap_s";
        }

        return "Police_cap_s";
    }

    /// <summary>
    /// The object named Reward_0 is the coin offer; any other object is treated as the ladder
    /// offer.
    /// </summary>
    private void GiveRewards(GameObject obj)
    {
        if(obj.name == "Reward_0")
        {
            GameRewards.Instance.ReleaseReward(SubRewardType.COINS, welcomeBackConfig.data.RewardCoins);
            CoinAdButton.SetActive(false);
            CoinClaimed.SetActive(true);
            GameManager.instance.ShowToastmsg(GameRewards.Instance.GetRewardText(SubRewardType.COINS, welcomeBackConfig.data.RewardCoins));
        }
        else
        {
            RewardType type = welcomeBackConfig.data.LadderList[RewardIndex].RewardType;

            // A power-up entry grants every sub-reward in its list, whereas other entries grant
            // only the first.
            if(RewardType.POWERUP == type)
            {
                int rewardCount = welcomeBackConfig.data.LadderList[RewardIndex].RewardsList.Count;
                for (int i = 0; i < rewardCount; i++)
                {
                    SubRewardType subType = welcomeBackConfig.data.LadderList[RewardIndex].RewardsList[i].SubRewardType;
                    int qty = welcomeBackConfig.data.LadderList[RewardIndex].RewardsList[i].RewardQty;
                    GameRewards.Instance.ReleaseReward(subType, qty);
                }

                GameManager.instance.ShowToastmsg("Power-Up Bunch have been added to your inventory.");
            }
            else
            {
                SubRewardType subType = welcomeBackConfig.data.LadderList[RewardIndex].RewardsList[0].SubRewardType;
                int qty = welcomeBackConfig.data.LadderList[RewardIndex].RewardsList[0].RewardQty;

                if (subType == SubRewardType.CHARACTER_TOKEN)
                {
                    // Unlock state is checked again here, so the grant follows the state at claim
                    // time, not at display time.
                    if (CharacterManager.instance.IsAllCharacterUnlocked())
                    {
                        SubRewardType altType = welcomeBackConfig.data.CTAlternativeReward.SubRewardType;
                        int altQty = welcomeBackConfig.data.CTAlternativeReward.RewardQty;
                        GameRewards.Instance.ReleaseReward(altType, altQty);
                        GameManager.instance.ShowToastmsg(GameRewards.Instance.GetRewardText(altType, altQty));
                    }
                    else
                    {
                        // Grants the character cached in CapType during ShowPanel, while the toast
                        // uses the sub-reward type and quantity.
                        GameRewards.Instance.ReleaseReward(CapType, qty);
                        GameManager.instance.ShowToastmsg(GameRewards.Instance.GetRewardText(subType, qty));
                    }
                }
                else
                {
                    if (subType == SubRewardType.MYSTERYBOX)
                    {
                        // Mystery boxes use their own release call, which takes only the quantity.
                        GameRewards.Instance.ReleaseMysteryBoxReward(qty);
                        GameManager.instance.ShowToastmsg(GameRewards.Instance.GetRewardText(subType, qty));
                    }
                    else
                    {
                        GameRewards.Instance.ReleaseReward(subType, qty);
                        GameManager.instance.ShowToastmsg(GameRewards.Instance.GetRewardText(subType, qty));
                    }
                }
            }

            // Swap this offer's ad button for its claimed marker for the rest of this showing.
            OtherAdButton.SetActive(false);
            OtherClaimed.SetActive(true);
        }
    }

    /// <summary>
    /// Opens the main menu first, then deactivates this panel through the GUI manager.
    /// </summary>
    public void HideScreen()
    {
        GUIManager.instance.ActivateMainMenuPanel();
        GUIManager.instance.activateObject(GUIManager.instance.WelcomeBackPanel, false);
    }

    /// <summary>
    /// Shared by both ad buttons; obj goes unchanged to GiveRewards, which reads its name to choose
    /// the offer.
    /// </summary>
    public void WatchAd(GameObject obj)
    {
        if(Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (RGAdSupportManager.IsVideoAvailable("Welcome_Back"))
            {
                FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_HomeTap(A_HomeTap.WatchVideo);
                FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Watch_Ad("Rewarded", "Welcome_Back");
                RGAdSupportManager.ShowVideoRewardAd("Welcome_Back", (res) =>
                {
                    // The reward is released only when the result both allows release and reports
                    // success; otherwise the panel stays as it was.
                    if (res.ShouldReleaseReward && res.IsRequestSuccessfull)
                    {
                        GiveRewards(obj);
                    }
                });
            }
            else
            {
                GameManager.instance.ShowToastmsg("Video Not Available");
            }

            // Sent whenever the device is online, whether or not a video was available.
            RGAnalyticsManager.SendEvent_LittleSingham("Main_Menu", "Rewarded_Video_Ads", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        }
        else
        {
            GameManager.instance.ShowToastmsg("No Internet Available");
        }
    }
}
