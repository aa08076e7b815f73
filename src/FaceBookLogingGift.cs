/*
 * Popup that, on each enable, assigns click types to its cancel and close buttons, fills three
 * reward labels from the "FB_REWARD" pricing item with an "x" prefix, and shows a bottom banner
 * when ads are on. OnDisable destroys that banner under the same ShowAds check, so the banner is
 * removed only while the check still holds.
 */
using UnityEngine;

public class FaceBookLogingGift : MonoBehaviour
{
    public GUIClickEventReceiver Cancel_btn;
    public GUIClickEventReceiver Close_btn;
    /// <summary>
    /// Static, so a single value is shared by every instance of this popup; its default is NONE,
    /// the enum's first member.
    /// </summary>
    public static FaceBookLogingGift.CurrentPowerUp m_PowerUp;
    public UILabel CoinsCurrentCoins;
    public UILabel Revive_btn_CurrentPremiumCoins;
    public UILabel ScoreBooster_freeTokensLabel;
    void Start()
    {
    }

    void OnEnable()
    {
        Cancel_btn.clickType = ClickType.ShowLeaderboard;
        Close_btn.clickType = ClickType.FreeFaceBookRewardClose_btn;
		PricingItem pricing = GameManager.instance.GetPricingToolItem ("FB_REWARD");
		CoinsCurrentCoins.text = "x" + pricing.Price1;
		Revive_btn_CurrentPremiumCoins.text = "x" + pricing.Price2;
		ScoreBooster_freeTokensLabel.text = "x"+pricing.Price3;

		// These later assignments replace the three above, so the coins label ends up showing
		// Price2 and the revive label Price1.
		CoinsCurrentCoins.text ="x"+ pricing.Price2;
		Revive_btn_CurrentPremiumCoins.text = "x" + pricing.Price1;
		ScoreBooster_freeTokensLabel.text = "x"+pricing.Price3;



        if(DataManager.instance.ShowAds())
        {
            // The placement name is recorded on GameManager before the banner is requested under
            // the same name.
            GameManager.instance.BannerAdPlacement = "Banner_PopUps";
            RGAdmobManager.Instance.ShowAdMobBanner("Banner_PopUps",GoogleMobileAds.Api.AdPosition.Bottom);
        }
    }

    void OnDisable()
    {
        if (DataManager.instance.ShowAds())
        {
            RGAdmobManager.Instance.DestroyBannerAd();
        }
    }

    public enum CurrentPowerUp
    {
        NONE,
        SHIELD,
        SPEEDBOOST,
        MAGNET
    }
}
