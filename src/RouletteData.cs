/*
 * Holds a serializable row with group and count-group ints, an icon, a reward type, a Prob int, a
 * drop id and a description.
 */
using System;

[Serializable]
public class RouletteData // 轮盘表
{
    public RouletteData() { }

    public int Id { get; set; }
    public int Group { get; set; }
    public int CountGroup { get; set; }
    public string Icon { get; set; }
    public int RewardType { get; set; }
    public int Prob { get; set; }
    public int DropId { get; set; }
    public string Desc { get; set; }
}
