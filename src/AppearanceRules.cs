/*
 * Decides whether a collidable object may spawn. The inherited checks run first, then every
 * platform rule is tested against the last platform's local index, and finally the object's slot
 * mask must overlap the spawn slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlatformPlacementRule
{
    public InfiniteObject platform;
    public bool canSpawn;
    
    private int platformIndex;
    
    public PlatformPlacementRule(InfiniteObject platform, bool canSpawn)
    {
        this.platform = platform;
        this.canSpawn = canSpawn;
    }

    public bool assignIndexToObject(InfiniteObject infiniteObject, int index)
    {
        if(infiniteObject == platform)
        {
            platformIndex = index;
            return true;
        }
        
        return false;
    }
    
    /// <summary>
    /// With canSpawn true, the object may appear only after this platform; with canSpawn false, it
    /// may appear after any platform except this one.
    /// </summary>
    public bool canSpawnObject(int index)
    {
        if (index == platformIndex)
        {
            return canSpawn;
        }
        
        return !canSpawn; 
    }
}

public class CollidableAppearanceRules : AppearanceRules
{
    public List<PlatformPlacementRule> avoidPlatforms;

    public override void assignIndexToObject(InfiniteObject infiniteObject, int index)
    {
        base.assignIndexToObject(infiniteObject, index);
        
        for(int i = 0; i < avoidPlatforms.Count; ++i)
        {
            if(avoidPlatforms[i].assignIndexToObject(infiniteObject, index))
            {
                // Stopping at the first match leaves any later rule for the same platform at its
                // old index.
                break;
            }
        }
    }
    
    public override bool canSpawnObject(float distance, ObjectSpawnData spawnData)
    {
        if(!base.canSpawnObject(distance, spawnData))
        {
            return false;
        }
        
        for(int i = 0; i < avoidPlatforms.Count; ++i)
        {
            if(!avoidPlatforms[i].canSpawnObject(infiniteObjectHistory.getLastLocalIndex(ObjectType.Platform)))
            {
                return false;
            }
        }
        
        // Slots are bit flags: spawn slots 0b011 and a mask of 0b100 share no bit, so spawning is
        // refused.
        return (spawnData.slotPositions & (thisInfiniteObject as CollidableObject).getSlotPositionsMask()) != 0;
    }
}
