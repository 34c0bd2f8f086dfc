/*
 * Adds no members to Table<CardEnhanceLevelData>; TableManager.Init registers that row type as
 * "CardEnhanceLevel".
 */
using UnityEngine;

public class CardEnhanceLevelTable : Table<CardEnhanceLevelData> 
{
}
