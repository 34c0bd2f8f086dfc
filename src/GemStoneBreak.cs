/*
 * Holds a serializable row with a coin cost and a break level, two item and number pairs as fixed
 * fields, and three int arrays for property types, value types and break values.
 */
using System;

[Serializable]
public class GemStoneBreak   //宝石碎片表
{
    public GemStoneBreak() { }

    public int Id { get; set; }
    public int GemstoneId { get; set; }
    public int NeedCoin { get; set; }
    public int BreakLevel { get; set; }
    public int Item1 { get; set; }
    public int Item1Number { get; set; }
    public int Item2 { get; set; }
    public int Item2Number { get; set; }
    public int[] PropertiesType { get; set; }
    public int[] ValueType { get; set; }
    public int[] GemBreakValue { get; set; }
}
