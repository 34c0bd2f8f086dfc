using UnityEngine;

// 卡牌技能策划

[System.Serializable]
public class SkillUpCoinData
{

	/// <summary>
	/// @brief 技能等级
	/// </summary>
	public int SkillLvl { get; set;}

	/// <summary>
	/// @brief 技能类型
	/// </summary>
	public int SkillType { get; set;}

	/// <summary>
	/// @brief 需求金钱
	/// </summary>
	public int NeedCoin { get; set;}

}
