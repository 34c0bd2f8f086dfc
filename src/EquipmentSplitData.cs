using UnityEngine;

/// <summary>
/// One split record per equipment entry; each slot pairs an item ID with a probability and a count,
/// so Item1, Item1Prob and Item1Count belong together, and so do the Item2 fields.
/// </summary>
[System.Serializable]
public class EquipmentSplitData
{

	/// <summary>
	/// @brief 属性ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 名称
	/// </summary>
	public string Name { get; set;}

	/// <summary>
	/// @brief 品质
	/// </summary>
	public int Quality { get; set;}

	/// <summary>
	/// @brief 升星道具1
	/// </summary>
	public int Item1 { get; set;}

	/// <summary>
	/// @brief item1概率
	/// </summary>
	public int Item1Prob { get; set;}

	/// <summary>
	/// @brief item1数量
	/// </summary>
	public int Item1Count { get; set;}

	/// <summary>
	/// @brief 升星道具2
	/// </summary>
	public int Item2 { get; set;}

	/// <summary>
	/// @brief item2概率
	/// </summary>
	public int Item2Prob { get; set;}

	/// <summary>
	/// @brief item2数量
	/// </summary>
	public int Item2Count { get; set;}

}
