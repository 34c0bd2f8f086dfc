using UnityEngine;

/// <summary>
/// Static equipment definition. Each AddadAttr ID goes with its Value array, and RefinementAttr and
/// RefinementAttrValue are parallel arrays read by the same index, so their lengths should match.
/// SuiteId links to EquipSuitData.Id.
/// </summary>
[System.Serializable]
public class EquipmentData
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
	/// @brief 类型
	/// </summary>
	public int Type { get; set;}

	/// <summary>
	/// @brief 品质
	/// </summary>
	public int Quality { get; set;}

	/// <summary>
	/// @brief 套装编号
	/// </summary>
	public int SuiteId { get; set;}

	/// <summary>
	/// @brief 基础属性1
	/// </summary>
	public int BaseAttrProperty { get; set;}

	/// <summary>
	/// @brief 属性数值1
	/// </summary>
	public int BaseAttrValue { get; set;}

	/// <summary>
	/// @brief 属性成长1
	/// </summary>
	public int BaseAttrGrowth { get; set;}

	/// <summary>
	/// @brief 基础物品
	/// </summary>
	public int BaseItem { get; set;}

	/// <summary>
	/// @brief 突破物品
	/// </summary>
	public int SpecialItem { get; set;}

	/// <summary>
	/// @brief 星级属性1
	/// </summary>
	public int StarAttr1 { get; set;}

	/// <summary>
	/// @brief 属性1成长
	/// </summary>
	public int StarAttr1Growth { get; set;}

	/// <summary>
	/// @brief 星级属性2
	/// </summary>
	public int StarAttr2 { get; set;}

	/// <summary>
	/// @brief 属性2成长
	/// </summary>
	public int StarAttr2Growth { get; set;}

	/// <summary>
	/// @brief 附加属性1
	/// </summary>
	public int AddadAttr1 { get; set;}

	/// <summary>
	/// @brief 属性范围
	/// </summary>
	public int[] AddadAttr1Value { get; set;}

	/// <summary>
	/// @brief 附加属性2
	/// </summary>
	public int AddadAttr2 { get; set;}

	/// <summary>
	/// @brief 属性范围
	/// </summary>
	public int[] AddadAttr2Value { get; set;}

	/// <summary>
	/// @brief 精炼属性
	/// </summary>
	public int[] RefinementAttr { get; set;}

	/// <summary>
	/// @brief 属性数值
	/// </summary>
	public int[] RefinementAttrValue { get; set;}

	/// <summary>
	/// @brief 熔炼点数
	/// </summary>
	public int SmeltPoint { get; set;}

}
