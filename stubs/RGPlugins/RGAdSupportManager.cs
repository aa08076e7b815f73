// Stand-in for the RGPlugins ad front (rewarded videos and interstitials): online a video is always ready and watched to the end; offline none is.
using RGPlugins.AdMediation;
using UnityEngine;

public static class RGAdSupportManager
{
    public const string MAIN_MENU = "Main_Menu";
    public const string EXIT = "Exit";
    public const string RETRY = "Retry";
    public const string COIN_MULTIPLIER = "Coin_multiplier";
    public const string FREE_COINS = "Free_Coins";
    public const string BOOST = "Boost";
    public const string SAFE_BOX_REWARD_DOUBLE = "Safe_Box_Reward_Double";
    public const string FREE_TOKENS_STORE = "Free_Tokens_Store";
    public const string SPEED_UP_MYSTERYBOX = "Speed_Up_MysteryBox";

    static bool Online
    {
        get { return Application.internetReachability != NetworkReachability.NotReachable; }
    }

    public static bool IsVideoAvailable(string placement)
    {
        return Online;
    }

    public static bool IsInterstitialAvailable(string placement)
    {
        return Online;
    }

    public static void ShowVideoRewardAd(string placement, AdMediationManager.OnAdRequestResult callback)
    {
        bool shown = Online;
        Debug.Log(shown ? "Ad: rewarded video " + placement + " watched to the end" : "Ad: rewarded video " + placement + " not available (offline)");
        if (callback != null)
        {
            callback(new AdRequestInfo(shown, shown));
        }
    }

    public static void ShowInterstitialAd(string placement, AdMediationManager.OnAdRequestResult callback = null)
    {
        bool shown = Online;
        Debug.Log(shown ? "Ad: interstitial " + placement + " shown" : "Ad: interstitial " + placement + " not available (offline)");
        if (callback != null)
        {
            callback(new AdRequestInfo(shown, false));
        }
    }

    public static void ResumeAudio()
    {
        Debug.Log("Ad: audio resumed");
    }
}

public static class RGIronSourceManager
{
    public const string IRONSOURCE_REWARD_RETRY = "Retry";
    public const string IRONSOURCE_REWARD_COINDOUBLER = "Coin_multiplier";
    public const string IRONSOURCE_REWARD_MAINMENUFREECOINS = "Free_Coins";
    public const string IRONSOURCE_REWARD_FREEPOWERUP = "Boost";
    public const string IRONSOURCE_REWARD_DAILYCHALLENEGEREWARD = "Daily_Challenge_Reward_Double";
    public const string IRONSOURCE_REWARD_SAFEBOXREWARD = "Safe_Box_Reward_Double";
    public const string IRONSOURCE_REWARD_FREETOKENS = "Free_Tokens_Store";
    public const string IRONSOURCE_REWARD_SPEEDUPMYSTERYBOX = "Speed_Up_MysteryBox";

    /// <summary>The placement the next rewarded video is credited to.</summary>
    public static string IRONSOURCE_REWARD_PLACEMENT = IRONSOURCE_REWARD_RETRY;
}
