using System;

/// <summary>
/// One row of the guild achievement shop ("LabourReward"): the guild coin price, the contribution
/// it needs and its reward (type, item id, count), as ShopDataManager.getLabourReward reads it.
/// </summary>
[Serializable]
public class LabourReardData  //公会成就奖励
{
    public LabourReardData()
    {
    }

    public int Id { get; set; }
    public int LabourCoin { get; set; }
    public int LabourContribution { get; set; }
    public string Desc { get; set; }
    public int RewardType { get; set; }
    public int ItemId { get; set; }
    public int Count { get; set; }
}
