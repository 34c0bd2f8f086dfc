using UnityEngine;
using UnityEngine.UI;

//! 工作银行技能
public class SkillLabourTable : Table<SkillLabourData>
{
}
