/*
 * Adds no members to Table<UseDiamondRewardData>; TableManager.Init registers that row type as
 * "UseDiamondReward".
 */
using UnityEngine;
using UnityEngine.UI;

public class UseDiamondRewardTable : Table<UseDiamondRewardData>
{
}
