/*
 * Adds no members to Table<UiGrowthData>; TableManager.Init registers that row type as
 * "GrowthFund".
 */
using UnityEngine;
using UnityEngine.UI;

public class UiGrowthTable : Table<UiGrowthData>
{
}
