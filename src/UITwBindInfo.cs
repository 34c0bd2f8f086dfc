/*
 * Binds the stored trial account to a new passport and password. OnLoginHandle validates the form,
 * then sends the trial ID, the new passport, the password, site 2 and a SHA-1 sign. On success,
 * loginFbCallBack saves the credentials, selects the account login toggle for next time and
 * reopens the account panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UI;
using Net;
using Common;
using Net.Data;
using LitJson;
using Client;
using Client.Data;

public class UITwBindInfo : PanelBase
{
	private const PanelID id = PanelID.TwBindInfo ;
	private UIInput m_loginLbl;
	private UIInput m_pwdLbl;
	private UIInput  m_pwdLbl_1;
	
	public UITwBindInfo()
	{
	}
	
	public override string GetResPath()
	{
		return "UiBind.prefab";
	}
	
	public override PanelID GetPanelID()
	{
		return PanelID.TwBindInfo;
	}
	
	protected override void Initimp(List<GameObject> prefabs)
	{
		this.m_loginLbl = PanelTools.FindChild<UIInput>(this.Root, "Login Input");
		this.m_pwdLbl = PanelTools.FindChild<UIInput>(this.Root, "Password Input");
		this.m_pwdLbl_1 = PanelTools.FindChild<UIInput>(this.Root, "Password Repeat Input");
		UIEventListener.Get(PanelTools.FindChild(this.Root, "ButtonClose")).onClick = this.OnCloseHandle;
		UIEventListener.Get(PanelTools.FindChild(this.Root, "Button")).onClick = this.OnLoginHandle;
		
		this.SetVisible(false);
	}
	private void OnCloseHandle(GameObject go)
	{
		this.SetVisible(false);
	}

	protected override void onShow()
	{
		base.onShow();
	}

	/// <summary>
	/// Checks run in order and stop at the first failure: empty login name, empty password,
	/// passwords that differ, then no try_uid. try_uid exists only after a trial login in
	/// UITwAccountManager.
	/// </summary>
	private void OnLoginHandle(GameObject go) {
		
		if (string.IsNullOrEmpty (this.m_loginLbl.value)) {
			PanelManage.me.ShowCommonTips (StringManager.me.GetById (StringIndex.Name611), ErrorID.Def);
			return ;
		}
		if (string.IsNullOrEmpty (this.m_pwdLbl.value)) {
			PanelManage.me.ShowCommonTips ("密碼不能為空", ErrorID.Def);
			return ;
		}
		if (!this.m_pwdLbl.value.Equals (this.m_pwdLbl_1.value)) {
			PanelManage.me.ShowCommonTips ("密碼輸入不壹致", ErrorID.Def);
			return ;
		}
		if (!PlayerPrefs.HasKey ("try_uid")) {
			PanelManage.me.ShowCommonTips ("請先試玩", ErrorID.Def);
			return ;
		}
		// The sign hashes a fixed prefix, the trial ID, the login name, the password and "2", the
		// same value sent as site.
		HttpMgr.me.SendMsgStr("http://api.gameportal.example/mobile/user/passport.bindpassport.php",loginFbCallBack,false,"get", new UrlParam[]
		                      {
			UrlParam.GenParams("trd_uid",PlayerPrefs.GetString("try_uid")),
			UrlParam.GenParams("newpassport",this.m_loginLbl.value),
			UrlParam.GenParams("password",this.m_pwdLbl.value),
			UrlParam.GenParams("site",2),
			UrlParam.GenParams("sign",Utils.SHA1HashStringForUTF8String("SIGN_SALT_PLACEHOLDER"+ PlayerPrefs.GetString("try_uid")+this.m_loginLbl.value+this.m_pwdLbl.value+"2"))
		});
	}
	private void loginFbCallBack(string result) {
		Debuger.Log (result);
		JsonData _jsonData = JsonMapper.ToObject (result);
		// On result "1001", prevSelectLoginType 2 selects the account toggle in
		// UITwAccountManager, and the saved userName and userPwd let its onShow refill the fields.
		// try_uid is deleted, so binding again needs a new trial login.
		if (_jsonData ["result"].ToString () == "1001") {
			PlayerPrefs.SetInt ("prevSelectLoginType", 2);
			PlayerPrefs.SetString ("userName", this.m_loginLbl.value);
			PlayerPrefs.SetString ("userPwd", this.m_pwdLbl.value);
			this.SetVisible (false);
			PlayerPrefs.DeleteKey ("try_uid");
			PanelManage.me.ShowCommonTips (_jsonData ["msg"].ToString (), ErrorID.Def);
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.TwAccountManager, null, true);
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.TwAccountManager, null, true);

		} else {
			PanelManage.me.ShowCommonTips (_jsonData ["msg"].ToString (), ErrorID.Def);
		}
	}
}
