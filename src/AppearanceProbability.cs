/*
 * Turns a distance into an appearance chance using two distance-keyed lists, and init forwards to
 * both lists.
 */
using System;
using UnityEngine;

public class AppearanceProbability : MonoBehaviour 
{
    public DistanceValueList occurProbabilities;
    public DistanceValueList noOccurProbabilities;

    public void init()
    {
        occurProbabilities.init();
        noOccurProbabilities.init();
    }
    
    public float getProbability(float distance)
    {
        if(noOccurProbabilities.count() > 0)
        {
            float noOccurProbability = noOccurProbabilities.getValue(distance);
            
            // Random.value lies in [0,1], so a no-occur value of 0.25 returns zero on roughly a
            // quarter of calls.
            if(UnityEngine.Random.value < noOccurProbability)
            {
                return 0.0f;
            }
        }
        
        return occurProbabilities.getValue(distance);
    }
}
