/*
 * Holds a serializable row of a NeedStep, diamond and coin amounts, and Item and ItemCount arrays
 * left null until set.
 */
using System;

[Serializable]
public class TowerStepReward//乾坤塔步数奖励表
{
    public TowerStepReward() { }

    public int Id { get; set; }
    public int NeedStep { get; set; }
    public int Diamond { get; set; }
    public int Coin { get; set; }
    public int[] Item { get; set; }
    public int[] ItemCount { get; set; }
}
