/*
 * Holds a serializable row with the same properties as RechargeRewardData: an RId, a NeedDiamond
 * amount, five reward arrays and a RewardParam.
 */
using System;

[Serializable]
public class UseDiamondRewardData //消耗钻石表
{
    public UseDiamondRewardData() { }

    public int Id { get; set; }
    public int RId { get; set; }
    public int NeedDiamond { get; set; }
    public int[] Reward1{ get; set; }
    public int[] Reward2 { get; set; }
    public int[] Reward3 { get; set; }
    public int[] Reward4 { get; set; }
    public int[] Reward5 { get; set; }
    public int RewardParam { get; set; }
}
