/*
 * Adds no members to Table<EquipmentSplitData>; TableManager.Init registers that row type as
 * "EquipmentSplit".
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipmentSplitTable : Table<EquipmentSplitData>
{
}
