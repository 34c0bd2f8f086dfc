using UnityEngine;

/// <summary>
/// Reward for one day of the seven-day login, keyed by Days. Item goes with ItemCount.
/// </summary>
[System.Serializable]
public class Login7DayData
{

	/// <summary>
	/// @brief Day
	/// </summary>
	public int Days { get; set;}

	/// <summary>
	/// @brief Card
	/// </summary>
	public int Card { get; set;}

	/// <summary>
	/// @brief Diamond
	/// </summary>
	public int Diamond { get; set;}

	/// <summary>
	/// @brief Coin
	/// </summary>
	public int Coin { get; set;}

	/// <summary>
	/// @brief Item
	/// </summary>
	public int Item { get; set;}

	/// <summary>
	/// @brief Item Count
	/// </summary>
	public int ItemCount { get; set;}

}
