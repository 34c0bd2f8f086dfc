/*
 * Adds no members to Table<EquipMasterGrowthData>; TableManager.Init registers that row type as
 * "EquipGreatSuit".
 */
using UnityEngine;

public class EquipMasterGrowthTable : Table<EquipMasterGrowthData>
{
}
