using UnityEngine;

/// <summary>
/// Buff row. Each EffectPropertyN goes with its EffectTypeN and EffectValueN. BuffComeProb and
/// SkillComeProb are documented as percentages. ReleaseBuffId and ReleaseSkillId point to other
/// rows.
/// </summary>
[System.Serializable]
public class BuffTableData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 等级
	/// </summary>
	public int Level { get; set;}

	/// <summary>
	/// @brief 名称
	/// </summary>
	public string Name { get; set;}

	/// <summary>
	/// @brief 持续回合
	/// </summary>
	public int Round { get; set;}

	/// <summary>
	/// @brief buff类型
	/// </summary>
	public int BuffType { get; set;}

	/// <summary>
	/// @brief 类型
	/// </summary>
	public int Type { get; set;}

	/// <summary>
	/// @brief 特效名
	/// </summary>
	public string FxEffectName { get; set;}

	/// <summary>
	/// @brief 挂点
	/// </summary>
	public string FxEffectAnchor { get; set;}

	/// <summary>
	/// @brief 增益减益
	/// </summary>
	public int GainLose { get; set;}

	/// <summary>
	/// @brief 触发类型
	/// </summary>
	public int Trigger { get; set;}

	/// <summary>
	/// @brief 作用属性1
	/// </summary>
	public int EffectProperty1 { get; set;}

	/// <summary>
	/// @brief 效果类型
	/// </summary>
	public int EffectType1 { get; set;}

	/// <summary>
	/// @brief 效果值
	/// </summary>
	public float EffectValue1 { get; set;}

	/// <summary>
	/// @brief 作用属性2
	/// </summary>
	public int EffectProperty2 { get; set;}

	/// <summary>
	/// @brief 效果类型
	/// </summary>
	public int EffectType2 { get; set;}

	/// <summary>
	/// @brief 效果值
	/// </summary>
	public float EffectValue2 { get; set;}

	/// <summary>
	/// @brief 作用时主动释放BuffId
	/// </summary>
	public int ReleaseBuffId { get; set;}

	/// <summary>
	/// @brief 目标阵营
	/// </summary>
	public int TargetCamp { get; set;}

	/// <summary>
	/// @brief 目标
	/// </summary>
	public int Target { get; set;}

	/// <summary>
	/// @brief 作用几率 %
	/// </summary>
	public float BuffComeProb { get; set;}

	/// <summary>
	/// @brief 描述
	/// </summary>
	public string Desc { get; set;}

	/// <summary>
	/// @brief 图标
	/// </summary>
	public string Icon { get; set;}

	/// <summary>
	/// @brief 图录
	/// </summary>
	public string IconGallery { get; set;}

	/// <summary>
	/// @brief 作用延迟
	/// </summary>
	public int RoundDelay { get; set;}

	/// <summary>
	/// @brief 作用几率 %
	/// </summary>
	public float SkillComeProb { get; set;}

	/// <summary>
	/// @brief 作用技能ID
	/// </summary>
	public int ReleaseSkillId { get; set;}

}
