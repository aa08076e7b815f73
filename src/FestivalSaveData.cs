/*
 * Serializable festival settings: which festival is active, plus tuning for two collectibles. Each
 * collectible has a collection target, a probability and a fill duration; the matki entry adds a
 * coin multiplier and a fly duration, and the modak entry adds a reward amount.
 */
using UnityEngine;

[System.Serializable]
public class FestivalSaveData
{
    public Festival festival;
    public MatkiPowerUpData matkiData;
    public ModakCollectibleData modakData;
}

[System.Serializable]
public class MatkiPowerUpData
{
    public int collectionTarget;
    public int probability;

    public int matkiModeCoinMultiplier;
    public float flyDuration;
    public float fillDuration;
    
}

[System.Serializable]
public class ModakCollectibleData
{
    public int collectionTarget;
    public int probability;
    public int rewardAmount;

    public float fillDuration;

}
