/*
 * Declares the reward kinds and a serializable pair of a reward kind and its count, which PEvent
 * fills.
 */
using System;

public enum RewardType { None, Booster0, Booster1, Booster2, Booster3, Booster4, Booster5, Item_Clover, Item_Heart, Item_StarwBerry }

[Serializable]
public class EventReward
{
    public RewardType rewardtype;
    public int rewardCount;
}
