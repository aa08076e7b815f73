/*
 * Serializable reward definitions: a RewardListInfo groups RewardInfo entries, each holding a
 * sub-type and a quantity, under one RewardType.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RewardListInfo
{
    public RewardType RewardType;
    public List<RewardInfo> RewardsList;
}

[Serializable]
public class RewardInfo
{
    public SubRewardType SubRewardType;
    public int RewardQty;
}
