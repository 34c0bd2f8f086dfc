/*
 * Adds no members to Table<LimitVipData>; TableManager.Init registers that row type as
 * "LimitItemVIP".
 */
using UnityEngine;
using UnityEngine.UI;

public class LimitVipTable : Table<LimitVipData>
{
}
