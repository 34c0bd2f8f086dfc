/*
 * Adds no members to Table<CardEnchantData>; TableManager.Init registers that row type as
 * "CardEnchant".
 */
using UnityEngine;
using UnityEngine.UI;

public class CardEnchantTable : Table<CardEnchantData>
{
}
