/*
 * Holds a serializable row like LimitData, but with an RId and only two item arrays.
 */
using System;

[Serializable]
public class LimitVipData //vip限时促销表
{
    public LimitVipData() { }

    public int Id { get; set; }
    public int RId { get; set; }
    public int Daily { get; set; }
    public int[] Item1 { get; set; }
    public int[] Item2 { get; set; }
    public int RewardParam { get; set; }
}
