/*
 * Adds no members to Table<SystemRefreshCostData>; TableManager.Init registers that row type as
 * "SystemRefreshCost".
 */
using UnityEngine;
using UnityEngine.UI;

public class SystemRefreshCostTable : Table<SystemRefreshCostData>
{
}
