using UnityEngine;

/// <summary>
/// Artifact skill row with the same fields as PassiveSkillTableData, plus one extra description
/// method.
/// </summary>
[System.Serializable]
public class ArtifactSkillTableData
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
    /// Fills Desc from DescValue. For example, "heal [1]%" with {"30"} gives "heal 30%".
    /// </summary>
    public string GetNewDesc()
    {
        string NewDesc = Desc;
        string[] StrArr = Def_ReplaceStr.s_ReplaceStr;
        for (int i = 0; i < StrArr.Length; i++)
        {
            if (NewDesc.Contains(StrArr[i]))
            {
                NewDesc = NewDesc.Replace(StrArr[i], DescValue[i]);
            }
        }
        return NewDesc;
    }
    /// <summary>
    /// Fills Desc, not LevelUpDesc, with values taken from LevelUpDescValue. The result can differ
    /// from GetNewDesc when the two value arrays differ.
    /// </summary>
    public string GetZhuDongDes()
    {
        string NewDesc = Desc;
        string[] StrArr = Def_ReplaceStr.s_ReplaceStr;
        for (int i = 0; i < StrArr.Length; i++)
        {
            // LevelUpDescValue must cover every placeholder index that appears in Desc.
            if (NewDesc.Contains(StrArr[i]))
            {
                NewDesc = NewDesc.Replace(StrArr[i], LevelUpDescValue[i]);
            }
        }
        return NewDesc;
    }
    /// <summary>
    /// Fills LevelUpDesc[iIndex] from LevelUpDescValue. iIndex must be within LevelUpDesc.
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
