/*
 * Adds no members to Table<EmchantShopData>; TableManager.Init registers that row type as
 * "ShopEnchant".
 */
using UnityEngine;
using UnityEngine.UI;

public class EnchantShopTable : Table<EmchantShopData>
{
}
