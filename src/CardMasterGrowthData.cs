/*
 * Holds a serializable row that adds card, name and talent fields to the NeedValue, Type and
 * Values array trio also found in ArtifactSuitData.
 */
using System;

[Serializable]
public class CardMasterGrowthData //主卡成长表
{
    public CardMasterGrowthData() { }

    public int CardId { get; set; }
    public int Id { get; set; }
    public string Name { get; set; }
    public int Talent { get; set; }
    public int SuitType { get; set; }
    public int[] NeedValue { get; set; }
    public int[] Type { get; set; }
    public int[] Values { get; set; }
}
