using UnityEngine;

/// <summary>
/// Table of plain strings, each keyed by ID.
/// </summary>
[System.Serializable]
public class FWordData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 字符串
	/// </summary>
	public string Name { get; set;}

}
