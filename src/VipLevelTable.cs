/*
 * Adds no members to Table<VipLevelData>; TableManager.Init registers that row type as "VipLevel".
 */
using UnityEngine;
using UnityEngine.UI;

public class VipLevelTable : Table<VipLevelData>
{
}
