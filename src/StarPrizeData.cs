using UnityEngine;

/// <summary>
/// Star reward row. StarCount, ItemId, ItemCount, Diamond and Coin are parallel string arrays, so
/// index i across them forms one reward tier.
/// </summary>
[System.Serializable]
public class StarPrizeData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief Name
	/// </summary>
	public string Name { get; set;}

	/// <summary>
	/// @brief Type
	/// </summary>
	public int Type { get; set;}

	/// <summary>
	/// @brief Star Count
	/// </summary>
	public string[] StarCount { get; set;}

	/// <summary>
	/// @brief Item Id
	/// </summary>
	public string[] ItemId { get; set;}

	/// <summary>
	/// @brief Item Count
	/// </summary>
	public string[] ItemCount { get; set;}

	/// <summary>
	/// @brief Diamond
	/// </summary>
	public string[] Diamond { get; set;}

	/// <summary>
	/// @brief Coin
	/// </summary>
	public string[] Coin { get; set;}

	/// <summary>
	/// @brief Desc
	/// </summary>
	public string Desc { get; set;}

}
