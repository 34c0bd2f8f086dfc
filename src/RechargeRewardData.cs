/*
 * Holds a serializable row with an RId, a NeedDiamond amount, five reward arrays and a
 * RewardParam; the reward arrays stay null until assigned.
 */
using System;

[Serializable]
public class RechargeRewardData //充值奖励表
{
    public RechargeRewardData() { }

    public int Id { get; set; }
    public int RId { get; set; }
    public int NeedDiamond { get; set; }
    public int[] Reward1 { get; set; }
    public int[] Reward2 { get; set; }
    public int[] Reward3 { get; set; }
    public int[] Reward4 { get; set; }
    public int[] Reward5 { get; set; }
    public int RewardParam { get; set; }
}
