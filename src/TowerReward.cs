/*
 * Holds a serializable row with LevelTop and LevelBottom, Item and ItemCount arrays, and a coin
 * amount.
 */
using System;

[Serializable]
public class TowerReward//乾坤塔奖励表
{
    public TowerReward() { }

    public int Id { get; set; }
    public int LevelTop { get; set; }
    public int LevelBottom { get; set; }
    public int[] Item { get; set; }
    public int[] ItemCount { get; set; }
    public int Coin { get; set; }
}
