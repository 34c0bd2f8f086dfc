/*
 * Holds a serializable row for a grade with name and icon strings, daily and weekly coin and
 * diamond amounts, a daily item with its count, a soul stone count and a PointBottom and PointTop
 * pair whose order nothing here checks.
 */
using System;

[Serializable]
public class KofRewardData    //段位奖励表
{
    public KofRewardData()
    {
    }

    public int Id { get; set; }
    public int Grade { get; set; }
    public string GradeName { get; set; }
    public string GradeIcon { get; set; }
    public int DailyCoin { get; set; }
    public int DailyDiamond { get; set; }
    public int DailyItem { get; set; }
    public int DailyItemCount { get; set; }
    public int WeekCoin { get; set; }
    public int WeekDiamond { get; set; }
    public int SoulStoneCount { get; set; }
    public int PointBottom { get; set; }
    public int PointTop { get; set; }
    public string Desc { get; set; }
}
