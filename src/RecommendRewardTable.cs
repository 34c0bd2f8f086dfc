/*
 * Adds no members to Table<RecommendRewardData>; TableManager.Init registers that row type as
 * "RecommendReward".
 */
using UnityEngine;
using UnityEngine.UI;

public class RecommendRewardTable : Table<RecommendRewardData>
{
}
