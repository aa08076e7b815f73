/*
 * Sets up the revive popup each time it is shown. It chooses between a single centered revive
 * button and a side revive button paired with a watch-video button, and puts the token cost on the
 * label beside whichever layout is active. While ads are on, it shows a popup banner on enable and
 * destroys the banner on disable.
 */
using UnityEngine;

public class RevivePanel : MonoBehaviour
{
    public GUIClickEventReceiver ReviveButton;
    public GUIClickEventReceiver WatchVideo;
    public GUIClickEventReceiver reviveButtonOnCenter;
    public UILabel tokenCountSide;
    public UILabel tokenCountCenter;
	// Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        MBSingleton<UIManager>.Instance.SetActiveBlackTilt(false);
        ReviveButton.clickType = ClickType.Revive;
        WatchVideo.clickType = ClickType.ReviveWatchVideo;
        reviveButtonOnCenter.clickType = ClickType.Revive;

        bool videoAvailable = RGAdSupportManager.IsVideoAvailable(RGAdSupportManager.RETRY); 
        // The video choice is hidden when offline, when no retry video is available, or when
        // Retry_count is zero or less.
        if (Application.internetReachability == NetworkReachability.NotReachable || !videoAvailable || GameManager.instance.Retry_count <= 0)
        {
            WatchVideo.gameObject.SetActive(false);
            ReviveButton.gameObject.SetActive(false);
            reviveButtonOnCenter.gameObject.SetActive(true);
            tokenCountCenter.text = GameManager.instance.ReviveNeedCount.ToString();
        }
        else
        {
            WatchVideo.gameObject.SetActive(true);
            ReviveButton.gameObject.SetActive(true);
            reviveButtonOnCenter.gameObject.SetActive(false);
            tokenCountSide.text = GameManager.instance.ReviveNeedCount.ToString();
        }
        if(DataManager.instance.ShowAds())
        {
            // Records the placement on GameManager before asking for the banner.
            GameManager.instance.BannerAdPlacement = "Banner_PopUps";
            RGAdmobManager.Instance.ShowAdMobBanner("Banner_PopUps", GoogleMobileAds.Api.AdPosition.Bottom);
        }
    }

    void OnDisable()
    {
        if(DataManager.instance.ShowAds()) 
        {
            RGAdmobManager.Instance.DestroyBannerAd();
        }
    }
}
