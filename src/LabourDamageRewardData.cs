using System;

/// <summary>
/// One row of the guild instance damage reward table ("LabourDamageReward"): ids run mOpenId*100+1
/// to +6, each a damage milestone and its reward (type, item id, count), as LabourData.getItem and
/// the labour instance screens read it.
/// </summary>
[Serializable]
public class LabourDamageRewardData  //公会副本伤害奖励
{
    public LabourDamageRewardData()
    {
    }

    public int Id { get; set; }
    public int NeedDamage { get; set; }
    public int RewardType { get; set; }
    public int ItemId { get; set; }
    public int Count { get; set; }
}
