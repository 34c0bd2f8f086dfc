using UnityEngine;

// 副本战斗与材料场战斗使用掉落

[System.Serializable]
public class DropItemData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 道具
	/// </summary>
	public int[] Items { get; set;}

	/// <summary>
	/// @brief 概率
	/// </summary>
	public int[] Probs { get; set;}

	/// <summary>
	/// @brief 数量
	/// </summary>
	public int[] Count { get; set;}

	/// <summary>
	/// @brief 类型
	/// </summary>
	public int[] Type { get; set;}

}
