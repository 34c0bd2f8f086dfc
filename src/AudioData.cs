using UnityEngine;

// 声音素材

[System.Serializable]
public class AudioData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 类型
	/// </summary>
	public int Type { get; set;}

	/// <summary>
	/// @brief 子类型
	/// </summary>
	public int SubType { get; set;}

	/// <summary>
	/// @brief 时长
	/// </summary>
	public int Duation { get; set;}

	/// <summary>
	/// @brief 音效名
	/// </summary>
	public string Name { get; set;}

	/// <summary>
	/// @brief 音效描述
	/// </summary>
	public string Description { get; set;}

	/// <summary>
	/// @brief 播放顺序
	/// </summary>
	public int Sequence { get; set;}

	/// <summary>
	/// @brief 是否循环
	/// </summary>
	public int Autoloop { get; set;}

	/// <summary>
	/// @brief Audio循环间隔
	/// </summary>
	public int Interval { get; set;}

	/// <summary>
	/// @brief 渐变时间
	/// </summary>
	public int FadeTime { get; set;}

	/// <summary>
	/// @brief 播放维度
	/// </summary>
	public string Dimensions { get; set;}

	/// <summary>
	/// @brief 文件目录
	/// </summary>
	public string FilePath { get; set;}

}
