using UnityEngine;

// 卡牌（形象）配置表

[System.Serializable]
public class CardBreakData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 怪物ID
	/// </summary>
	public int MonsterGroupId { get; set;}

	/// <summary>
	/// @brief 突破道具
	/// </summary>
	public int BreakItem { get; set;}

	/// <summary>
	/// @brief 用于转职的材料数量
	/// </summary>
	public int[] BreakItemCount { get; set;}

	/// <summary>
	/// @brief 用于转职的金币数量
	/// </summary>
	public int[] BreakCoin { get; set;}

	/// <summary>
	/// @brief Card Break Properties
	/// </summary>
	public int[] BreakProperties { get; set;}

	/// <summary>
	/// @brief Card Break Values
	/// </summary>
	public int[] BreakValues { get; set;}

	/// <summary>
	/// @brief 转职类型
	/// </summary>
	public int[] FosterProperties { get; set;}

	/// <summary>
	/// @brief Lv1 Limit
	/// </summary>
	public int[] Lv1Limit { get; set;}

	/// <summary>
	/// @brief Lv2 Limit
	/// </summary>
	public int[] Lv2Limit { get; set;}

	/// <summary>
	/// @brief Lv3 Limit
	/// </summary>
	public int[] Lv3Limit { get; set;}

	/// <summary>
	/// @brief Lv4 Limit
	/// </summary>
	public int[] Lv4Limit { get; set;}

	/// <summary>
	/// @brief Lv5 Limit
	/// </summary>
	public int[] Lv5Limit { get; set;}

}
