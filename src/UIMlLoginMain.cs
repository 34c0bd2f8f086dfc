/*
 * Drives the server selection and login screen. On show it requests the server list over HTTP.
 * ServerListHandle deserializes the list into a dictionary keyed "1" to "N", UpdateData groups it
 * into pages of ten and picks a current server, and UpdateMServerShow writes that choice into
 * PlayerPrefs and GameData. The select button opens a two-level list: a page scroll filled by
 * ItemSetHero and a server scroll filled by OnItemSetting, with each pick going back through
 * UpdateMServerShow. The login button checks the minimum app version and the JSON held in
 * _jsonData, then sends the login request, and LoginBack either starts a guide or switches to the
 * main scene.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using Client.Data;
using Net;
using BattleClient;
using Client;
using Net.Data;
using LitJson;
using U8SDK;

public class UIMlLoginMain : UI.PanelBase
{
    const UI.PanelID id = UI.PanelID.MlLoginMain;
    ChannelInfo mChannelInfoData;
    private ChannelInfo lastLogin;
    /// <summary>
    /// Index of the page in serverdatas to highlight and open in the server list; it starts at the
    /// page holding the last-login server.
    /// </summary>
    private int LastLoginIndex;
    private Dictionary<string, ChannelInfo> m_msgChannelList;
    private Dictionary<string, ChannelInfo> msgChannelList;
    /// <summary>
    /// Servers split into pages of at most ten, in key order; built by UpdateData and bound to the
    /// page scroll.
    /// </summary>
    private List<List<ChannelInfo>> serverdatas = new List<List<ChannelInfo>>();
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
    GameObject objKeFu;
    /// <summary>
    /// Response parsed by OnLoginGetTokenHandle; OnLoginHandle reads status, data.msg, ext and
    /// common.channel from it, so it must be set before login is pressed.
    /// </summary>
    LitJson.JsonData _jsonData;
    /// <summary>
    /// Download address of a newer app build, taken from server "1" and opened by OnCallBackHandle
    /// when the version prompt is confirmed.
    /// </summary>
    private string mOpenNewAppUrl = string.Empty;

    public override string GetResPath()
    {
        return "UILoginMainMa.prefab";
    }

    public override UI.PanelID GetPanelID()
    {
        return UI.PanelID.MlLoginMain;
    }

    protected override void Initimp(List<GameObject> prefabs)
    {
        mItem = prefabs[1];
        mSubItem = prefabs[3];

        listPanel = UI.PanelTools.FindChild(Root, "List");
        mScrollview = UI.PanelTools.Find(Root, "List/SeverList");
        mScrollviewGrid = UI.PanelTools.FindChild(mScrollview, "Grid");
        mLoginedScrollview = UI.PanelTools.Find(Root, "List/SeverLoginedList");
        mRecommendScrollview = UI.PanelTools.Find(Root, "List/SeverContentList");

        mOptimizeScroll = mScrollviewGrid.GetComponent<OptimizeScroll>();

        objKeFu = UI.PanelTools.FindChild(Root, "UiContactGm");
        mRecommendScrollviewGrid = UI.PanelTools.FindChild(mRecommendScrollview, "Grid");
        mLoginedScrollviewGrid = UI.PanelTools.FindChild(mLoginedScrollview, "Grid");

        mSubOptimizeScroll = mRecommendScrollviewGrid.GetComponent<OptimizeScroll>();
        mLoginedOptimizeScroll = mLoginedScrollviewGrid.GetComponent<OptimizeScroll>();

        UI.PanelTools.FindChild(Root, "managerButton").SetActive(false);

        UIEventListener.Get(UI.PanelTools.Find(Root, "XinXi/Sprite")).onClick = OnXuanQuClick;
        UIEventListener.Get(UI.PanelTools.FindChild(Root, "LoginBtn")).onClick = OnLoginHandle;
        UIEventListener.Get(UI.PanelTools.FindChild(Root, "ContactGmButton")).onClick = OnKeFuHandle;
        UIEventListener.Get(UI.PanelTools.Find(Root, "UiContactGm/QueDingButton")).onClick = OnKefuConfirm;

        SetVisible(false);
    }

    private void OnKeFuHandle(GameObject go)
    {
        objKeFu.SetActive(true);
    }

    private void OnKefuConfirm(GameObject go)
    {
        objKeFu.SetActive(false);
    }

    protected override void onShow()
    {
        base.onShow();

        GameUIManager.me.SetUIPanelDepth(mScrollview);
        GameUIManager.me.SetUIPanelDepth(mRecommendScrollview);
        GameUIManager.me.SetUIPanelDepth(mLoginedScrollview);
        // The server list stays closed until the select button is pressed; the data itself arrives
        // asynchronously in ServerListHandle.
        listPanel.SetActive(false);

        HttpMgr.me.SendMsgStr("http://203.0.113.10:10080/server.lst", new MsgCallBackHandlerStr(ServerListHandle));
    }

    private void OnLoginHandle(GameObject go)
    {
        // Server "1" carries the app version rule: any MinAPKVer other than 1 blocks login and
        // offers the newer build's address instead.
        if (msgChannelList["1"].MinAPKVer != 1)
        {
            mOpenNewAppUrl = msgChannelList["1"].APKAddress;
            UI.PanelManage.me.ShowCommonTipsNew(Singleton<StringManager>.me.GetById(StringIndex.Name967), UI.ErrorID.Def, OnCallBackHandle);
            return;
        }
        // A failed response stops here and shows the server's own message.
        if (_jsonData["status"].ToString() == "fail")
        {
            Debuger.Log(_jsonData["data"]["msg"].ToString());
            UI.PanelManage.me.ShowCommonTips(_jsonData["data"]["msg"].ToString(), UI.ErrorID.Def);
            return;
        }
        // The ext field holds a JSON string of its own, so it is parsed a second time to read uid,
        // keysum and timestamp.
        JsonData _extJson = JsonMapper.ToObject(_jsonData["ext"].ToString());

        GameData.Ins.mGooglePayOrders["charid"] = _extJson["uid"].ToString();

        // The uid is sent both as uid and as nick; LoginBack later compares these two fields.
        HttpMgr.me.SendMsg("login", LoginBack, false,
                 UrlParam.GenParams("uid", _extJson["uid"].ToString()),
                 UrlParam.GenParams("keysum", _extJson["keysum"].ToString()),
                 UrlParam.GenParams("sex", 1),
                 UrlParam.GenParams("nick", _extJson["uid"].ToString()),
                 UrlParam.GenParams("fid", "ma"),
                 UrlParam.GenParams("cid", _jsonData["common"]["channel"].ToString()),
                 UrlParam.GenParams("timestamp", _extJson["timestamp"].ToString()));
    }

    private void LoginBack(List<MsgData> allData)
    {
        Game.Ins.AppsFlyerTrack("af_register", null, UserData.me.player.User.Uid);
        UI.PanelManage.me.HideAll();
        PlayerPrefs.SetString("version", UserData.me.player.Version);
        // If the card guide starts, it takes over and the scene switch below is skipped.
        if (!GuideManager.me.StartGuide(GuideType.ShowCard))
        {
            // On the first guide step, with the nick still equal to the uid, the guide is notified
            // when the main scene finishes loading.
            if (GuideManager.me.stepCount == 1 && UserData.me.player.User.Uid == UserData.me.player.User.Nick)
            {
                Game.Ins.m_SceneLoadCompleteAct = onLoadComplete;
            }

            //跳转到游戏开始的时候
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, UI.PanelID.MainPanel, GameData.MainSceneName);
        }
    }

    private void onLoadComplete()
    {
        GuideManager.me.onLoadComplete();
    }

    private void ServerListHandle(string result)
    {
        // The list is applied and a current server chosen before the version check, so the panel
        // is already filled behind the update prompt.
        msgChannelList = MsgJson.JsonDeserializeObject<Dictionary<string, ChannelInfo>>(result);
        UpdateData(msgChannelList);

        if (msgChannelList["1"].MinAPKVer != 1)
        {
            mOpenNewAppUrl = msgChannelList["1"].APKAddress;
            UI.PanelManage.me.ShowCommonTipsNew(Singleton<StringManager>.me.GetById(StringIndex.Name967), UI.ErrorID.Def, OnCallBackHandle);
        }
        InitCallBack();
    }

    private void OnCallBackHandle()
    {
        Application.OpenURL(mOpenNewAppUrl);
    }

    /// <summary>
    /// 绑定服务器
    /// </summary>
    /// <param name="msgChannelList"></param>
    private void UpdateData(Dictionary<string, ChannelInfo> msgChannelList)
    {
        LastLoginIndex = 0;
        string _lastLoginID = string.Empty;
        if (PlayerPrefs.HasKey("LastLogin"))
        {
            _lastLoginID = GetData("LastLogin", string.Empty);
        }
        if (msgChannelList.Count > 0)
        {
            this.m_msgChannelList = msgChannelList;
            serverdatas.Clear();
            List<ChannelInfo> mChannels = new List<ChannelInfo>();
            int index = 0;
            // Keys must run unbroken from "1" to Count, or the lookup throws; for 23 servers the
            // pages hold 10, 10 and 3.
            for (int i = 1; i <= msgChannelList.Count; i++)
            {
                index++;
                mChannels.Add(msgChannelList[i.ToString()]);

                if (msgChannelList[i.ToString()].ID == _lastLoginID && _lastLoginID != string.Empty)
                {
                    lastLogin = msgChannelList[i.ToString()];
                    // Maps the 1-based position to its page: 5 leaves the default 0, 10 gives 0,
                    // 11 gives 1 and 20 gives 1.
                    if ((i / 10) >= 1)
                        LastLoginIndex = i % 10 == 0 ? (i / 10) - 1 : i / 10;
                }
                if (index == 10)
                {
                    serverdatas.Add(mChannels);
                    for (int j = 0; j < serverdatas.Count; j++)
                    {
                        for (int jj = 0; jj < serverdatas[j].Count; jj++)
                        {
                            Debuger.Log("a = " + serverdatas[j][jj].Name);
                        }
                    }
                    mChannels = new List<ChannelInfo>();
                    index = 0;
                }

                // Adds the trailing partial page; a full last page was already added by the index
                // == 10 branch.
                if (i == msgChannelList.Count && index > 0)
                {
                    serverdatas.Add(mChannels);
                }
            }

            // A server saved by an earlier UpdateMServerShow wins. If it is no longer listed, the
            // last-login match is used, else the final server of the final page.
            if (PlayerPrefs.HasKey("prevLoginserverId"))
            {
                for (int i = 0; i < serverdatas.Count; i++)
                {
                    for (int j = 0; j < serverdatas[i].Count; j++)
                    {
                        if (serverdatas[i][j].ID == PlayerPrefs.GetString("prevLoginserverId"))
                        {
                            Debuger.Log("prevLoginserverId " + PlayerPrefs.GetString("prevLoginserverId"));
                            UpdateMServerShow(serverdatas[i][j]);
                            return;
                        }
                    }
                }
                UpdateMServerShow(lastLogin == null ? serverdatas[serverdatas.Count-1][serverdatas[serverdatas.Count - 1].Count - 1] : lastLogin);
                return;
            }
            else
            {
                // With no saved server: the last-login match, otherwise the last server in the
                // list.
                UpdateMServerShow(lastLogin == null ? serverdatas[serverdatas.Count-1][serverdatas[serverdatas.Count - 1].Count - 1] : lastLogin);
            }
        }
        else
        {
            Debuger.LogWarning("ProcessServerList:msgChannelList == 0!");
        }
    }

    private void UpdateMServerShow(ChannelInfo datas)
    {
        Debuger.Log("prevLoginserverId " + datas.Address);
        mChannelInfoData = datas;

        // Saved so that the next UpdateData reselects this server.
        PlayerPrefs.SetString("prevLoginserverId", mChannelInfoData.ID);

        GameData.Ins.channelInfo = datas;
        // Setting m_HostServerURL is what makes hasLogined true and unlocks the server list.
        GameData.m_HostServerURL = datas.Address;

        // Server IDs must parse as integers; ID "7" gives "110007".
        GameData.Ins.mGooglePayOrders["gssid"] = (110000 + Int32.Parse(datas.ID)).ToString();

        GameData.Ins.hostURL = datas.Address;
        GameData.m_Ext = datas.Address;
        GameData.m_serverId = datas.ID;
        GameData.m_serverName = datas.Name;
        GameData.Ins.isOpenMol = datas.IsPay;
        UI.PanelTools.Find<UILabel>(Root, "XinXi/Label").text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name735), mChannelInfoData.ID) + mChannelInfoData.Name;
    }

    public void ProcessServerList(Dictionary<string, ChannelInfo> msgChannelList)
    {
        // The recent-login line is empty when no server matched the stored LastLogin ID.
        UI.PanelTools.Find<UILabel>(listPanel, "ZuiJinDengLu/Qu").text = lastLogin == null ? string.Empty : string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name735), lastLogin.ID) + lastLogin.Name;

        // Clears and rebinds the page scroll from serverdatas each time the list opens.
        mOptimizeScroll.ClearChildList();
        mOptimizeScroll._firstSet = true;
        mOptimizeScroll.SetData(ItemSetHero, serverdatas, mItem);
    }

    private void ItemSetHero(GameObject arg1, int arg2, object arg3)
    {
        List<ChannelInfo> mdata = arg3 as List<ChannelInfo>;
        Debuger.Log(mdata.Count);
        // Shows the page's ID range, for example "1-10", through the Name735 format.
        UI.PanelTools.FindChild<UILabel>(arg1, "Qu").text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name735), (mdata[0].ID + "-" + mdata[mdata.Count - 1].ID));
        new UI.ItemClickCls(arg1, mdata, OnClickHandle, arg2);

        // Only the page at LastLoginIndex gets its selection marker.
        UI.PanelTools.Find(arg1, "XuanZhong").SetActive(LastLoginIndex == arg2 ? true : false);
        // Binding row 0 also fills the server scroll with the highlighted page, so the list opens
        // on that page's servers.
        if (arg2 == 0)
        {
            OnClickHandle(serverdatas[LastLoginIndex], LastLoginIndex, arg1);
        }
    }

    private void OnClickHandle(List<ChannelInfo> datas, int index, GameObject go)
    {
        // Rebinding on a page change refreshes the highlights; the nested ItemSetHero call for row
        // 0 then comes back here with an equal index, so it does not rebind again.
        if (LastLoginIndex != index)
        {
            LastLoginIndex = index;
            mOptimizeScroll.SetData(ItemSetHero, serverdatas, mItem);
        }

        // Moves the logined scroll far off screen and puts the server scroll in view, resetting
        // its clip offset so it shows from the start.
        mLoginedScrollview.transform.localPosition = new Vector3(10000f, 0f, 0f);
        mRecommendScrollview.transform.localPosition = new Vector3(131f, -43f, 0f);
        mRecommendScrollview.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        mSubOptimizeScroll.SetData(OnItemSetting, datas, mSubItem);
    }

    private void OnItemSetting(GameObject arg1, int arg2, object arg3)
    {
        ChannelInfo mdata = arg3 as ChannelInfo;
        UI.PanelTools.FindChild<UILabel>(arg1, "Qu").text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name735), mdata.ID) + mdata.Name;
        new UI.ItemSubClickCls<ChannelInfo>(arg1, mdata, OnSubClickHandle);
        // Marks the server currently chosen by UpdateMServerShow.
        UI.PanelTools.Find(arg1, "XuanZhong").SetActive(mdata.ID == mChannelInfoData.ID ? true : false);
    }

    private void OnSubClickHandle(ChannelInfo datas)
    {
        // Picking a server closes the list and makes that server current at once.
        listPanel.SetActive(false);
        UpdateMServerShow(datas);
    }

    private void OnXuanQuClick(GameObject go)
    {
        // The list stays closed until a server has been chosen and the list data has arrived.
        if (!hasLogined() || msgChannelList == null) return;
        listPanel.SetActive(true);
        ProcessServerList(msgChannelList);
    }

    /// <summary>
    /// Reads a PlayerPrefs string; the second argument is the default returned when the key is
    /// absent.
    /// </summary>
    public string GetData(string key, string ID)
    {
        return PlayerPrefs.GetString(key, ID);
    }

    private bool hasLogined()
    {
        return GameData.m_HostServerURL != null;
    }

    private void InitCallBack()
    {
    }

    private void OnLoginGetTokenHandle(string msg)
    {
        Debuger.Log("guanliLabel");
        _jsonData = JsonMapper.ToObject(msg);
    }
}
