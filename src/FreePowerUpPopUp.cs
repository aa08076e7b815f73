/*
 * Offers a choice of free power-up: each enable assigns click types to the shield, speed boost and
 * magnet buttons, wires continue to FreePowerUpAdShow and cancel to FreePowerUpContinue, and shows
 * a bottom banner when ads are on. The banner is destroyed on disable under the same ShowAds
 * check, so each opening pairs one show with one destroy.
 */
using UnityEngine;


    public class FreePowerUpPopUp : MonoBehaviour
{
        public GUIClickEventReceiver Shield_btn;
        public GUIClickEventReceiver Speedboost_btn;
        public GUIClickEventReceiver Magnet_btn;
        public GUIClickEventReceiver Continue_btn;
        public GUIClickEventReceiver Cancel_btn;
        /// <summary>
        /// Static field shared across all instances, typed by the nested enum; it starts as NONE
        /// because that is the enum's first member.
        /// </summary>
        public static FreePowerUpPopUp.CurrentPowerUp m_PowerUp;
   
   
      
        void Start()
        {
        }

        void OnEnable()
        {
            Shield_btn.clickType = ClickType.OnClickShieldBtn;
            Speedboost_btn.clickType = ClickType.OnClickSpeedboost_btn;
            Magnet_btn.clickType = ClickType.OnClickMagnet_btn;
            // Continue is wired to the ad path and cancel to the continue path.
            Continue_btn.clickType = ClickType.FreePowerUpAdShow;
            Cancel_btn.clickType = ClickType.FreePowerUpContinue;

            if (DataManager.instance.ShowAds())
            {
                GameManager.instance.BannerAdPlacement = "Banner_PopUps";
                RGAdmobManager.Instance.ShowAdMobBanner("Banner_PopUps", GoogleMobileAds.Api.AdPosition.Bottom);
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
