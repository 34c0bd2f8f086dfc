/*
 * Holds a serializable row with LevelTop and LevelBottom, weekly diamond, coin and glory coin
 * amounts, and a single item id with its count.
 */
using System;

[Serializable]
public class GloryLanData   //荣耀段位奖励表
{
    public GloryLanData() { }

    public int Id { get; set; }
    public int LevelTop { get; set; }
    public int LevelBottom { get; set; }
    public int WeekDiamond { get; set; }
    public int WeekCoin { get; set; }
    public int WeekGloryCoin { get; set; }
    public int Item { get; set; }
    public int ItemCount { get; set; }
}
