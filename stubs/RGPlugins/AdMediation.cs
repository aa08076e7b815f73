// Stand-in for the RGPlugins ad mediation layer: SDK registry, ad results and the age-based SDK switch, answered from the remote settings.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RGPlugins.AdMediation
{
    public enum AdSdk
    {
        ZAPR,
        GreedyGame
    }

    /// <summary>What an ad request ended with: shown or not, and whether its reward may be given.</summary>
    public class AdRequestInfo
    {
        public bool IsRequestSuccessfull;
        public bool ShouldReleaseReward;

        public AdRequestInfo(bool isRequestSuccessfull, bool shouldReleaseReward)
        {
            IsRequestSuccessfull = isRequestSuccessfull;
            ShouldReleaseReward = shouldReleaseReward;
        }
    }

    public static class AdMediationManager
    {
        public delegate void OnAdRequestResult(AdRequestInfo info);

        static readonly Dictionary<AdSdk, RGAdSDK> sdks = new Dictionary<AdSdk, RGAdSDK>();

        public static void RegisterAdSDK(AdSdk sdk, RGAdSDK implementation)
        {
            sdks[sdk] = implementation;
            Debug.Log("Ads: " + sdk + " registered");
        }

        /// <summary>
        /// An SDK is on when the remote setting "&lt;SDK&gt;_ENABLED" is 1 or true and the player is at
        /// least the remote legal age ("Legal_Age", 13 when unset).
        /// </summary>
        public static bool IsSDkEnabled(AdSdk sdk, float age)
        {
            string enabled = PluginsManager.GetVariableValue(sdk + "_ENABLED");
            bool on = enabled == "1" || string.Equals(enabled, "true", StringComparison.OrdinalIgnoreCase);
            int legalAge;
            if (!int.TryParse(PluginsManager.GetVariableValue("Legal_Age"), out legalAge))
            {
                legalAge = 13;
            }
            return on && age >= legalAge;
        }
    }

    public static class RGAdMediationManager
    {
        public static void Initialize(float age)
        {
            Debug.Log("Ads: mediation started for age " + age);
        }
    }

    /// <summary>Base of an ad SDK adapter living on a GameObject.</summary>
    public abstract class RGAdSDK : MonoBehaviour
    {
        protected void Awake()
        {
            Debug.Log("Ads: " + GetType().Name + " awake");
        }

        protected abstract bool IsInterstitialAvailable(string placement);
        protected abstract bool IsRewardVideoAvailable(string placement);
        protected abstract void PreloadInterstitialAds(string placement);
        protected abstract void PreloadVideoAd(string placement);
        protected abstract void ShowInterstitialAds(string placement);
        protected abstract void ShowVideoAd(string placement);
    }
}
