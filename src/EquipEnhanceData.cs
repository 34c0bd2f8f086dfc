using UnityEngine;

/// <summary>
/// Enhancement factor per type and quality. ExGrowth holds text that the code here never parses.
/// </summary>
[System.Serializable]
public class EquipEnhanceData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 类型
	/// </summary>
	public int Type { get; set;}

	/// <summary>
	/// @brief 品质
	/// </summary>
	public int Quality { get; set;}

	/// <summary>
	/// @brief 强化系数
	/// </summary>
	public int Factor { get; set;}

	/// <summary>
	/// @brief 散列成长值
	/// </summary>
	public string ExGrowth { get; set;}

}
