using UnityEngine;

// 体力转金币配置表

[System.Serializable]
public class Vigour2CoinData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 消耗钻石
	/// </summary>
	public int Diamond { get; set;}

	/// <summary>
	/// @brief 金币
	/// </summary>
	public int Coin { get; set;}

}
