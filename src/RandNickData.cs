using UnityEngine;

/// <summary>
/// Name parts joined to build a random nickname. Flag is 0 for male and 1 for female, as the field
/// doc states.
/// </summary>
[System.Serializable]
public class RandNickData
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
