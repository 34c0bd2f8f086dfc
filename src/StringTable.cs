/*
 * Adds no members to Table<StringTableData>; TableManager.Init registers that row type as
 * "StringTable".
 */
using UnityEngine;
using UnityEngine.UI;

public class StringTable : Table<StringTableData>
{
}
