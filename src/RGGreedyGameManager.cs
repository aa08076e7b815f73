/*
 * Connects a GreedyGame agent to an ad-mediation framework through a singleton component.
 * Initialize builds a GameObject that carries a campaign loader and this manager, and the
 * manager's Awake registers the first instance with the mediation manager. The interstitial and
 * reward-video overrides report nothing as available and do nothing. Static helpers register a
 * UITexture's object as a float unit and swap in a branded or default texture by callback, open
 * the engagement window on click, unregister objects and trigger a refresh.
 */
using System;
using GreedyGame.Runtime;
using RGPlugins.AdMediation;
using RGPlugins.Utilities;
using UnityEngine;

public class RGGreedyGameManager : RGAdSDK
{
	private const string CLASS_NAME = "RGGreedyGameManager.";
	private static RGGreedyGameManager instance;
	public string MAINMENU_LEFT_BTN = "YOUR_FLOAT_UNIT_ID_1";
	public string INGAME_BTN = "YOUR_FLOAT_UNIT_ID_2";
	public string RESULTSCREEN_BTN = "YOUR_FLOAT_UNIT_ID_3";
	public string STORE_SCREEN_BTN = "YOUR_FLOAT_UNIT_ID_4";
	public string PAUSE_SCREEN_BTN = "YOUR_FLOAT_UNIT_ID_5";
	public string MISSION_COMPLETE_BTN = "YOUR_FLOAT_UNIT_ID_6";
	private RGGreedyGameManager()
	{
	}
	/// <summary>
	/// Stays null until a manager component has run Awake, which Initialize causes by adding the
	/// component.
	/// </summary>
	public static RGGreedyGameManager Instance
	{
		get
		{
			return instance;
		}
	}
	/// <summary>
	/// Every manager persists across scene loads, but only the first to wake becomes Instance and
	/// is registered with the mediation manager.
	/// </summary>
	private new void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(this);
		base.Awake();
		if (instance == null)
		{
			instance = this;
			AdMediationManager.RegisterAdSDK(AdSdk.GreedyGame, instance);
		}
	}
	public static void GreedyAssetRefresh()
	{
		GreedyGameAgent.Instance.startEventRefresh();
	}
	public static void Initialize()
	{
		RGPluginsLogs.LogError("RGGreedyGameManager()->>Initialize Start");
		GameObject managerObject = new GameObject("RGGreedyGameManager");
		managerObject.AddComponent<GreedyCampaignLoader>();
		managerObject.AddComponent<RGGreedyGameManager>();
		RGPluginsLogs.LogError("RGGreedyGameManager()->>Initialize End");
	}
	protected override bool IsInterstitialAvailable(string placement)
	{
		return false;
	}
	protected override bool IsRewardVideoAvailable(string placement)
	{
		return false;
	}
	protected override void PreloadInterstitialAds(string placement)
	{
	}
	protected override void PreloadVideoAd(string placement)
	{
	}
	protected override void ShowInterstitialAds(string placement)
	{
	}
	protected override void ShowVideoAd(string placement)
	{
	}
	public static void GetFloatUnit(string floatID, UITexture _greedyTex, Texture2D defaultTexture)
	{
		// The agent's callback picks the branded texture when isBrandedTexture is set and
		// otherwise restores defaultTexture.
		GreedyGameAgent.Instance.registerGameObject(_greedyTex.gameObject, defaultTexture, floatID, delegate(string unitID, Texture2D brandedTexture, bool isBrandedTexture)
		{
			if (isBrandedTexture)
			{
				_greedyTex.mainTexture = brandedTexture;
			}
			else
			{
				_greedyTex.mainTexture = defaultTexture;
			}
		});
	}
	public static void OnGreedyClick(string floatID)
	{
		Debug.Log("GG OnGreedyClick start");
		GreedyGameAgent.Instance.showEngagementWindow(floatID);
		Debug.Log("GG OnGreedyClick end");
	}
	public static void RemoveFloatUnits(GameObject _obj)
	{
		GreedyGameAgent.Instance.unregisterGameObject(_obj);
	}
}
