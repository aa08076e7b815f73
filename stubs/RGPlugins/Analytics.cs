// Stand-in for the RGPlugins analytics (RGAnalyticsManager) and Firebase analytics: each event is printed.
using UnityEngine;

public static class RGAnalyticsManager
{
    /// <summary>Name of the obstacle the player last ran into, sent with revive events.</summary>
    public static string LastCollidedObstacleName = string.Empty;

    public static void SendEvent_LittleSingham(params string[] values)
    {
        Debug.Log("Analytics: " + string.Join(" | ", values));
    }
}

public class FirebaseAnalyticsManager
{
    static FirebaseAnalyticsManager sharedInstance;

    public static FirebaseAnalyticsManager SharedInstance
    {
        get
        {
            if (sharedInstance == null)
            {
                sharedInstance = new FirebaseAnalyticsManager();
            }
            return sharedInstance;
        }
    }

    /// <summary>The name a reward is logged under: its enum name.</summary>
    public string GetRewardName(object reward)
    {
        return reward == null ? string.Empty : reward.ToString();
    }

    static void Send(string name, params object[] values)
    {
        Debug.Log("Firebase: " + name + (values.Length > 0 ? " " + string.Join(" | ", values) : string.Empty));
    }

    public void SendAnalyticEvent_HomeTap(object tap) { Send("home_tap", tap); }
    public void SendAnalyticEvent_ShopStage(object stage) { Send("shop_stage", stage); }
    public void SendAnalyticEvent_tutorial_begin() { Send("tutorial_begin"); }
    public void SendAnalyticsEvent_Boss_Fight_Start() { Send("boss_fight_start"); }
    public void SendAnalyticsEvent_Boss_Fight_End(object status) { Send("boss_fight_end", status); }
    public void SendAnalyticsEvent_FreePowerUp(object choice, object powerUp) { Send("free_powerup", choice, powerUp); }
    public void SendAnalyticsEvent_MissionSkip(object mission, object source) { Send("mission_skip", mission, source); }
    public void SendAnalyticsEvent_PowerupUpgrade(object name, object level, object cost) { Send("powerup_upgrade", name, level, cost); }
    public void SendAnalyticsEvent_Run_Start() { Send("run_start"); }
    public void SendAnalyticsEvent_SBCollected(object source) { Send("safe_box_collected", source); }
    public void SendAnalyticsEvent_SBOpen(object source, object reward, object quantity) { Send("safe_box_open", source, reward, quantity); }
    public void SendAnalyticsEvent_select_content(object contentType, object item) { Send("select_content", contentType, item); }
    public void SendAnalyticsEvent_Spinwheel(object reward, object quantity) { Send("spinwheel", reward, quantity); }
    public void SendAnalyticsEvent_Watch_Ad(object adType, object placement) { Send("watch_ad", adType, placement); }
}
