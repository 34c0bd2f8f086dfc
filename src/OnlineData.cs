using UnityEngine;

/// <summary>
/// Timed online gift. Online is the wait before gift GiftSeq. Each ItemIdN pairs with ItemNumN, for
/// three item slots.
/// </summary>
[System.Serializable]
public class OnlineData
{

	/// <summary>
	/// @brief 礼包编号
	/// </summary>
	public int GiftSeq { get; set;}

	/// <summary>
	/// @brief 礼包等待时间
	/// </summary>
	public int Online { get; set;}

	/// <summary>
	/// @brief 钻石
	/// </summary>
	public int Diamond { get; set;}

	/// <summary>
	/// @brief 金币
	/// </summary>
	public int Coin { get; set;}

	/// <summary>
	/// @brief 道具组1
	/// </summary>
	public int ItemId1 { get; set;}

	/// <summary>
	/// @brief 道具组1数量
	/// </summary>
	public int ItemNum1 { get; set;}

	/// <summary>
	/// @brief 道具组2
	/// </summary>
	public int ItemId2 { get; set;}

	/// <summary>
	/// @brief 道具组2数量
	/// </summary>
	public int ItemNum2 { get; set;}

	/// <summary>
	/// @brief 道具组3
	/// </summary>
	public int ItemId3 { get; set;}

	/// <summary>
	/// @brief 道具组3数量
	/// </summary>
	public int ItemNum3 { get; set;}

}
