/*
 * A collectible pickup that reacts when a collider on the Player layer touches its trigger: it
 * updates DataManager counters, plays its sound if sound effects are on, applies its effect and
 * deactivates itself. How timed power-ups are applied depends on whether a special power-up is
 * running. Without one they are activated at once through GameManager. With one, magnet, shield,
 * speed and coin doubler pickups are added to stored counts instead, while a jetpack ends the
 * special power-up and activates. Cap pickups choose the character they reward each time they are
 * enabled.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(AppearanceProbability))]
[RequireComponent(typeof(PowerUpAppearanceRules))]
public class PowerUpObject : CollidableObject
{
    public bool Move = true;
    public Vector3 MoveVector = Vector3.up;
    public float MoveRange = 1f;
    public float MoveSpeed = 5f;

    public PowerUpTypes powerUpType;

    /// <summary>
    /// Cached from GameManager.instance in Start; OnTriggerEnter relies on it, so Start must run
    /// before the first pickup.
    /// </summary>
    private GameManager gameManager;

    /// <summary>
    /// The layer index is resolved once in Awake; NameToLayer returns -1 when no layer has that
    /// name, and then no collider matches.
    /// </summary>
    private int playerLayer;
    private Vector3 startPosition;
    /// <summary>
    /// The character chosen in OnEnable for Cap pickups, which is credited with a token on
    /// collection.
    /// </summary>
    private CharacterType charType;
    public override void init()
    {
        base.init();
        // Assigned after base.init, so this value is the one the object keeps.
        objectType = ObjectType.PowerUp;

    }

    public override void Awake()
    {
        base.Awake();

        playerLayer = LayerMask.NameToLayer("Player");
    }

    public void Start()
    {
        gameManager = GameManager.instance;
        // Keeps the local x, and fixes y and a z value offset by the generator's RowOffset_3.
        startPosition = new Vector3(thisTransform.localPosition.x, 1.1f, -7.3f + InfiniteObjectGenerator.instance.RowOffset_3);
    }

    void OnEnable()
    {
        // Each activation of a pooled Cap asks for the next character token and shows that
        // character's texture, indexed by the enum value of charType.
        if (powerUpType == PowerUpTypes.Cap)
        {
            charType = CharacterManager.instance.GetNextCharacterToken();
            // Accessing .material gives this renderer its own material instance before the texture
            // is set, so other pickups sharing the material are unaffected.
            gameObject.GetComponent<MeshRenderer>().material.mainTexture = GameManager.instance.singhamMainTextures[(int)charType];
        }
    }
    void Enable()
    {

    }
	void OnTriggerEnter(Collider other)
	{
        // Branch for normal play with no special power-up running; the else branch below handles
        // collection during one.
        if (PowerUpManager.instance.activeSpecialPowerUp == SpecialPowerUpTypes.None)
        {
            // Non-player colliders are ignored, and the pickup stays active.
            if (other.gameObject.layer == playerLayer)
            {
                //set number of each powerup collected by the player
                if (powerUpType == PowerUpTypes.CoinMagnet)
                {
                    DataManager.instance.SetNumOfMagnetPowerUpsCollected(DataManager.instance.GetNumOfMagnetPowerUpsCollected() + 1);
                    if (DataManager.instance.getSFXState()) AudioManager.instance.playSoundEffect(SoundEffects.Collectable_Magnet);
                    // Timed power-ups start immediately in this branch; during a special power-up
                    // the same pickup is stored as a count instead.
                    gameManager.activatePowerUp(powerUpType, true);
                }
                else if (powerUpType == PowerUpTypes.Invincibility)
                {
                    // Shield pickups count toward both the overall total and the mission total.
                    DataManager.instance.SetNumOfShieldPowerUpCollected(DataManager.instance.GetNumOfShieldPowerUpsCollected() + 1);
                    DataManager.instance.SetNumOfShieldPowerUpCollectedForMission(DataManager.instance.GetNumOfShieldPowerUpsCollectedForMission() + 1);
                    if (DataManager.instance.getSFXState()) AudioManager.instance.playSoundEffect(SoundEffects.Collectable_Shield);
                    gameManager.activatePowerUp(powerUpType, true);
                }
                else if (powerUpType == PowerUpTypes.SpeedIncrease)
                {
                    DataManager.instance.SetNumOfSpeedPowerUpsCollected(DataManager.instance.GetNumOfSpeedPowerUpsCollected() + 1);
                    gameManager.activatePowerUp(powerUpType, true);
                    if (DataManager.instance.getSFXState()) AudioManager.instance.playSoundEffect(SoundEffects.SpeedBoost);
                }
                else if (powerUpType == PowerUpTypes.CoinDoubler)
                {
                    // The coin doubler counts only toward the mission tally and plays no sound.
                    DataManager.instance.SetNumOfDoubleCoinPowerUpsCollectedForMission(DataManager.instance.GetNumOfDoubleCoinPowerUpsCollectedForMission() + 1);
                    gameManager.activatePowerUp(powerUpType, true);
                }
                else if (powerUpType == PowerUpTypes.Revive)
                {
                    // Revive pickups credit one unit of currency; both branches handle them the
                    // same way.
                    DataManager.instance.addToCurrency(1);
                    DataManager.instance.setLevelPremiumCoins(1);
                    if (DataManager.instance.getSFXState()) AudioManager.instance.playSoundEffect(SoundEffects.Collectable_Token);
                }
                else if (powerUpType == PowerUpTypes.MysteryBox)
                {
                    DataManager.instance.SetNumOfMysteryBoxCollected(DataManager.instance.GetNumOfMysteryBoxCollected() + 1);
                    // Mystery boxes are reported to analytics with the source "InGame" and, like
                    // milestones, start no power-up.
                    FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_SBCollected("InGame");
                    if (DataManager.instance.getSFXState()) AudioManager.instance.playSoundEffect(SoundEffects.SafeBox);
                }
                else if (powerUpType == PowerUpTypes.MileStone)
                {
                    DataManager.instance.numOfMilestonePowerUpCollected++;
                }
                else if (powerUpType == PowerUpTypes.JetPack)
                {
                    // The number of sky coin groups is the duration of upgrade entry 4 times
                    // flyingSpeed; a duration of 10 and a speed of 20 would request 200. They are
                    // spawned before the jetpack activates.
                    FlyCoinsManager.instance.SetTotalCoinGroupsToSpawn(UpgradeData.instance.upgradeDataItem[4].getDuration() * PlayerController.instance.flyingSpeed);
                    FlyCoinsManager.instance.SpawnSkyCoins();
                    DataManager.instance.SetTotalJetpackCollectedForMission(DataManager.instance.GetTotalJetpackCollectedForMission() + 1);
                    gameManager.activatePowerUp(powerUpType, true);
                }
                else if (powerUpType == PowerUpTypes.Matki)
                {
                    if (DataManager.instance.getSFXState()) AudioManager.instance.playSoundEffect(SoundEffects.Letters);
                    // Matki and Modak only add to GameManager counters and play the letter sound.
                    gameManager.maktiCollected += 1;
                }
                else if (powerUpType == PowerUpTypes.Modak)
                {
                    if (DataManager.instance.getSFXState()) AudioManager.instance.playSoundEffect(SoundEffects.Letters);
                    gameManager.modakCollected += 1;
                }
                else if (powerUpType == PowerUpTypes.Cap)
                {
                    if (DataManager.instance.getSFXState()) AudioManager.instance.playSoundEffect(SoundEffects.Letters);
                    // Credits one token to the character chosen when this pickup was enabled, so a
                    // reused Cap may reward a different character.
                    CharacterManager.instance.SetCharCollectedTokens(charType, 1);
                }

                // Don't record this as a 'no powerups used' trial if using the special power up/mystery box for dist score calculations at game end
                if (powerUpType != PowerUpTypes.MileStone && powerUpType != PowerUpTypes.MysteryBox)
                {
                    DataManager.instance.SetCumulativeDistanceMovedForMission_NoPowerUps(0.0f);
                }

                // Deactivation runs for every pickup type once the player has touched it.
                deactivate();
            }
        }
        else
        {
            // The same bookkeeping as above, but magnet, shield, speed and coin doubler pickups
            // are added to DataManager counts through the Update...Count calls rather than
            // activated, since a special power-up is already running.
            if (other.gameObject.layer == playerLayer)
            {
                //set number of each powerup collected by the player
                if (powerUpType == PowerUpTypes.CoinMagnet)
                {
                    DataManager.instance.SetNumOfMagnetPowerUpsCollected(DataManager.instance.GetNumOfMagnetPowerUpsCollected() + 1);
                    if (DataManager.instance.getSFXState()) AudioManager.instance.playSoundEffect(SoundEffects.Collectable_Magnet);
                    DataManager.instance.UpdateMagnetCount(1);
                }
                else if (powerUpType == PowerUpTypes.Invincibility)
                {
                    DataManager.instance.SetNumOfShieldPowerUpCollected(DataManager.instance.GetNumOfShieldPowerUpsCollected() + 1);
                    DataManager.instance.SetNumOfShieldPowerUpCollectedForMission(DataManager.instance.GetNumOfShieldPowerUpsCollectedForMission() + 1);
                    if (DataManager.instance.getSFXState()) AudioManager.instance.playSoundEffect(SoundEffects.Collectable_Shield);
                    DataManager.instance.UpdateShieldCount(1);
                }
                else if (powerUpType == PowerUpTypes.SpeedIncrease)
                {
                    DataManager.instance.SetNumOfSpeedPowerUpsCollected(DataManager.instance.GetNumOfSpeedPowerUpsCollected() + 1);
                    if (DataManager.instance.getSFXState()) AudioManager.instance.playSoundEffect(SoundEffects.SpeedBoost);
                    DataManager.instance.UpdateSpeedBoostCount(1);
                }
                else if (powerUpType == PowerUpTypes.CoinDoubler)
                {
                    DataManager.instance.SetNumOfDoubleCoinPowerUpsCollectedForMission(DataManager.instance.GetNumOfDoubleCoinPowerUpsCollectedForMission() + 1);
                    DataManager.instance.UpdateCoinDoublerCount(1);
                }
                else if (powerUpType == PowerUpTypes.Revive)
                {
                    DataManager.instance.addToCurrency(1);
                    DataManager.instance.setLevelPremiumCoins(1);
                    if (DataManager.instance.getSFXState()) AudioManager.instance.playSoundEffect(SoundEffects.Collectable_Token);
                    
                }
                else if (powerUpType == PowerUpTypes.MysteryBox)
                {
                    DataManager.instance.SetNumOfMysteryBoxCollected(DataManager.instance.GetNumOfMysteryBoxCollected() + 1);
                    FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_SBCollected("InGame");
                    if (DataManager.instance.getSFXState()) AudioManager.instance.playSoundEffect(SoundEffects.SafeBox);
                }
                else if (powerUpType == PowerUpTypes.MileStone)
                {
                    DataManager.instance.numOfMilestonePowerUpCollected++;
                }
                else if (powerUpType == PowerUpTypes.Matki)
                {
                    if (DataManager.instance.getSFXState()) AudioManager.instance.playSoundEffect(SoundEffects.Letters);
                    gameManager.maktiCollected += 1;
                }
                else if (powerUpType == PowerUpTypes.Modak)
                {
                    if (DataManager.instance.getSFXState()) AudioManager.instance.playSoundEffect(SoundEffects.Letters);
                    gameManager.modakCollected += 1;
                }
                else if (powerUpType == PowerUpTypes.JetPack)
                {

                    // Ends the running special power-up first; the jetpack is the only pickup in
                    // this branch that activates a power-up.
                    if (PowerUpManager.instance.activeSpecialPowerUp != SpecialPowerUpTypes.None)
                    {
                        PowerUpManager.instance.DeactivateSpecialPowerUp();
                    }

                    // The same coin-group calculation as in the normal branch.
                    FlyCoinsManager.instance.SetTotalCoinGroupsToSpawn(UpgradeData.instance.upgradeDataItem[4].getDuration() * PlayerController.instance.flyingSpeed);
                    FlyCoinsManager.instance.SpawnSkyCoins();
                    DataManager.instance.SetTotalJetpackCollectedForMission(DataManager.instance.GetTotalJetpackCollectedForMission() + 1);
                    gameManager.activatePowerUp(powerUpType, true);
                }
                else if (powerUpType == PowerUpTypes.Cap)
                {
                    if (DataManager.instance.getSFXState()) AudioManager.instance.playSoundEffect(SoundEffects.Letters);
                    CharacterManager.instance.SetCharCollectedTokens(charType, 1);
                }

                // Don't record this as a 'no powerups used' trial if using the special power up/mystery box for dist score calculations at game end
                if (powerUpType != PowerUpTypes.MileStone && powerUpType != PowerUpTypes.MysteryBox)
                {
                    DataManager.instance.SetCumulativeDistanceMovedForMission_NoPowerUps(0.0f);
                }
                deactivate();
            }
        }
	}

	/// <summary>
	/// A coroutine that waits four seconds and then resets the score multiplier to 1; it runs only
	/// when started with StartCoroutine.
	/// </summary>
	IEnumerator Disable_Score_Booster()
	{
		yield return new WaitForSeconds (4);
		DataManager.instance.scoreMult = 1;
	}
}
