using UnityEngine;

/// <summary>
/// Affection note task. MinNeedLp is the affection needed to open the note; RewardLp and
/// RewardProperty are comma-separated text, not parsed here.
/// </summary>
[System.Serializable]
public class LoveNoteData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 便签标题
	/// </summary>
	public string Name { get; set;}

	/// <summary>
	/// @brief 便签描述
	/// </summary>
	public string Desc { get; set;}

	/// <summary>
	/// @brief 卡片ID
	/// </summary>
	public int CardId { get; set;}

	/// <summary>
	/// @brief 任务类型
	/// </summary>
	public int Type { get; set;}

	/// <summary>
	/// @brief 开启必要亲密度
	/// </summary>
	public int MinNeedLp { get; set;}

	/// <summary>
	/// @brief 摧毁时加速亲密度值
	/// </summary>
	public int MaxNeedLp { get; set;}

	/// <summary>
	/// @brief 羁绊点
	/// </summary>
	public int NeedPower { get; set;}

	/// <summary>
	/// @brief 羁绊值（csv）
	/// </summary>
	public string RewardLp { get; set;}

	/// <summary>
	/// @brief 属性（csv）
	/// </summary>
	public string RewardProperty { get; set;}

}
