using UnityEngine;
using UnityEngine.UI;

//! 工作银行技能选项
public class LabourSkillOpTable : Table<LabourSkillOpData>
{
}
