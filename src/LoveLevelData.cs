using UnityEngine;

/// <summary>
/// Affection level row. RewardId and RewardCount are parallel string groups, matched entry by
/// entry.
/// </summary>
[System.Serializable]
public class LoveLevelData
{

	/// <summary>
	/// @brief id
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 亲密度下限
	/// </summary>
	public string LoveRelationShip { get; set;}

	/// <summary>
	/// @brief 解锁羁绊点
	/// </summary>
	public int Lp { get; set;}

	/// <summary>
	/// @brief 奖励道具组
	/// </summary>
	public string RewardId { get; set;}

	/// <summary>
	/// @brief 奖励道具数量组
	/// </summary>
	public string RewardCount { get; set;}

}
