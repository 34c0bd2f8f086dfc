using UnityEngine;

// 羈絆羈絆

[System.Serializable]
public class LoveTaskData
{

	/// <summary>
	/// @brief 编号
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 类型
	/// </summary>
	public int Type { get; set;}

	/// <summary>
	/// @brief 卡片
	/// </summary>
	public int CardId { get; set;}

	/// <summary>
	/// @brief 协助卡片ID
	/// </summary>
	public int CardIdHelp { get; set;}

	/// <summary>
	/// @brief lp
	/// </summary>
	public int NeedLp { get; set;}

	/// <summary>
	/// @brief 条件
	/// </summary>
	public string Needs { get; set;}

	/// <summary>
	/// @brief 选项
	/// </summary>
	public string Options { get; set;}

}
