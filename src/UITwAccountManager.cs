/*
 * Account panel with three login routes chosen by a toggle group, whose platformType selects the
 * route in onLoginHandle. Type 1 logs in as a trial player using a device ID kept under try_uid,
 * type 2 sends the typed passport with a hashed password, and type 0 only sets fromId and calls
 * InitCallBack. Both HTTP routes answer into LoginCallBack, which on success exchanges the token
 * through a second request. OnLoginGetTokenHandle then stores that response in GameData and opens
 * TwLoginMain. onShow restores saved credentials and the last chosen toggle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UI;
using Net;
using Common;
using LitJson;
using Client;
using Client.Data;

public class UITwAccountManager : PanelBase
{
	/// <summary>
	/// Its platformType picks the route in onLoginHandle: 0, 1 or 2, and any other value does
	/// nothing.
	/// </summary>
	private ToggleEvent toggleEvent;
	private UIInput userName;
	private UIInput userPwd;
	private UIToggle[] ToggleBtns;
	private const PanelID id = PanelID.TwAccountManager ;
	public UITwAccountManager()
	{
	}
	
	public override string GetResPath()
	{
		return "UIAccountManagement.prefab";
	}
	
	public override PanelID GetPanelID()
	{
		return PanelID.TwAccountManager;
	}
	
	protected override void Initimp(List<GameObject> prefabs)
	{
		toggleEvent = PanelTools.FindChild<ToggleEvent> (this.Root, "Select");
		this.userName = PanelTools.Find<UIInput> (this.Root, "ZhangHaoChuangKou/Login Input");
		this.userPwd = PanelTools.Find<UIInput> (this.Root, "ZhangHaoChuangKou/Password Input");

		UIEventListener.Get(PanelTools.Find(this.Root, "AnchiorBottomLeft/RegisterButton")).onClick = this.OnRegisterHandle;
		UIEventListener.Get(PanelTools.Find(this.Root, "AnchiorBottomRight/ForgetButton")).onClick = this.OnForgetPwdHandle;
		PanelTools.Find(this.Root, "AnchiorTopLeft/ButtonBack").SetActive(false);
		UIEventListener.Get(PanelTools.Find(this.Root, "Select/BangDingButton")).onClick = this.onBindHandle;
		UIEventListener.Get (PanelTools.FindChild (this.Root, "LoginBtn")).onClick = this.onLoginHandle;


		// The order matters because prevSelectLoginType indexes this array. UITwBindInfo saves 2,
		// the third toggle, after a bind.
		ToggleBtns = new UIToggle[3]{PanelTools.Find<UIToggle>(this.Root, "Select/FaceBookDuiGou"),PanelTools.Find<UIToggle>(this.Root, "Select/ShiWanDuiGou"), PanelTools.Find<UIToggle>(this.Root, "Select/ZhangHaoDuiGou")};
		
		PanelManage.me.LoginAnimLoad (this.Root);
		this.SetVisible(false);
	}

	private void onBindHandle(GameObject go) {
		Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.TwAccountBind, null, true);


	}

	private void OnRegisterHandle(GameObject go)
	{
		Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.TwRegister, null, true);
	}

	private void onLoginHandle(GameObject go) {
		// fromId records the route: 4 here, 2 in tryPlayLogin, or 0 for passport login.
		// LoginCallBack builds the passport tag from it.
		if (toggleEvent.platformType == 0) {
			GameData.Ins.fromId = 4;
			this.InitCallBack();
			
		} else if(toggleEvent.platformType == 1){
			this.tryPlayLogin ();
		} else if(toggleEvent.platformType == 2){
			GameData.Ins.fromId = 0;
			this.commonLogin (this.userName.value,this.userPwd.value);
		}
	}

	/// <summary>
	/// The trial ID is taken once from the device identifier and reused from PlayerPrefs
	/// afterwards, so later trial logins use the same account. UITwBindInfo requires this key.
	/// </summary>
	public void tryPlayLogin() {
		GameData.Ins.fromId = 2;
		string uid = string.Empty;
		if (!PlayerPrefs.HasKey ("try_uid")) {
			uid = SystemInfo.deviceUniqueIdentifier;
			PlayerPrefs.SetString ("try_uid", uid );
		} else {
			uid = PlayerPrefs.GetString ("try_uid");
		}
		
		
		// The password is the SHA-1 of a fixed prefix followed by the trial ID, so it can be
		// rebuilt from try_uid alone.
		HttpMgr.me.SendMsgStr("http://api.gameportal.example/mobile/user/passport.trdlogin.action.php",LoginCallBack,false,"get", new UrlParam[]
		                      {
			UrlParam.GenParams("trd_uid",uid),
			UrlParam.GenParams("password",Utils.SHA1HashStringForUTF8String("SIGN_SALT_PLACEHOLDER"+ uid)),
			UrlParam.GenParams("fid",GameData.Ins.fromId)
		});
	}


	private void commonLogin(string passport, string pwd) {
		// The raw input values are saved so that onShow can refill the fields.
		PlayerPrefs.SetString ("userName", userName.value);
		PlayerPrefs.SetString ("userPwd", userPwd.value);
		HttpMgr.me.SendMsgStr("http://api.gameportal.example/mobile/user/passport.login.action.php",LoginCallBack,false,"get", new UrlParam[]
		                      {
			UrlParam.GenParams("passport",passport),
			UrlParam.GenParams("password",Utils.SHA1HashStringForUTF8String(pwd))
		});
	}

	/// <summary>
	/// Hides all panels, saves the version and starts the ShowCard guide. Otherwise it switches to
	/// the main scene, arming onLoadComplete at guide step 1 when uid equals nick.
	/// </summary>
	private void LoginBack(List<MsgData> allData)
	{
		PanelManage.me.HideAll ();
		PlayerPrefs.SetString("version", UserData.me.player.Version);
		
		
		if (!GuideManager.me.StartGuide (GuideType.ShowCard, null, null))
		{
			if (GuideManager.me.stepCount == 1 && UserData.me.player.User.Uid == UserData.me.player.User.Nick)
			{
				Game.Ins.m_SceneLoadCompleteAct = new Action(onLoadComplete);
			}
			Game.Ins.SwitchPanel (SwitchPanelType.SwitchSceneAndPanel, PanelID.MainPanel,  GameData.MainSceneName, true);
		}
	}
	
	private void onLoadComplete()
	{
		GuideManager.me.onLoadComplete();
	}

	private void OnForgetPwdHandle(GameObject go)
	{
		Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.TwForgetPwd, null, true);
	}

	private void onCloseHandle(GameObject go)
	{
		this.SetVisible(false);
	}

	protected override void onShow()
	{
		base.onShow();
		// The saved name and password are restored only once a uid has been stored, which
		// OnLoginGetTokenHandle does after a successful login.
		if (PlayerPrefs.HasKey ("uid")) {
			this.userName.value = PlayerPrefs.GetString("userName");
			this.userPwd.value = PlayerPrefs.GetString("userPwd");
		} else {
			this.userName.value = string.Empty;
		}
		if (PlayerPrefs.HasKey ("prevSelectLoginType")) {
			ToggleBtns [PlayerPrefs.GetInt ("prevSelectLoginType")].Set(true);
		} else {
			// Without a saved choice, the trial toggle at index 1 starts active.
			ToggleBtns [1].startsActive = true;
		}
	}
	
	private void InitCallBack()
	{
		
	
	}


	/// <summary>
	/// Result "1001" means success: guid and a passport tag are stored in the payment order data,
	/// e.g. fromId 2 gives "_2_fb". Then guid and the SHA-1 of the token are posted to obtain the
	/// game token. Any other result shows msg.
	/// </summary>
	public void LoginCallBack(string result) {
		Debuger.Log ("LoginCallBack");
		JsonData _jsonData = JsonMapper.ToObject (result);
		if (_jsonData ["result"].ToString () == "1001") {
			GameData.Ins.mGooglePayOrders["guid"] = _jsonData ["guid"].ToString ();
			GameData.Ins.mGooglePayOrders["passport"] = "_" + GameData.Ins.fromId + "_fb";
			HttpMgr.me.SendMsgStr ("http://203.0.113.6:10080/tw", OnLoginGetTokenHandle, false, "post", new UrlParam[] {
				UrlParam.GenParams ("uid", _jsonData ["guid"].ToString ()),
				UrlParam.GenParams ("session", Utils.SHA1HashStringForUTF8String (_jsonData ["token"].ToString ()))
			});
		} else {
			PanelManage.me.ShowCommonTips (_jsonData ["msg"].ToString (), ErrorID.Def);
		}
	}

	/// <summary>
	/// On status fail, the data.msg text is shown and the panel stays. Otherwise the response is
	/// kept in GameData._jsonData and TwLoginMain opens. The uid from the JSON text in ext is
	/// saved, which later lets onShow restore the credentials.
	/// </summary>
	private void OnLoginGetTokenHandle(string msg)
	{
		Debuger.Log ("OnLoginGetTokenHandle");
		JsonData _jsonData = JsonMapper.ToObject (msg);
		if (_jsonData ["status"].ToString () == "fail") {
			Debuger.Log( _jsonData ["data"] ["msg"].ToString ());
			PanelManage.me.ShowCommonTips (_jsonData ["data"] ["msg"].ToString (), ErrorID.Def);
			return ;
		}
		GameData.Ins._jsonData = _jsonData;
		
		SetVisible(false);
		Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.TwLoginMain, null, true);
		JsonData _jsonData1 = JsonMapper.ToObject (GameData.Ins._jsonData["ext"].ToString ());
		PlayerPrefs.SetString ("uid", _jsonData1 ["uid"].ToString ());
	}
	
	/// <summary>
	/// When isUnityShown is true, game time stops with timeScale 0; when false, it resumes at 1.
	/// </summary>
	private void HideCallBack (bool isUnityShown)
	{
		if (isUnityShown) {
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}

		/// <summary>
		/// Loads the LoginAnim prefab from the resource bundle when bundles are in use, resetting
		/// its materials. Otherwise it loads from Resources under UIPrefab, and in both cases adds
		/// an instance under Root.
		/// </summary>
		private void LoginAnimLoad()
		{
			GameObject anim = null;
			string sceneModelName = "LoginAnim";
			if (ResourceLoadConfig.IsUseBundle()) {
				SimpleResource res = Singleton<ResourceDownManager>.me.getResource(ResourceLoadType.Simple, sceneModelName) as SimpleResource;
				anim = res.mainData as GameObject;
				ParameterDef.SetGameOjbectMaterialsReset(anim);
			} else {
				anim = Resources.Load<GameObject> ("UIPrefab/" + sceneModelName);
			}
			
			
			PanelTools.AddChildGameObject (this.Root, UnityEngine.Object.Instantiate (anim));
			
		}
	}
