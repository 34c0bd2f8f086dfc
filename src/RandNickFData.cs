using UnityEngine;

/// <summary>
/// Same layout as RandNickData, kept as a separate table. Flag uses the same 0 and 1 coding.
/// </summary>
[System.Serializable]
public class RandNickFData
{

	/// <summary>
	/// @brief 前缀1
	/// </summary>
	public string FirstN { get; set;}

	/// <summary>
	/// @brief 前缀2
	/// </summary>
	public string SecondN { get; set;}

	/// <summary>
	/// @brief 后缀
	/// </summary>
	public string LastN { get; set;}

	/// <summary>
	/// @brief 男:0 女:1
	/// </summary>
	public int Flag { get; set;}

}
