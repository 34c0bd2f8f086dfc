/*
 * Adds no members to Table<ItemSynthesis>; TableManager.Init registers that row type as
 * "ItemSynthesis".
 */
using UnityEngine;

public class ItemSynthesisTable : Table<ItemSynthesis>
{
}
