/*
 * Holds a serializable reward row; Item and ItemCount are separate arrays whose lengths nothing
 * here checks, and both stay null until assigned.
 */
using System;

[Serializable]
public class ArenaPosRewardData   //竞技排名奖励表
{
    public ArenaPosRewardData() { }

    public int Id { get; set; }
    public int NeedLevel { get; set; }
    public int Diamond { get; set; }
    public int Coin { get; set; }
    public int[] Item { get; set; }
    public int[] ItemCount { get; set; }
}
