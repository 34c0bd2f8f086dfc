using UnityEngine;

/// <summary>
/// Feature unlock row. The feature needs NeedPassId and NeedLevel; the push fields describe the
/// notice shown at PushLevel.
/// </summary>
[System.Serializable]
public class SystemUnlockData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief Note
	/// </summary>
	public string Note { get; set;}

	/// <summary>
	/// @brief Need Pass Id
	/// </summary>
	public int NeedPassId { get; set;}

	/// <summary>
	/// @brief Need Level
	/// </summary>
	public int NeedLevel { get; set;}

	/// <summary>
	/// @brief Desc
	/// </summary>
	public string Desc { get; set;}

	/// <summary>
	/// @brief Push Level
	/// </summary>
	public int PushLevel { get; set;}

	/// <summary>
	/// @brief Push Icon
	/// </summary>
	public string PushIcon { get; set;}

	/// <summary>
	/// @brief Push Desc
	/// </summary>
	public string PushDesc { get; set;}

}
