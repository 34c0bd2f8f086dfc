using UnityEngine;

/// <summary>
/// Loading tip. TeamLevel is an int array giving the team levels for which Desc applies.
/// </summary>
[System.Serializable]
public class UiLoadingTipsData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief Team Level
	/// </summary>
	public int[] TeamLevel { get; set;}

	/// <summary>
	/// @brief Desc
	/// </summary>
	public string Desc { get; set;}

}
