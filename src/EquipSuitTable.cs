/*
 * Adds no members to Table<EquipSuitData>; TableManager.Init registers that row type as
 * "EquipSuit".
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipSuitTable : Table<EquipSuitData>
{
}
