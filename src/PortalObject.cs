/*
 * A pooled portal obstacle that starts or ends a boss fight. Each frame while the player runs, an
 * entry portal starts the fight once the player passes its z position, and once the enemy passes
 * it strips power-ups and centres the enemy. An exit portal ends the fight and restores normal
 * play when the player passes, and resets the enemy avatar when the enemy passes. The flags reset
 * in OnEnable make each crossing fire once per activation, and deactivation is refused until the
 * player has crossed.
 */
using UnityEngine;
[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(AppearanceProbability))]
[RequireComponent(typeof(CollidableAppearanceRules))]
public class PortalObject : ObstacleObject
{
    public GameObject sideObstacles;
    public StartNodeType portalType;
    /// <summary>
    /// Set once the player or the enemy has crossed this portal; each flag guards its own one-time
    /// block.
    /// </summary>
    bool playerEntered, shambalaEntered;
  
    private void Update()
    {
        if (GameManager.instance.shouldPlayerRun)
        {
            switch (portalType)
            {
                case StartNodeType.Regular:
                    break;
                case StartNodeType.PortalEntry:
                    // A positive z difference means the player is past the portal; the flag stops
                    // the block from repeating on later frames.
                    if (PlayerController.instance.transform.position.z - transform.position.z > 0 && !playerEntered)
                    {
                        playerEntered = true;
                        GameManager.instance.isBossFightActive = true;
                        PlayerController.instance.ShowTransition();
                        CameraController.instance.SwitchMagicCamera(true);
                        if (DataManager.instance.getMusicState()) AudioManager.instance.playBackgroundMusic(true, AudioManager.instance.bossFightBG);
                        if (DataManager.instance.getSFXState()) AudioManager.instance.playSoundEffect(SoundEffects.PortalEntrySfx);
                        GameManager.instance.enemy.BattleModeOn();
                        GameManager.instance.shambala.resetFight();
                        GameManager.instance.enemy.SetAIAVatar(AIAvatar.Special);
                        GameManager.instance.bossFightCount++;
                        // The current moving distance is stored as the point where this fight
                        // began.
                        GameManager.instance.bossFightEntryDistance = InfiniteObjectGenerator.instance.CurrentMovingDistance;
                        GameManager.instance.SetJets(false);
                        TopLeftPanel.instance.EnableBossfightExclusions(false);
                        FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Boss_Fight_Start();
                        GameManager.instance.UpdateBossFightColor();
                    }
                    // Checked separately from the player's crossing, so the enemy's block can fire
                    // in the same frame or a later one.
                    if (GameManager.instance.enemy.transform.position.z - transform.position.z > 0 && !shambalaEntered)
                    {
                        shambalaEntered = true;
                        InGameRightPanel.instance.ForceDisableHoverBoard();
                        PowerUpManager.instance.StopPowerUps();
                        PowerUpManager.instance.StopSpecialPowerUps();
                        GameManager.instance.enemy.GoToCenterLane();
                        sideObstacles.SetActive(false);
                    }
                    break;
                case StartNodeType.PortalExit:
                    if (PlayerController.instance.transform.position.z - transform.position.z > 0 && !playerEntered)
                    {
                        playerEntered = true;
                        // Closes the portal on the generator and advances the fight counter before
                        // restoring jets, panels, camera, power-ups and in-game music.
                        InfiniteObjectGenerator.instance.portalOpen = false;
                        GameManager.instance.isBossFightActive = false;
                        GameManager.instance.CurrBossFight++;
                        GameManager.instance.SetJets(true);
                        TopLeftPanel.instance.isPanjaAttackActive = false;
                        TopLeftPanel.instance.EnableBossfightExclusions(true);
                        PlayerController.instance.ShowTransition();
                        CameraController.instance.SwitchMagicCamera(false);
                        InGameRightPanel.instance.enablePowerUps();
                        if (DataManager.instance.getMusicState()) AudioManager.instance.playBackgroundMusic(true, AudioManager.instance.backgroundMusic_InGame);
                        FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Boss_Fight_End(global::A_BossFightStatus.Success);
                    }
                    if (GameManager.instance.enemy.transform.position.z - transform.position.z > 0 && !shambalaEntered)
                    {
                        shambalaEntered = true;
                        sideObstacles.SetActive(false);
                        GameManager.instance.enemy.SetAIAVatar(AIAvatar.Normal);
                    }
                    break;
            }
        }
    }
    void OnEnable()
    {
        // Side obstacles hidden by an earlier crossing are switched back on, with their children,
        // when a pooled portal is reused.
        InfiniteRunnerStarterPackUtility.ActiveRecursively(sideObstacles.transform, true);
        playerEntered = false;
        shambalaEntered = false;
    }

    public override void deactivate()
    {
        // Calls made before the player has crossed are ignored, so the portal stays until the
        // player passes it.
        if (playerEntered) base.deactivate();
    }
}
