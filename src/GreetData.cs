using UnityEngine;

/// <summary>
/// Battle lines for one card: spoken when beaten, when hitting and when winning.
/// </summary>
[System.Serializable]
public class GreetData
{

	/// <summary>
	/// @brief Id
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief Card Name
	/// </summary>
	public string CardName { get; set;}

	/// <summary>
	/// @brief Beaten Greet
	/// </summary>
	public string BeatenGreet { get; set;}

	/// <summary>
	/// @brief Hit Greet
	/// </summary>
	public string HitGreet { get; set;}

	/// <summary>
	/// @brief Win Greet
	/// </summary>
	public string WinGreet { get; set;}

}
