/*
 * Adds no members to Table<SystemUnlockData>; TableManager.Init registers that row type as
 * "SystemUnlock".
 */
using UnityEngine;
using UnityEngine.UI;

public class SystemUnlockTable : Table<SystemUnlockData>
{
}
