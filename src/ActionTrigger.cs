using UnityEngine;
using UI;

public class ActionTrigger : MonoBehaviour
{
	/// <summary>
	/// 指向的界面
	/// </summary>
	public PanelID panelId;
}
