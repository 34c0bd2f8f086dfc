/*
 * Adds no members to Table<ItemValueData>; TableManager.Init registers that row type as
 * "ItemValue".
 */
using UnityEngine;

public class ItemValueTable : Table<ItemValueData>
{
}
