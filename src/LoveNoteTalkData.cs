using UnityEngine;

/// <summary>
/// Dialogue line for a card at one affection level. SoundName is an audio ID stored as an int.
/// </summary>
[System.Serializable]
public class LoveNoteTalkData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 卡片ID
	/// </summary>
	public int LoveCard { get; set;}

	/// <summary>
	/// @brief 亲密度等级
	/// </summary>
	public int LpLevel { get; set;}

	/// <summary>
	/// @brief 队伍卡片姓名
	/// </summary>
	public string LoveCardName { get; set;}

	/// <summary>
	/// @brief 随机对话
	/// </summary>
	public string RandTalk { get; set;}

	/// <summary>
	/// @brief 对白音效
	/// </summary>
	public int SoundName { get; set;}

}
