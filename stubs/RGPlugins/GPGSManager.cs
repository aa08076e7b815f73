// Stand-in for the RGPlugins Google Play Games manager: signs in as one local player; achievements and leaderboards are printed.
using System;
using UnityEngine;

public class GPGSManager : MonoBehaviour
{
    static GPGSManager instance;

    /// <summary>The manager in the scene, made on its own object when there is none.</summary>
    public static GPGSManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (GPGSManager)FindObjectOfType(typeof(GPGSManager));
                if (instance == null)
                {
                    instance = new GameObject("GPGSManager").AddComponent<GPGSManager>();
                }
            }
            return instance;
        }
    }

    /// <summary>The sign-in outlives scene loads, as the service's does.</summary>
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>Called after each successful sign-in.</summary>
    public Action Loginsuccesshandler;

    bool loggedIn;

    public bool IsGPGSLoggedIn()
    {
        return loggedIn;
    }

    public void Login()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("GPGS: sign-in failed (offline)");
            return;
        }
        loggedIn = true;
        Debug.Log("GPGS: signed in as LocalPlayer");
        if (Loginsuccesshandler != null)
        {
            Loginsuccesshandler();
        }
    }

    public void Logout()
    {
        loggedIn = false;
        Debug.Log("GPGS: signed out");
    }

    public void ShowAchievementsUI()
    {
        Debug.Log("GPGS: achievements shown");
    }

    public void ShowLeaderBoard()
    {
        Debug.Log("GPGS: leaderboard shown");
    }

    public void UnlockAchievement(string achievementId)
    {
        Debug.Log("GPGS: achievement unlocked " + achievementId);
    }
}
