/*
 * Holds a serializable row with LevelTop and LevelBottom bounds, weekly diamond, coin and glory
 * coin amounts, one item and its count, and a WinGloryCoin field that GloryLanData lacks.
 */
using System;

[Serializable]
public class GloryIntData   //荣耀积分奖励表
{
    public GloryIntData() { }

    public int Id { get; set; }
    public int LevelTop { get; set; }
    public int LevelBottom { get; set; }
    public int WeekDiamond { get; set; }
    public int WeekCoin { get; set; }
    public int WeekGloryCoin { get; set; }
    public int Item { get; set; }
    public int ItemCount { get; set; }
    public int WinGloryCoin { get; set; }
}
