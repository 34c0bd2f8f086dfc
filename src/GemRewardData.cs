using System;

/// <summary>
/// One row of the GemStepReward achievement shop: the gem coin price, the mine step it needs and its reward
/// (type, item id, count), as ShopDataManager.getGemReward reads it.
/// </summary>
[Serializable]
public class GemRewardData  //挖宝奖励
{
    public GemRewardData()
    {
    }

    public int Id { get; set; }
    public int GemCoin { get; set; }
    public int NeedStep { get; set; }
    public string Desc { get; set; }
    public int RewardType { get; set; }
    public int ItemId { get; set; }
    public int Count { get; set; }
}
