using UnityEngine;

/// <summary>
/// Talent tree row. TIdArr and TLimitStar are parallel arrays; index i gives a talent and its star
/// requirement.
/// </summary>
[System.Serializable]
public class TalentTreeData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 天赋ID
	/// </summary>
	public int[] TIdArr { get; set;}

	/// <summary>
	/// @brief 解锁星级限制
	/// </summary>
	public int[] TLimitStar { get; set;}

}
