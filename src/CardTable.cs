/*
 * Adds no members to Table<CardTableData>; TableManager.Init registers that row type as "Card".
 */
using UnityEngine;
using UnityEngine.UI;

public class CardTable : Table<CardTableData>
{
}
