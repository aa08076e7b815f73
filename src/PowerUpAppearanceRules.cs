using UnityEngine;

public class PowerUpAppearanceRules : CollidableAppearanceRules
{
    private PowerUpTypes powerUpType;
    private DataManager dataManager;

    public override void init()
    {
        base.init();

        dataManager = DataManager.instance;
        powerUpType = GetComponent<PowerUpObject>().powerUpType;
    }

    public override bool canSpawnObject(float distance, ObjectSpawnData spawnData)
    {
        // This runs before the base rules, so locked power-ups never reach them.
        if (dataManager.getPowerUpLevel(powerUpType) == 0)  // the player does not have the power up unlocked so don't bother trying to spawn one
        {
            return false;
        }

        if (base.canSpawnObject(distance, spawnData) == false)
        {
            return false;
        }

        if (MissionManager.instance.DoesActiveMissionContainPowerUp(powerUpType))
        {
            // Random.Range with ints excludes the upper bound, so the roll is 0 to 98. With
            // probability 30, rolls 0 to 29 pass, which is 30 of 99.
            if (Random.Range(0, 99) >= InfiniteObjectGenerator.instance.PowerUpProbabilityIfInMission)
            {
                // we rolled a miss
                return false;
            }
        }
        else
        {
            // Here the roll blocks on less than or equal. With probability 30, rolls 0 to 30
            // block, which is 31 of 99.
            if (MissionManager.instance.DoesActiveMissionsContainAnyPowerUp() && Random.Range(0, 99) <= InfiniteObjectGenerator.instance.PowerUpProbabilityIfInMission)      
            {
                // even though the specific power is not in the current contract, don't show any other power ups                                    
                return false;
            }
        }

        return true;
    }
}
