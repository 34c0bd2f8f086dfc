/*
 * Adds no members to Table<TaskData>; TableManager.Init registers that row type as "Quest".
 */
using UnityEngine;

public class TaskTable : Table<TaskData>
{
}
