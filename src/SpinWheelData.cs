/*
 * Asset holding one entry per wheel slot: its reward type, its quantity and its weighted chance in
 * Probablity.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "SpinWheelData", menuName = "Little Singham/SpinWheelData", order = 1)]
public class SpinWheelData : ScriptableObject
{
   public List<SlotData> Data = new List<SlotData>(); 
}

[Serializable]
public class SlotData
{
    public PowerUpDataManager.eRewardType RewardType;
    public int Quantity;
    public int Probablity;
}
