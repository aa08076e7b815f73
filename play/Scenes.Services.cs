using System.Linq;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// The services' part of the game's scene: the Google Play Games manager and its panel, the
    /// Facebook popups (login gift, share errors), the leaderboard and weekly challenge screens,
    /// the store's Facebook login and invite objects, and the buttons that open them. The other
    /// parts are built first; what one of them already made is linked, not made again.
    /// </summary>
    public static partial class Scenes
    {
        static partial void BuildServices()
        {
            // The sign-in service's manager lives in the scene (GPGSManager.Instance and
            // MBSingleton<GPGSManager> find it); it outlives scene loads.
            if (!EngineLoop.AllObjects.Any(g => g && g.GetComponent<GPGSManager>() != null))
            {
                Kit.Obj("GPGSManager").AddComponent<GPGSManager>();
            }

            SvcGpgsPanel();
            SvcFacebookPopups();
            SvcLeaderboardScreens();
            SvcStoreFacebook();
            SvcMenuButtons();
        }

        /// <summary>A button as GUIManager's screens have them: a click receiver with a label.</summary>
        private static GUIClickEventReceiver SvcButton(GameObject parent, string name, ClickType type, string text)
        {
            GUIClickEventReceiver button = Kit.Click(parent, name, type);
            Kit.Label(button.gameObject, "Label", text);
            return button;
        }

        /// <summary>Whether some object (active or not) already has a button of that click type.</summary>
        private static bool SvcHasButton(ClickType type)
        {
            return EngineLoop.AllObjects.Any(g => g && g.GetComponents<GUIClickEventReceiver>().Any(b => b.clickType == type));
        }

        private static GameObject SvcParent(GameObject preferred)
        {
            return preferred != null ? preferred : UIRoot;
        }

        /// <summary>Google Play Games panel, opened from the settings' GPGS button.</summary>
        private static void SvcGpgsPanel()
        {
            if (Gui.gpgsPanel != null)
            {
                return;
            }
            GameObject panel = Kit.Obj("GPGSPanel", UIRoot, false);
            Kit.Label(panel, "Title", "Google Play Games");
            SvcButton(panel, "GPGSAchievements", ClickType.ShowAchievementGPGS, "Achievements");
            SvcButton(panel, "GPGSLeaderboards", ClickType.ShowLeaderboardGPGS, "Leaderboards");
            SvcButton(panel, "GPGSSignOut", ClickType.GPGSSignOut, "Sign out");
            SvcButton(panel, "GPGSBack", ClickType.BackFromGPGS, "Back");
            Gui.gpgsPanel = panel;
        }

        /// <summary>
        /// The Facebook popup (FaceBookLogingGift: the one-time login gift's amounts, log in or
        /// close) and the badge panel's share button; the share error popups are the menu part's.
        /// </summary>
        private static void SvcFacebookPopups()
        {
            if (Gui.facebookPopup == null)
            {
                GameObject popup = Kit.Obj("FaceBookLogingGift", UIRoot, false);
                Kit.Label(popup, "Title", "Log in to Facebook for a gift");
                FaceBookLogingGift gift = popup.AddComponent<FaceBookLogingGift>();
                gift.CoinsCurrentCoins = Kit.Label(popup, "CoinsLabel");
                gift.Revive_btn_CurrentPremiumCoins = Kit.Label(popup, "ReviveLabel");
                gift.ScoreBooster_freeTokensLabel = Kit.Label(popup, "HeadStartLabel");
                gift.Cancel_btn = SvcButton(popup, "FbGiftLoginButton", ClickType.ShowLeaderboard, "Login");
                gift.Close_btn = SvcButton(popup, "FbGiftCloseButton", ClickType.FreeFaceBookRewardClose_btn, "Close");
                Gui.facebookPopup = popup;
            }
            // The badge panel's share button.
            if (Gui.badgeUnlockPanel != null && !SvcHasButton(ClickType.badgeShare))
            {
                SvcButton(Gui.badgeUnlockPanel, "ShareBadgeButton", ClickType.badgeShare, "Share");
            }
        }

        /// <summary>The Facebook leaderboard (with its loading indicator) and the weekly challenge screen.</summary>
        private static void SvcLeaderboardScreens()
        {
            if (Gui.leaderboardPanel == null)
            {
                GameObject panel = Kit.Obj("LeaderboardPanel", UIRoot, false);
                Kit.Label(panel, "Title", "Leaderboard");
                SvcButton(panel, "LeaderboardBack", ClickType.BackFromLeaderboard, "Back");
                Gui.leaderboardPanel = panel;
            }
            if (Gui.leaderboardLoading == null)
            {
                GameObject loading = Kit.Obj("LeaderboardLoading", UIRoot, false);
                Kit.Label(loading, "Label", "Loading...");
                Gui.leaderboardLoading = loading;
            }
            if (Gui.weeklyChallengePanel == null)
            {
                GameObject panel = Kit.Obj("WeeklyChallengePanel", UIRoot, false);
                Kit.Label(panel, "Title", "Weekly Challenge");
                SvcButton(panel, "WeeklyChallengeBack", ClickType.BackFromWeeklyChallenge, "Back");
                Gui.weeklyChallengePanel = panel;
            }
        }

        /// <summary>
        /// The like-us button beside the store's Facebook login, where the store part did not make it.
        /// </summary>
        private static void SvcStoreFacebook()
        {
            StorePanel store = EngineLoop.AllObjects.Where(g => g).Select(g => g.GetComponent<StorePanel>()).FirstOrDefault(s => s != null);
            if (store == null)
            {
                return;
            }
            GameObject parent = store.FbLogin.transform.parent.gameObject;
            if (Gui.facebookLikeUsButton == null)
            {
                GameObject like = Kit.Obj("FbLikeButton", parent);
                like.AddComponent<BoxCollider>();
                like.AddComponent<UISprite>().spriteName = "button_facebook";
                like.AddComponent<StoreEventListener>().clickType = StoreEventType.FacebookLike;
                Kit.Label(like, "Label", "Like us: 1000 coins");
                Gui.facebookLikeUsButton = like;
            }
        }

        /// <summary>The menu's buttons into these services, where the menu part did not make them.</summary>
        private static void SvcMenuButtons()
        {
            GameObject menu = SvcParent(Gui.mainMenuPanel);
            if (!SvcHasButton(ClickType.Leaderboards))
            {
                SvcButton(menu, "LeaderboardButton", ClickType.Leaderboards, "Leaderboard");
            }
            if (!SvcHasButton(ClickType.WeeklyChallengeFacebookPopup))
            {
                SvcButton(menu, "WeeklyChallengeButton", ClickType.WeeklyChallengeFacebookPopup, "Weekly Challenge");
            }
            if (!SvcHasButton(ClickType.FreeCoins))
            {
                SvcButton(menu, "FreeCoinsButton", ClickType.FreeCoins, "Free coins");
            }
            if (!SvcHasButton(ClickType.GPGSPanelOpen))
            {
                SvcButton(SvcParent(Gui.settingsPanel), "GPGSButton", ClickType.GPGSPanelOpen, "Google Play Games");
            }
            // Facebook log in / log out.
            if (!SvcHasButton(ClickType.FacebookLogin))
            {
                SvcButton(SvcParent(Gui.settingsPanel), "SettingsFacebook", ClickType.FacebookLogin, "Facebook");
            }
        }
    }
}
