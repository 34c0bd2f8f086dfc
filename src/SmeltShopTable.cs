/*
 * Adds no members to Table<SmeltShopData>; TableManager.Init registers that row type as
 * "ShopSmelt".
 */
using UnityEngine;
using UnityEngine.UI;

public class SmeltShopTable : Table<SmeltShopData>
{
}
