using UnityEngine;
using UnityEngine.UI;

//! 竞技场奖励
public class ArenaPosRewardTable : Table<ArenaPosRewardData>
{
}
