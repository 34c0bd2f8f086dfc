using System;

/// <summary>
/// One row of the ExpdReward achievement shop: the expedition score, the wins it needs and its reward
/// (type, item id, count), as ShopDataManager.getExpdReward reads it.
/// </summary>
[Serializable]
public class ExpdReward  //远征成就奖励
{
    public ExpdReward()
    {
    }

    public int Id { get; set; }
    public int ExpdScore { get; set; }
    public int WinCount { get; set; }
    public string Desc { get; set; }
    public int RewardType { get; set; }
    public int ItemId { get; set; }
    public int Count { get; set; }
}
