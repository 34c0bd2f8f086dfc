using UnityEngine;

/// <summary>
/// Foster rule per property. Basic and Advance are arrays read separately.
/// </summary>
[System.Serializable]
public class CardFosterRuleData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief Property
	/// </summary>
	public int Property { get; set;}

	/// <summary>
	/// @brief Basic
	/// </summary>
	public int[] Basic { get; set;}

	/// <summary>
	/// @brief Advance
	/// </summary>
	public int[] Advance { get; set;}

}
