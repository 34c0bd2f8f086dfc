/*
 * Adds no members to Table<ExpdReward>; TableManager.Init registers that row type as "ExpdReward".
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpdReardTable : Table<ExpdReward>
{
}
