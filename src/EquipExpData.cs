using UnityEngine;

// 经验信息表

[System.Serializable]
public class EquipExpData
{

	/// <summary>
	/// @brief 编号
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 经验
	/// </summary>
	public int Exp { get; set;}

}
