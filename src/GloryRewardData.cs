using System;

/// <summary>
/// One row of the GloryReward achievement shop: the glory coin price, the best online arena rank it needs and its reward
/// (type, item id, count), as ShopDataManager.getOnLineReward reads it.
/// </summary>
[Serializable]
public class GloryRewardData  //荣耀成就奖励
{
    public GloryRewardData()
    {
    }

    public int Id { get; set; }
    public int GloryCoin { get; set; }
    public int NeedRank { get; set; }
    public string Desc { get; set; }
    public int RewardType { get; set; }
    public int ItemId { get; set; }
    public int Count { get; set; }
}
