using UnityEngine;

// VIP拥有体力配置表

[System.Serializable]
public class VigourData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 钻石
	/// </summary>
	public int Diamond { get; set;}

}
