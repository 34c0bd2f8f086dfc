/*
 * Holds a serializable row with ItemGroup and NumGroup arrays whose lengths are not checked
 * against each other.
 */
using System;

[Serializable]
public class ItemGiftChooseData //道具礼包自选表
{
    public ItemGiftChooseData() { }

    public int Id { get; set; }
    public int[] ItemGroup { get; set; }
    public int[] NumGroup { get; set; }
}
