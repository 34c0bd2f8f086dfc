using UnityEngine;

/// <summary>
/// Random line spoken by a team card. LoveCard is the card ID and LoveName is its display name.
/// </summary>
[System.Serializable]
public class LoveWorkTalkData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 队伍卡片ID
	/// </summary>
	public int LoveCard { get; set;}

	/// <summary>
	/// @brief 队伍卡片姓名
	/// </summary>
	public string LoveName { get; set;}

	/// <summary>
	/// @brief 随机对话
	/// </summary>
	public string RandTalk { get; set;}

}
