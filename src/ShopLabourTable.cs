/*
 * Adds no members to Table<ShopLabourData>; TableManager.Init registers that row type as
 * "ShopLabour".
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopLabourTable : Table<ShopLabourData>
{
}
