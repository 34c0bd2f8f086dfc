/*
 * Adds no members; it only names Table<EquipExpData> as its own type.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipExpTable : Table<EquipExpData>
{
}
