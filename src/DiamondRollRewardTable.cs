/*
 * Adds no members to Table<DiamondRollRewardData>; TableManager.Init registers that row type as
 * "DiamondRollReward".
 */
using UnityEngine;
using UnityEngine.UI;

public class DiamondRollRewardTable : Table<DiamondRollRewardData>
{
}
