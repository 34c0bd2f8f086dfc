/*
 * Adds no members to Table<DropItemData>; TableManager.Init registers that row type as "DropItem".
 */
using UnityEngine;

public class DropItemTable : Table<DropItemData>
{
}
