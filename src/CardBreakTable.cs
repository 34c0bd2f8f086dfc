/*
 * Adds no members to Table<CardBreakData>; TableManager.Init registers that row type as
 * "CardBreak".
 */
using UnityEngine;
using UnityEngine.UI;

public class CardBreakTable : Table<CardBreakData>
{
}
