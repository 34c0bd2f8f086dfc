/*
 * Shows an explanation before account binding. Closing only hides the panel, while the main button
 * hides it and switches to the TwBindInfo panel, where the binding form is filled in.
 */
using System.Collections.Generic;
using UnityEngine;
using UI;
using Net;
using Common;
using LitJson;
using Client;
using Client.Data;

public class UITwAccountBind : PanelBase
{
	private const PanelID id = PanelID.TwAccountBind ;
	public UITwAccountBind()
	{
	}
	
	public override string GetResPath()
	{
		return "UiBindExplain.prefab";
	}
	
	public override PanelID GetPanelID()
	{
		return PanelID.TwAccountBind;
	}
	
	protected override void Initimp(List<GameObject> prefabs)
	{
		UIEventListener.Get(PanelTools.FindChild(this.Root, "ButtonClose")).onClick = this.OnCloseHandle;
		UIEventListener.Get(PanelTools.FindChild(this.Root, "Button")).onClick = this.OnNextHandle;
		
		this.SetVisible(false);
	}

	private void OnCloseHandle(GameObject go)
	{
		this.SetVisible(false);
	}

	private void OnNextHandle(GameObject go)
	{
		this.SetVisible(false);
		Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.TwBindInfo, null, true);
	}
	
	protected override void onShow()
	{
		base.onShow ();
	}
}
