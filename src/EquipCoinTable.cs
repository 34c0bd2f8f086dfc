/*
 * Adds no members to Table<EquipCoinData>; TableManager.Init registers that row type as
 * "EquipCoin".
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipCoinTable : Table<EquipCoinData>
{
}
