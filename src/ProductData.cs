using UnityEngine;

// 充值配置表

[System.Serializable]
public class ProductData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief Product Name
	/// </summary>
	public string ProductName { get; set;}

	/// <summary>
	/// @brief Product Icon
	/// </summary>
	public string ProductIcon { get; set;}

	/// <summary>
	/// @brief Product Type
	/// </summary>
	public int ProductType { get; set;}

	/// <summary>
	/// @brief VIP经验
	/// </summary>
	public int VipExp { get; set;}

	/// <summary>
	/// @brief Price
	/// </summary>
	public float Price { get; set;}

	/// <summary>
	/// @brief Diamond
	/// </summary>
	public int Diamond { get; set;}

	/// <summary>
	/// @brief Plus Diamond
	/// </summary>
	public int PlusDiamond { get; set;}

	/// <summary>
	/// @brief First Diamond
	/// </summary>
	public int FirstDiamond { get; set;}

	/// <summary>
	/// @brief Label
	/// </summary>
	public string Label { get; set;}

	/// <summary>
	/// @brief Product Id
	/// </summary>
	public string ProductId { get; set;}

	/// <summary>
	/// @brief Sort
	/// </summary>
	public int Sort { get; set;}

}
