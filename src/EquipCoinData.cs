/*
 * Holds a serializable row of five ints: an id, a coin cost, a quality, a part and a level.
 */
using System;

[Serializable]
public class EquipCoinData //装备兑换表
{
    public EquipCoinData() { }

    public int Id { get; set; }
    public int NeedCoin { get; set; }
    public int Quality { get; set; }
    public int Part { get; set; }
    public int Level { get; set; }
}
