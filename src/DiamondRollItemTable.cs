/*
 * Adds no members to Table<DiamonRollItemData>; TableManager.Init registers that row type as
 * "DiamondRollItem".
 */
using UnityEngine;

public class DiamondRollItemTable : Table<DiamonRollItemData>
{
}
