using UnityEngine;

namespace Play
{
    /// <summary>
    /// The reward screens: the mystery box (with the currency header and the box contents panel),
    /// the free box timer on the menu's box button and its popup, the spin wheel and the menu's
    /// spin button, the welcome-back panel, the free-reward table and the daily challenge panel.
    /// </summary>
    public static partial class Scenes
    {
        static partial void BuildRewards()
        {
            // The free-reward table that the menu's free-coins video draws from.
            Kit.Add<FreeCoinsMenuManager>(Managers);

            // The currency header over the main menu.
            GameObject menu = Gui.mainMenuPanel;
            MainMenuPanel mainMenu = menu.GetComponent<MainMenuPanel>();
            GameObject hud = Kit.Obj("HUD", menu);
            mainMenu.hudPanel = hud.AddComponent<HUDPanel>();
            mainMenu.hudPanel.coinsLabel = Kit.Label(hud, "Coins");
            mainMenu.hudPanel.tokensLabel = Kit.Label(hud, "Tokens");
            // The menu's reward buttons (the free box and the spin button are made below).
            RewardButton(menu, "FreeCoins", ClickType.FreeCoins, "Free_Coins");
            RewardButton(menu, "DailyChallenge", ClickType.DailyChallengeClick, "Daily_Challenge");

            BuildMysteryBox();
            BuildMysteryBoxContents();
            BuildBoxTimer();
            BuildFreeSpin();
            BuildWelcomeBack();
            BuildDailyChallenge();
        }

        /// <summary>
        /// A label in the stored language (Fix3dTextCS): labelId is its text's key (a text without a
        /// key shows as it is); an empty one leaves the text to the code (TextFixer).
        /// </summary>
        private static UILabel RewardText(GameObject parent, string name, string labelId)
        {
            UILabel label = Kit.Label(parent, name, labelId);
            label.fontSize = 40;
            label.bitmapFont = HindiFont;
            Fix3dTextCS fix = label.gameObject.AddComponent<Fix3dTextCS>();
            fix.EFIGSFont = EnglishFont;
            fix.LabelID = labelId;
            return label;
        }

        private static GameObject RewardFixedLabel(GameObject parent, string name)
        {
            return RewardText(parent, name, string.Empty).gameObject;
        }

        private static GUIClickEventReceiver RewardButton(GameObject parent, string name, ClickType type, string caption = null)
        {
            GUIClickEventReceiver button = Kit.Click(parent, name, type);
            if (caption != null) RewardText(button.gameObject, "Label", caption);
            return button;
        }

        /// <summary>An NGUI button whose onClick runs the callback (as the inspector's EventDelegate).</summary>
        private static GameObject RewardDelegateButton(GameObject parent, string name, string caption, EventDelegate.Callback callback, bool active = true)
        {
            GameObject go = Kit.Obj(name, parent, active);
            go.AddComponent<BoxCollider>();
            UIButton button = go.AddComponent<UIButton>();
            button.onClick.Add(new EventDelegate(callback));
            RewardText(go, "Label", caption);
            return go;
        }

        // ------------------------------------------------------------------ mystery box

        private static void BuildMysteryBox()
        {
            GameObject mysteryBoxPanel = Kit.Obj("MysteryBoxPanel", UIRoot, false);
            Gui.mysteryBoxPanel = mysteryBoxPanel;

            // The currency header: the balance the reward goes to.
            GameObject hud = Kit.Obj("HUD", mysteryBoxPanel);
            HUDPanel hudPanel = hud.AddComponent<HUDPanel>();
            hudPanel.coinsLabel = Kit.Label(hud, "Coins");
            hudPanel.tokensLabel = Kit.Label(hud, "Tokens");

            MysteryBox box = mysteryBoxPanel.AddComponent<MysteryBox>();
            box.panelHUD = hudPanel;

            // Tapping anywhere on the screen opens the box (or continues after the reward).
            RewardButton(mysteryBoxPanel, "TapArea", ClickType.OnClickMysteryBox_btn);

            box.MysteryBoxChest = Kit.Obj("Chest", mysteryBoxPanel);
            box.animator = box.MysteryBoxChest.AddComponent<Animator>();
            Kit.Sprite(box.MysteryBoxChest, "ChestSprite", "Silver_misteryBox");
            box.MileStoneBoxChest = Kit.Obj("MilestoneChest", mysteryBoxPanel, false);
            box.mysterybox_effects = Kit.Obj("Effects", mysteryBoxPanel, false);
            box.mysterybox_effects.AddComponent<ParticleSystem>();

            box.label = RewardFixedLabel(mysteryBoxPanel, "TapLabel");
            box.poweruplabel = RewardFixedLabel(mysteryBoxPanel, "RewardLabel");
            box.powerupDescLabel = RewardFixedLabel(mysteryBoxPanel, "RewardDesc");
            box.m_AdonRequireLabel = Kit.Label(mysteryBoxPanel, "AddOnProgress");
            box.m_remainingMysteryboxcount = Kit.Label(mysteryBoxPanel, "BoxesLeft");

            // The reward icons: child (reward type - 1) for the nine rewards, then seven add-on
            // pieces for each of the three characters (children 9..29), each a mesh that is tinted.
            box.Rewards = Kit.Obj("Rewards", mysteryBoxPanel);
            string[] icons = { "coin", "shop_revive", "Headstart", "Megaheadstart", "Scorebooster", "Shield", "Speedboost", "Magnet", "Coindoubler" };
            for (int i = 0; i < 30; i++)
            {
                GameObject icon;
                if (i < icons.Length)
                {
                    icon = Kit.Sprite(box.Rewards, ((PowerUpDataManager.eRewardType)(i + 1)).ToString(), icons[i]).gameObject;
                }
                else
                {
                    icon = Kit.Obj("AddOn_K" + ((i - 9) / 7 + 1) + "_" + ((i - 9) % 7 + 1), box.Rewards);
                    icon.AddComponent<MeshFilter>();
                    icon.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Unlit/Texture"));
                }
            }

            // Double the reward by a video.
            box.Video_btn = RewardDelegateButton(mysteryBoxPanel, "DoubleByVideo", "Watch_Video", box.WatchAd, false);
        }

        /// <summary>The store's "view" panel: what a box may hold, with a close button.</summary>
        private static void BuildMysteryBoxContents()
        {
            GameObject panel = Kit.Obj("MysteryBoxRewardPanel", UIRoot, false);
            Gui.mysteryBoxRewardPanel = panel;
            MysteryBoxRewardPanel contents = panel.AddComponent<MysteryBoxRewardPanel>();
            contents.m_closebtn = RewardButton(panel, "Close", ClickType.CloseMysteryBoxReward, "Back");
            RewardText(panel, "Title", "Mystery_Box");
            Kit.Label(panel, "Contents", "Coins, tokens, boosters, power-ups and character add-ons");
        }

        // ------------------------------------------------------------------ free box timer

        private static void BuildBoxTimer()
        {
            // The menu's free box button carries the timer (the click handler reads it from itself);
            // the popup it opens while the box is locked is the menu part's.
            GameObject go = RewardButton(Gui.mainMenuPanel, "FreeBox", ClickType.OnClickTimerMysteryBox).gameObject;
            MysteryBoxTimer timer = go.AddComponent<MysteryBoxTimer>();
            timer.safeBoxMesh = Kit.Obj("SafeBox", go);
            timer.box = timer.safeBoxMesh.AddComponent<TweenScale>();
            Kit.Sprite(timer.safeBoxMesh, "Icon", "Silver_misteryBox");
            timer.boxVFX = Kit.Obj("BoxVFX", go);
            timer.boxVFX.AddComponent<ParticleSystem>();
            timer._LockBG = Kit.Sprite(go, "LockBG", "lock_bg");
            timer._label = Kit.Label(go, "LockLabel", "Next box");
            timer._Timer = Kit.Label(go, "Timer");
            timer._LockBG.enabled = false;
            timer._label.enabled = false;
            timer._Timer.enabled = false;
        }

        // ------------------------------------------------------------------ spin wheel

        private static void BuildFreeSpin()
        {
            GameObject freeSpinPanel = Kit.Obj("FreeSpinPanel", UIRoot, false);
            Gui.freeSpinPanel = freeSpinPanel;
            FreeSpinPanel panel = freeSpinPanel.AddComponent<FreeSpinPanel>();

            GameObject wheel = Kit.Obj("Wheel", freeSpinPanel);
            SpinWheel spinWheel = wheel.AddComponent<SpinWheel>();
            spinWheel.animator = wheel.AddComponent<Animator>();
            spinWheel.spinDisc = Kit.Obj("Disc", wheel);
            spinWheel.rotCurve = new AnimationCurve();
            spinWheel.rotCurve.AddKey(0f, 0f);
            spinWheel.rotCurve.AddKey(1f, 0f);
            panel.m_spinWheelHandler = spinWheel;

            // The ten slots, as the wheel's art shows them (SpinWheelData.json).
            TextAsset slotsFile = Resources.Load("SpinWheelData", typeof(TextAsset)) as TextAsset;
            SpinWheelData slots = ScriptableObject.CreateInstance<SpinWheelData>();
            if (slotsFile != null) JsonUtility.FromJsonOverwrite(slotsFile.text, slots);
            for (int i = 0; i < slots.Data.Count; i++)
            {
                Kit.Label(spinWheel.spinDisc, "Slot" + i, slots.Data[i].Quantity + " " + slots.Data[i].RewardType);
            }

            panel.spinButton = RewardDelegateButton(freeSpinPanel, "SpinButton", "Spin_Wheel", panel.OnClickSpin);
            panel.timerLabel = Kit.Label(freeSpinPanel, "NextSpin");
            panel.backButton = RewardButton(freeSpinPanel, "Back", ClickType.BackFromFreeSpin, "Back");

            panel.rewardPanel = Kit.Obj("RewardPanel", freeSpinPanel, false);
            panel.rewardLabel = Kit.Label(panel.rewardPanel, "Reward");
            panel.rewardSprite = Kit.Sprite(panel.rewardPanel, "RewardIcon");
            panel.rewardContinueButton = RewardButton(panel.rewardPanel, "Continue", ClickType.OnClickSpinPanelReward, "OK");

            // The menu's spin button shows "tap to spin" while a free spin waits.
            GameObject go = RewardButton(Gui.mainMenuPanel, "FreeSpin", ClickType.OnClickFreeSpin).gameObject;
            FreeSpinBtnStateManager state = go.AddComponent<FreeSpinBtnStateManager>();
            state.FreeLable = RewardText(go, "SpinLater", "Spin_Wheel");
            state.TapToSpinLabel = Kit.Label(go, "TapToSpin", "Tap to spin!");
            state.TapToSpinBg = Kit.Sprite(go, "TapToSpinBg", "spin_bg");
        }

        // ------------------------------------------------------------------ welcome back

        private static void BuildWelcomeBack()
        {
            GameObject welcomeBack = Kit.Obj("WelcomeBackPanel", UIRoot, false);
            Gui.WelcomeBackPanel = welcomeBack;
            WelcomeBackPanel panel = welcomeBack.AddComponent<WelcomeBackPanel>();
            Kit.Label(welcomeBack, "Title", "Welcome back!");

            panel.coinReward = RewardIconSlot(welcomeBack, "CoinReward");
            panel.otherReward = RewardIconSlot(welcomeBack, "BonusReward");
            panel.coinReward.Sprite.spriteName = "coin";

            // The reward is told by the tapped button's name: "Reward_0" is the coins.
            GameObject coinButton = null, otherButton = null;
            coinButton = RewardDelegateButton(welcomeBack, "Reward_0", "Watch_Video", () => panel.WatchAd(coinButton));
            otherButton = RewardDelegateButton(welcomeBack, "Reward_1", "Watch_Video", () => panel.WatchAd(otherButton));
            panel.CoinAdButton = coinButton;
            panel.OtherAdButton = otherButton;
            panel.CoinClaimed = Kit.Obj("CoinClaimed", welcomeBack, false);
            Kit.Label(panel.CoinClaimed, "Label", "Claimed");
            panel.OtherClaimed = Kit.Obj("BonusClaimed", welcomeBack, false);
            Kit.Label(panel.OtherClaimed, "Label", "Claimed");

            RewardDelegateButton(welcomeBack, "CloseWelcomeBack", "Back", panel.HideScreen);
        }

        private static RewardSprite RewardIconSlot(GameObject parent, string name)
        {
            GameObject slot = Kit.Obj(name, parent);
            RewardSprite reward = new RewardSprite();
            reward.Quantity = Kit.Label(slot, "Quantity");
            reward.Sprite = Kit.Sprite(slot, "Icon");
            return reward;
        }

        // ------------------------------------------------------------------ daily challenge

        private static void BuildDailyChallenge()
        {
            GameObject dailyPanel = Kit.Obj("DailyChallengePanel", UIRoot, false);
            Gui.DailyChallengePanelObj = dailyPanel;
            DailyChallengePanel panel = dailyPanel.AddComponent<DailyChallengePanel>();
            RewardText(dailyPanel, "Title", "Daily_Challenge");

            // One slot a letter; the words are at most 16 letters (the run's letter boxes).
            GameObject word = Kit.Obj("Word", dailyPanel);
            panel.letterLabels = new UILabel[16];
            for (int i = 0; i < panel.letterLabels.Length; i++)
            {
                panel.letterLabels[i] = Kit.Label(word, "Letter" + i);
            }
            panel.progressLabel = Kit.Label(dailyPanel, "Progress");
            panel.backButton = RewardButton(dailyPanel, "Back", ClickType.BackFromDailyChallenge, "Back");

            DailyChallengeReward reward = dailyPanel.AddComponent<DailyChallengeReward>();
            reward.claimButton = RewardButton(dailyPanel, "Claim", ClickType.OnDailyChallengeRewardClick, "Claim your box");
            reward.claimedMark = Kit.Obj("Claimed", dailyPanel, false);
            Kit.Label(reward.claimedMark, "Label", "Claimed today");
            panel.reward = reward;
        }
    }
}
