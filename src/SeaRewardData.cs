using System;

/// <summary>
/// One row of the sea-way achievement shop ("SeaReward"): the sea coin price, the robbery count
/// it needs and its reward (type, item id, count), as ShopDataManager.getSeawayReward reads it.
/// </summary>
[Serializable]
public class SeaRewardData  //海运成就奖励
{
    public SeaRewardData()
    {
    }

    public int Id { get; set; }
    public int SeaCoin { get; set; }
    public int RobberyCount { get; set; }
    public string Desc { get; set; }
    public int RewardType { get; set; }
    public int ItemId { get; set; }
    public int Count { get; set; }
}
