using UnityEngine;

// 卡牌道具配置表

[System.Serializable]
public class CoinRollItemData
{

	/// <summary>
	/// @brief 卡牌ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief Prob
	/// </summary>
	public int Prob { get; set;}

	/// <summary>
	/// @brief 卡牌组
	/// </summary>
	public int RollId { get; set;}

	/// <summary>
	/// @brief 抽奖概率
	/// </summary>
	public int[] Probs { get; set;}

	/// <summary>
	/// @brief 描述
	/// </summary>
	public string Desc { get; set;}

}
