/*
 * Holds a serializable row with a type, a StartPoint and EndPoint pair, and five reward arrays;
 * nothing here checks how the two points are ordered.
 */
using System;

[Serializable]
public class EventFpData //奖励受fp表
{
    public EventFpData() { }

    public int Id { get; set; }
    public int Type { get; set; }
    public int StartPoint { get; set; }
    public int EndPoint { get; set; }
    public int[] Reward1 { get; set; }
    public int[] Reward2 { get; set; }
    public int[] Reward3 { get; set; }
    public int[] Reward4 { get; set; }
    public int[] Reward5 { get; set; }
}
