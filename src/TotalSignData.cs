using UnityEngine;

/// <summary>
/// Cumulative sign-in reward, unlocked after NeedTime. Reward1 to Reward3 are item, coin and
/// diamond arrays, as the field docs state.
/// </summary>
[System.Serializable]
public class TotalSignData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief Need Time
	/// </summary>
	public int NeedTime { get; set;}

	/// <summary>
	/// @brief Reward Item
	/// </summary>
	public int[] Reward1 { get; set;}

	/// <summary>
	/// @brief Reward Coin
	/// </summary>
	public int[] Reward2 { get; set;}

	/// <summary>
	/// @brief Reward Diamond
	/// </summary>
	public int[] Reward3 { get; set;}

}
