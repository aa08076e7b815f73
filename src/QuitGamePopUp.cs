/*
 * Sets up the game-exit confirmation. On enable it assigns the quit and no click types to the
 * buttons. When DataManager allows ads, it also records the placement and shows a bottom banner,
 * which OnDisable destroys under the same ads check.
 */
using UnityEngine;
using I2.Loc;

public class QuitGamePopUp : MonoBehaviour {
	public GUIClickEventReceiver Yes_btn;
	public GUIClickEventReceiver No_btn;
	// Use this for initialization
	void Start () {
	
	}

	void OnEnable()
	{
		Yes_btn.clickType = ClickType.QuitGame;
		No_btn.clickType = ClickType.MainmenupopupNo;


        if (DataManager.instance.ShowAds())
        {
            GameManager.instance.BannerAdPlacement = "Banner_GameExit";
            RGAdmobManager.Instance.ShowAdMobBanner("Banner_GameExit", GoogleMobileAds.Api.AdPosition.Bottom);
        }
	}

	private void OnDisable()
	{
        if (DataManager.instance.ShowAds())
        {
            RGAdmobManager.Instance.DestroyBannerAd();
        }
    }
}
