using UnityEngine;

// 技能策划

[System.Serializable]
public class SkillTableData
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
	/// @brief 技能大图
	/// </summary>
	public string Img { get; set;}

	/// <summary>
	/// @brief 技能声音
	/// </summary>
	public string CutInMic { get; set;}

	/// <summary>
	/// @brief 类型
	/// </summary>
	public int Type { get; set;}

	/// <summary>
	/// @brief 伤害次数
	/// </summary>
	public int MultiStrike { get; set;}

	/// <summary>
	/// @brief 消耗怒气值
	/// </summary>
	public int DeitaMp { get; set;}

	/// <summary>
	/// @brief 攻击者吸取怒气
	/// </summary>
	public float AbsorbMP { get; set;}

	/// <summary>
	/// @brief 技能伤害类型
	/// </summary>
	public int SkillDamageType { get; set;}

	/// <summary>
	/// @brief 技能阵营
	/// </summary>
	public int SkillCamp { get; set;}

	/// <summary>
	/// @brief 技能目标对象
	/// </summary>
	public int SkillTarget { get; set;}

	/// <summary>
	/// @brief 技能效果
	/// </summary>
	public float EffectValue { get; set;}

	/// <summary>
	/// @brief 伤害增加值
	/// </summary>
	public float AddDamage { get; set;}

	/// <summary>
	/// @brief 技能Buff编号1
	/// </summary>
	public int BuffId { get; set;}

	/// <summary>
	/// @brief Buff记数
	/// </summary>
	public int BuffCount { get; set;}

	/// <summary>
	/// @brief Buff作用阵营
	/// </summary>
	public int BufferCamp { get; set;}

	/// <summary>
	/// @brief Buff作用目标对象
	/// </summary>
	public int BufferTarget { get; set;}

	/// <summary>
	/// @brief Buff产生几率
	/// </summary>
	public float BuffComeProb { get; set;}

	/// <summary>
	/// @brief 奥义条件类型1
	/// </summary>
	public int CompType1 { get; set;}

	/// <summary>
	/// @brief 状态条件1
	/// </summary>
	public int ComStatus1 { get; set;}

	/// <summary>
	/// @brief Buff条件1
	/// </summary>
	public int ComBuffId1 { get; set;}

	/// <summary>
	/// @brief 奥义条件1
	/// </summary>
	public int ComId1 { get; set;}

	/// <summary>
	/// @brief 奥义条件类型2
	/// </summary>
	public int CompType2 { get; set;}

	/// <summary>
	/// @brief 状态条件2
	/// </summary>
	public int ComStatus2 { get; set;}

	/// <summary>
	/// @brief Buff条件2
	/// </summary>
	public int ComBuffId2 { get; set;}

	/// <summary>
	/// @brief 奥义条件2
	/// </summary>
	public int ComId2 { get; set;}

	/// <summary>
	/// @brief 升级描述
	/// </summary>
	public string[] LevelUpDesc { get; set;}

	/// <summary>
	/// @brief 升级描述数值
	/// </summary>
	public string[] LevelUpDescValue { get; set;}

	/// <summary>
	/// @brief 描述
	/// </summary>
	public string Desc { get; set;}

	/// <summary>
	/// @brief 描述数值
	/// </summary>
	public string[] DescValue { get; set;}

    /// <summary>
    /// Same placeholder fill as in TalentUpData, using DescValue.
    /// </summary>
    public string GetNewDesc()
    {
        string NewDesc = Desc;
        string[] StrArr = Def_ReplaceStr.s_ReplaceStr;
        for (int i = 0; i < StrArr.Length; i++)
        {
            // DescValue needs an entry at each index whose placeholder appears in Desc; otherwise
            // the lookup throws.
            if (NewDesc.Contains(StrArr[i]))
            {
                NewDesc = NewDesc.Replace(StrArr[i], DescValue[i]);
            }
        }
        return NewDesc;
    }
    /// <summary>
    /// Fills placeholders in one LevelUpDesc entry. iIndex must be within LevelUpDesc. The same
    /// LevelUpDescValue array serves every index, so all level entries share the same values.
    /// </summary>
    public string GetLevelUpDesc(int iIndex)
    {
        string NewDesc = LevelUpDesc[iIndex];
        string[] StrArr = Def_ReplaceStr.s_ReplaceStr;
        for (int i = 0; i < StrArr.Length; i++)
        {
            // A LevelUpDesc entry using [2] needs LevelUpDescValue to have at least two items.
            if (NewDesc.Contains(StrArr[i]))
            {
                NewDesc = NewDesc.Replace(StrArr[i], LevelUpDescValue[i]);
            }
        }
        return NewDesc;
    }
}
