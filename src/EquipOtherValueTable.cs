/*
 * Adds no members; it only names Table<EquipOtherValueData> as its own type.
 */
using UnityEngine;

public class EquipOtherValueTable : Table<EquipOtherValueData>
{
}
