/*
 * Adds no members to Table<SystemRefreshTime>; TableManager.Init registers that row type as
 * "SystemRefreshTime".
 */
using UnityEngine;
using UnityEngine.UI;

public class SystemRefreshTimeTable : Table<SystemRefreshTime>
{
}
