/*
 * Holds a serializable row with a name, an AttrType array and six StarValue arrays numbered one to
 * six, all null until a loader sets them.
 */
using System;

[Serializable]
public class EquipStarSuitData //装备星套属性表
{
    public EquipStarSuitData() { }

    public int Id { get; set; }
    public string Name { get; set; }
    public int[] AttrType { get; set; }
    public int[] StarValue1 { get; set; }
    public int[] StarValue2 { get; set; }
    public int[] StarValue3 { get; set; }
    public int[] StarValue4 { get; set; }
    public int[] StarValue5 { get; set; }
    public int[] StarValue6 { get; set; }
}
