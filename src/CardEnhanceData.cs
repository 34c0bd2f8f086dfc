/*
 * Holds a serializable row for a card and an enhance step, carrying an EnhanceGrowth array that is
 * null until assigned.
 */
using System;

[Serializable]
public class CardEnhanceData //萌斗珠资质表
{
    public CardEnhanceData() { }

    public int Id { get; set; }
    public int CardId { get; set; }
    public string CardName { get; set; }
    public string Prof { get; set; }
    public int EnhanceStep { get; set; }
    public int[] EnhanceGrowth { get; set; }
}
