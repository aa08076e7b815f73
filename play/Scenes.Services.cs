using UnityEngine;

namespace Play
{
    /// <summary>
    /// The services' part of the game's scene: the Google Play Games manager and its panel, the
    /// Facebook popup (login gift) and the badge panel's share button, the leaderboard and weekly
    /// challenge screens, and the buttons that open them. It is built last, after the other parts.
    /// </summary>
    public static partial class Scenes
    {
        static partial void BuildServices()
        {
            // The sign-in service's manager lives in the scene (GPGSManager.Instance and
            // MBSingleton<GPGSManager> find it); it outlives scene loads.
            Kit.Obj("GPGSManager").AddComponent<GPGSManager>();

            SvcGpgsPanel();
            SvcFacebookPopups();
            SvcLeaderboardScreens();
            SvcMenuButtons();
        }

        /// <summary>A button as GUIManager's screens have them: a click receiver with a label.</summary>
        private static GUIClickEventReceiver SvcButton(GameObject parent, string name, ClickType type, string text)
        {
            GUIClickEventReceiver button = Kit.Click(parent, name, type);
            Kit.Label(button.gameObject, "Label", text);
            return button;
        }

        /// <summary>Google Play Games panel, opened from the settings' GPGS button.</summary>
        private static void SvcGpgsPanel()
        {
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
            GameObject popup = Kit.Obj("FaceBookLogingGift", UIRoot, false);
            Kit.Label(popup, "Title", "Log in to Facebook for a gift");
            FaceBookLogingGift gift = popup.AddComponent<FaceBookLogingGift>();
            gift.CoinsCurrentCoins = Kit.Label(popup, "CoinsLabel");
            gift.Revive_btn_CurrentPremiumCoins = Kit.Label(popup, "ReviveLabel");
            gift.ScoreBooster_freeTokensLabel = Kit.Label(popup, "HeadStartLabel");
            gift.Cancel_btn = SvcButton(popup, "FbGiftLoginButton", ClickType.ShowLeaderboard, "Login");
            gift.Close_btn = SvcButton(popup, "FbGiftCloseButton", ClickType.FreeFaceBookRewardClose_btn, "Close");
            Gui.facebookPopup = popup;

            SvcButton(Gui.badgeUnlockPanel, "ShareBadgeButton", ClickType.badgeShare, "Share");
        }

        /// <summary>The Facebook leaderboard (with its loading indicator) and the weekly challenge screen.</summary>
        private static void SvcLeaderboardScreens()
        {
            GameObject panel = Kit.Obj("LeaderboardPanel", UIRoot, false);
            Kit.Label(panel, "Title", "Leaderboard");
            SvcButton(panel, "LeaderboardBack", ClickType.BackFromLeaderboard, "Back");
            Gui.leaderboardPanel = panel;

            GameObject loading = Kit.Obj("LeaderboardLoading", UIRoot, false);
            Kit.Label(loading, "Label", "Loading...");
            Gui.leaderboardLoading = loading;

            GameObject weekly = Kit.Obj("WeeklyChallengePanel", UIRoot, false);
            Kit.Label(weekly, "Title", "Weekly Challenge");
            SvcButton(weekly, "WeeklyChallengeBack", ClickType.BackFromWeeklyChallenge, "Back");
            Gui.weeklyChallengePanel = weekly;
        }

        /// <summary>
        /// The buttons into these services: the weekly challenge on the main menu, Google Play Games
        /// and Facebook log in / log out in the settings (the menu's leaderboard button is the menu part's).
        /// </summary>
        private static void SvcMenuButtons()
        {
            SvcButton(Gui.mainMenuPanel, "WeeklyChallengeButton", ClickType.WeeklyChallengeFacebookPopup, "Weekly Challenge");
            SvcButton(Gui.settingsPanel, "GPGSButton", ClickType.GPGSPanelOpen, "Google Play Games");
            SvcButton(Gui.settingsPanel, "SettingsFacebook", ClickType.FacebookLogin, "Facebook");
        }
    }
}
