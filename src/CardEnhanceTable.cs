/*
 * Adds no members to Table<CardEnhanceData>; TableManager.Init registers that row type as
 * "CardEnhance".
 */
using UnityEngine;

public class CardEnhanceTable : Table<CardEnhanceData>
{
}
