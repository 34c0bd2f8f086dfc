/*
 * Adds no members to Table<ItemGiftChooseData>; TableManager.Init registers that row type as
 * "ItemChoose".
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemGiftChooseTable : Table<ItemGiftChooseData>
{
}
