/*
 * Holds a serializable row of a chapter number and a LabourCoin amount.
 */
using System;

[Serializable]
public class LabourRankingRewardData//副本排行表
{
    public LabourRankingRewardData() { }

    public int Id { get; set; }
    public int Chapter { get; set; }
    public int LabourCoin { get; set; }
}
