using UnityEngine;
using UnityEngine.UI;

//! 充值钻石
public class ChargeDiamondRewardTable : Table<RechargeRewardData>
{
}
