/*
 * Serializable pairing of a collectible type with its integer probability value.
 */
using System;
using UnityEngine;


[Serializable]
public class CollectibleProbability
{
    public CollectibleType Type;
    public int Probability;
}
