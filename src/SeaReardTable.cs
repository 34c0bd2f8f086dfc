/*
 * Adds no members to Table<SeaRewardData>; TableManager.Init registers that row type as
 * "SeaReward".
 */
using UnityEngine;
using UnityEngine.UI;

public class SeaReardTable : Table<SeaRewardData>
{
}
