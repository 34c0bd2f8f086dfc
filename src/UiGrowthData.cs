using UnityEngine;

/// <summary>
/// Growth reward keyed by ID (upper case here, unlike most tables). It grants Diamond once
/// NeedLevel is reached.
/// </summary>
[System.Serializable]
public class UiGrowthData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int ID { get; set;}

	/// <summary>
	/// @brief Need Level
	/// </summary>
	public int NeedLevel { get; set;}

	/// <summary>
	/// @brief Diamond
	/// </summary>
	public int Diamond { get; set;}

}
