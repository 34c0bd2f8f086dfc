using UnityEngine;
using UnityEngine.UI;

//! 首通奖励
public class LabourDamageRewardTable : Table<LabourDamageRewardData>
{
}
