using UnityEngine;

/// <summary>
/// Set bonus definition. NeedMinNum and NeedMaxNum bound how many pieces count; each AttrN goes
/// with its AttrNType and AttrNValue; EquipGroup lists the equipment IDs in the set.
/// </summary>
[System.Serializable]
public class EquipSuitData
{

	/// <summary>
	/// @brief 编号
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 名称
	/// </summary>
	public string Name { get; set;}

	/// <summary>
	/// @brief 必要件数
	/// </summary>
	public int NeedMinNum { get; set;}

	/// <summary>
	/// @brief 必要件数
	/// </summary>
	public int NeedMaxNum { get; set;}

	/// <summary>
	/// @brief 套装属性1
	/// </summary>
	public int Attr1 { get; set;}

	/// <summary>
	/// @brief 属性1类型
	/// </summary>
	public int Attr1Type { get; set;}

	/// <summary>
	/// @brief 属性1数值
	/// </summary>
	public int Attr1Value { get; set;}

	/// <summary>
	/// @brief 套装属性2
	/// </summary>
	public int Attr2 { get; set;}

	/// <summary>
	/// @brief 属性2类型
	/// </summary>
	public int Attr2Type { get; set;}

	/// <summary>
	/// @brief 属性2数值
	/// </summary>
	public int Attr2Value { get; set;}

	/// <summary>
	/// @brief 套装属性3
	/// </summary>
	public int Attr3 { get; set;}

	/// <summary>
	/// @brief 属性3类型
	/// </summary>
	public int Attr3Type { get; set;}

	/// <summary>
	/// @brief 属性3数值
	/// </summary>
	public int Attr3Value { get; set;}

	/// <summary>
	/// @brief 包含装备编号
	/// </summary>
	public int[] EquipGroup { get; set;}

}
