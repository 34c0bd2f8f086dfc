/*
 * Holds a serializable row of four ints, each zero until a loader sets it, since the constructor
 * does nothing.
 */
using System;
/// <summary>
/// 物品合成，需要几个这个，消耗是多少，得到的一个new物品是多久
/// </summary>
[Serializable]
public class ItemSynthesis //道具合成表
{
    public ItemSynthesis() { }

    public int Id { get; set; }
    public int Count { get; set; }
    public int ResultItemId { get; set; }
    public int Coin { get; set; }
}
