/*
 * Adds no members to Table<EquipmentData>; TableManager.Init registers that row type as
 * "Equipment".
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipmentTable : Table<EquipmentData>
{
}
