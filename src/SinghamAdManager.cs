/*
 * Throttles interstitial ads and routes rewarded videos through the plugin ad layer, as a
 * singleton that persists across scene loads. Awake picks each delay from a remote variable,
 * falling back to a PlayerPrefs value, and starts the launch timer. One coroutine at a time drives
 * canShowIntestitial. Showing an interstitial or a rewarded video restarts that coroutine with its
 * own gap, so both kinds of ad hold back the next interstitial.
 */
using Facebook.Unity;
using RGPlugins;
using RGPlugins.AdMediation;
using RGPlugins.Utilities;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class SinghamAdManager : MonoBehaviour
{
    /// <summary>
    /// Working gaps in seconds, resolved once in Awake. They are passed to the timer coroutine,
    /// which takes a float.
    /// </summary>
    private long  secondsBetweenInterstitials; // time gap between interstitial
    private long secondsBetweenVideo_Interstitial;
    private long Interstitial_Launch_Delay;

    /// <summary>
    /// Values read from PlayerPrefs. They are used only when the matching remote variable is null
    /// or empty.
    /// </summary>
    private long savedSecondsBetweenInterstitials; // time gap between interstitial
    private long savedSecondsBetweenVideo_Interstitial;
    private long savedInterstitial_Launch_Delay;

    /// <summary>
    /// Assigned in every Awake, so the last instance to wake becomes Instance.
    /// </summary>
    static SinghamAdManager instance;

    public static SinghamAdManager Instance
    { get { return instance; } }

    /// <summary>
    /// Holds the running timer so it can be stopped before a new one starts. Otherwise an older
    /// timer could set canShowIntestitial back to true too early.
    /// </summary>
    IEnumerator timerCoroutine;
    bool canShowIntestitial;
    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);

        savedInterstitial_Launch_Delay = PlayerPrefs.GetInt("INTERSTITIAL_LAUNCH_DELAY", 0);
        savedSecondsBetweenInterstitials = PlayerPrefs.GetInt("INTERSTITIAL_DELAY_SECS", 0);
        savedSecondsBetweenVideo_Interstitial = PlayerPrefs.GetInt("REWARDED_INTERSTITIAL_DELAY_SECS", 0);

        secondsBetweenInterstitials = 0;
        secondsBetweenVideo_Interstitial = 0;
        // This true is overwritten at once: StartCoroutine runs the timer up to its first yield,
        // which sets the flag to false.
        canShowIntestitial = true;
        
        {
            string LaunchTimer = PluginsManager.GetVariableValue<string>("INTERSTITIAL_LAUNCH_DELAY");
            // A non-empty remote value that fails to parse or is not positive leaves the delay at
            // 0, not the saved value. For example, "abc" gives 0, so the saved value is ignored.
            if (!string.IsNullOrEmpty(LaunchTimer))
            {
                long LaunchTimerValue = ParseStrToInt64(LaunchTimer, 0);
                if (LaunchTimerValue > 0)
                {
                    Interstitial_Launch_Delay = LaunchTimerValue;
                }
            }
            else
            {
                Interstitial_Launch_Delay = savedInterstitial_Launch_Delay;
            }

            Debug.LogError( "INTERSTITIAL_LAUNCH_DELAY is "+ Interstitial_Launch_Delay);
            timerCoroutine = WaitTimerForInterstitial(Interstitial_Launch_Delay);
            StartCoroutine(timerCoroutine);

            string videoCloseInterstitialValue = PluginsManager.GetVariableValue<string>("REWARDED_INTERSTITIAL_DELAY_SECS");
            if (!string.IsNullOrEmpty(videoCloseInterstitialValue))
            {
                long secondsBetweenVideo_InterstitialValue = ParseStrToInt64(videoCloseInterstitialValue, 0);
                if (secondsBetweenVideo_InterstitialValue > 0)
                {
                    secondsBetweenVideo_Interstitial = secondsBetweenVideo_InterstitialValue;
                }
            }
            else
            {
                secondsBetweenVideo_Interstitial = savedSecondsBetweenVideo_Interstitial;
            }

            string intersitialDelayed = PluginsManager.GetVariableValue<string>("INTERSTITIAL_DELAY_SECS");
            if (!string.IsNullOrEmpty(intersitialDelayed))
            {
                long secondsBetweenInterstitialsValue = ParseStrToInt64(intersitialDelayed, 0);
                if (secondsBetweenInterstitialsValue > 0)
                {
                    secondsBetweenInterstitials = secondsBetweenInterstitialsValue;
                }
            }
            else
            {
                secondsBetweenInterstitials = savedSecondsBetweenInterstitials;
            }
        }
    }

    public void ShowInterstitialAd(string adPlacementType, AdMediationManager.OnAdRequestResult callback = null)
    {
        // When blocked or offline, the callback still runs, with null, so callers always get an
        // answer.
        if (!canShowIntestitial || (Application.internetReachability == NetworkReachability.NotReachable))
        {

            Debug.Log("#### Can show Ads");
            if (callback != null)
                callback.Invoke(null);
            return;

        }

        RGPluginsLogs.Log("#### Requesting Interstitial" + adPlacementType);
        if (RGAdSupportManager.IsInterstitialAvailable(adPlacementType))
        {


            // The gap is restarted before the ad is shown, so the next interstitial is timed from
            // this request.
            if (timerCoroutine != null)
            {
                StopCoroutine(timerCoroutine);
                timerCoroutine = null;
            }
            timerCoroutine = WaitTimerForInterstitial(secondsBetweenInterstitials);
            StartCoroutine(timerCoroutine);

            Debug.Log("#### Displaying Interstitial Ad");
            RGAdSupportManager.ShowInterstitialAd(adPlacementType, callback);
        }
        else
        {
            RGPluginsLogs.Log("#### Interstitial " + adPlacementType + " not available");
            if (callback != null)
                callback.Invoke(null);
        }
    }

    public bool IsVideoAvailable(string adPlacementType)
    {
       if(RGAdSupportManager.IsVideoAvailable(adPlacementType))
       {
           return true;
       }
       return false;
    }

    public void ShowVideoAd(string adPlacementType, AdMediationManager.OnAdRequestResult callback = null)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (callback != null)
                callback.Invoke(null);
            return;
        }


        // Maps a placement name to a reward placement constant. A name not listed here leaves the
        // previous placement in place.
        if (adPlacementType == "Retry")
        {
            RGIronSourceManager.IRONSOURCE_REWARD_PLACEMENT = RGIronSourceManager.IRONSOURCE_REWARD_RETRY;
        }
        else if (adPlacementType == "Coin_multiplier")
        {
            RGIronSourceManager.IRONSOURCE_REWARD_PLACEMENT = RGIronSourceManager.IRONSOURCE_REWARD_COINDOUBLER;
        }
        else if (adPlacementType == "Free_Coins")
        {
            RGIronSourceManager.IRONSOURCE_REWARD_PLACEMENT = RGIronSourceManager.IRONSOURCE_REWARD_MAINMENUFREECOINS;
        }
        else if (adPlacementType == "Boost")
        {
            RGIronSourceManager.IRONSOURCE_REWARD_PLACEMENT = RGIronSourceManager.IRONSOURCE_REWARD_FREEPOWERUP;
        }
        else if (adPlacementType == "Daily_Challenge_Reward_Double")
        {
            RGIronSourceManager.IRONSOURCE_REWARD_PLACEMENT = RGIronSourceManager.IRONSOURCE_REWARD_DAILYCHALLENEGEREWARD;
        }
        else if (adPlacementType == "Safe_Box_Reward_Double")
        {
            RGIronSourceManager.IRONSOURCE_REWARD_PLACEMENT = RGIronSourceManager.IRONSOURCE_REWARD_SAFEBOXREWARD;
        }
        else if(adPlacementType == "Free_Tokens_Store")
        {
            RGIronSourceManager.IRONSOURCE_REWARD_PLACEMENT = RGIronSourceManager.IRONSOURCE_REWARD_FREETOKENS;
        }
        else if (adPlacementType == "Speed_Up_MysteryBox")
        {
            RGIronSourceManager.IRONSOURCE_REWARD_PLACEMENT = RGIronSourceManager.IRONSOURCE_REWARD_SPEEDUPMYSTERYBOX;
        }

        
        // A rewarded video restarts the interstitial timer with the video gap. This keeps an
        // interstitial from following a video too closely. Videos themselves are not gated by
        // canShowIntestitial.
        if (timerCoroutine != null)
        {
            StopCoroutine(timerCoroutine);
            timerCoroutine = null;
        }
        
        timerCoroutine = WaitTimerForInterstitial(secondsBetweenVideo_Interstitial);
        StartCoroutine(timerCoroutine);
        
        RGAdSupportManager.ShowVideoRewardAd(adPlacementType, callback);
    }

    /// <summary>
    /// Closes the interstitial gate, waits in unscaled real time, so pausing with timeScale does
    /// not stretch the wait, and then reopens it.
    /// </summary>
    private IEnumerator WaitTimerForInterstitial(float time)
    {
        canShowIntestitial = false;
        yield return new WaitForSecondsRealtime(time);
        canShowIntestitial = true;
    }

    /// <summary>
    /// Int64.Parse throws on null, bad format or overflow, and any of these gives a_default. For
    /// example, "30" gives 30, while "1.5" or "abc" gives 0.
    /// </summary>
    private long ParseStrToInt64(string a_value, long a_default = 0)
    {
        long result = a_default;
        try
        {
            result = Int64.Parse(a_value);
        }
        catch
        {
            result = a_default;
        }
        return result;
    }
}
public enum DialogButton {NONE, POSITIVE, NEGATIVE, NEUTRAL};
