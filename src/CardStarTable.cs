/*
 * Adds no members to Table<CardStarData>; TableManager.Init registers that row type as
 * "CardStarLevel".
 */
using UnityEngine;

public class CardStarTable : Table<CardStarData>
{
}
