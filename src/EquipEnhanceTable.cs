/*
 * Adds no members; it only names Table<EquipEnhanceData> as its own type.
 */
using UnityEngine;

public class EquipEnhanceTable : Table<EquipEnhanceData>
{
}
