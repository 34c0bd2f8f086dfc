/*
 * Adds no members to Table<GloryRewardData>; TableManager.Init registers that row type as
 * "GloryReward".
 */
using UnityEngine;
using UnityEngine.UI;

public class GloryRewardDataTable : Table<GloryRewardData>
{
}
