/*
 * Holds a serializable row with a type and a value, five reward arrays and a RewardParam; the
 * arrays stay null and the ints zero until assigned.
 */
using System;

[Serializable]
public class DailyPayRewardData       //单笔充值表
{

    public DailyPayRewardData() { }

    public int Id { get; set; }
    public int Type { get; set; }
    public int Value { get; set; }
    public int[] Reward1 { get; set; }
    public int[] Reward2 { get; set; }
    public int[] Reward3 { get; set; }
    public int[] Reward4 { get; set; }
    public int[] Reward5 { get; set; }
    public int RewardParam { get; set; }
}
