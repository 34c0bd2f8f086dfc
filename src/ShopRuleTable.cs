/*
 * Adds no members to Table<ShopRuleData>; TableManager.Init registers that row type as "ShopRule".
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopRuleTable : Table<ShopRuleData>
{
}
