/*
 * Adds no members to Table<EquipStarLevelData>; TableManager.Init registers that row type as
 * "EquipStarLevel".
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipStarLevelTable : Table<EquipStarLevelData>
{
}
