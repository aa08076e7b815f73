/*
 * Builds the menu side of the scenes in code. It makes a permission prompt over a loading screen,
 * the camera audio and fonts, the legal agreement, the main menu and its panels, the age gate and
 * the popups. Each builder creates objects with the Kit helpers, attaches components, and fills
 * their fields with the children it just made. It also stores most panels and popups on Gui's
 * fields, so other code can reach them. The static fonts are shared state: MenuFonts must assign
 * them before MenuLoading or MenuText reads them. Popups must exist before any MenuPopup call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AgeGate;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// The menu side of the scenes: the first scene's storage-permission prompt; in the game's scene
    /// the audio (sources on the main camera, AudioManager, ambience), the fonts, the age gate, the
    /// legal agreement, the main menu with its panels, and every popup GUIManager shows.
    ///
    /// For the other parts: the objects below are public (Scenes.MainMenu, Scenes.Popups, the fonts,
    /// Scenes.MysteryBoxTimerPopup with its PopUpMysteryBoxTimer, Scenes.MegaSale, Scenes.IapPopup,
    /// Scenes.InsufficientPopup, Scenes.FreePowerUpPopup, Scenes.LevelUpPopupObj). The main menu holds
    /// the buttons Play (PlaceholderTutorial), Store, Settings, Missions (OnClickMission), Stats,
    /// MenuDrawer (MainMemuLeft), Leaderboards and Quit (QuitMenuPopUp); other parts add their own
    /// buttons under Scenes.MainMenu. AchievementManager sits on Scenes.Managers (Kit.Add).
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>
        /// Assigned by MenuFonts, and replaced each time it runs, since every call makes a new
        /// "Fonts" object with three new UIFont components. MenuLoading, MenuText and BuildAudio
        /// read them, so whatever they hold at that moment is what gets copied.
        /// </summary>
        public static UIFont EnglishFont, HindiFont, ArabicFont;
        /// <summary>
        /// MainMenu is set by BuildMainMenu, Popups by BuildPopups, and AgeGateRoot by
        /// BuildAgeGate. Popups is the parent of every object made by MenuPopup.
        /// </summary>
        public static GameObject MainMenu, Popups, AgeGateRoot;
        /// <summary>
        /// Popup roots assigned in BuildPopups; each also goes into a matching Gui field there.
        /// </summary>
        public static GameObject MysteryBoxTimerPopup, MegaSale, IapPopup, InsufficientPopup, FreePowerUpPopup, LevelUpPopupObj;

        // ==================== First scene: the storage permission ==================== //

        static partial void BuildPermissionScene()
        {
            // The manager gets its popup only at the end of this method, after the prompt and
            // background are fully wired.
            var manager = Kit.Obj("MarshMallowManager").AddComponent<MarshMallowManager>();
            manager.NextScene = "Splash";

            // The popup object stays on; its first child (the prompt) shows while the permission is missing.
            GameObject popupObj = Kit.Obj("MarshmallowPopUp");
            var popup = popupObj.AddComponent<MarshmallowPopUp>();
            // The third argument to Kit.Obj is the active flag, so the prompt starts inactive
            // under an active popup object.
            GameObject prompt = Kit.Obj("Prompt", popupObj, false);
            Kit.Sprite(prompt, "Frame", "popup_frame");
            // The description starts empty; Kit.Label takes a label id or text as its third
            // argument.
            popup.Popup_Desc = Kit.Label(prompt, "Description", "");
            GameObject yes = Kit.Obj("Yes", prompt);
            Kit.Sprite(yes, "Icon", "btn_green");
            // The Yes button and its label go to the popup with no click delegate added here. The
            // No button is bound to OnNobtnClick right away and is not stored on the popup.
            popup.Yes_btn = yes.AddComponent<UIButton>();
            popup.Yesbtn_label = Kit.Label(yes, "Label", "Yes");
            GameObject no = Kit.Obj("No", prompt);
            Kit.Sprite(no, "Icon", "btn_red");
            Kit.Label(no, "Label", "No");
            no.AddComponent<UIButton>().onClick.Add(new EventDelegate(popup.OnNobtnClick));
            // Behind it, the loading screen: a spinner and a tip in the stored language's font.
            popup.m_bg = Kit.Obj("Background", popupObj);
            Kit.Sprite(popup.m_bg, "Image", "splash_bg");
            // MenuFonts has to run before MenuLoading, because LoadingBar copies the static font
            // fields at that point; in the other order the tip would get null or older fonts.
            MenuFonts();
            MenuLoading(popup.m_bg);
            // Handing over the popup last means the manager never sees a half-built one from this
            // method.
            manager.m_marshmallowpopup = popup;
        }

        /// <summary>The fonts (NGUI font prefabs) the scene's labels use.</summary>
        static void MenuFonts()
        {
            GameObject fonts = Kit.Obj("Fonts");
            // Each font is a UIFont component on its own child of "Fonts", named after the font.
            EnglishFont = Kit.Obj("GearedSlab", fonts).AddComponent<UIFont>();
            HindiFont = Kit.Obj("Hindi_Font", fonts).AddComponent<UIFont>();
            ArabicFont = Kit.Obj("Arabic_Font", fonts).AddComponent<UIFont>();
        }

        /// <summary>A spinning loading icon (LoadingAnim) and rotating tips (LoadingBar).</summary>
        static void MenuLoading(GameObject parent)
        {
            // LoadingAnim goes on the parent itself, and its image is a "Spinner" sprite child
            // made from the "Loading" sprite.
            parent.AddComponent<LoadingAnim>()._LoadingImage = Kit.Sprite(parent, "Spinner", "Loading");
            // Made with no label id, so the tip label starts without text; LoadingBar sits on the
            // label's own object.
            var tip = Kit.Label(parent, "Tip").gameObject.AddComponent<LoadingBar>();
            tip.EnglishFont = EnglishFont;
            tip.HindiFont = HindiFont;
            tip.ArabicFont = ArabicFont;
        }

        // ==================== Audio ==================== //

        static partial void BuildAudio()
        {
            // Music, four one-shot sources, the effects loop and the trigger zone, in AudioManager's order.
            for (int i = 0; i < 7; i++)
                MainCamera.AddComponent<AudioSource>();
            // AudioManager is attached after the seven AudioSources, so all of them are already on
            // the camera when it arrives. The existing comment gives their roles.
            var audio = MainCamera.AddComponent<AudioManager>();
            // Volumes use Unity's 0 to 1 range: music at 0.3, effects at full.
            audio.backgroundMusicVolume = 0.3f;
            audio.soundEffectsVolume = 1f;
            // Every clip here is built from a name and a float second argument; the values differ
            // per clip and are kept as given.
            audio.backgroundMusic_Menu = new AudioClip("Menu_bg", 120f);
            audio.backgroundMusic_InGame = new AudioClip("Game_bg", 120f);
            audio.bossFightBG = new AudioClip("BossFight_bg", 90f);
            audio.bossFightPanjaBG = new AudioClip("BossFightPanja_bg", 90f);
            audio.guiTap = new AudioClip("Gui_Tap", 0.4f);
            audio.checkPointSFX = new AudioClip("CheckPoint", 1f);
            audio.obstacleCollision = new AudioClip("Obstacle_Collision", 1f);
            audio.powerUpCollection = new AudioClip("PowerUp_Collection", 1f);
            audio.NanCollected = new AudioClip("Coin_Collected", 0.3f);
            audio.DoubleNan = new AudioClip("Double_Coin", 0.3f);
            audio.Crash = new AudioClip("Crash", 1f);
            audio.Shield = new AudioClip("Shield", 1f);
            audio.SpeedBoost = new AudioClip("SpeedBoost", 1f);
            audio.NanMagnet = new AudioClip("Magnet", 1f);
            audio.SlideSound = new AudioClip("Slide", 0.5f);
            // Jump_Sound holds two clips instead of one.
            audio.Jump_Sound = new[] { new AudioClip("Jump_1", 0.5f), new AudioClip("Jump_2", 0.5f) };
            audio.Collectable_Magnet = new AudioClip("Collectable_Magnet", 1f);
            audio.Collectable_Shield = new AudioClip("Collectable_Shield", 1f);
            audio.Collectable_Token = new AudioClip("Collectable_Token", 1f);
            audio.DailyChallenge_Letter = new AudioClip("DailyChallenge_Letter", 1f);
            audio.ganeshaDrum1 = new AudioClip("Ganesha_Drum_1", 6f);
            audio.ganeshaDrum2 = new AudioClip("Ganesha_Drum_2", 6f);
            audio.SpinWheelSound = new AudioClip("SpinWheel", 3f);
            audio.SpinButtonSound = new AudioClip("SpinButton", 0.4f);

            // The street ambience plays on its own source (play on awake), silenced while effects are off.
            GameObject ambience = Kit.Obj("Ambience");
            var ambienceSource = ambience.AddComponent<AudioSource>();
            // The ambience clip loops at half volume. Play is called explicitly after
            // EnvironmentAudioController is added, rather than waiting for play on awake.
            ambienceSource.clip = new AudioClip("City_Ambience", 60f);
            ambienceSource.loop = true;
            ambienceSource.volume = 0.5f;
            ambience.AddComponent<EnvironmentAudioController>();
            ambienceSource.Play();

            // A festival drum zone beside the track, ahead of the start line.
            GameObject trigger = Kit.Obj("SoundTrigger_Drums");
            // Sits on the track's centre line, 150 units along z from the origin.
            trigger.transform.position = new Vector3(0f, 0f, 150f);
            trigger.AddComponent<SoundTriggerController>();

            // The fonts and FontManager with its config.
            MenuFonts();
            // FontConfig is created with ScriptableObject.CreateInstance rather than added as a
            // component. Its FontData names the same three fonts as the UIFont children made by
            // MenuFonts just above.
            var config = ScriptableObject.CreateInstance<FontConfig>();
            config.data = new FontData { EnglishFont = new Font("GearedSlab"), HindiFont = new Font("Hindi_Font"), ArabicFont = new Font("Arabic_Font") };
            Managers.AddComponent<FontManager>().config = config;
            // GameManager must already be on Managers. GetComponent returns null otherwise, and
            // the next assignment throws NullReferenceException.
            GameManager game = Managers.GetComponent<GameManager>();
            // The English UIFont goes to two GameManager fields.
            game.English_Font = EnglishFont;
            game.referenceFont_GearedSlab = EnglishFont;
        }

        // ==================== Menu: age gate, legal agreement, main menu and panels ==================== //

        /// <summary>A label whose text follows the stored language (Fix3dTextCS); authored in the Hindi font.</summary>
        static UILabel MenuText(GameObject parent, string name, string labelId)
        {
            // The label id is also the label's initial text. The label is authored in HindiFont,
            // while Fix3dTextCS holds the English font and the id to swap them by language.
            UILabel label = Kit.Label(parent, name, labelId);
            label.bitmapFont = HindiFont;
            var fix = label.gameObject.AddComponent<Fix3dTextCS>();
            fix.EFIGSFont = EnglishFont;
            fix.LabelID = labelId;
            return label;
        }

        /// <summary>A button: its receiver with the click type, a sprite and a localized caption.</summary>
        static GUIClickEventReceiver MenuButton(GameObject parent, string name, ClickType type, string labelId = null, bool active = true)
        {
            // Kit.Click makes the object and its receiver; the active flag passes straight
            // through.
            var receiver = Kit.Click(parent, name, type, active);
            GameObject go = receiver.gameObject;
            // The sprite name comes from the button name: "Play" gives "btn_play" and "MenuDrawer"
            // gives "btn_menudrawer". ToLowerInvariant keeps this the same in every culture.
            Kit.Sprite(go, "Icon", "btn_" + name.ToLowerInvariant());
            // A caption is added only when a label id is given. MenuDrawer and Leaderboards, for
            // example, get none.
            if (labelId != null) MenuText(go, "Label", labelId);
            return receiver;
        }

        static GameObject MenuPanel(string name, bool active = false)
        {
            // Every panel hangs under UIRoot and starts inactive unless asked otherwise; only
            // LegalAgreement passes true.
            return Kit.Obj(name, UIRoot, active);
        }

        static partial void BuildMenu()
        {
            // AchievementManager must be added before BuildMenuPanels, which fetches it with
            // GetComponent to give it the achievements grid.
            Kit.Add<AchievementManager>(Managers);
            BuildLegalAgreement();
            BuildMainMenu();
            BuildSettings();
            BuildMenuPanels();
            BuildAgeGate();
        }

        static void BuildMainMenu()
        {
            MainMenu = MenuPanel("MainMenu");
            // Gui keeps the panel so click handling elsewhere can switch it.
            Gui.mainMenuPanel = MainMenu;
            var menu = MainMenu.AddComponent<MainMenuPanel>();
            // The starter pack offer starts hidden under the main menu.
            menu.starterPackOffer = Kit.Obj("StarterPackOffer", MainMenu, false);

            GameObject left = Kit.Obj("Left", MainMenu);
            GameObject right = Kit.Obj("Right", MainMenu);
            GameObject topLeft = Kit.Obj("TopLeft", MainMenu);
            GameObject topRight = Kit.Obj("TopRight", MainMenu);
            // Play, Missions, Stats and Quit sit directly under MainMenu. Store, Settings, the
            // drawer and leaderboards go under the four corner groups, which ArabicMenu receives
            // below. Stats is captioned "Profile".
            MenuButton(MainMenu, "Play", ClickType.PlaceholderTutorial, "Play");
            GUIClickEventReceiver store = MenuButton(left, "Store", ClickType.Store, "Store");
            GUIClickEventReceiver settings = MenuButton(right, "Settings", ClickType.Settings, "Settings");
            MenuButton(MainMenu, "Missions", ClickType.OnClickMission, "Missions");
            MenuButton(MainMenu, "Stats", ClickType.Stats, "Profile");
            GUIClickEventReceiver drawer = MenuButton(topLeft, "MenuDrawer", ClickType.MainMemuLeft);
            GUIClickEventReceiver leaderboard = MenuButton(topRight, "Leaderboards", ClickType.Leaderboards);
            MenuButton(MainMenu, "Quit", ClickType.QuitMenuPopUp, "Quit");

            // The layout mirrors for Arabic (ArabicMenu); the clips for it sit beside.
            var arabic = MainMenu.AddComponent<ArabicMenu>();
            arabic.Store_GO = store.gameObject;
            arabic.Settings_GO = settings.gameObject;
            arabic.MenuDrawer_GO = drawer.gameObject;
            arabic.LeaderBoard_GO = leaderboard.gameObject;
            // These two buttons get a UISprite on the button object itself, in addition to the
            // "Icon" child MenuButton already made.
            drawer.gameObject.AddComponent<UISprite>().spriteName = "menu_drawer";
            leaderboard.gameObject.AddComponent<UISprite>().spriteName = "leaderboard";
            arabic.Parent_Left = left;
            arabic.Parent_Right = right;
            arabic.Parent_TopLeft = topLeft;
            arabic.Parent_TopRight = topRight;
            // The two clips carry only names, in order in then out.
            MainMenu.AddComponent<Arabic_AnimControl>().Arabic_Anim = new[] { new AnimationClip { name = "Arabic_MenuIn" }, new AnimationClip { name = "Arabic_MenuOut" } };

            // The drawer on the left: achievements, rate us, feedback.
            GameObject drawerPanel = MenuPanel("MainMenuLeft");
            // The drawer is a separate panel under UIRoot, not a child of MainMenu.
            Gui.mainMenuLeftPanel = drawerPanel;
            MenuButton(drawerPanel, "Achievements", ClickType.Achievements, "Achievements");
            MenuButton(drawerPanel, "Feedback", ClickType.Feedback, "Feedback");
            MenuButton(drawerPanel, "DrawerBack", ClickType.BackFromMainMenuLeft, "Back");
        }

        static void BuildSettings()
        {
            GameObject settings = MenuPanel("SettingsPanel");
            // The settings panel also offers a Feedback button, separate from the drawer's.
            Gui.settingsPanel = settings;
            MenuText(settings, "Title", "Settings");
            MenuButton(settings, "About", ClickType.About, "About");
            MenuButton(settings, "Credits", ClickType.Credits, "Credits");
            MenuButton(settings, "FeedbackButton", ClickType.Feedback, "Feedback");
            MenuButton(settings, "SettingsBack", ClickType.BackFromSettings, "Back");

            GameObject about = MenuPanel("AboutUs");
            Gui.AboutUsPanel = about;
            MenuText(about, "Title", "About");
            // FixGUITextCS holds one text per language. Only English, Hindi and Arabic get their
            // own text here.
            var aboutText = Kit.Label(about, "AboutText").gameObject.AddComponent<FixGUITextCS>();
            aboutText.English_Text = "An endless runner: run, jump, slide and collect coins.";
            aboutText.Hindi_Text = "एक अंतहीन दौड़: दौड़ें, कूदें, फिसलें और सिक्के इकट्ठा करें।";
            aboutText.Arabic_text = "لعبة جري لا تنتهي";
            // Chained assignment runs right to left, so French, Italian, German and Spanish all
            // end up with English_Text. Tamil and Telugu do too, on the next line.
            aboutText.French_Text = aboutText.Italian_Text = aboutText.German_Text = aboutText.Spanish_Text = aboutText.English_Text;
            aboutText.Tamil_Text = aboutText.Telugu_Text = aboutText.English_Text;
            GameObject sample = Kit.Obj("ArabicSample", about);
            // The Arabic sample pairs a GUIText with SetArabicTextExample on the same object.
            sample.AddComponent<GUIText>();
            sample.AddComponent<SetArabicTextExample>().text = "مرحبا";
            MenuButton(about, "AboutToSettings", ClickType.ToggleAboutUsToSettings, "Settings");
            MenuButton(about, "AboutBack", ClickType.BackFromAbout, "Back");

            // Credits: the panel itself is a button back to settings; the text scrolls on its own.
            GameObject credits = MenuPanel("CreditsPanel");
            Gui.creditsPanel = credits;
            // Added directly rather than through Kit.Click, so no click type is set on the panel's
            // receiver here.
            credits.AddComponent<GUIClickEventReceiver>();
            var panel = credits.AddComponent<CreditsPanel>();
            // The credits back button uses BackFromAbout, the same type as the About panel's back
            // button.
            panel.Backbutton = MenuButton(credits, "CreditsBack", ClickType.BackFromAbout, "Back");
            GameObject scroll = Kit.Obj("ScrollView", credits);
            scroll.AddComponent<UIPanel>();
            // The scroll view gets its own UIPanel on the same object and moves vertically only.
            panel._ScrollView = scroll.AddComponent<UIScrollView>();
            panel._ScrollView.movement = UIScrollView.Movement.Vertical;
            panel._Content = Kit.Label(scroll, "Content", "Game design, art, code, music and testing: the studio team");
            // AutoScroll sits on the content label, not on the scroll view.
            panel._Content.gameObject.AddComponent<AutoScroll>();
            // A link button with no caption, inside the scroll view.
            MenuButton(scroll, "StudioLink", ClickType.MYSIncreditsClicked);
        }

        static void BuildMenuPanels()
        {
            GameObject achievements = MenuPanel("AchievementsPanel");
            Gui.achievementsPanel = achievements;
            MenuText(achievements, "Title", "Achievements");
            GameObject grid = Kit.Obj("Grid", achievements);
            grid.AddComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;
            // Makes rows Achievement1 through Achievement19, 19 in all. Each row has an "ICON"
            // sprite with an empty sprite name and a "Tick" sprite, stacked by a vertical UIGrid.
            for (int i = 1; i <= 19; i++)
            {
                GameObject row = Kit.Obj("Achievement" + i, grid);
                Kit.Sprite(row, "ICON", "");
                Kit.Sprite(row, "Tick", "tick");
            }
            // This depends on BuildMenu having added AchievementManager first; otherwise
            // GetComponent gives null and this line throws.
            Managers.GetComponent<AchievementManager>().achievementsGrid = grid;
            MenuButton(achievements, "AchievementsBack", ClickType.BackFromAchievements, "Back");

            GameObject missions = MenuPanel("MissionsPanel");
            Gui.missionsPanel = missions;
            MenuText(missions, "Title", "Missions");
            MenuButton(missions, "MissionsBack", ClickType.BackFromMissions, "Back");

            GameObject stats = MenuPanel("ProfilePanel");
            Gui.statsPanel = stats;
            MenuText(stats, "Title", "Profile");
            MenuButton(stats, "ProfileBack", ClickType.BackFromProfile, "Back");
        }

        static void BuildLegalAgreement()
        {
            // The only panel that starts active, so the agreement shows before the main menu.
            GameObject agreement = MenuPanel("LegalAgreement", true);
            Gui.legalAgreementPanel = agreement;
            var legal = agreement.AddComponent<LegalAgreementManager>();
            MenuText(agreement, "Title", "EULA_Full");
            legal.accept_btn = MenuButton(agreement, "Accept", ClickType.OnClick_Accept, "Accept");
            // The three document buttons carry ClickType.NONE; LegalAgreementManager receives them
            // in its own fields instead.
            legal.eula_btn = MenuButton(agreement, "Eula", ClickType.NONE, "EULA_Full");
            legal.privacy_btn = MenuButton(agreement, "Privacy", ClickType.NONE, "Privacy_Policy");
            legal.terms_btn = MenuButton(agreement, "Terms", ClickType.NONE, "Terms_Condition");
            MenuButton(agreement, "AgreementBack", ClickType.OnClick_EulaMenuBack);

            // The document popup: a header in the stored language and one holder per document.
            GameObject popupObj = Kit.Obj("PopUp_Eula", UIRoot, false);
            var popup = popupObj.AddComponent<PopUp_Eula>();
            legal.popup_Eula = popupObj;
            popup.Header = Kit.Label(popupObj, "Header");
            popup.Info = Kit.Label(popupObj, "Info");
            popup.Ok_btn = MenuButton(popupObj, "Ok", ClickType.NONE, "OK");
            // The chained assignment gives each holder to both the popup and
            // LegalAgreementManager. MenuHolder calls IndexOf on the document text, so the three
            // strings must not be null right after AddComponent.
            popup.eulaHolder = legal.eulaContainer = MenuHolder(popupObj, "EulaHolder", legal.LicenseAggrement, out UIScrollView eulaScroll);
            popup.privacyHolder = legal.privacyContainer = MenuHolder(popupObj, "PrivacyHolder", legal.PrivacyPolicy, out UIScrollView privacyScroll);
            popup.termsHolder = legal.termsContainer = MenuHolder(popupObj, "TermsHolder", legal.TermsAndServices, out UIScrollView termsScroll);
            // The scroll views are in the same order as the holders: EULA, privacy, terms.
            popup.Eula_scroller = new[] { eulaScroll, privacyScroll, termsScroll };
            MenuButton(popup.eulaHolder, "EulaLink", ClickType.OnClick_EulaHyperlink);
            // The privacy and terms link arrays each hold one button. The Zapr link is stored
            // separately with its own click type.
            popup.privacyButtons = new[] { MenuButton(popup.privacyHolder, "PrivacyLink", ClickType.NONE) };
            popup.zapr_btn = MenuButton(popup.privacyHolder, "ZaprLink", ClickType.OnClickZaprPrivacyPolicy);
            popup.termsButtons = new[] { MenuButton(popup.termsHolder, "TermsLink", ClickType.NONE) };
        }

        /// <summary>A document holder: a scroll view with the document's first sentence shown.</summary>
        static GameObject MenuHolder(GameObject parent, string name, string document, out UIScrollView scroll)
        {
            // The holder starts inactive under the popup.
            GameObject holder = Kit.Obj(name, parent, false);
            GameObject view = Kit.Obj("ScrollView", holder);
            view.AddComponent<UIPanel>();
            scroll = view.AddComponent<UIScrollView>();
            scroll.movement = UIScrollView.Movement.Vertical;
            // Only the first sentence is shown. For "We value you. More." IndexOf finds ". " at
            // 12, and Substring(0, 13) gives "We value you.". With no ". " (−1), or one at index
            // 0, the whole document is shown.
            int end = document.IndexOf(". ");
            Kit.Label(view, "Text", end > 0 ? document.Substring(0, end + 1) : document);
            return holder;
        }

        /// <summary>
        /// The age gate (uGUI) over the game while no age is stored: five year cells on five
        /// waypoints, hold-to-repeat arrows, and select (with a greyed copy while the dash row is in
        /// the middle).
        /// </summary>
        static void BuildAgeGate()
        {
            // Casting null to Transform picks the Kit.Obj overload that takes a Transform, so the
            // gate is a scene root outside UIRoot. It starts active only while PlayerPrefs has no
            // "Age_Gate_User_Age" key.
            AgeGateRoot = Kit.Obj("AgeGate", (Transform)null, !PlayerPrefs.HasKey("Age_Gate_User_Age"));
            // The uGUI objects need a RectTransform on the root.
            AgeGateRoot.AddComponent<RectTransform>();
            var scroller = AgeGateRoot.AddComponent<AgeScroller>();
            GameObject title = Kit.Obj("Title", AgeGateRoot);
            title.AddComponent<Text>();
            title.AddComponent<FixUnityTextCS>().labelId = "Select_Birth_Year";
            scroller.activeColor = Color.white;
            scroller.inActiveColor = Color.grey;
            // Cells other than the active one are drawn grey at 80% size in x and y.
            scroller.inActiveScale = new Vector3(0.8f, 0.8f, 1f);
            GameObject points = Kit.Obj("WayPoints", AgeGateRoot);
            GameObject years = Kit.Obj("Years", AgeGateRoot);
            for (int i = 0; i < 5; i++)
            {
                GameObject point = Kit.Obj("WayPoint" + i, points);
                // Waypoint y values are 200, 100, 0, −100 and −200 for i = 0 to 4, so index 2 is
                // the middle at y = 0.
                point.transform.localPosition = new Vector3(0f, 200f - 100f * i, 0f);
                scroller.wayPoints.Add(point.transform);
                // wayPoints and cellTexts are appended in step, so index i in one list matches
                // index i in the other. Both lists must already exist on AgeScroller.
                scroller.cellTexts.Add(Kit.Obj("Year" + i, years).AddComponent<Text>());
            }
            // The up arrow passes +1 and the down arrow −1 to ButtonDown while held.
            AgeArrow(AgeGateRoot, "YearUp", scroller, 1);
            AgeArrow(AgeGateRoot, "YearDown", scroller, -1);
            scroller.activeButton = Kit.Obj("Select", AgeGateRoot);
            // Only the active Select has a Button wired to SelectAge. The disabled copy is just a
            // "Select" label with no handler.
            scroller.activeButton.AddComponent<Button>().onClick.AddListener(scroller.SelectAge);
            Kit.Obj("Label", scroller.activeButton).AddComponent<Text>().text = "Select";
            scroller.disabledButton = Kit.Obj("SelectDisabled", AgeGateRoot);
            Kit.Obj("Label", scroller.disabledButton).AddComponent<Text>().text = "Select";
            scroller.tapSfx = AgeGateRoot.AddComponent<AudioSource>();
            scroller.tapSfx.clip = new AudioClip("Age_Tap", 0.2f);
            // The minor-age event is created with no listeners here.
            scroller.OnMinorAgeSelection = new SerializableEvent { name = "OnMinorAgeSelection" };
        }

        static void AgeArrow(GameObject parent, string name, AgeScroller scroller, int direction)
        {
            GameObject go = Kit.Obj(name, parent);
            // TouchPointer sits beside HoldableButton on the same object and turns pointer down
            // and up into enter and exit calls for it.
            go.AddComponent<TouchPointer>();
            var button = go.AddComponent<HoldableButton>();
            button.OnButtonHold = new SerializableEvent { name = "OnButtonHold" };
            // The lambda captures this call's direction, so each arrow keeps its own sign.
            button.OnButtonHold.AddListener(() => scroller.ButtonDown(direction));
            button.OnButtonReleased = new SerializableEvent { name = "OnButtonReleased" };
            button.OnButtonReleased.AddListener(scroller.ButtonReleased);
        }

        /// <summary>
        /// The event system's part for a finger: the pointer enters the element it touches before
        /// pressing it, and leaves it when lifted (sent to the element's other handlers).
        /// </summary>
        public class TouchPointer : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
        {
            public void OnPointerDown(PointerEventData eventData)
            {
                // ToList takes a snapshot before any call. TouchPointer is itself among the
                // MonoBehaviours but implements neither enter nor exit, so it is never called
                // back.
                foreach (var handler in GetComponents<MonoBehaviour>().OfType<IPointerEnterHandler>().ToList())
                    handler.OnPointerEnter(eventData);
            }

            public void OnPointerUp(PointerEventData eventData)
            {
                foreach (var handler in GetComponents<MonoBehaviour>().OfType<IPointerExitHandler>().ToList())
                    handler.OnPointerExit(eventData);
            }
        }

        /// <summary>For `screen`: the age gate's year cells from top to bottom, the middle one in brackets.</summary>
        static string DescribeAgeGate(AgeScroller scroller)
        {
            // Cells are sorted by current world y, highest first. The text order therefore follows
            // where the cells are now, not the order they sit in the list.
            var cells = scroller.cellTexts.OrderByDescending(t => t.transform.position.y).Select(t => t.text).ToList();
            // The brackets are added only with exactly five cells. Texts 2003 to 2007 from top to
            // bottom give "years 2003 2004 [2005] 2006 2007".
            if (cells.Count == 5) cells[2] = "[" + cells[2] + "]";
            return "years " + string.Join(" ", cells);
        }

        // ==================== Popups ==================== //

        static GameObject MenuPopup(string name)
        {
            // Needs Popups to be set already. Each popup starts hidden with a "Frame" sprite
            // child.
            GameObject go = Kit.Obj(name, Popups, false);
            Kit.Sprite(go, "Frame", "popup_frame");
            return go;
        }

        static partial void BuildPopups()
        {
            // Created active before any MenuPopup call, so the popups can be parented to it.
            Popups = Kit.Obj("Popups", UIRoot);

            GameObject info = MenuPopup("InfoPopup");
            Gui.FullyupgradePopup = info;
            var fully = info.AddComponent<FullyUpgradePopUp>();
            fully.m_desc = MenuText(info, "Description", "Fully_Upgraded");
            // Like most popup buttons here, OK carries ClickType.NONE and is handed to the popup's
            // component.
            fully.Ok_btn = MenuButton(info, "InfoOk", ClickType.NONE, "OK");

            GameObject quit = MenuPopup("QuitPopup");
            Gui.quitPopup = quit;
            var quitPopup = quit.AddComponent<QuitGamePopUp>();
            // The quit popup and the leave-to-menu popup below use the same label id.
            MenuText(quit, "Description", "Are you sure you want to quit");
            quitPopup.Yes_btn = MenuButton(quit, "QuitYes", ClickType.NONE, "Yes");
            quitPopup.No_btn = MenuButton(quit, "QuitNo", ClickType.NONE, "No");

            GameObject leave = MenuPopup("MainMenuPopUp");
            Gui.MainMenuPopUp = leave;
            var leavePopup = leave.AddComponent<MainMenuPopUp>();
            leavePopup.Description = MenuText(leave, "Description", "Are you sure you want to quit");
            leavePopup.Yes_btn = MenuButton(leave, "LeaveYes", ClickType.NONE, "Yes");
            leavePopup.No_btn = MenuButton(leave, "LeaveNo", ClickType.NONE, "No");

            GameObject rate = MenuPopup("RateUsPopup");
            Gui.RateusPanel = rate;
            var ratePanel = rate.AddComponent<RateUsPanel>();
            MenuText(rate, "Title", "Rate_Us");
            ratePanel.RateUs = MenuButton(rate, "RateNow", ClickType.NONE, "Rate_Us");
            ratePanel.NeveRateUs = MenuButton(rate, "RateNever", ClickType.NONE, "Never");
            ratePanel.Later = MenuButton(rate, "RateLater", ClickType.NONE, "Back");

            GameObject error = MenuPopup("ErrorPopup");
            Gui.errorPopup = error;
            var errorPopup = error.AddComponent<ErrorPopUp>();
            errorPopup.m_Description = Kit.Label(error, "Description");
            errorPopup.Yes_btn = MenuButton(error, "ErrorYes", ClickType.NONE, "Yes");
            errorPopup.No_btn = MenuButton(error, "ErrorNo", ClickType.NONE, "No");

            GameObject buyCoins = MenuPopup("BuyCoinsPopup");
            Gui.buyMoreCoinsPopup = buyCoins;
            var buyCoinsPopup = buyCoins.AddComponent<BuyCoinsPopUp>();
            MenuText(buyCoins, "Description", "Not Enough Coins");
            buyCoinsPopup.Yes_btn = MenuButton(buyCoins, "BuyCoinsYes", ClickType.NONE, "Buy");
            buyCoinsPopup.No_btn = MenuButton(buyCoins, "BuyCoinsNo", ClickType.NONE, "No");

            GameObject share = MenuPopup("ShareErrorPopup");
            Gui.shareErrorPopup = share;
            var shareError = share.AddComponent<ErrorPopUpShare>();
            MenuText(share, "Description", "No_Network_Connection");
            shareError.Yes_btn = MenuButton(share, "ShareYes", ClickType.NONE, "Yes");
            shareError.No_btn = MenuButton(share, "ShareNo", ClickType.NONE, "No");

            GameObject badgeShare = MenuPopup("BadgeShareErrorPopup");
            Gui.badgeShareErrorPopup = badgeShare;
            var badgeError = badgeShare.AddComponent<ErrorBadgeSharePopUp>();
            MenuText(badgeShare, "Description", "No_Network_Connection");
            badgeError.Yes_btn = MenuButton(badgeShare, "BadgeShareYes", ClickType.NONE, "Yes");
            badgeError.No_btn = MenuButton(badgeShare, "BadgeShareNo", ClickType.NONE, "No");

            GameObject feedback = MenuPopup("FeedbackPopup");
            Gui.feedbackTextPopup = feedback;
            MenuText(feedback, "Title", "Feedback");
            // The feedback input label starts empty.
            Kit.Label(feedback, "Input", "");
            MenuButton(feedback, "FeedbackSend", ClickType.Feedback_Text_ok, "OK");
            MenuButton(feedback, "FeedbackClose", ClickType.Feedback_No, "Back");

            GameObject feedbackDone = MenuPopup("FeedbackConfirmation");
            Gui.feedbackConfirmationPopup = feedbackDone;
            // Gui stores the label's GameObject, not the UILabel.
            Gui.Feedback_Conf_Text = MenuText(feedbackDone, "Message", "Thankyou").gameObject;
            MenuButton(feedbackDone, "FeedbackDoneOk", ClickType.FeedbackConf_No, "OK");

            GameObject noInternet = MenuPopup("NoInternetPopup");
            Gui.noInternetPopup = noInternet;
            MenuText(noInternet, "Description", "No_Network_Connection");
            MenuButton(noInternet, "RetryInternet", ClickType.CheckInternetAgain, "OK");

            // The not-enough-currency popup: a coin-swap panel and a token-pack panel, three slots each.
            InsufficientPopup = MenuPopup("InsufficientCurrencyPopup");
            // The not-enough-currency popup is also kept in the public InsufficientPopup field.
            Gui.insufficientCurrencyPopup = InsufficientPopup;
            var insufficient = InsufficientPopup.AddComponent<InsufficientCurrencyPopup>();
            insufficient.labelPopupHeader = Kit.Label(InsufficientPopup, "Header");
            insufficient.labelInsufficientBy = Kit.Label(InsufficientPopup, "InsufficientBy");
            insufficient.transCoins = Kit.Obj("Coins", InsufficientPopup).transform;
            insufficient.transTokens = Kit.Obj("Tokens", InsufficientPopup).transform;
            // The callbacks go in barrel, pot, pouch order, so slot 1 buys the barrel and slot 3
            // the pouch. The same order applies to tokens on the next line.
            insufficient.CoinItems = MenuSlots(insufficient.transCoins.gameObject, "CoinSlot", new EventDelegate.Callback[] { insufficient.BuyBarrelOfCoin, insufficient.BuyPotofCoin, insufficient.BuyPouchofCoin });
            insufficient.TokenItems = MenuSlots(insufficient.transTokens.gameObject, "TokenSlot", new EventDelegate.Callback[] { insufficient.BuyBarrelOfCurrency, insufficient.BuyPotOfCurrency, insufficient.BuyPouchOfCurrency });
            GameObject close = Kit.Obj("InsufficientClose", InsufficientPopup);
            close.AddComponent<UIButton>().onClick.Add(new EventDelegate(insufficient.HideScreen));
            Kit.Sprite(close, "Icon", "btn_close");

            // The purchase popups: their buy buttons are the store's (StoreEventListener).
            MegaSale = MenuPopup("MegaSalePopUp");
            Gui.MegaSalePopUp = MegaSale;
            var mega = MegaSale.AddComponent<MegaSalePopup>();
            // The tooltip starts hidden; the info button calls EnableToolTip.
            mega.ToolTip = Kit.Obj("ToolTip", MegaSale, false);
            Kit.Label(mega.ToolTip, "Text", "Coins, tokens and boosters");
            mega.PriceLabel = Kit.Label(MegaSale, "Price");
            mega.DiscLabel = Kit.Label(MegaSale, "Discount");
            GameObject megaBuy = Kit.Obj("MegaSaleBuy", MegaSale);
            megaBuy.AddComponent<UIButton>().onClick.Add(new EventDelegate(mega.OnBuyButtonClicked));
            GameObject megaInfo = Kit.Obj("MegaSaleInfo", MegaSale);
            megaInfo.AddComponent<UIButton>().onClick.Add(new EventDelegate(mega.EnableToolTip));
            GameObject megaClose = Kit.Obj("MegaSaleClose", MegaSale);
            megaClose.AddComponent<UIButton>().onClick.Add(new EventDelegate(mega.HideScreen));

            IapPopup = MenuPopup("BuyIAPPopup");
            Gui.iapPopup = IapPopup;
            var iap = IapPopup.AddComponent<BuyIAPPopUp>();
            GameObject iapYes = Kit.Obj("IapYes", IapPopup);
            // The BoxCollider goes on before StoreEventListener, and the Yes field takes that
            // listener rather than a click receiver.
            iapYes.AddComponent<BoxCollider>();
            iap.Yes_btn = iapYes.AddComponent<StoreEventListener>();
            Kit.Sprite(iapYes, "Icon", "btn_buy");
            iap.No_btn = MenuButton(IapPopup, "IapNo", ClickType.NONE, "No");

            FreePowerUpPopup = MenuPopup("FreePowerUpPopup");
            Gui.freePowerUpPopup = FreePowerUpPopup;
            var free = FreePowerUpPopup.AddComponent<FreePowerUpPopUp>();
            free.Shield_btn = MenuButton(FreePowerUpPopup, "FreeShield", ClickType.NONE);
            free.Speedboost_btn = MenuButton(FreePowerUpPopup, "FreeSpeedBoost", ClickType.NONE);
            free.Magnet_btn = MenuButton(FreePowerUpPopup, "FreeMagnet", ClickType.NONE);
            // Only Watch and No Thanks get captions; the three power-up buttons show just their
            // sprites.
            free.Continue_btn = MenuButton(FreePowerUpPopup, "FreeWatchVideo", ClickType.NONE, "Watch_Video");
            free.Cancel_btn = MenuButton(FreePowerUpPopup, "FreeNoThanks", ClickType.NONE, "No");

            LevelUpPopupObj = MenuPopup("LevelUpPopup");
            Gui.levelUpPopup = LevelUpPopupObj;
            var levelUp = LevelUpPopupObj.AddComponent<LevelUpPopup>();
            MenuText(LevelUpPopupObj, "Title", "Level_Up");
            levelUp.CurrentLevel = Kit.Label(LevelUpPopupObj, "CurrentLevel");
            levelUp.ScoreMultiplier = Kit.Label(LevelUpPopupObj, "ScoreMultiplier");
            levelUp.RewardAmount = Kit.Label(LevelUpPopupObj, "RewardAmount");

            // The free mystery box's timer popup (its box button and the timer are the rewards part's).
            MysteryBoxTimerPopup = MenuPopup("MysteryBoxTimerPopup");
            Gui.mysteryBoxTimerPopup = MysteryBoxTimerPopup;
            var timerPopup = MysteryBoxTimerPopup.AddComponent<PopUpMysteryBoxTimer>();
            timerPopup.m_desc = MenuText(MysteryBoxTimerPopup, "Description", "Mystery_Box");
            timerPopup.timerText = Kit.Label(MysteryBoxTimerPopup, "Timer");
            timerPopup.timerReductionText = Kit.Label(MysteryBoxTimerPopup, "TimerReduction");
            timerPopup.Ok_btn = MenuButton(MysteryBoxTimerPopup, "TimerOk", ClickType.NONE, "OK");
            // Video_btn is a bare GameObject given a sprite, a BoxCollider and a UIButton bound to
            // WatchAd.
            timerPopup.Video_btn = Kit.Obj("SpeedUpVideo", MysteryBoxTimerPopup);
            Kit.Sprite(timerPopup.Video_btn, "Icon", "btn_video");
            timerPopup.Video_btn.AddComponent<BoxCollider>();
            timerPopup.Video_btn.AddComponent<UIButton>().onClick.Add(new EventDelegate(timerPopup.WatchAd));

            GameObject subscription = MenuPopup("SubscriptionPopup");
            Gui.subscriptionPopup = subscription;
            MenuText(subscription, "Title", "Subscribe");
            // Subscription and customization close through ClickType.DisablePopup.
            MenuButton(subscription, "SubscriptionClose", ClickType.DisablePopup, "Back");

            GameObject customization = MenuPopup("CustomizationPopup");
            Gui.customizationPopup = customization;
            MenuButton(customization, "RemoveCostume", ClickType.CustomizationPopupRemove, "OK");
            MenuButton(customization, "CustomizationClose", ClickType.DisablePopup, "Back");

            // The loading panel (tips in the stored language's font, a spinning icon) and the input blocker.
            GameObject loading = Kit.Obj("LoadingPanel", UIRoot, false);
            // The loading panel sits under UIRoot, outside Popups, and starts hidden. MenuLoading
            // reads the static fonts, so they must be assigned by then.
            Gui.loadingPanel = loading;
            MenuLoading(loading);
            MenuText(loading, "Title", "Loading");
            // The blocker is a hidden object under UIRoot with a "black" sprite as its shade.
            GameObject blocker = Kit.Obj("BlockerPopup", UIRoot, false);
            Gui.blockerPopup = blocker;
            Kit.Sprite(blocker, "Shade", "black");
        }

        static StorePanel.StoreIAPItem[] MenuSlots(GameObject parent, string name, EventDelegate.Callback[] buys)
        {
            // Exactly three slots are built, so buys needs at least three callbacks or buys[i]
            // throws IndexOutOfRangeException. Fields are written straight into the array
            // elements.
            var items = new StorePanel.StoreIAPItem[3];
            for (int i = 0; i < 3; i++)
            {
                // Slots are numbered from 1: "CoinSlot" gives CoinSlot1 to CoinSlot3, each with a
                // buy object such as "CoinSlot1Buy".
                GameObject slot = Kit.Obj(name + (i + 1), parent);
                items[i].name = slot.name;
                // Two quantity labels per slot: the amount and the price.
                items[i].quantityLabels = new[] { Kit.Label(slot, "Quantity"), Kit.Label(slot, "Price") };
                items[i].offerLabel = Kit.Label(slot, "Offer");
                items[i].offerImage = Kit.Sprite(slot, "OfferBadge", "offer_badge");
                items[i].additionalLabels = new[] { Kit.Label(slot, "OfferExtra") };
                GameObject buy = Kit.Obj(name + (i + 1) + "Buy", slot);
                // Each slot's buy button calls the callback at the same index.
                buy.AddComponent<UIButton>().onClick.Add(new EventDelegate(buys[i]));
                Kit.Sprite(buy, "Icon", "btn_buy");
            }
            return items;
        }
    }
}
