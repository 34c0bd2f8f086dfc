using UnityEngine;

/// <summary>
/// Skill definition with two property and value pairs; Property1 goes with Value1 and Property2
/// with Value2. Level and LabourLevel are separate requirements.
/// </summary>
[System.Serializable]
public class SkillLabourData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 技能名称
	/// </summary>
	public string Name { get; set;}

	/// <summary>
	/// @brief 技能图标
	/// </summary>
	public int Icon { get; set;}

	/// <summary>
	/// @brief 技能类型
	/// </summary>
	public int Type { get; set;}

	/// <summary>
	/// @brief 级别磨练提示
	/// </summary>
	public int Exp { get; set;}

	/// <summary>
	/// @brief 级别需求
	/// </summary>
	public int Level { get; set;}

	/// <summary>
	/// @brief 副本等级需求
	/// </summary>
	public int LabourLevel { get; set;}

	/// <summary>
	/// @brief 强化属性1
	/// </summary>
	public int Property1 { get; set;}

	/// <summary>
	/// @brief 属性强化值1
	/// </summary>
	public int Value1 { get; set;}

	/// <summary>
	/// @brief 强化属性2
	/// </summary>
	public int Property2 { get; set;}

	/// <summary>
	/// @brief 属性强化值2
	/// </summary>
	public int Value2 { get; set;}

	/// <summary>
	/// @brief 加成
	/// </summary>
	public int FP { get; set;}

	/// <summary>
	/// @brief 描述
	/// </summary>
	public string Desc { get; set;}

}
