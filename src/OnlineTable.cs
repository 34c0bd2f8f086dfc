/*
 * Adds no members to Table<OnlineData>; TableManager.Init registers that row type as
 * "OnlineReward".
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineTable : Table<OnlineData>
{
}
