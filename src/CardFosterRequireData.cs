using UnityEngine;

// 卡牌转职材料及费用配置表

[System.Serializable]
public class CardFosterRequireData
{

	/// <summary>
	/// @brief 等级
	/// </summary>
	public int Level { get; set;}

	/// <summary>
	/// @brief Basic Item
	/// </summary>
	public int BasicItem { get; set;}

	/// <summary>
	/// @brief Basic Item Count
	/// </summary>
	public int BasicItemCount { get; set;}

	/// <summary>
	/// @brief Basic Coin
	/// </summary>
	public int BasicCoin { get; set;}

	/// <summary>
	/// @brief Advance Item
	/// </summary>
	public int AdvanceItem { get; set;}

	/// <summary>
	/// @brief Advance Item Count
	/// </summary>
	public int AdvanceItemCount { get; set;}

	/// <summary>
	/// @brief Advance Diamond
	/// </summary>
	public int AdvanceDiamond { get; set;}

}
