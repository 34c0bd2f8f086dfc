/*
 * Adds no members to Table<CardMasterGrowthData>; TableManager.Init registers that row type as
 * "CardSuit".
 */
using UnityEngine;

public class CardMasterGrowthTable : Table<CardMasterGrowthData>
{
}
