using UnityEngine;
using UnityEngine.UI;

//! 技能升级
public class SkillUpCoinTable : Table<SkillUpCoinData>
{
}
