using UnityEngine;

// 商城购买与刷新规则表

[System.Serializable]
public class ShopRuleData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 商品列表
	/// </summary>
	public string ShopTable { get; set;}

	/// <summary>
	/// @brief 刷新次数上限
	/// </summary>
	public int RefLimit { get; set;}

	/// <summary>
	/// @brief 刷新消耗货币类型
	/// </summary>
	public int Currency { get; set;}

	/// <summary>
	/// @brief 刷新消耗货币数值
	/// </summary>
	public int[] RefConsume { get; set;}

	/// <summary>
	/// @brief 描述
	/// </summary>
	public string Desc { get; set;}

}
