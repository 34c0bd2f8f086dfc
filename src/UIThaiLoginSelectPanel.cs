/*
 * Offers two login routes and hands off to the server-selection panel. One button records login
 * type 1 and authenticates the local user through Unity's Social API; on success,
 * HandleAuthenticated stores the user id in GameData and switches to ThaiLoginMain. The other
 * button records type 0 and calls InitCallBack. The panel registers under PanelID.TwRegister.
 */
using System.Collections.Generic;
using UnityEngine;
using UI;
using Net;
using Common;
using LitJson;
using Client;

public class UIThaiLoginSelectPanel : PanelBase
{
	private const PanelID id = PanelID.TwRegister ;
	public UIThaiLoginSelectPanel()
	{
	}

	public override string GetResPath()
	{
		return "UILoginSelectThai.prefab";
	}

	public override PanelID GetPanelID()
	{
		return PanelID.TwRegister ;
	}

	protected override void Initimp(List<GameObject> prefabs)
	{
		UIEventListener.Get(PanelTools.Find(this.Root, "AnchorBottom/ContactGmButton")).onClick = this.onFbLoginHandle;
		UIEventListener.Get (PanelTools.Find (this.Root, "AnchorBottomLeft/ContactGmButton")).onClick = this.onLoginGamecenterHandle;
		
		
		this.SetVisible(false);
	}
	private void onLoginGamecenterHandle(GameObject go) {

		GameData.Ins.m_thaiLoginType = 1;
		Social.localUser.Authenticate(HandleAuthenticated);
	}

	/// <summary>
	/// On failure only a log line is written, and the panel stays open.
	/// </summary>
	void HandleAuthenticated(bool success)
	{
		if (success)
		{
			Debug.Log("id == " + Social.localUser.id);
			GameData.Ins.gamecenterId = Social.localUser.id;
			SetVisible(false);
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ThaiLoginMain, GameData.DefSceneName, true);
		}
		else
		{
			Debuger.Log("success == " + success);
		}
	}

	private void onFbLoginHandle(GameObject go)
	{
		GameData.Ins.m_thaiLoginType = 0;
		this.InitCallBack();
	}

	private void InitCallBack()
	{
		
		
	}
	
	/// <summary>
	/// Keeps the parsed message in GameData.m_jsonData, then switches to the server-selection
	/// panel.
	/// </summary>
	private void OnLoginGetTokenHandle(string msg)
	{
		Debug.Log ("guanliLabel");
		GameData.Ins.m_jsonData = JsonMapper.ToObject(msg);
		SetVisible(false);
		Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ThaiLoginMain, GameData.DefSceneName, true);

	}

}
