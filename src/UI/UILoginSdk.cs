/*
 * Drives the SDK login panel. onShow resets the panel so only the SDK login button shows, clears
 * the channel pages and requests server.lst, and UILoginSDKChannel turns that reply into a chosen
 * server. U8SDKMgr reports the SDK result through OnLoginSDKRefresh. Success reveals the game
 * login button and the server selector; failure arms a timer that update polls to retry the SDK
 * login. The game login button then sends the SDK user ID and the chosen server ID to the login
 * endpoint.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using U8SDK;
using Common;
using Net;
using Net.Data;

namespace UI
{
    public class UILoginSdk : PanelBase
    {
        const PanelID id = PanelID.LoginSDKPanel;

        GameObject m_objLoginBtn;
        GameObject m_objLoginSDKBtn;
        GameObject m_objXuanQu;

        UILoginSDKChannel m_LoginChannel;
        BattleClient.TimePoint m_TimeToReLogin = new BattleClient.TimePoint();
        bool m_bIsTestRand = false;

        public override string GetResPath()
        {
            return "UILoginSDK.prefab";
        }
        public override PanelID GetPanelID()
        {
            return id;
        }
        /// <summary>
        /// Wires the three buttons and builds the channel helper, which onShow and the button
        /// handlers depend on.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            m_objLoginBtn = PanelTools.FindChild(Root, "Button");
            m_objXuanQu = PanelTools.FindChild(Root, "XuanQu");
            m_objLoginSDKBtn = PanelTools.FindChild(Root, "ButtonSDKLogin");

            UIEventListener.Get(m_objLoginBtn).onClick = OnLoginClick;
            UIEventListener.Get(m_objLoginSDKBtn).onClick = OnLoginSDKClick;
            UIEventListener.Get(PanelTools.Find(Root, "XuanQu/Sprite")).onClick = OnXuanQuClick;

            m_LoginChannel = new UILoginSDKChannel(this);
            m_LoginChannel.Init(prefabs, Root);

            SetVisible(false);
        }

        /// <summary>
        /// ProcessShow clears old pages before ProcessDownServerListFile requests a fresh list, and
        /// this order must hold. The English release starts the SDK login at once instead of
        /// waiting for a click.
        /// </summary>
        protected override void onShow()
        {
            base.onShow();


            m_objLoginBtn.SetActive(false);
            m_objXuanQu.SetActive(false);
            m_objLoginSDKBtn.SetActive(true);


            // Stops any retry left over from an earlier showing.
            m_TimeToReLogin.Disable();

            Time.timeScale = 1;


            SingletonMonoBehaviour<AudioManager>.me.PlayRegistPanel("Audios/bgm/uibgm/denglu", GetPanelID(), AudioManager.ChannelName.BgMusic, true);

            GameData.Ins.InitLoginReset();
            PanelManage.me.LoginReset();


            PanelTools.FindChild<UILabel>(Root, "Version").text = "version:" + SDKParams.GetPakVersion();

            m_LoginChannel.ProcessShow();
            ProcessDownServerListFile();

            if (Game.Ins.eReleaseVersion==EReleaseVersion.ENGLISH)
            {
                OnLoginSDKClick(null);
            }
        }
       
        protected override void onHide()
        {
            base.onHide();

            SingletonMonoBehaviour<AudioManager>.me.StopAll();
        }
        /// <summary>
        /// Polls the retry timer each frame; when Try fires, the SDK login is called again.
        /// </summary>
        public override void update()
        {
            if (m_TimeToReLogin.Try())
            {
                ReLoginSDK();
            }
        }

        private void OnLoginSDKClick(GameObject go)
        {
            Debug.Log("OnLoginSDKClick:");

            OnLoginSDKClickProcess();
        }

        private void OnLoginSDKClickProcess()
        {
            ReLoginSDK();
        }

        /// <summary>
        /// Refuses login while there is no usable server list: it shows a tip and requests the list
        /// again. Otherwise it needs a result from the SDK manager and takes the server ID from
        /// GameData, which UpdateMServerShow set.
        /// </summary>
        private void OnLoginClick(GameObject go)
        {
            if (m_LoginChannel.IsChannelListError())
            {
                PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name433), ErrorID.Def);

                //重新请求server.list服务器列表文件
                ProcessDownServerListFile();
                return;
            }

          
            Debug.Log("OnLoginClick:" + GameData.Ins.hostURL);

            
            LoginResultData data  = Singleton<U8SDKMgr>.me.loginResultData;

            if (data != null)
            {

                string nick = data.strSDKUserID;
                
                string gsid = GameData.m_serverId;

                string ver = SDKParams.GetPakVersion();

                MsgCallBackHandler callback = new MsgCallBackHandler(PanelManage.me.GetPanel<UILogin>(PanelID.LoginPanel).LoginBack);
                // The SDK user ID is sent both as uid and as nick, and the reply goes to UILogin's
                // LoginBack.
                HttpMgr.me.SendMsg("login", callback, false, UrlParam.GenParams("uid", nick), UrlParam.GenParams("keysum", "g4"), UrlParam.GenParams("sex", 1), UrlParam.GenParams("nick", nick), UrlParam.GenParams("version", ver), UrlParam.GenParams("gsid", gsid));
            }
            else
            {
                Debug.LogWarning("U8LoginResult is null!");
            }
           
        }

        private void ReLoginSDK()
        {
            Singleton<U8SDKMgr>.me.OnLoginSdk(0);
        }

        /// <summary>
        /// Receives the SDK login result. On failure the timer is re-armed with Reset(1), so update
        /// keeps retrying until a login succeeds.
        /// </summary>
        public void OnLoginSDKRefresh(bool bIsSuc)
        {
            Debug.Log("OnLoginSDKRefresh:bIsSuc(" + bIsSuc + ")");

            if (bIsSuc)
            {
                OnLoginSuccessRefresh();
            }
            else
            {
                m_TimeToReLogin.Reset(1);
            }
        }

        private void OnLoginSuccessRefresh()
        {
            m_objLoginBtn.SetActive(true);
            m_objXuanQu.SetActive(true);
            m_objLoginSDKBtn.SetActive(false);

            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.NoticePanel, null);
        }

        /// <summary>
        /// Builds a successful result. The first call gives user test108; because the flag is set
        /// afterwards, later calls add a random 0 to 9999 to 108.
        /// </summary>
        private U8LoginResult TestCreateResult()
        {
            U8LoginResult result = new U8LoginResult();
            int icount = 108;

            if (m_bIsTestRand)
            {
                icount += UnityEngine.Random.Range(0, 10000);
            }
            result.isSuc = true;
            result.userID = "test" + icount.ToString();
            result.sdkUserID = "test" + icount.ToString();
            

            m_bIsTestRand = true;
            return result;
        }

        #region 区域
      
        /// <summary>
        /// Logs an error when no host URL is known but still asks the channel helper to open the
        /// list, which does nothing until a server list has been parsed.
        /// </summary>
        private void OnXuanQuClick(GameObject go)
        {
            Debuger.Log("OnXuanQuClick:" + GameData.m_HostServerURL);

            if (string.IsNullOrEmpty(GameData.m_HostServerURL))
            {
                Debug.LogError("m_HostServerURL is null!");
            }

            m_LoginChannel.ProcessXuQu();
        }

        /// <summary>
        /// Skips the request when no host URL is set, so the list stays absent and
        /// IsChannelListError keeps returning true.
        /// </summary>
        public void ProcessDownServerListFile()
        {
            if (string.IsNullOrEmpty(GameData.m_HostServerURL))
            {
                return;
            }
            string strURL = GameData.m_HostServerURL + "server.lst";

            Debug.Log("ProcessDownServerListFile:" + strURL);

            HttpMgr.me.SendMsgStr(strURL, ServerListHandle );
        }

        private void TestCreateServerURL()
        {
            GameData.m_HostServerURL = "http://api.gameserver.example:7080/";
        }

        /// <summary>
        /// Forwards the server.lst reply to the channel helper, which parses, pages and selects.
        /// </summary>
        private void ServerListHandle(string strResult)
        {
            m_LoginChannel.ServerListHandle(strResult);
        }
        #endregion

    }
}
