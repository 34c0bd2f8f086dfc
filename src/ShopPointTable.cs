/*
 * Adds no members to Table<ShopPointData>; TableManager.Init registers that row type as
 * "ShopPoint".
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPointTable : Table<ShopPointData>
{
}
