/*
 * Adds no members to Table<CardQualityLevelData>; TableManager.Init registers that row type as
 * "CardQualityLevel".
 */
using UnityEngine;
using UnityEngine.UI;

public class CardQualityLevelTable : Table<CardQualityLevelData>
{
}
