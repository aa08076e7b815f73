/*
 * Mystery box timer popup: on enable it shows the speed-up amount, starts a once-a-second
 * countdown display, shows the video button only when a speed-up video can be watched, and shows a
 * banner when ads are on. The countdown closes the popup through GUIManager when the time reaches
 * "0:00:00", and WatchAd plays the rewarded video and reports the outcome to GameManager.
 */
using UnityEngine;
using System.Collections;
using RGPlugins.AdMediation;

public class PopUpMysteryBoxTimer : MonoBehaviour {

	public GUIClickEventReceiver Ok_btn; 
	public UILabel timerReductionText,timerText; 
	public UILabel m_desc; 
    public GameObject Video_btn;

    static AdMediationManager.OnAdRequestResult beh;
    void OnEnable()
    {
        timerReductionText.text = GameManager.instance.GetTimerText(GameManager.instance.mysteryboxSpeedUpTime);

		Ok_btn.clickType = ClickType.mysteryBoxTimerPopupDisable;
		StartCoroutine (ShowTimer ());
		
		var isavailable = RGAdSupportManager.IsVideoAvailable (RGAdSupportManager.SPEED_UP_MYSTERYBOX);

        Debug.LogError(GameManager.instance.Speed_Up_MysteryBox_count + " IsVideoAdAvailable>>" + isavailable);
        // The video button stays hidden when offline, when no video is available for this
        // placement, or when the speed-up count is below 1.
        if (Application.internetReachability == NetworkReachability.NotReachable ||
			!isavailable ||
            GameManager.instance.Speed_Up_MysteryBox_count<1)
        {
            Video_btn.SetActive(false);
        }
        else
        {
            Video_btn.SetActive(true);
        }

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

	/// <summary>
	/// Restarts itself each second while the component is active; at zero it hides the popup, which
	/// also ends the loop.
	/// </summary>
	public IEnumerator ShowTimer()
	{

        timerText.text = MysteryBoxTimer.TotalTimeRemaining;
		
        if (MysteryBoxTimer.TotalTimeRemaining != "0:00:00")
        {
			yield return new WaitForSeconds(1f);
			if(this.isActiveAndEnabled)
				StartCoroutine (ShowTimer ());
		}
        else
        {
            GUIManager.instance.ShowMysterBoxTimerPopup(false);
        }
    }

    public void WatchAd()
    {

        FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Watch_Ad("Rewarded",RGAdSupportManager.SPEED_UP_MYSTERYBOX);

        RGAdSupportManager.ShowVideoRewardAd(RGAdSupportManager.SPEED_UP_MYSTERYBOX, (AdRequestInfo adReqInfo) =>
        {
            // The reward is granted only when the ad request succeeded and also asks for the
            // reward to be released.
            GameManager.instance.OnIronSourceVideoGratified(RGAdSupportManager.SPEED_UP_MYSTERYBOX, adReqInfo.ShouldReleaseReward && adReqInfo.IsRequestSuccessfull);
        });
    }
}
