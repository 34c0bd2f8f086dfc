/*
 * Phone login. onShow prefills both inputs from PlayerPrefs, and OnLoginClick checks them and
 * sends them to the account server with the Base64 device model and OS. OnLoginHandle accepts only
 * a reply whose Id is "1": KeepAccount stores the account, the phone and password are saved and
 * the server list opens. Any other reply goes to ErrorManager and the panel stays open. The
 * remaining buttons set m_cnAccountType for the create screen or return to the China main panel.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The phone login of the China release (prefab UiChinaLoginMain): phone and password go to
    /// the account server; its answer (GUID, Key, LoginTime) is kept as the create screen keeps
    /// it and the server list opens. Forgotten password (3) and new account (4) open the create
    /// screen in that form.
    /// </summary>
    public class UIChinalLogin : PanelBase
    {
        private UIInput _phoneText;

        private UIInput _pwdText;

        public override string GetResPath()
        {
            return "UiChinaLoginMain.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ChinaLoginPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            UIEventListener.Get(PanelTools.FindChild(Root, "QueRen")).onClick = OnLoginClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "QuXiao")).onClick = OnCancleClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "ForgetPwd")).onClick = OnForgetPwdClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "Register")).onClick = OnRegisterClick;
            _phoneText = PanelTools.Find<UIInput>(Root, "PhoneNumber/Phone/Input");
            _pwdText = PanelTools.Find<UIInput>(Root, "PassWord/Input");
            PanelManage.me.LoginAnimLoad(Root);
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // An empty field means nothing was saved, because GetString returns an empty string
            // for a missing key.
            _phoneText.value = PlayerPrefs.GetString(SDKParams.PLAYER_LOGIN_PHONE_TAG);
            _pwdText.value = PlayerPrefs.GetString(SDKParams.PLAYER_LOGIN_PASS_TAG);
        }

        private void OnLoginClick(GameObject go)
        {
            // The phone is checked first and the password only after it, so at most one tip shows
            // per click and nothing is sent.
            if (string.IsNullOrEmpty(_phoneText.value))
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1171), ErrorID.Def);
                return;
            }
            if (string.IsNullOrEmpty(_pwdText.value))
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1173), ErrorID.Def);
                return;
            }
            SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsgStr(SDKParams.CN_HOST + SDKParams.CN_LOGIN_COMMON_URL, OnLoginHandle, false, "get", new Net.UrlParam[]
            {
                Net.UrlParam.GenParams("phone", _phoneText.value),
                Net.UrlParam.GenParams("pass", _pwdText.value),
                Net.UrlParam.GenParams("device", Utils.ToBase64(SystemInfo.deviceModel)),
                Net.UrlParam.GenParams("os", Utils.ToBase64(SystemInfo.operatingSystem))
            });
        }

        private void OnLoginHandle(string result)
        {
            LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(result);
            // Id is compared as a string. Any value other than "1" counts as failure, and the raw
            // reply is handed to ErrorManager.
            if (jsonData["Id"].ToString() != "1")
            {
                Singleton<ErrorManager>.me.LonginSystemHandler(result);
                return;
            }
            UIChinalMain.KeepAccount(jsonData);
            // Phone and password are saved only after a successful reply, so a failed try does not
            // change what onShow fills in next time.
            PlayerPrefs.SetString(SDKParams.PLAYER_LOGIN_PHONE_TAG, _phoneText.value);
            PlayerPrefs.SetString(SDKParams.PLAYER_LOGIN_PASS_TAG, _pwdText.value);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChinaSelectServerPanel, null);
            SetVisible(false);
        }

        private void OnForgetPwdClick(GameObject go)
        {
            // Set before the switch, so the value is already in GameData when the create screen
            // opens.
            GameData.Ins.m_cnAccountType = 3;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChinaRegisterPanel, null);
            SetVisible(false);
        }

        private void OnRegisterClick(GameObject go)
        {
            GameData.Ins.m_cnAccountType = 4;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChinaRegisterPanel, null);
            SetVisible(false);
        }

        private void OnCancleClick(GameObject go)
        {
            // Cancel returns to the first login screen, which resets m_cnAccountType when it
            // shows.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChinaMainPanel, null);
            SetVisible(false);
        }
    }
}
