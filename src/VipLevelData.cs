using UnityEngine;

/// <summary>
/// VIP level row. VipExp is the threshold for the level. Reward1 to Reward5 are int arrays whose
/// layout the shown code does not fix. Cost and NeedDiamond are separate fields.
/// </summary>
[System.Serializable]
public class VipLevelData
{

	/// <summary>
	/// @brief Id
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief Vip Exp
	/// </summary>
	public int VipExp { get; set;}

	/// <summary>
	/// @brief Desc
	/// </summary>
	public string Desc { get; set;}

	/// <summary>
	/// @brief VIP Reward1
	/// </summary>
	public int[] Reward1 { get; set;}

	/// <summary>
	/// @brief VIP Reward2
	/// </summary>
	public int[] Reward2 { get; set;}

	/// <summary>
	/// @brief VIP Reward3
	/// </summary>
	public int[] Reward3 { get; set;}

	/// <summary>
	/// @brief VIP Reward4
	/// </summary>
	public int[] Reward4 { get; set;}

	/// <summary>
	/// @brief VIP Reward5
	/// </summary>
	public int[] Reward5 { get; set;}

	/// <summary>
	/// @brief Cost
	/// </summary>
	public int Cost { get; set;}

	/// <summary>
	/// @brief Need Diamond
	/// </summary>
	public int NeedDiamond { get; set;}

}
