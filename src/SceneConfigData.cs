using UnityEngine;

/// <summary>
/// Per-scene layout. RolePos, MosterPos and WinCamera are strings, while the camera positions are
/// float arrays whose length the shown code does not fix. IfMirror is an int flag, not a bool.
/// </summary>
[System.Serializable]
public class SceneConfigData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 场景名字
	/// </summary>
	public string SceneName { get; set;}

	/// <summary>
	/// @brief 是否翻转
	/// </summary>
	public int IfMirror { get; set;}

	/// <summary>
	/// @brief 主角光圈高度
	/// </summary>
	public string RolePos { get; set;}

	/// <summary>
	/// @brief 怪物光圈高度
	/// </summary>
	public string MosterPos { get; set;}

	/// <summary>
	/// @brief 胜利镜头
	/// </summary>
	public string WinCamera { get; set;}

	/// <summary>
	/// @brief 场景音乐
	/// </summary>
	public string BgMusic { get; set;}

	/// <summary>
	/// @brief 镜头左坐标
	/// </summary>
	public float[] CameraPosLeft { get; set;}

	/// <summary>
	/// @brief 镜头右坐标
	/// </summary>
	public float[] CameraPosRight { get; set;}

}
