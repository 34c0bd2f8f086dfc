/*
 * Adds no members to Table<LevelData>; TableManager.Init registers that row type as "Level".
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTable : Table<LevelData>
{
}
