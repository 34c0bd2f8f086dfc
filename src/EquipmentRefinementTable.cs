/*
 * Adds no members to Table<EquipmentRefinement>; TableManager.Init registers that row type as
 * "EquipmentRefinement".
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipmentRefinementTable : Table<EquipmentRefinement>
{
}
