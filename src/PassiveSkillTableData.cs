using UnityEngine;

/// <summary>
/// Passive skill row. Property1 goes with Value1 and Property2 with Value2. Desc and LevelUpDesc
/// may contain [1] to [3] placeholders.
/// </summary>
[System.Serializable]
public class PassiveSkillTableData
{

	/// <summary>
	/// @brief 技能ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 技能等级
	/// </summary>
	public int Level { get; set;}

	/// <summary>
	/// @brief 技能名称
	/// </summary>
	public string SkillName { get; set;}

	/// <summary>
	/// @brief 技能图片
	/// </summary>
	public string Icon { get; set;}

	/// <summary>
	/// @brief 类型
	/// </summary>
	public int Type { get; set;}

	/// <summary>
	/// @brief 附加属性1
	/// </summary>
	public int Property1 { get; set;}

	/// <summary>
	/// @brief 数值1
	/// </summary>
	public float Value1 { get; set;}

	/// <summary>
	/// @brief 附加属性2
	/// </summary>
	public int Property2 { get; set;}

	/// <summary>
	/// @brief 数值2
	/// </summary>
	public float Value2 { get; set;}

	/// <summary>
	/// @brief Buff编号
	/// </summary>
	public int BuffId { get; set;}

	/// <summary>
	/// @brief 影响阵营
	/// </summary>
	public int BufferCamp { get; set;}

	/// <summary>
	/// @brief 影响目标
	/// </summary>
	public int BufferTarget { get; set;}

	/// <summary>
	/// @brief Buff产生几率
	/// </summary>
	public float BuffComeProb { get; set;}

	/// <summary>
	/// @brief 升级描述
	/// </summary>
	public string[] LevelUpDesc { get; set;}

	/// <summary>
	/// @brief 升级描述数值
	/// </summary>
	public string[] LevelUpDescValue { get; set;}

	/// <summary>
	/// @brief 玩家描述
	/// </summary>
	public string Desc { get; set;}

	/// <summary>
	/// @brief 玩家描述数值
	/// </summary>
	public string[] DescValue { get; set;}

    /// <summary>
    /// Same placeholder fill as the other records. A missing DescValue index for a placeholder that
    /// appears throws.
    /// </summary>
    public string GetNewDesc() 
    {
        string NewDesc = Desc;
        string[] StrArr = Def_ReplaceStr.s_ReplaceStr;
        for (int i = 0; i < StrArr.Length; i++ )
        {
            if( NewDesc.Contains(StrArr[i]))
            {
                NewDesc = NewDesc.Replace(StrArr[i], DescValue[i]);
            }
        }
        return NewDesc;
    }
    /// <summary>
    /// Fills placeholders in LevelUpDesc[iIndex], taking values from the shared LevelUpDescValue
    /// array. iIndex must be in range.
    /// </summary>
    public string GetLevelUpDesc(int iIndex) 
    {
        string NewDesc = LevelUpDesc[iIndex];
        string[] StrArr = Def_ReplaceStr.s_ReplaceStr;
        for (int i = 0; i < StrArr.Length; i++)
        {
            if (NewDesc.Contains(StrArr[i]))
            {
                NewDesc = NewDesc.Replace(StrArr[i], LevelUpDescValue[i]);
            }
        }
        return NewDesc;
    }
}
