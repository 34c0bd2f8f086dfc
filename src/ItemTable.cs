/*
 * Adds no members to Table<ItemData>; TableManager.Init registers that row type as "Item".
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemTable : Table<ItemData>
{
}
