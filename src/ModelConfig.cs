using UnityEngine;

/// <summary>
/// Per-model display settings. IfMirror is an int flag, and FadeTime, Height and FallTime are
/// floats.
/// </summary>
[System.Serializable]
public class ModelConfig
{

	/// <summary>
	/// @brief  模型名称
	/// </summary>
	public string ModelName { get; set;}

	/// <summary>
	/// @brief  是否翻转模型
	/// </summary>
	public int IfMirror { get; set;}

	/// <summary>
	/// @brief  淡入淡出时间
	/// </summary>
	public float FadeTime { get; set;}

	/// <summary>
	/// @brief  高度
	/// </summary>
	public float Height { get; set;}

	/// <summary>
	/// @brief  落下时间
	/// </summary>
	public float FallTime { get; set;}

	/// <summary>
	/// @brief  描述
	/// </summary>
	public string Desc { get; set;}

}
