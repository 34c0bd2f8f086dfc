/*
 * Adds no members to Table<ComboData>; TableManager.Init registers that row type as "Combo".
 */
using UnityEngine;
using UnityEngine.UI;

public class ComboTable : Table<ComboData>
{
}
