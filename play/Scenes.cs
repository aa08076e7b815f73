using System.Linq;
using System.Text;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// The scenes the game's code expects, built from its real classes with their fields linked as
    /// the editor would have linked them. This file makes the shared objects (camera, managers, UI
    /// root); each part of the game adds its panels and objects in its own Scenes.*.cs file.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>The scene the device opens first.</summary>
        public const string First = "MarshMallow";

        public static GameObject MainCamera, Managers, UIRoot;
        public static GUIManager Gui;

        public static void Register()
        {
            EngineLoop.RegisterScene(First, () => BuildPermissionScene());
            EngineLoop.RegisterScene("Splash", BuildGame);
        }

        /// <summary>The game's scene: the main camera, the managers, the UI root, then every part.</summary>
        private static void BuildGame()
        {
            MainCamera = Kit.Obj("Main Camera");
            MainCamera.tag = "MainCamera";
            MainCamera.AddComponent<Camera>();
            MainCamera.AddComponent<PostProcessingScriptable>().m_PPShader = Shader.Find("PostProcessing/Bloom");
            MainCamera.AddComponent<ShadowPos>().m_fShadowHeight = 0.05f;

            Managers = Kit.Obj("Managers");
            Managers.AddComponent<DataManager>();
            Managers.AddComponent<GameManager>();
            Gui = Managers.AddComponent<GUIManager>();
            Managers.AddComponent<CharacterManager>();
            Managers.AddComponent<SpecialPowerUpManager>();
            Managers.AddComponent<NarrativeManager>();
            Managers.AddComponent<StoreData>();
            Managers.AddComponent<UpgradeData>();
            Managers.AddComponent<PowerUpManager>();
            Managers.AddComponent<MissionManager>();
            Managers.AddComponent<FlyCoinsManager>();
            Managers.AddComponent<LevelUpManager>();

            UIRoot = Kit.Obj("UI Root");
            UIRoot.AddComponent<RectTransform>();
            UIRoot.AddComponent<PanelScaler>();

            BuildAudio();
            BuildMenu();
            BuildPopups();
            BuildStore();
            BuildRewards();
            BuildRun();
            BuildServices();
        }

        // Each part of the scene, written in its own file.
        static partial void BuildPermissionScene();
        static partial void BuildAudio();
        static partial void BuildMenu();
        static partial void BuildPopups();
        static partial void BuildStore();
        static partial void BuildRewards();
        static partial void BuildRun();
        static partial void BuildServices();
        static partial void DescribeRun(StringBuilder sb);

        /// <summary>The player, where a scene has one.</summary>
        public static GameObject Player()
        {
            return EngineLoop.AllObjects.FirstOrDefault(g => g && g.activeInHierarchy && g.CompareTag("Player"));
        }

        /// <summary>One line for a component that shows something, else null.</summary>
        public static string Describe(Component c)
        {
            if (c is UILabel label) return label.enabled ? "label \"" + label.text + "\"" + (label.bitmapFont != null ? " font " + label.bitmapFont.name : "") : null;
            if (c is UISprite sprite) return sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName) ? "sprite " + sprite.spriteName : null;
            if (c is UnityEngine.UI.Text text) return "text \"" + text.text + "\"" + (text.font != null ? " font " + text.font.name : "");
            if (c is GUIText guiText) return "text \"" + guiText.text + "\"";
            if (c is AgeGate.AgeScroller ageScroller) return DescribeAgeGate(ageScroller);
            if (c is GUIClickEventReceiver button) return "button " + button.clickType;
            if (c is PostProcessingScriptable pp) return "bloom " + (pp.enabled ? "on" : "off");
            if (c is StoreViewCustomCharacter || c is PlayerMaterialSwaper) return DescribeStoreModel(c);
            if (c is PanelScaler) return "panel scale " + c.transform.localScale.x.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture);
            return null;
        }

        /// <summary>During a run, the track objects ahead of the player.</summary>
        public static void DescribeTrack(StringBuilder sb)
        {
            DescribeRun(sb);
        }
    }
}
