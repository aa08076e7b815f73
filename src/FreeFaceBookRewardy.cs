/*
 * Reward popup: on enable its cancel button closes the popup, three labels show the "FB_REWARD"
 * prices each prefixed with "x", and a bottom banner is shown while ads are on. Disabling it
 * destroys the banner under the same ads check.
 */
using UnityEngine;

public class FreeFaceBookRewardy : MonoBehaviour
{
    public GUIClickEventReceiver Cancel_btn;
    public static FreeFaceBookRewardy.CurrentPowerUp m_PowerUp;
    public UILabel CoinsCurrentCoins;
    public UILabel Revive_btn_CurrentPremiumCoins;
    public UILabel ScoreBooster_freeTokensLabel;
    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        Cancel_btn.clickType = ClickType.DisablePopup;
		PricingItem pricing = GameManager.instance.GetPricingToolItem ("FB_REWARD");
		// Price2 goes on the coins label and Price1 on the revive label; for example, prices 50
		// and 1 display as "x50" and "x1".
		CoinsCurrentCoins.text = "x" + pricing.Price2;
		Revive_btn_CurrentPremiumCoins.text = "x" + pricing.Price1;
		ScoreBooster_freeTokensLabel.text = "x"+pricing.Price3;

        if (DataManager.instance.ShowAds())
        {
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
