using UnityEngine;
using UnityEngine.UI;

//! 卡牌培养规则
public class CardFosterRuleTable : Table<CardFosterRuleData>
{
}
