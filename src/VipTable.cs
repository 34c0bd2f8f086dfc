/*
 * Adds no members to Table<VipData>; TableManager.Init registers that row type as "vip".
 */
using UnityEngine;
using UnityEngine.UI;

public class VipTable : Table<VipData>
{
}
