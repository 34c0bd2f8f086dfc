/*
 * Holds a serializable row laid out like RechargeRewardData, except that Count takes the place of
 * NeedDiamond, with five reward arrays and a RewardParam.
 */
using System;

[Serializable]
public class DiamondRollRewardData  //钻石抽奖表
{
    public DiamondRollRewardData() { }

    public int Id { get; set; }
    public int RId { get; set; }
    public int Count { get; set; }
    public int[] Reward1 { get; set; }
    public int[] Reward2 { get; set; }
    public int[] Reward3 { get; set; }
    public int[] Reward4 { get; set; }
    public int[] Reward5 { get; set; }
    public int RewardParam { get; set; }
}
