/*
 * Adds no members to Table<LoveTaskData>; TableManager.Init registers that row type as "LoveTask".
 */
using UnityEngine;

public class LoveTaskTable : Table<LoveTaskData>
{
}
