// Stand-in for the RGPlugins AdMob banner manager: banners are printed.
using GoogleMobileAds.Api;
using UnityEngine;

public class RGAdmobManager
{
    static RGAdmobManager instance;

    public static RGAdmobManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RGAdmobManager();
            }
            return instance;
        }
    }

    string bannerShown;

    public void ShowAdMobBanner(string placement, AdPosition position)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("Ad: banner " + placement + " not available (offline)");
            return;
        }
        bannerShown = placement;
        Debug.Log("Ad: banner shown " + placement + " at " + position);
    }

    public void DestroyBannerAd()
    {
        if (bannerShown != null)
        {
            Debug.Log("Ad: banner hidden " + bannerShown);
            bannerShown = null;
        }
    }
}
