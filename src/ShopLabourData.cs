using UnityEngine;

// 副本商城配置表

[System.Serializable]
public class ShopLabourData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 等级分组
	/// </summary>
	public int LvGroup { get; set;}

	/// <summary>
	/// @brief 道具ID
	/// </summary>
	public int ItemId { get; set;}

	/// <summary>
	/// @brief 货币类型
	/// </summary>
	public int Currency { get; set;}

	/// <summary>
	/// @brief 基础单价
	/// </summary>
	public int Unit { get; set;}

	/// <summary>
	/// @brief 概率
	/// </summary>
	public int Prob { get; set;}

	/// <summary>
	/// @brief 最低等级
	/// </summary>
	public int Min { get; set;}

	/// <summary>
	/// @brief 最高等级
	/// </summary>
	public int Max { get; set;}

}
