/*
 * Holds a serializable row laid out like RechargeRewardData, except that NeedCoin replaces
 * NeedDiamond, followed by five reward arrays and a RewardParam.
 */
using System;

[Serializable]
public class UseCoinRewardData         //消耗金币表
{
    public UseCoinRewardData() { }

    public int Id { get; set; }
    public int RId { get; set; }
    public int NeedCoin { get; set; }
    public int[] Reward1 { get; set; }
    public int[] Reward2 { get; set; }
    public int[] Reward3 { get; set; }
    public int[] Reward4 { get; set; }
    public int[] Reward5 { get; set; }
    public int RewardParam { get; set; }
}
