/*
 * Adds no members to Table<LevelCardData>; TableManager.Init registers that row type as
 * "CardLevel".
 */
using UnityEngine;
using UnityEngine.UI;

public class CardLevelTable : Table<LevelCardData>
{
}
