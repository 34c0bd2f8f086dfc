/*
 * Holds a serializable row with the same properties as ArtifactSuitData: a suit type and three int
 * arrays whose lengths are not checked.
 */
using System;

[Serializable]
public class EquipMasterGrowthData //主卡装备成长表
{
    public EquipMasterGrowthData() { }

    public int Id { get; set; }
    public int SuitType { get; set; }
    public int[] NeedValue { get; set; }
    public int[] Type { get; set; }
    public int[] Values { get; set; }
}
