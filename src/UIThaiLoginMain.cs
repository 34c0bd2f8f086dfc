/*
 * Lets the player pick a game server and log in to it. When shown, the panel fetches a server list
 * over HTTP. ServerListHandle passes that list to UpdateData, which splits it into pages of ten,
 * restores the previously used server from PlayerPrefs, and publishes the chosen server into
 * GameData through UpdateMServerShow. Clicking the server label opens a two-level list:
 * ItemSetHero fills the page rows, OnClickHandle fills the servers of one page, and
 * OnSubClickHandle makes a new choice. The login button sends a login request built from the
 * stored token JSON, and LoginBack then moves on to a guide or the main scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UI;
using Net;
using Common;
using Net.Data;
using LitJson;
using Newtonsoft.Json;
using Client;
using Client.Data;

public class UIThaiLoginMain : PanelBase
{
	private const PanelID id = PanelID.ThaiLoginMain ;
	/// <summary>
	/// The selected server. Only UpdateMServerShow sets it, and OnItemSetting compares against it
	/// to highlight that server's row.
	/// </summary>
	private ChannelInfo mChannelInfoData;
	/// <summary>
	/// The server whose ID matched the saved prevLoginserverId during UpdateData. It is null when
	/// no server has matched, and UpdateData does not reset it between calls.
	/// </summary>
	private ChannelInfo lastLogin;
	/// <summary>
	/// The server list split into pages of up to ten, in key order. Each inner list is one row of
	/// the page scroll.
	/// </summary>
	private List<List <ChannelInfo>> serverdatas = new List<List<ChannelInfo>>();
	/// <summary>
	/// Index of the page marked as selected. It starts as (position - 1) / 10 of the last-login
	/// server and then follows whichever page row is clicked.
	/// </summary>
	private int LastLoginIndex;
	private Dictionary<string, ChannelInfo> m_msgChannelList;
	/// <summary>
	/// Server list keyed by the strings "1" up to the entry count, as deserialized from the
	/// response. It stays null until the list arrives.
	/// </summary>
	private Dictionary<string, ChannelInfo> msgChannelList;
	private GameObject listPanel;
	private OptimizeScroll mOptimizeScroll;
	private OptimizeScroll mSubOptimizeScroll;
	private OptimizeScroll mLoginedOptimizeScroll;
	private GameObject mScrollviewGrid;
	private GameObject mScrollview;
	private GameObject mItem;
	private GameObject mSubItem;
	private GameObject mLoginedScrollview;
	private GameObject mLoginedScrollviewGrid;
	private GameObject mRecommendScrollview;
	private GameObject mRecommendScrollviewGrid;
	private GameObject objKeFu;
	/// <summary>
	/// Token response read by OnLoginHandle, which uses its status, data.msg, ext and
	/// common.channel members.
	/// </summary>
	private JsonData _jsonData;
	/// <summary>
	/// APK address that OnCallBackHandle opens once the update tip is confirmed.
	/// </summary>
	private string mOpenNewAppUrl = string.Empty;
	public UIThaiLoginMain()
	{
	}

	public override string GetResPath()
	{
		return "UILoginMainThai.prefab";
	}

	public override PanelID GetPanelID()
	{
		return PanelID.ThaiLoginMain;
	}

	/// <summary>
	/// prefabs[1] and prefabs[3] are the row templates for the page list and the per-page server
	/// list.
	/// </summary>
	protected override void Initimp(List<GameObject> prefabs)
	{
		this.mItem = prefabs[1];
		this.mSubItem = prefabs[3];
		this.listPanel = PanelTools.FindChild(this.Root, "List");
		this.mScrollview = PanelTools.Find(this.Root, "List/SeverList");
		this.mScrollviewGrid = PanelTools.FindChild(this.mScrollview, "Grid");
		this.mLoginedScrollview = PanelTools.Find(this.Root, "List/SeverLoginedList");
		this.mRecommendScrollview = PanelTools.Find(this.Root, "List/SeverContentList");
		this.mOptimizeScroll = this.mScrollviewGrid.GetComponent<OptimizeScroll>();
		this.objKeFu = PanelTools.FindChild(this.Root, "UiContactGm");
		this.mRecommendScrollviewGrid = PanelTools.FindChild(this.mRecommendScrollview, "Grid");
		this.mLoginedScrollviewGrid = PanelTools.FindChild(this.mLoginedScrollview, "Grid");
		this.mSubOptimizeScroll = this.mRecommendScrollviewGrid.GetComponent<OptimizeScroll>();
		this.mLoginedOptimizeScroll = this.mLoginedScrollviewGrid.GetComponent<OptimizeScroll>();
		
		GameObject managerButton = PanelTools.FindChild(this.Root, "managerButton");
		managerButton.SetActive(false);
		
		// Clicking the selected-server area opens the server list; clicking the dark backdrop
		// closes it.
		UIEventListener.Get(PanelTools.Find(this.Root, "XinXi/Sprite")).onClick = this.OnXuanQuClick;
		UIEventListener.Get(PanelTools.FindChild(this.Root, "LoginBtn")).onClick = this.OnLoginHandle;
		UIEventListener.Get(PanelTools.Find(this.Root, "UiContactGm/QueDingButton")).onClick = this.OnKefuConfirm;
		UIEventListener.Get(PanelTools.Find(this.Root, "List/HeiDi")).onClick = this.OnCloseListHandle;
		
		this.SetVisible(false);
	}

	private void OnKefuConfirm(GameObject go)
	{
		this.objKeFu.SetActive(false);
	}

	/// <summary>
	/// Every show re-sets the depths of the three scroll views, hides the list and requests the
	/// server list again, so the selection is rebuilt each time.
	/// </summary>
	protected override void onShow()
	{
		base.onShow();
		GameUIManager.me.SetUIPanelDepth(this.mScrollview);
		GameUIManager.me.SetUIPanelDepth(this.mRecommendScrollview);
		GameUIManager.me.SetUIPanelDepth(this.mLoginedScrollview);
		this.listPanel.SetActive(false);
		// The response text goes to ServerListHandle.
		HttpMgr.me.SendMsgStr("http://203.0.113.17:10080/server.lst", new MsgCallBackHandlerStr(this.ServerListHandle), true, "get",new UrlParam[0]);
	}

	/// <summary>
	/// Refuses to log in when the server list asks for a new app, then refuses again when the token
	/// response has status fail. Otherwise it logs in with the uid, keysum and timestamp carried in
	/// the token's ext field.
	/// </summary>
	private void OnLoginHandle(GameObject go)
	{
		// Entry "1" carries the app-version gate. Any MinAPKVer other than 1 shows the Name967
		// tip, whose confirmation opens the APK address, and no login is sent.
		if (this.msgChannelList["1"].MinAPKVer != 1) {
			this.mOpenNewAppUrl = this.msgChannelList["1"].APKAddress;
			PanelManage.me.ShowCommonTipsNew (StringManager.me.GetById (StringIndex.Name967), ErrorID.Def, new Action (OnCallBackHandle));
			return ;
		}
		if (this._jsonData["status"].ToString() == "fail")
		{
			Debuger.Log( this._jsonData["data"]["msg"].ToString());
			PanelManage.me.ShowCommonTips(this._jsonData["data"]["msg"].ToString(), ErrorID.Def);
			return;
		}
		
		// ext holds JSON as text, so it is parsed a second time. This local variable shadows the
		// field of the same name.
		JsonData _jsonData = JsonMapper.ToObject (this._jsonData ["ext"].ToString ());
		// The uid is also stored as charid in the shared payment order data.
		GameData.Ins.mGooglePayOrders ["charid"] = _jsonData ["uid"].ToString ();

		// The nick is sent equal to the uid; LoginBack later compares uid and nick.
		HttpMgr.me.SendMsg ("login", new MsgCallBackHandler (LoginBack), false, new UrlParam[] {
			UrlParam.GenParams ("uid", _jsonData ["uid"].ToString ()),
			UrlParam.GenParams ("keysum", _jsonData ["keysum"].ToString ()),
			UrlParam.GenParams ("sex", 1),
			UrlParam.GenParams ("nick", _jsonData ["uid"].ToString ()),
			UrlParam.GenParams ("fid", "thai"),
			UrlParam.GenParams ("cid", this._jsonData ["common"] ["channel"].ToString ()),
			UrlParam.GenParams ("timestamp", _jsonData ["timestamp"].ToString ())
		});
	}
	private void LoginBack(List<MsgData> allData)
	{
		Game.Ins.AppsFlyerTrack("af_register", null, UserData.me.player.User.Uid);
		PanelManage.me.HideAll ();
		PlayerPrefs.SetString("version", UserData.me.player.Version);
		// When StartGuide does not take over, the main scene is loaded directly.
		if (! GuideManager.me.StartGuide (GuideType.ShowCard, null, null))
		{
			// At guide step 1 with uid equal to nick, the completion action lets GuideManager
			// continue once the main scene has loaded.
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

	/// <summary>
	/// UpdateData runs before the version check, so a server is selected and published even when
	/// the update tip is shown.
	/// </summary>
	private void ServerListHandle(string result)
	{
		this.msgChannelList = MsgJson.JsonDeserializeObject<Dictionary<string, Net.Data.ChannelInfo>>(result);
		this.UpdateData(this.msgChannelList);
		if (this.msgChannelList["1"].MinAPKVer != 1) {
			this.mOpenNewAppUrl = this.msgChannelList["1"].APKAddress;
			PanelManage.me.ShowCommonTipsNew (StringManager.me.GetById (StringIndex.Name967), ErrorID.Def, new Action (OnCallBackHandle));
		}
		this.InitCallBack();
	}


	private void OnCallBackHandle() {
		Application.OpenURL (this.mOpenNewAppUrl);
	}

	/// <summary>
	/// Builds the pages and picks the starting server. Keys must run from "1" to Count without
	/// gaps, because each one is read by index; a missing key throws KeyNotFoundException. For
	/// example, 23 servers give pages of 10, 10 and 3 entries, and a saved ID found at i = 17 gives
	/// LastLoginIndex = 16 / 10 = 1.
	/// </summary>
	private void UpdateData(Dictionary<string, Net.Data.ChannelInfo> msgChannelList)
	{
		Debuger.Log (msgChannelList.Count);
		LastLoginIndex = 0;
		serverdatas.Clear ();
		string id = string.Empty;
		if (PlayerPrefs.HasKey ("prevLoginserverId")) {
			id = PlayerPrefs.GetString ("prevLoginserverId");
		}
		if (msgChannelList.Count > 0)
		{
			this.m_msgChannelList = msgChannelList;
			List<ChannelInfo> _channelInfos = new List<ChannelInfo>();
			int ids = 0;
			// ids counts the entries in the current page. A full page is stored and a new one is
			// started.
			for (int i = 1; i <= msgChannelList.Count; i++) {
				ids++;
				_channelInfos.Add (msgChannelList [i.ToString () ]);
				if (msgChannelList [i.ToString () ].ID == id && id != string.Empty) {
					lastLogin = msgChannelList [i.ToString () ];
					LastLoginIndex = ( i - 1 ) / 10;
				}
				if (ids == 10) {
					serverdatas.Add (_channelInfos);
					for (int j = 0; j < serverdatas.Count; j++) {
						for (int k = 0; k < serverdatas [j].Count; k++) {
							Debuger.Log ("a = " + serverdatas [j] [k].Name);
						}
					}
					_channelInfos = new List<ChannelInfo>();
					ids = 0;
				} else if (i == msgChannelList.Count) {
					serverdatas.Add (_channelInfos);
				}
			}
			Debuger.Log (PlayerPrefs.HasKey ("prevLoginserverId"));
			// The saved server ID wins when present, and the method returns right after selecting
			// it.
			if (PlayerPrefs.HasKey ("prevLoginserverId")) {
				bool findserver = false;

				for (int j = 0; j < serverdatas.Count; j++) {
					for (int k = 0; k < serverdatas [j].Count; k++) {
						if (serverdatas [j] [k].ID == PlayerPrefs.GetString ("prevLoginserverId")) {
							Debuger.Log ("prevLoginserverId " + PlayerPrefs.GetString ("prevLoginserverId"));
							this.UpdateMServerShow (serverdatas [j] [k]);
							findserver = true;
							return;
						}
					}
				}
				if (findserver == false) {
					// Falls back to lastLogin, or to the last server of the last page when
					// lastLogin is null.
					this.UpdateMServerShow ( lastLogin == null ? serverdatas [serverdatas.Count - 1] [serverdatas[serverdatas.Count - 1].Count - 1] : lastLogin);
				}
			} else {
				this.UpdateMServerShow ( lastLogin == null ? serverdatas [serverdatas.Count - 1] [serverdatas[serverdatas.Count - 1].Count - 1] : lastLogin);
			}
		} else {
			Debuger.LogWarning("ProcessServerList:msgChannelList == 0!");
		}
	}

	/// <summary>
	/// Publishes the chosen server to GameData and to the label. It also saves the server's ID as
	/// prevLoginserverId so the next UpdateData restores it.
	/// </summary>
	private void UpdateMServerShow(ChannelInfo datas)
	{
		Debuger.Log ("prevLoginserverId "+ datas.Address);
		this.mChannelInfoData = datas;
		PlayerPrefs.SetString("prevLoginserverId", this.mChannelInfoData.ID);
		GameData.Ins.channelInfo = datas;
		GameData.m_HostServerURL = datas.Address;
		// gssid is 110000 plus the numeric ID; for example, ID "7" gives "110007". A non-numeric
		// ID throws FormatException.
		GameData.Ins.mGooglePayOrders ["gssid"] = (110000 + int.Parse(datas.ID)).ToString ();
		GameData.Ins.hostURL = datas.Address;
		GameData.m_Ext = datas.Address;
		GameData.m_serverId = datas.ID;
		GameData.m_serverName = datas.Name;
		GameData.Ins.isOpenMol = datas.IsPay;
		// The label is the Name735 format applied to the ID, followed by the server name.
		PanelTools.Find<UILabel>(this.Root, "XinXi/Label").text = string.Format(StringManager.me.GetById(StringIndex.Name735), this.mChannelInfoData.ID)  + this.mChannelInfoData.Name;
	}

	/// <summary>
	/// Uses serverdatas and lastLogin built by UpdateData, not its argument. It shows the
	/// last-login line and rebuilds the page rows through ItemSetHero.
	/// </summary>
	public void ProcessServerList(Dictionary<string, ChannelInfo> msgChannelList)
	{
		PanelTools.Find<UILabel>(this.listPanel, "ZuiJinDengLu/Qu").text = lastLogin == null ? string.Empty : string.Format(StringManager.me.GetById(StringIndex.Name735), lastLogin.ID) + lastLogin.Name;
		this.mOptimizeScroll.SetData<List<ChannelInfo>>(ItemSetHero, this.serverdatas, this.mItem);
	}

	/// <summary>
	/// Fills one page row: arg2 is the row index and arg3 is that page's server list. The title
	/// applies the Name735 format to the first and last IDs joined by a dash, e.g. "1-10".
	/// </summary>
	private void ItemSetHero(GameObject arg1, int arg2, object arg3)
	{
		List<ChannelInfo> itemData = arg3 as List<ChannelInfo>;
		Debuger.Log (itemData.Count);
		PanelTools.FindChild<UILabel>(arg1, "Qu").text = string.Format (StringManager.me.GetById (StringIndex.Name735), itemData [0].ID + "-" + itemData [itemData.Count - 1].ID);
		ItemClickCls _ItemClickCls = new ItemClickCls (arg1, itemData, OnClickHandle, arg2);
		PanelTools.Find(arg1, "XuanZhong").SetActive( (LastLoginIndex == arg2 )? true : false );

		// Filling row 0 also fills the server list for the selected page, so opening the list
		// shows that page's servers straight away.
		if (arg2 == 0) {
			OnClickHandle (serverdatas [LastLoginIndex], LastLoginIndex, arg1);
		}
	}
	/// <summary>
	/// Selects a page and shows its servers. The page rows are rebuilt only when the index changes.
	/// A rebuild refills row 0, which calls back here with the now-equal index, and this check ends
	/// that loop.
	/// </summary>
	private void OnClickHandle(List<ChannelInfo> datas, int index, GameObject go)
	{
		if (this.LastLoginIndex != index) {
			this.LastLoginIndex = index;
			this.mOptimizeScroll.SetData<List<ChannelInfo>>(ItemSetHero, this.serverdatas, this.mItem);
		}
		
		// Moves the logged-in list far to the side and places the page's server list, resetting
		// its clip offset to zero.
		this.mLoginedScrollview.transform.localPosition = new Vector3(10000, 0, 0);
		this.mRecommendScrollview.transform.localPosition = new Vector3(131, -43, 0);
		this.mRecommendScrollview.GetComponent<UIPanel>().clipOffset = Vector2.zero;
		this.mSubOptimizeScroll.SetData<ChannelInfo>(OnItemSetting, datas, this.mSubItem);
	}

	/// <summary>
	/// Fills one server row. The highlight needs mChannelInfoData, which UpdateData sets before the
	/// list can be opened.
	/// </summary>
	private void OnItemSetting(GameObject arg1, int arg2, object arg3)
	{
		ChannelInfo itemData = arg3 as ChannelInfo;
		PanelTools.FindChild<UILabel>(arg1, "Qu").text = string.Format(StringManager.me.GetById(StringIndex.Name735), itemData.ID) + itemData.Name;
		ItemSubClickCls<ChannelInfo> _ItemSubClickCls = new ItemSubClickCls<ChannelInfo>(arg1, itemData, OnSubClickHandle);
		PanelTools.Find(arg1, "XuanZhong").SetActive( itemData.ID == this.mChannelInfoData.ID ? true : false  );
	}

	private void OnSubClickHandle(ChannelInfo datas)
	{
		this.listPanel.SetActive(false);
		this.UpdateMServerShow(datas);
	}

	/// <summary>
	/// The list opens only after a server address is in GameData.m_HostServerURL and the server
	/// list has arrived.
	/// </summary>
	private void OnXuanQuClick(GameObject go)
	{
		if (!this.hasLogined() || this.msgChannelList == null)
		{
			return;
		}
		this.listPanel.SetActive(true);
		this.ProcessServerList(this.msgChannelList);
	}

	/// <summary>
	/// Returns the stored string for key, or ID when the key is absent.
	/// </summary>
	public string GetData(string key, string ID)
	{
		return PlayerPrefs.GetString(key, ID);
	}

	private bool hasLogined()
	{
		return !(GameData.m_HostServerURL == null);
	}

	private void InitCallBack()
	{
	}

	private void OnCloseListHandle(GameObject go)
	{
		this.listPanel.SetActive(false);
	}

	/// <summary>
	/// Stores the parsed token response that OnLoginHandle reads.
	/// </summary>
	private void OnLoginGetTokenHandle(string msg)
	{
		Debuger.Log ("guanliLabel");
		this._jsonData = JsonMapper.ToObject(msg);
	}
}
