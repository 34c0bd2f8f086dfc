/*
 * Adds no members to Table<LevelAnimalData>; TableManager.Init registers that row type as
 * "AnimalLevel".
 */
using UnityEngine;

public class AnimalLevelTable : Table<LevelAnimalData>
{
}
