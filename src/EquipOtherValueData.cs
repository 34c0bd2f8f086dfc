/*
 * Holds a serializable row whose four lists hold properties, steps, and minimum and maximum
 * values; nothing here compares the minimums with the maximums or checks the list lengths.
 */
using System;

[Serializable]
public class EquipOtherValueData //装备附加属性表
{
    public EquipOtherValueData() { }

    public int Id { get; set; }
    public int Type { get; set; }
    public int NeedLevel { get; set; }
    public int Quality { get; set; }
    public int[] PropertiesList { get; set; }
    public int[] StepList { get; set; }
    public int[] ValueMinList { get; set; }
    public int[] ValueMaxList { get; set; }
}
