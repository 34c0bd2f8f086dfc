using System;
using UnityEngine;

// 竟技场控制表

[System.Serializable]
public class ArenaData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 队伍等级排名上限
	/// </summary>
	public int LevelTop { get; set;}

	/// <summary>
	/// @brief 队伍等级排名下限
	/// </summary>
	public int LevelBottom { get; set;}

	/// <summary>
	/// @brief 日常钻石奖励
	/// </summary>
	public int DailyDiamond { get; set;}

	/// <summary>
	/// @brief 日常金钱奖励
	/// </summary>
	public int DailyCoin { get; set;}

	/// <summary>
	/// @brief 日常声望奖励
	/// </summary>
	public int DailyPoint { get; set;}

	/// <summary>
	/// @brief 物品
	/// </summary>
	public int Item1 { get; set;}

	/// <summary>
	/// @brief 数量
	/// </summary>
	public int Item1Count { get; set;}

	/// <summary>
	/// @brief 物品
	/// </summary>
	public int Item2 { get; set;}

	/// <summary>
	/// @brief 数量
	/// </summary>
	public int Item2Count { get; set;}

	/// <summary>
	/// @brief 每小时声望收益
	/// </summary>
	public int HourlyPoint { get; set;}

}
