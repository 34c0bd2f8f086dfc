/*
 * Holds a serializable row of a diamond amount, a description and five reward arrays; unlike
 * RechargeRewardData, it has no RId or RewardParam.
 */
using System;

[Serializable]
public class RecommendRewardData //推荐奖励表
{
    public RecommendRewardData() { }

    public int Id { get; set; }
    public int Diamond { get; set; }
    public string Desc { get; set; }
    public int[] Reward1 { get; set; }
    public int[] Reward2 { get; set; }
    public int[] Reward3 { get; set; }
    public int[] Reward4 { get; set; }
    public int[] Reward5 { get; set; }
}
