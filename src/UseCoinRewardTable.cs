/*
 * Adds no members to Table<UseCoinRewardData>; TableManager.Init registers that row type as
 * "UseCoinReward".
 */
using UnityEngine;
using UnityEngine.UI;

public class UseCoinRewardTable : Table<UseCoinRewardData>
{
}
