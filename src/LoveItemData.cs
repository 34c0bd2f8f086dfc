using UnityEngine;

/// <summary>
/// Item that grants affection points to one card. Mettle, Cultivation and Knowledge are the three
/// attribute gains, and EventProp and EventId describe the event it can trigger.
/// </summary>
[System.Serializable]
public class LoveItemData
{

	/// <summary>
	/// @brief id
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief cardid
	/// </summary>
	public int CardId { get; set;}

	/// <summary>
	/// @brief 奖励羁绊值
	/// </summary>
	public int RewardLp { get; set;}

	/// <summary>
	/// @brief 气魄
	/// </summary>
	public int Mettle { get; set;}

	/// <summary>
	/// @brief 修养
	/// </summary>
	public int Cultivation { get; set;}

	/// <summary>
	/// @brief 智力
	/// </summary>
	public int Knowledge { get; set;}

	/// <summary>
	/// @brief 事件属性
	/// </summary>
	public int EventProp { get; set;}

	/// <summary>
	/// @brief 事件ID
	/// </summary>
	public int EventId { get; set;}

}
