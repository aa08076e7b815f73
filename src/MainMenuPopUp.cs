/*
 * Sets up the popup that confirms leaving to the main menu. Enabling it assigns the yes and no
 * click types and, when ads are allowed, records the placement and shows a bottom banner.
 * Disabling it restores the default description and destroys the banner.
 */
using UnityEngine;
using I2.Loc;

public class MainMenuPopUp : MonoBehaviour
{
    public GUIClickEventReceiver Yes_btn;
    public GUIClickEventReceiver No_btn;
    public UILabel Description;
    private void OnEnable()
    {
        Yes_btn.clickType = ClickType.MainMenuRestart;
        No_btn.clickType = ClickType.MainmenupopupNo;

        if (DataManager.instance.ShowAds())
        {
            GameManager.instance.BannerAdPlacement = "Banner_RaceLeave";
            RGAdmobManager.Instance.ShowAdMobBanner("Banner_RaceLeave", GoogleMobileAds.Api.AdPosition.Bottom);
        }
    }
    /// <summary>
    /// Swaps the description to the progression-loss text. OnDisable resets it, so this has to be
    /// called again each time the popup opens.
    /// </summary>
    public void SetProgressionLostText()
    {
        Description.GetComponent<Fix3dTextCS>().TextFixer("Quit_From_Pause");
    }
    private void OnDisable()
    {
        Description.GetComponent<Fix3dTextCS>().TextFixer("Are you sure you want to quit");

        if (DataManager.instance.ShowAds())
        {
            RGAdmobManager.Instance.DestroyBannerAd();
        }
    }
}
