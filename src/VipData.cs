using UnityEngine;

/// <summary>
/// Limits per VIP level, keyed by Level rather than Id. Most fields are counts or caps.
/// ExpdGoldChance is the only float, holding an output probability.
/// </summary>
[System.Serializable]
public class VipData
{

	/// <summary>
	/// @brief Vip等级
	/// </summary>
	public int Level { get; set;}

	/// <summary>
	/// @brief 扫荡次数
	/// </summary>
	public int Sweep { get; set;}

	/// <summary>
	/// @brief 体力上限
	/// </summary>
	public int Vigour { get; set;}

	/// <summary>
	/// @brief 点金手次数
	/// </summary>
	public int GoldHand { get; set;}

	/// <summary>
	/// @brief 高级卡副本次数
	/// </summary>
	public int HighInstance { get; set;}

	/// <summary>
	/// @brief 竞技场次数
	/// </summary>
	public int Arena { get; set;}

	/// <summary>
	/// @brief 副本次数
	/// </summary>
	public int Labour { get; set;}

	/// <summary>
	/// @brief 试炼之地
	/// </summary>
	public int Expd { get; set;}

	/// <summary>
	/// @brief 驯化次数
	/// </summary>
	public int Animal { get; set;}

	/// <summary>
	/// @brief 试炼之地金钱与道具产出的概率
	/// </summary>
	public float ExpdGoldChance { get; set;}

	/// <summary>
	/// @brief KOF
	/// </summary>
	public int KOF { get; set;}

	/// <summary>
	/// @brief 装备熔炉
	/// </summary>
	public int EquipSize { get; set;}

	/// <summary>
	/// @brief 好友
	/// </summary>
	public int Chat { get; set;}

	/// <summary>
	/// @brief 描述
	/// </summary>
	public string Desc { get; set;}

	/// <summary>
	/// @brief Soul Box
	/// </summary>
	public int SoulBox { get; set;}

	/// <summary>
	/// @brief Shop VIP
	/// </summary>
	public int ShopVIP { get; set;}

	/// <summary>
	/// @brief Glory
	/// </summary>
	public int Glory { get; set;}

	/// <summary>
	/// @brief Online Roll
	/// </summary>
	public int OnlineRoll { get; set;}

	/// <summary>
	/// @brief Mine Cave Attack
	/// </summary>
	public int MineCaveAtk { get; set;}

}
