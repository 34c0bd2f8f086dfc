using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The first screen of the China login (prefab UiChinaLoginSelect): log in with a phone
    /// account, make one, or play as a guest. m_cnAccountType tells the create screen which of
    /// its forms to show (1 new account from here).
    /// </summary>
    public class UIChinalMain : PanelBase
    {
        public override string GetResPath()
        {
            return "UiChinaLoginSelect.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ChinaMainPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            UIEventListener.Get(PanelTools.FindChild(Root, "Login")).onClick = OnLoginClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "Register")).onClick = OnRegisterClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "Guest")).onClick = OnGuestClick;
            PanelManage.me.LoginAnimLoad(Root);
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            GameData.Ins.m_cnAccountType = 0;
        }

        private void OnLoginClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChinaLoginPanel, null);
            SetVisible(false);
        }

        private void OnRegisterClick(GameObject go)
        {
            GameData.Ins.m_cnAccountType = 1;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChinaRegisterPanel, null);
            SetVisible(false);
        }

        /// <summary>A guest who played on this device before goes on with that account.</summary>
        private void OnGuestClick(GameObject go)
        {
            if (PlayerPrefs.HasKey(SDKParams.PLAYER_LOGIN_GUID_TAG) && PlayerPrefs.GetString(SDKParams.PLAYER_GUEST_LOGIN_TAG) != "1")
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChinaGuestPanel, null);
                SetVisible(false);
                return;
            }
            SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsgStr(SDKParams.CN_HOST + SDKParams.CN_LOGIN_GUEST_URL, OnGuestHandle, false, "get", new Net.UrlParam[]
            {
                Net.UrlParam.GenParams("device", Utils.ToBase64(SystemInfo.deviceModel)),
                Net.UrlParam.GenParams("os", Utils.ToBase64(SystemInfo.operatingSystem))
            });
        }

        private void OnGuestHandle(string result)
        {
            LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(result);
            if (jsonData["Id"].ToString() == "0")
            {
                Singleton<ErrorManager>.me.LonginSystemHandler(result);
                return;
            }
            KeepAccount(jsonData);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChinaGuestPanel, null);
            SetVisible(false);
        }

        /// <summary>
        /// Keeps the account the account server answered with (its Id, GUID, Key and LoginTime);
        /// the server list logs in with it.
        /// </summary>
        public static void KeepAccount(LitJson.JsonData jsonData)
        {
            PlayerPrefs.SetString(SDKParams.PLAYER_GUEST_LOGIN_TAG, jsonData["Id"].ToString());
            PlayerPrefs.SetString(SDKParams.PLAYER_LOGIN_GUID_TAG, jsonData["GUID"].ToString());
            PlayerPrefs.SetString(SDKParams.PLAYER_LOGIN_KEY_TAG, jsonData["Key"].ToString());
            PlayerPrefs.SetString(SDKParams.PLAYER_LOGIN_TIMESTAMP_TAG, jsonData["LoginTime"].ToString());
        }
    }
}
