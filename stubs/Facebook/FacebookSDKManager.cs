// Stand-in for the RGPlugins Facebook manager: logs in as one local player with no friends; shares, invites and likes are printed.
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using UnityEngine;

public class FacebookSDKManager
{
    public const string LocalPlayerId = "local-player";

    static FacebookSDKManager instance;

    public static FacebookSDKManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new FacebookSDKManager();
            }
            return instance;
        }
    }

    /// <summary>True once a login has succeeded in this session.</summary>
    public static bool isValidLogin;

    public static event Action OnLoginSucceded;
    public static event Action OnLoginFailed;

    public bool IsSessionValid()
    {
        return AccessToken.CurrentAccessToken != null;
    }

    public bool HasGrantedPublishPermission()
    {
        return AccessToken.CurrentAccessToken != null && AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions");
    }

    public void LoginWithReadPermissions(List<string> permissions)
    {
        Login(permissions);
    }

    public void LoginWithPublishPermission()
    {
        Login(new List<string> { "publish_actions" });
    }

    /// <summary>Online the login succeeds as the local player; offline it fails.</summary>
    void Login(List<string> permissions)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("Facebook: login failed (offline)");
            if (OnLoginFailed != null)
            {
                OnLoginFailed();
            }
            return;
        }
        List<string> granted = AccessToken.CurrentAccessToken != null ? new List<string>(AccessToken.CurrentAccessToken.Permissions) : new List<string>();
        foreach (string permission in permissions)
        {
            if (!granted.Contains(permission))
            {
                granted.Add(permission);
            }
        }
        // The token is made here at once with a fixed user id, where the Facebook SDK would return
        // the id and permissions of the account that logs in through its dialog.
        AccessToken.CurrentAccessToken = new AccessToken(LocalPlayerId, granted);
        isValidLogin = true;
        Debug.Log("Facebook: logged in as " + LocalPlayerId + " (" + granted.ToCommaSeparateList() + ")");
        if (OnLoginSucceded != null)
        {
            OnLoginSucceded();
        }
    }

    public void Logout()
    {
        AccessToken.CurrentAccessToken = null;
        isValidLogin = false;
        Debug.Log("Facebook: logged out");
    }

    public void ShareLink(string contentUrl, string contentTitle, string contentDescription, string photoUrl)
    {
        Debug.Log("Facebook: shared link " + contentUrl + " \"" + contentTitle + "\" \"" + contentDescription + "\" " + photoUrl);
    }

    public void FeedShare(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture)
    {
        Debug.Log("Facebook: feed share " + link + " \"" + linkName + "\" \"" + linkDescription + "\" " + picture);
    }

    public void SendAppRequest(string message)
    {
        Debug.Log("Facebook: invite sent \"" + message + "\" (the local player has no friends to receive it)");
    }
}
