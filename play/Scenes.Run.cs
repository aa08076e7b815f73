/*
 * Builds the run's scene objects once at setup and describes a live run as text. BuildRun reads
 * the GameManager on Managers and fills its fields with the enemy and boss, the sponsor manager,
 * placeholder character textures and the HUD count-down pieces. It also creates the track with its
 * pooled prototypes, the player, the HUD and the run's panels. The four static roots are shared
 * between these steps, so their order matters: RunHud must exist before BuildRunTrack puts the
 * daily word grid under it, and BuildRunTrack must run before BuildRunHud places the jet trails
 * under RunTrack. DescribeRun reads the live singletons and appends lines such as "run:",
 * "player:", "power-up:", "boss:" and "track:" to a StringBuilder, merging each close line of
 * coins into one entry.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// The run: the enemy and the boss, the sponsor items, the track's pools with one prototype of
    /// each kind (kept under a switched-off holder), the player, the camera that follows it, the
    /// run's HUD, and the pause, revive, results, missions, level-up and badge panels.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>
        /// The run's root objects, set by BuildRun and its steps. RunHud is assigned before the
        /// track is built because the track step parents the daily word grid under it.
        /// </summary>
        public static GameObject RunTrack, RunPlayer, RunEnemy, RunHud;

        /// <summary>
        /// The steps run in a fixed order. Sounds and the enemy come first, then branding and the
        /// tokens, then the HUD root, track, player, HUD contents and panels, each writing into
        /// fields of the same GameManager.
        /// </summary>
        static partial void BuildRun()
        {
            // The GameManager is expected to be on Managers already. Every later step that takes
            // gm writes its references into this one instance.
            GameManager gm = Managers.GetComponent<GameManager>();
            Kit.Add<AchievementManager>(Managers);
            Kit.Add<CameraController>(MainCamera);

            BuildRunSounds();
            BuildRunEnemy(gm);
            BuildRunBranding(gm);
            // Nine 1x1 textures, one per index 0..8, each named "CharacterToken_" plus the
            // CharacterType name for that index. For example, index 0 gets the name of the enum's
            // zero value. An index with no named enum value would show as its number.
            gm.singhamMainTextures = Enumerable.Range(0, 9).Select(i => (Texture)new Texture2D(1, 1)).ToArray();
            for (int i = 0; i < gm.singhamMainTextures.Length; i++)
                gm.singhamMainTextures[i].name = "CharacterToken_" + (CharacterType)i;

            // It starts inactive under UIRoot. It is created here, ahead of BuildRunTrack, because
            // that step hangs the daily word grid under RunHud.
            RunHud = Kit.Obj("InGameHUD", UIRoot, false);
            Gui.inGameHUD = RunHud;
            // The track comes after RunHud is set and before BuildRunHud, which parents the jet
            // trails under RunTrack.
            BuildRunTrack();
            BuildRunPlayer();
            BuildRunHud(gm);
            BuildRunPanels();
        }

        /// <summary>The run's voices and effects on AudioManager, where the audio part left them unset.</summary>
        private static void BuildRunSounds()
        {
            // Without an AudioManager on the main camera, nothing is filled in and the method
            // returns at once.
            var audio = MainCamera.GetComponent<AudioManager>();
            if (audio == null) return;
            // Makes a two-element array of clips sharing one length, named with "_1" and "_2". For
            // example, pair("Taunt", 2f) gives Taunt_1 and Taunt_2, each 2 long.
            System.Func<string, float, AudioClip[]> pair = (name, length) => new[] { new AudioClip(name + "_1", length), new AudioClip(name + "_2", length) };
            // Each field is filled only while it is still null, so a clip or array set earlier is
            // kept.
            if (audio.Kallu_Laugh == null) audio.Kallu_Laugh = pair("Grunt_Laugh", 2f);
            if (audio.Ballu_Laugh == null) audio.Ballu_Laugh = pair("Grunt2_Laugh", 2f);
            if (audio.Taunt == null) audio.Taunt = pair("Taunt", 2f);
            if (audio.shambalaAttackSfx == null) audio.shambalaAttackSfx = pair("Boss_Attack", 1f);
            if (audio.shambalaHitSfx == null) audio.shambalaHitSfx = pair("Boss_Hit", 1f);
            if (audio.shambalaReviveSfx == null) audio.shambalaReviveSfx = pair("Boss_Revive", 1f);
            if (audio.singhamDeflectSfx == null) audio.singhamDeflectSfx = pair("Deflect", 0.5f);
            if (audio.flyAwaySfx == null) audio.flyAwaySfx = pair("Fly_Away", 1f);
            // Single-clip fields take one clip, not a pair. The lengths run from 0.5 to 2.
            if (audio.projectileSfx == null) audio.projectileSfx = new AudioClip("Projectile", 0.5f);
            if (audio.shambalaLaughterSfx == null) audio.shambalaLaughterSfx = new AudioClip("Boss_Laugh", 2f);
            if (audio.portalEntrySfx == null) audio.portalEntrySfx = new AudioClip("Portal_Entry", 1f);
            if (audio.finalAttackSFX == null) audio.finalAttackSFX = new AudioClip("Final_Attack", 2f);
            if (audio.ReviveUsed == null) audio.ReviveUsed = new AudioClip("Revive_Used", 1f);
            if (audio.SafeBox == null) audio.SafeBox = new AudioClip("SafeBox_Collected", 1f);
            if (audio.Claypot_break == null) audio.Claypot_break = new AudioClip("Claypot_Break", 1f);
        }

        private static void BuildRunEnemy(GameManager gm)
        {
            // The enemy is a root object, not under Managers or the track. Its tag and layer are
            // both "AI".
            RunEnemy = Kit.Obj("Enemy");
            RunEnemy.tag = "AI";
            RunEnemy.layer = LayerMask.NameToLayer("AI");
            RunEnemy.AddComponent<BoxCollider>();
            var enemy = RunEnemy.AddComponent<EnemyController>();
            enemy.animator = RunEnemy.AddComponent<Animator>();
            // The normal avatar starts active and the boss avatar inactive. The boss crown below
            // is parented to the boss avatar, so it shows only while that avatar is active.
            enemy.normalAvatar = Kit.Obj("EnemyAvatar", RunEnemy);
            enemy.specialAvatar = Kit.Obj("BossAvatar", RunEnemy, false);

            GameObject effects = Kit.Obj("EnemyEffects", RunEnemy);
            var vfx = effects.AddComponent<EnemyVFXManager>();
            vfx.hitEffect = Kit.Obj("HitEffect", effects, false);
            vfx.leviationEffect = Kit.Obj("LevitationEffect", effects, false);
            vfx.reviveEffect = Kit.Obj("ReviveEffect", effects, false);
            // Three spawn effects in the order SmallRed, LargeRed, Green, the same order the
            // projectile prototypes are made in BuildRunTrack. All start inactive.
            vfx.projectileSpawnEffects = new[] { "SmallRed", "LargeRed", "Green" }
                .Select(n => Kit.Obj("SpawnEffect_" + n, effects, false)).ToArray();
            // Only the aura is listed as a particle system. The other effects are plain objects
            // switched on and off.
            vfx.particleSystems = new[] { Kit.Obj("Aura", effects).AddComponent<ParticleSystem>() };
            vfx.bossfightAttachments = new[] { Kit.Obj("BossCrown", enemy.specialAvatar) };
            enemy.vfx = vfx;

            // The boss controller sits on the same object as the enemy and shares its Animator, so
            // both drive one set of animations.
            var boss = RunEnemy.AddComponent<ShambalaController>();
            boss.enemy = enemy;
            boss.animator = enemy.animator;
            // The GameManager holds both the enemy and its boss controller.
            gm.enemy = enemy;
            gm.shambala = boss;
        }

        private static void BuildRunBranding(GameManager gm)
        {
            // The branding manager lives on its own child of Managers. It gets an empty config
            // asset, five meshes named SponsorItem1..SponsorItem5 (Range(1, 5) yields 1 to 5) and
            // no ad board textures.
            var branding = Kit.Obj("Branding", Managers).AddComponent<BrandingManager>();
            branding.brandingConfig = ScriptableObject.CreateInstance<BrandingConfigData>();
            branding.brandingObjects = Enumerable.Range(1, 5).Select(i => new Mesh { name = "SponsorItem" + i }).ToList();
            branding.adBoardTextures = new AdBoardTextures[0];
            gm.brandingManager = branding;
        }

        #region Track

        private static void BuildRunTrack()
        {
            RunTrack = Kit.Obj("Track");
            var manager = RunTrack.AddComponent<InfiniteObjectManager>();
            var generator = RunTrack.AddComponent<InfiniteObjectGenerator>();
            RunTrack.AddComponent<LevelDesignHelper>().infiniteObjectManager = manager;
            // The holder is created inactive, so every prototype under it is inactive in the
            // hierarchy and serves only as a template for the pools.
            GameObject holder = Kit.Obj("Prototypes", RunTrack, false);

            // Platforms: a plain stretch, and a bridge that comes in later.
            var road = RunProto<PlatformObject>(holder, "Road", 0f, 0f, 1f);
            // The arguments after the name are the minimum distance, then (distance, chance)
            // pairs. The bridge may appear from 600, with chance 0.3 at distance 600 rising to 0.5
            // at 3000. The road's "0f, 0f, 1f" means minimum 0 and a single pair (0, 1).
            var bridge = RunProto<PlatformObject>(holder, "Bridge", 600f, 600f, 0.3f, 3000f, 0.5f);
            // The bridge is given a length of 40, while the road keeps its component's own length.
            bridge.length = 40f;
            manager.platforms = new[] { road, bridge };

            // Obstacles: jump over, slide under, go round; then the ones that act, the boss's portals
            // and projectiles (placed by the boss fight only).
            var obstacles = new List<ObstacleObject>
            {
                RunSolid(RunProto<ObstacleObject>(holder, "Barrier", 0f, 0f, 0.12f, 3000f, 0.18f)),
                RunSolid(RunProto<ObstacleObject>(holder, "LowBar", 100f, 0f, 0.1f, 3000f, 0.15f)),
                RunSolid(RunProto<ObstacleObject>(holder, "Cart", 0f, 0f, 0.1f, 3000f, 0.15f)),
            };
            // The pop-out cart may appear from 150, with chance 0.06 at the start and 0.1 at 3000,
            // rarer than the plain obstacles' 0.1–0.18.
            var popOut = RunSolid(RunProto<ObstacleObject>(holder, "PopOutCart", 150f, 0f, 0.06f, 3000f, 0.1f));
            // The PopOutObstacle gets a Mesh child with an Animation holding a clip named
            // "PopOut". RunTrackState later reads this component's private "moving" flag.
            var pop = popOut.gameObject.AddComponent<PopOutObstacle>();
            pop.Mesh = Kit.Obj("Mesh", popOut.gameObject);
            pop.Mesh.AddComponent<Animation>().clip = new AnimationClip { name = "PopOut" };
            // This is a squared distance, so 400 stands for 20 units.
            pop.startMoveSquaredDistance = 400f;
            obstacles.Add(popOut);

            // The grunt may appear only from 250, and is the rarest obstacle here at 0.05 rising
            // to 0.08.
            var gruntObstacle = RunSolid(RunProto<ObstacleObject>(holder, "Grunt", 250f, 0f, 0.05f, 3000f, 0.08f));
            var grunt = gruntObstacle.gameObject.AddComponent<GruntController>();
            grunt.Mesh = Kit.Obj("Mesh", gruntObstacle.gameObject);
            grunt.animator = gruntObstacle.gameObject.AddComponent<Animator>();
            // As a squared distance, 225 stands for 15 units, closer than the pop-out cart's 20.
            grunt.startMoveSquaredDistance = 225f;
            // A child trigger zone with its own collider carries the TauntTrigger, apart from the
            // grunt's own collider.
            GameObject taunt = Kit.Obj("TauntZone", gruntObstacle.gameObject);
            taunt.AddComponent<BoxCollider>();
            taunt.AddComponent<TauntTrigger>();
            obstacles.Add(gruntObstacle);

            // The two portal prototypes are named after their StartNodeType and keep chance 1 from
            // distance 0. Each gets a side-obstacle holder with a left and a right wall collider.
            foreach (StartNodeType type in new[] { StartNodeType.PortalEntry, StartNodeType.PortalExit })
            {
                var portal = RunProto<PortalObject>(holder, type.ToString(), 0f, 0f, 1f);
                portal.portalType = type;
                portal.sideObstacles = Kit.Obj("SideObstacles", portal.gameObject);
                Kit.Obj("SideWallLeft", portal.sideObstacles).AddComponent<BoxCollider>();
                Kit.Obj("SideWallRight", portal.sideObstacles).AddComponent<BoxCollider>();
                obstacles.Add(portal);
            }
            // One projectile prototype per attack type, named for example "ProjectileSmallRed".
            // Its three path curves start with no keys.
            foreach (ShambalaAttackTypes type in new[] { ShambalaAttackTypes.SmallRed, ShambalaAttackTypes.LargeRed, ShambalaAttackTypes.Green })
            {
                var projectile = RunProto<ShambalaProjectile>(holder, "Projectile" + type, 0f, 0f, 1f);
                projectile.projectileType = type;
                projectile.xCurve = new AnimationCurve();
                projectile.yCurve = new AnimationCurve();
                projectile.zCurve = new AnimationCurve();
                obstacles.Add(projectile);
            }
            // Ten obstacle prototypes in this order: Barrier, LowBar, Cart, PopOutCart, Grunt,
            // PortalEntry, PortalExit, then the three projectiles.
            manager.obstacles = obstacles.ToArray();

            // Coins: a line of single coins, and an arc over a jump made of the same coin.
            var coin = RunSolid(RunProto<CoinObject>(holder, "Coin", 0f, 0f, 0.35f));
            // The coin arc may appear from 120, with chance 0.05. Its jump velocity of 11 is below
            // the trampoline's 15.
            var arc = RunProto<JumpCoinGroup>(holder, "JumpCoins", 120f, 0f, 0.05f);
            arc.jumpVelocity = 11f;
            // Index 0 matches the position of the single coin in manager.coins, set on the next
            // line.
            arc.singleCoinIndex = 0;
            manager.coins = new CollidableObject[] { coin, arc };

            // Power-ups, each with its model.
            var powerUps = new List<PowerUpObject>();
            // Seven power-up kinds, each named after its type. Each may appear from distance 60
            // with chance 0.04.
            foreach (PowerUpTypes type in new[] { PowerUpTypes.CoinMagnet, PowerUpTypes.Invincibility, PowerUpTypes.SpeedIncrease,
                PowerUpTypes.CoinDoubler, PowerUpTypes.JetPack, PowerUpTypes.Matki, PowerUpTypes.Modak })
            {
                var powerUp = RunProto<PowerUpObject>(holder, type.ToString(), 60f, 0f, 0.04f);
                powerUp.powerUpType = type;
                // Each power-up prototype gets a MeshRenderer for its model.
                powerUp.gameObject.AddComponent<MeshRenderer>();
                powerUps.Add(powerUp);
            }
            manager.powerUps = powerUps.ToArray();

            // Collectibles: a token, a mystery box, the daily word's letters, the sponsor item and the
            // trampoline.
            var collectibles = new List<CollidableObject>();
            // The token prototype is typed as a Revive collectible. It may appear from 80, with
            // chance 0.04.
            var token = RunSolid(RunProto<Collectible>(holder, "Token", 80f, 0f, 0.04f));
            token.collectibleType = CollectibleType.Revive;
            collectibles.Add(token);
            // The mystery box appears only from 200, with chance 0.03.
            var box = RunSolid(RunProto<Collectible>(holder, "MysteryBox", 200f, 0f, 0.03f));
            box.collectibleType = CollectibleType.MysteryBox;
            collectibles.Add(box);
            // Six letter prototypes named "21_Letter1" to "21_Letter6". Each gets a MeshFilter
            // because RunTrackState reads its shared mesh name to say which letter it is.
            for (int i = 1; i <= 6; i++)
            {
                var letter = RunSolid(RunProto<DailyChallengeLetter>(holder, "21_Letter" + i, 100f, 0f, 0.01f));
                letter.gameObject.AddComponent<MeshFilter>();
                collectibles.Add(letter);
            }
            // The sponsor item keeps its mesh on a child, plus five inactive sparkle systems. That
            // count matches the five branding meshes and the player's five sponsor bursts.
            var sponsor = RunSolid(RunProto<AdItemObject>(holder, "SponsorItem", 50f, 0f, 0.05f));
            sponsor.collectibleObj = Kit.Obj("ItemMesh", sponsor.gameObject);
            sponsor.collectibleObj.AddComponent<MeshFilter>();
            sponsor.adParticleObjects = Enumerable.Range(1, 5)
                .Select(i => Kit.Obj("SponsorSparkle" + i, sponsor.gameObject, false).AddComponent<ParticleSystem>()).ToList();
            collectibles.Add(sponsor);
            // The trampoline is a plain CollidableObject. Its AutoJumpTrigger, of trampoline type,
            // gives a jump velocity of 15.
            var trampoline = RunSolid(RunProto<CollidableObject>(holder, "Trampoline", 150f, 0f, 0.02f));
            var jumper = trampoline.gameObject.AddComponent<AutoJumpTrigger>();
            jumper.jumperType = AutoJumperType.Trampoline;
            jumper.jumpVelocity = 15f;
            collectibles.Add(trampoline);
            manager.collectibles = collectibles.ToArray();

            // Today's word on the HUD: a row of letter slots (DailyChallengeLetter fills them).
            generator.DailyChallengeGrid = Kit.Obj("DailyChallengeWord", RunHud).AddComponent<UIGrid>();
            // The grid under RunHud holds a "Letters" child with its own UIGrid. That child gets
            // 16 inactive labels, Letter1 to Letter16, the same count as the daily challenge
            // panel's letter labels.
            GameObject slots = Kit.Obj("Letters", generator.DailyChallengeGrid.gameObject);
            slots.AddComponent<UIGrid>();
            for (int i = 0; i < 16; i++)
                Kit.Obj("Letter" + (i + 1), slots, false).AddComponent<UILabel>();
        }

        /// <summary>
        /// A prototype with its kind's component. Its chance is a list of (distance, chance) pairs;
        /// the appearance rules the kind requires (or collidable rules for obstacles) take the
        /// distance from which it may appear.
        /// </summary>
        private static T RunProto<T>(GameObject holder, string name, float minDistance, params float[] chances) where T : InfiniteObject
        {
            // Each prototype is a child of the holder, so it inherits the holder's inactive state.
            GameObject go = Kit.Obj(name, holder);
            T proto = go.AddComponent<T>();
            // The chances array is read as (distance, chance) pairs. For example, { 0, 0.12, 3000,
            // 0.18 } gives 0.12 at the start and 0.18 at 3000.
            Kit.Add<AppearanceProbability>(go).occurProbabilities = new DistanceValueList(chances);
            // Existing rules are kept. New ones are added only when the object has no
            // AppearanceRules of any kind yet.
            AppearanceRules rules = go.GetComponent<AppearanceRules>();
            if (rules == null)
            {
                // The platform test comes first, then collidable, then the base class, so each
                // kind gets the most specific rules type that applies to it.
                rules = proto is PlatformObject ? go.AddComponent<PlatformAppearanceRules>() : proto is CollidableObject ? go.AddComponent<CollidableAppearanceRules>() : go.AddComponent<AppearanceRules>();
            }
            // minDistance is set on whichever rules component was found or added.
            rules.minDistance = minDistance;
            return proto;
        }

        /// <summary>Something the player can run into has a collider.</summary>
        private static T RunSolid<T>(T obj) where T : Component
        {
            // A BoxCollider is added only when the object has no collider of any kind. The same
            // object is returned so calls can be nested around RunProto.
            if (obj.GetComponent<Collider>() == null) obj.gameObject.AddComponent<BoxCollider>();
            return obj;
        }

        #endregion

        private static void BuildRunPlayer()
        {
            // The player is a root object with tag and layer "Player", and its own BoxCollider.
            RunPlayer = Kit.Obj("Player");
            RunPlayer.tag = "Player";
            RunPlayer.layer = LayerMask.NameToLayer("Player");
            RunPlayer.AddComponent<BoxCollider>();
            var player = RunPlayer.AddComponent<PlayerController>();
            var animation = RunPlayer.AddComponent<PlayerAnimation>();
            animation.animator = RunPlayer.AddComponent<Animator>();
            player.playerAnimation = animation;
            player.playerModel = Kit.Obj("PlayerModel", RunPlayer);
            player.flyFollower = Kit.Obj("FlyFollower", RunPlayer, false);
            // The fly follower starts inactive. Its PlayerFlyFollower gets an Animator added on
            // the same object.
            player.flyFollower.AddComponent<PlayerFlyFollower>().animator = player.flyFollower.AddComponent<Animator>();
            // The jetpack, shield, magnet, hover board and portal flash start inactive under the
            // player.
            player.jetpackObject = Kit.Obj("Jetpack", RunPlayer, false);
            player.shieldObject = Kit.Obj("Shield", RunPlayer, false);
            player.magnetObject = Kit.Obj("Magnet", RunPlayer, false);
            player.hoverBoardObject = Kit.Obj("HoverBoard", RunPlayer, false);
            player.transitionEffect = Kit.Obj("PortalFlash", RunPlayer, false);
            // Five inactive sponsor burst systems, SponsorBurst1 to SponsorBurst5, plus one active
            // dust system as the player's general particles.
            player.adItemParticles = Enumerable.Range(1, 5)
                .Select(i => Kit.Obj("SponsorBurst" + i, RunPlayer, false).AddComponent<ParticleSystem>()).ToArray();
            player.particles = new[] { Kit.Obj("Dust", RunPlayer).AddComponent<ParticleSystem>() };
        }

        #region HUD

        private static GUIClickEventReceiver RunButton(GameObject parent, string name, ClickType clickType, string sprite = null, bool active = true)
        {
            // The active flag is passed on to Kit.Click, so a button can be created switched off.
            // The sprite is added only when a sprite name is given.
            var button = Kit.Click(parent, name, clickType, active);
            if (sprite != null) button.gameObject.AddComponent<UISprite>().spriteName = sprite;
            return button;
        }

        private static FestFillObject RunMeter(GameObject parent, string name, Festival festival)
        {
            // The meter's holder starts inactive. All its sprites and its count label sit under
            // that holder.
            GameObject holder = Kit.Obj(name, parent, false);
            // The sprite name is "icon-" plus the lowercased festival name, so Festival.None gives
            // "icon-none". The count label starts at "0/5". Margins run from 10 to 120 and heights
            // from 0 to 55.
            return new FestFillObject
            {
                name = name,
                festival = festival,
                fillObjectHolder = holder,
                fillBG = Kit.Sprite(holder, "MeterBg", "meter-bg"),
                fillBar = Kit.Sprite(holder, "MeterFill", "meter-fill"),
                festImage = Kit.Sprite(holder, "MeterIcon", "icon-" + festival.ToString().ToLower()),
                collectionLabel = Kit.Label(holder, "MeterCount", "0/5"),
                marginMin = 10,
                marginMax = 120,
                heightMin = 0,
                heightMax = 55,
            };
        }

        private static void BuildRunHud(GameManager gm)
        {
            // Swipe input is read on the HUD object itself.
            RunHud.AddComponent<SwipeControl>();

            // Top left: pause, the power-up timer, the score multiplier, the meters and the boss bar.
            GameObject topLeft = Kit.Obj("TopLeftPanel", RunHud);
            var panel = topLeft.AddComponent<TopLeftPanel>();
            topLeft.AddComponent<FillObjectController>();
            panel.Pause = RunButton(topLeft, "PauseButton", ClickType.Pause, "btn-pause");
            // The multiplier label starts at "1" and has a TweenScale for its pulse.
            panel.Multiplier = Kit.Label(topLeft, "Multiplier", "1").gameObject;
            panel.Multiplier.AddComponent<TweenScale>();
            panel.Timer_object = Kit.Obj("PowerUpTimer", topLeft);
            panel.powerup_bg = Kit.Sprite(panel.Timer_object, "PowerUpBg", "powerup-bg").gameObject;
            panel.powerup_icon = Kit.Sprite(panel.Timer_object, "PowerUpIcon").gameObject;
            panel.Timer_Border = Kit.Sprite(panel.Timer_object, "TimerBorder", "timer-border").gameObject;
            panel.Timer_bar = Kit.Sprite(panel.Timer_object, "TimerBar", "icon-bg1").gameObject;
            panel.matkiPowerUpIcon = Kit.Sprite(topLeft, "MatkiIcon", "icon-matki").gameObject;
            // The boss bar is a slider that starts inactive. Its fill sprite is a child of the
            // slider's object.
            panel.panjaFillBar = Kit.Obj("BossBar", topLeft, false).AddComponent<UISlider>();
            Kit.Sprite(panel.panjaFillBar.gameObject, "BossBarFill", "boss-bar");
            GameObject meters = Kit.Obj("Meters", topLeft);
            // The sponsor meter uses Festival.None as its festival.
            panel.adItemFillObject = RunMeter(meters, "SponsorMeter", Festival.None);
            // Every Festival value except None gets a meter named after the value with "Meter"
            // added, in enum order.
            panel.festFillObjects = System.Enum.GetValues(typeof(Festival)).Cast<Festival>().Where(f => f != Festival.None)
                .Select(f => RunMeter(meters, f + "Meter", f)).ToArray();
            // The meters' parent is the one object in the boss-fight exclusion list.
            panel.bossfightExclusionList = new[] { meters };
            GameObject reward = Kit.Obj("Reward", topLeft, false);
            panel.rewardAnimation = reward.AddComponent<Animator>();
            panel.rewardLabel = Kit.Label(reward, "RewardLabel", "");
            // A straight fill curve, from 0 at 0 to 1 at 1.
            panel.fillCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
            panel.Home_Greedy_Texture = Kit.Obj("SponsorTexture", topLeft).AddComponent<UITexture>();

            // Right: the power-ups the player holds, and the start-of-run boosters.
            GameObject right = Kit.Obj("InGameRightPanel", RunHud);
            var rightPanel = right.AddComponent<InGameRightPanel>();
            rightPanel.shieldButton = RunButton(right, "ShieldButton", ClickType.OnClickShield, "icon-shield");
            rightPanel.shieldCount = Kit.Label(rightPanel.shieldButton.gameObject, "Count");
            rightPanel.magnetButton = RunButton(right, "MagnetButton", ClickType.OnClickMagnet, "icon-magnet");
            rightPanel.magnetCount = Kit.Label(rightPanel.magnetButton.gameObject, "Count");
            rightPanel.speedBoostButton = RunButton(right, "SpeedBoostButton", ClickType.OnClickSpeedBoost, "icon-speed");
            rightPanel.speedBoostCount = Kit.Label(rightPanel.speedBoostButton.gameObject, "Count");
            rightPanel.coinDoublerButton = RunButton(right, "CoinDoublerButton", ClickType.OnClickDoubleCoin, "2xCoin");
            rightPanel.coinDoublerCount = Kit.Label(rightPanel.coinDoublerButton.gameObject, "Count");
            // These four booster buttons sit directly under RunHud, not the right panel, and start
            // inactive. Gui keeps their objects.
            Gui.inGameRightPanel_HeadStart = RunButton(RunHud, "HeadStartButton", ClickType.ActivateHeadStart, "icon-headstart", false).gameObject;
            Gui.inGameRightPanel_MegaHeadStart = RunButton(RunHud, "MegaHeadStartButton", ClickType.ActivateMegaHeadStart, "icon-megaheadstart", false).gameObject;
            Gui.inGameRightPanel_ScoreBooster = RunButton(RunHud, "ScoreBoosterButton", ClickType.ActivateScoreBooster, "icon-scorebooster", false).gameObject;
            Gui.inGameRightPanel_Hoverboard = RunButton(RunHud, "HoverboardButton", ClickType.ActivateHoverBoard, "icon-hoverboard", false).gameObject;

            // Count-down digits and the blocker that holds taps while it counts after a pause.
            GameObject countdown = Kit.Obj("Countdown", UIRoot);
            // The count-down digits and blocker go under UIRoot instead of RunHud, so they don't
            // follow the HUD's active state.
            gm.countdown3 = Kit.Label(countdown, "Countdown3", "3").gameObject;
            gm.countdown2 = Kit.Label(countdown, "Countdown2", "2").gameObject;
            gm.countdown1 = Kit.Label(countdown, "Countdown1", "1").gameObject;
            gm.postPauseBlocker = Kit.Obj("PostPauseBlocker", UIRoot);
            gm.fruitSplashEffect = Kit.Obj("FruitSplash", RunHud, false);
            // The jet trails go under RunTrack, which BuildRunTrack must already have created.
            gm.jets = new[] { Kit.Obj("JetTrails", RunTrack) };

            // Notifications over the run.
            Gui.missionNotification = Kit.Obj("MissionNotification", RunHud, false);
            Gui.missionNotificationText = Kit.Label(Gui.missionNotification, "Text");
            Gui.dailyChallengeNotification = Kit.Obj("LetterNotification", RunHud, false);
            Kit.Label(Gui.dailyChallengeNotification, "Text", "Letter collected!");
            // The parent "DailyChallengeComplete" stays active; only the label's own object is
            // switched off on the next line.
            Gui.DailyChallengeComplete_text = Kit.Label(Kit.Obj("DailyChallengeComplete", RunHud), "Text", "Word complete!");
            Gui.DailyChallengeComplete_text.gameObject.SetActive(false);
            // The calendar icon is created active and then switched off.
            Gui.DailyChallenge_CalenderIcon = Kit.Sprite(RunHud, "CalendarIcon", "icon-calendar").gameObject;
            Gui.DailyChallenge_CalenderIcon.SetActive(false);
        }

        private static void BuildRunPanels()
        {
            // Pause: resume (with a count-down), restart, or leave (MainMenuPopUp asks first).
            GameObject pause = Kit.Obj("PausePanel", UIRoot, false);
            Gui.pausePanel = pause;
            Kit.Label(pause, "Title", "Paused");
            RunButton(pause, "ResumeButton", ClickType.Resume, "btn-resume");
            RunButton(pause, "RestartButton", ClickType.Restart, "btn-restart");
            RunButton(pause, "HomeButton", ClickType.MainMenuPopUp, "btn-home");
            RunButton(pause, "SettingsButton", ClickType.Pause_Settings, "btn-settings");

            // Revive: tokens (side or centre button) or a video, and the offer to buy tokens.
            GameObject revive = Kit.Obj("RevivePanel", UIRoot, false);
            Gui.revivePanel = revive;
            Kit.Label(revive, "Title", "Revive?");
            var revivePanel = revive.AddComponent<RevivePanel>();
            // The side button and the centre button both send ClickType.Revive. Each has its own
            // token count label.
            revivePanel.ReviveButton = RunButton(revive, "ReviveButton", ClickType.Revive, "btn-revive");
            revivePanel.tokenCountSide = Kit.Label(revivePanel.ReviveButton.gameObject, "TokenCount");
            revivePanel.WatchVideo = RunButton(revive, "WatchVideoButton", ClickType.ReviveWatchVideo, "btn-video");
            revivePanel.reviveButtonOnCenter = RunButton(revive, "ReviveCenterButton", ClickType.Revive, "btn-revive");
            revivePanel.tokenCountCenter = Kit.Label(revivePanel.reviveButtonOnCenter.gameObject, "TokenCount");
            // The buy-tokens popup starts inactive inside the revive panel. Its yes and no buttons
            // have their own click types.
            GameObject buyTokens = Kit.Obj("RevivePopUp", revive, false);
            var revivePopUp = buyTokens.AddComponent<RevivePopUp>();
            Kit.Label(buyTokens, "Text", "Buy more tokens?");
            revivePopUp.Yes_btn = RunButton(buyTokens, "YesButton", ClickType.ReviveYes, "btn-yes");
            revivePopUp.No_btn = RunButton(buyTokens, "NoButton", ClickType.ReviveNo, "btn-no");

            // Results.
            GameObject end = Kit.Obj("EndGamePanel", UIRoot, false);
            Gui.endGamePanel = end;
            var results = end.AddComponent<EndGamePanel>();
            Kit.Label(end, "Title", "Results");
            results.scoreLabel = Kit.Label(end, "Score");
            results.distanceLabel = Kit.Label(end, "Distance");
            results.coinsLabel = Kit.Label(end, "Coins");
            results.tokensLabel = Kit.Label(end, "Tokens");
            results.totalCoinsLabel = Kit.Label(end, "TotalCoins");
            results.freeCoinsLabel = Kit.Label(end, "FreeCoins");
            results.restartButton = RunButton(end, "RestartButton", ClickType.Restart, "btn-restart");
            results.mainMenuButton = RunButton(end, "HomeButton", ClickType.MainMenu, "btn-home");
            results.storeButton = RunButton(end, "StoreButton", ClickType.StoreFromEndGameScreen, "btn-store");
            results.doubleCoinsButton = RunButton(end, "DoubleCoinsButton", ClickType.DoubleCoinEndGame, "btn-video");
            // The share button sends ClickType.facebook.
            results.shareButton = RunButton(end, "ShareButton", ClickType.facebook, "btn-share");
            results.characterStand = Kit.Obj("CharacterStand", end);
            // Nine inactive character models on the stand, named by CharacterType for indices
            // 0..8, like the token textures in BuildRun.
            results.characterModels = Enumerable.Range(0, 9)
                .Select(i => Kit.Obj("Character_" + (CharacterType)i, results.characterStand, false)).ToArray();

            // Missions, opened from the menu or popped up at the end of a run.
            GameObject missions = Kit.Obj("MissionCompletePanel", UIRoot, false);
            Gui.missionCompletedPanel = missions;
            var missionPanel = missions.AddComponent<MissionCompletePanel>();
            Kit.Label(missions, "Title", "Missions");
            // Three mission rows. MissionCompletePanel's label, tick, skip-button and cost arrays
            // must already hold at least three slots, or these writes fail.
            for (int i = 0; i < 3; i++)
            {
                GameObject row = Kit.Obj("Mission" + (i + 1), missions);
                missionPanel.missionLabels[i] = Kit.Label(row, "Description");
                missionPanel.missionTicks[i] = Kit.Sprite(row, "Tick", "tick").gameObject;
                // Enum arithmetic gives row 1 BuyMission1, row 2 BuyMission1 + 1 and row 3
                // BuyMission1 + 2. The three skip types must therefore be consecutive values in
                // ClickType.
                missionPanel.skipButtons[i] = RunButton(row, "SkipButton", ClickType.BuyMission1 + i, "btn-skip");
                missionPanel.skipCostLabels[i] = Kit.Label(missionPanel.skipButtons[i].gameObject, "Cost");
            }
            missionPanel.levelLabel = Kit.Label(missions, "Level");
            missionPanel.coinsLabel = Kit.Label(missions, "Coins");
            missionPanel.tokensLabel = Kit.Label(missions, "Tokens");
            missionPanel.nextButton = RunButton(missions, "NextButton", ClickType.MissionCompletionNextButton, "btn-next");
            missionPanel.backButton = RunButton(missions, "BackButton", ClickType.BackFromMissionCompletePanel, "btn-back");

            // Level up: collect the bonus, then the next level's missions.
            GameObject levelUp = Kit.Obj("LevelUpPanel", UIRoot, false);
            Gui.levelUpPanel = levelUp;
            Kit.Label(levelUp, "Title", "Level up!");
            var levelUpScreen = levelUp.AddComponent<LevelUpPopup>();
            levelUpScreen.CurrentLevel = Kit.Label(levelUp, "Level");
            levelUpScreen.ScoreMultiplier = Kit.Label(levelUp, "Multiplier");
            levelUpScreen.RewardAmount = Kit.Label(levelUp, "Bonus");
            RunButton(levelUp, "CollectButton", ClickType.LevelUpCollect, "btn-collect");
            GameObject nextLevel = Kit.Obj("NextLevel", levelUp);
            // The next-level button lives on a "NextLevel" child panel and is stored on its
            // NextLevelPanel.
            nextLevel.AddComponent<NextLevelPanel>().NextLevel = RunButton(nextLevel, "NextLevelButton", ClickType.LevelNextNext, "btn-next");

            // A badge won with the level.
            GameObject badge = Kit.Obj("BadgeUnlockPanel", UIRoot, false);
            Gui.badgeUnlockPanel = badge;
            Kit.Label(badge, "Title", "Badge unlocked!");
            // The badge panel has no component of its own here, only a title and a next button.
            RunButton(badge, "NextButton", ClickType.BadgeUnlockNext, "btn-next");
        }

        #endregion

        /// <summary>
        /// During a run: distance, score and coins, the player, the power-up timers, the boss, and
        /// the track objects ahead (name, lane, distance ahead of the player), nearest first; a line
        /// of coins in one lane is one entry.
        /// </summary>
        static partial void DescribeRun(StringBuilder sb)
        {
            // The run's singletons are read at call time. If any is missing, or the game is
            // neither active nor counting down, nothing is written.
            GameManager gm = GameManager.instance;
            PlayerController player = PlayerController.instance;
            if (gm == null || player == null || InfiniteObjectManager.instance == null || (!gm.gameActive && !gm.isCountingDown))
            {
                return;
            }
            // Invariant culture keeps the decimal point a dot whatever the device's locale.
            CultureInfo inv = CultureInfo.InvariantCulture;
            // Distance is truncated to an int. Flags are added only when they hold, for example
            // "run: distance 120, score 4500, coins 37, tokens 2, boss fight". "Crashed" means the
            // game is active, the player shouldn't run and no count-down is going.
            sb.AppendLine("run: distance " + (int)gm.distance + ", score " + gm.score + ", coins " + gm.coins + ", tokens " + DataManager.instance.levelPremiumCoins
                + (gm.isCountingDown ? ", counting down" : "") + (gm._gamePaused ? ", paused" : "")
                + (gm.gameActive && !gm.shouldPlayerRun && !gm.isCountingDown ? ", crashed" : "") + (gm.isBossFightActive ? ", boss fight" : ""));
            // Height is shown to one decimal, for example "height 1.3". Jumping, sliding, flying
            // and hoverboard are added only when set.
            sb.AppendLine("player: lane " + player.currentLane + ", height " + player.transform.position.y.ToString("0.0", inv)
                + (player.isJumping ? ", jumping" : "") + (player.isSliding ? ", sliding" : "") + (player.isFlying ? ", flying" : "")
                + (gm.hasHoverBoard ? ", hoverboard" : ""));
            PowerUpManager powerUps = PowerUpManager.instance;
            if (powerUps != null)
            {
                // Every PowerUpTypes value is checked. Only the active ones are written, with
                // remaining time to one decimal, for example "power-up: CoinMagnet 4.2s".
                foreach (PowerUpTypes type in System.Enum.GetValues(typeof(PowerUpTypes)))
                {
                    if (powerUps.isPowerUpActive(type))
                        sb.AppendLine("power-up: " + type + " " + powerUps.getRemainingTime(type).ToString("0.0", inv) + "s");
                }
                // A special power-up is written by name only, with no time.
                if (powerUps.activeSpecialPowerUp != SpecialPowerUpTypes.None)
                    sb.AppendLine("power-up: " + powerUps.activeSpecialPowerUp);
            }
            if (gm.isBossFightActive && gm.enemy != null)
            {
                // Current over maximum health, for example "boss: health 3/5".
                sb.AppendLine("boss: health " + gm.enemy.currentHealth + "/" + gm.enemy.health);
            }

            float playerZ = player.transform.position.z;
            // The lane width falls back to 2 when no generator instance exists.
            float laneWidth = InfiniteObjectGenerator.instance != null ? InfiniteObjectGenerator.instance.laneWidth : 2f;
            // Kept objects are pooled, in use, active in the hierarchy, and neither platforms,
            // jump coin groups nor scene-pool objects. The lane is the object's own when 0 or
            // more; otherwise it is derived from x. For example, with width 2, x = -2 gives -1 + 1
            // = 0, and x = 4.5 gives round(2.25) + 1 = 3, clamped to 2. Anything less than 1 unit
            // behind the player is kept, and the list is sorted nearest first.
            var ahead = InfiniteObjectManager.instance.getActiveObjects()
                .Where(o => o != null && o.inUse && o.gameObject.activeInHierarchy && !(o is PlatformObject) && !(o is JumpCoinGroup) && o.poolType != ObjectType.Scene)
                .Select(o => new
                {
                    o.name,
                    lane = o.lane >= 0 ? o.lane : Mathf.Clamp(Mathf.RoundToInt(o.transform.position.x / laneWidth) + 1, 0, 2),
                    distance = o.transform.position.z - playerZ,
                    coin = o is CoinObject,
                    state = RunTrackState(o),
                })
                .Where(o => o.distance > -1f)
                .OrderBy(o => o.distance)
                .ToList();
            // Holds the indices already folded into an earlier coin line, so each object is
            // written at most once.
            var shown = new HashSet<int>();
            for (int i = 0; i < ahead.Count; i++)
            {
                // A coin merged into an earlier line is skipped here.
                if (shown.Contains(i)) continue;
                var o = ahead[i];
                int count = 1;
                float last = o.distance;
                // Non-coin objects and coins in other lanes are passed over without ending the
                // line. The line ends at the first same-lane coin more than 3 past the last merged
                // one. For example, coins at 10, 12, 14.5 and 20 give "x3" (gaps 2 and 2.5), and
                // 20 starts its own entry.
                if (o.coin)
                {
                    // The rest of the coins in this lane that follow on closely make one line.
                    for (int j = i + 1; j < ahead.Count; j++)
                    {
                        if (shown.Contains(j) || !ahead[j].coin || ahead[j].lane != o.lane) continue;
                        if (ahead[j].distance - last > 3f) break;
                        shown.Add(j);
                        last = ahead[j].distance;
                        count++;
                    }
                }
                // The distance is rounded to a whole number, for example "track: Coin x3 lane 1
                // ahead 10". The state text already starts with ", " when present.
                sb.AppendLine("track: " + o.name + (count > 1 ? " x" + count : "") + " lane " + o.lane + " ahead " + o.distance.ToString("0", inv) + o.state);
            }
        }

        private static bool RunFlag(Component c, string field)
        {
            // Only non-public instance fields declared on the runtime type are searched. A private
            // field of a base class isn't found.
            var info = c.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            // A missing field reads as false, so an object without that flag reports no state.
            return info != null && (bool)info.GetValue(c);
        }

        /// <summary>What a track object that acts is doing: popped out, casting, thrown back.</summary>
        private static string RunTrackState(InfiniteObject o)
        {
            // Their own flags, which a pooled copy resets when it comes out again.
            var pop = o.GetComponent<PopOutObstacle>();
            // A pop-out obstacle counts as popped out while its private "moving" flag is set.
            if (pop != null && RunFlag(pop, "moving")) return ", popped out";
            var grunt = o.GetComponent<GruntController>();
            // A grunt is casting once it has attacked and while it isn't moving.
            if (grunt != null && RunFlag(grunt, "attacked") && !RunFlag(grunt, "moving")) return ", casting";
            var projectile = o as ShambalaProjectile;
            // Both the revert and hold states of a projectile count as thrown back.
            if (projectile != null && (projectile.state == ShambalaProjectile.ShambalaProjectileStates.revert || projectile.state == ShambalaProjectile.ShambalaProjectileStates.hold)) return ", thrown back";
            var letter = o.GetComponent<MeshFilter>();
            // The letter is the single character right after LetterMeshPrefix in the shared mesh's
            // name. That name must be at least one character longer than the prefix, or Substring
            // throws.
            if (o is DailyChallengeLetter && letter != null && letter.sharedMesh != null) return ", letter " + letter.sharedMesh.name.Substring(InfiniteObjectGenerator.LetterMeshPrefix.Length, 1);
            // An object in none of these states adds nothing to its line.
            return "";
        }
    }
}
