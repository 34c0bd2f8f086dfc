/*
 * Adds no members to Table<KofRewardData>; TableManager.Init registers that row type as
 * "KofReward".
 */
using UnityEngine;
using UnityEngine.UI;

public class KofRewardTable : Table<KofRewardData>
{
}
