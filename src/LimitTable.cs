/*
 * Adds no members to Table<LimitData>; TableManager.Init registers that row type as "LimitItem".
 */
using UnityEngine;
using UnityEngine.UI;

public class LimitTable : Table<LimitData>
{
}
