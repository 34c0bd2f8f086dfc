using UnityEngine;
using UnityEngine.UI;

//! 排行奖励
public class LabourRankingRewardTable : Table<LabourRankingRewardData>
{
}
