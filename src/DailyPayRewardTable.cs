/*
 * Adds no members to Table<DailyPayRewardData>; TableManager.Init registers that row type as
 * "DailyReward".
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyPayRewardTable : Table<DailyPayRewardData>
{
}
