using UnityEngine;

/// <summary>
/// Star-up cost and odds per star level, keyed by ID and also carrying a quality value. MaxFail is
/// kept next to Prob in the same row.
/// </summary>
[System.Serializable]
public class EquipStarLevelData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 品质
	/// </summary>
	public int Quality { get; set;}

	/// <summary>
	/// @brief 基础道具数量
	/// </summary>
	public int BaseItemCount { get; set;}

	/// <summary>
	/// @brief 特殊道具数量
	/// </summary>
	public int SpecialItemCount { get; set;}

	/// <summary>
	/// @brief 升星概率
	/// </summary>
	public int Prob { get; set;}

	/// <summary>
	/// @brief 最大失败次数
	/// </summary>
	public int MaxFail { get; set;}

	/// <summary>
	/// @brief 金币消耗
	/// </summary>
	public int NeedCoin { get; set;}

	/// <summary>
	/// @brief 熔炼点数
	/// </summary>
	public int SmeltPoint { get; set;}

}
