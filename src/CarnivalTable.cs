/*
 * Adds no members to Table<CarnivalData>; TableManager.Init registers that row type as
 * "CarnivalReward".
 */
using UnityEngine;
using UnityEngine.UI;

public class CarnivalTable : Table<CarnivalData>
{
}
