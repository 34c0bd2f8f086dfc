/*
 * Runs the name-and-password login screen. It prefills the last used name, sends a login request
 * with the typed name and a digits-only password, and records the name in a saved history. On
 * reply it either starts the card guide or loads the main scene. OnGui captures the current input
 * event so that update can treat the Return key like the login button.
 */
using System;
using System.Collections.Generic;
using Net;
using UnityEngine;
using Client.Data;
using DataMgr;

namespace UI
{
    public class UILogin : PanelBase
    {
        /// <summary>
        /// Set when Return triggers a login and cleared on the Return key-up, so holding the key
        /// does not send repeated requests.
        /// </summary>
        bool IsClick = false;

        UIInput LoginName;
        UIInput KeySum;

        /// <summary>
        /// The latest IMGUI event, saved by OnGui and read in update.
        /// </summary>
        Event evt;

        UITexture m_bgTexture;
        private const PanelID id = PanelID.LoginPanel;

        private GameObject m_objEffect;

        public UILogin()
        {
        }

        public override string GetResPath()
        {
            return "UILogin.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.LoginPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            UIEventListener.Get(PanelTools.FindChild(Root, "loginBtn")).onClick = OnLoginClick;

            m_bgTexture = PanelTools.Find<UITexture>(Root, "DiBan/Zuo");

            LoginName = PanelTools.FindChild(Root, "Login Input").GetComponent<UIInput>();

            KeySum = PanelTools.FindChild(Root, "Password Input").GetComponent<UIInput>();
            // NGUI drops a typed character when onValidate returns '\0', so OnKeySum limits the
            // password field to characters Utils.isInterger accepts.
            KeySum.onValidate = OnKeySum;

            PanelManage.me.LoginAnimLoad(Root);

            SetVisible(false);
        }

        char OnValidata(string text, int charIndex, char addedChar)
        {
            if (Utils.isIntergerOrLetter(addedChar.ToString()))
            {
                return addedChar;
            }
            else
            {
                return '\0';
            }
        }

        char OnKeySum(string text, int charIndex, char addedChar)
        {
            if (Utils.isInterger(addedChar.ToString()))
            {
                return addedChar;
            }
            else
            {
                return '\0';
            }
        }

        public override void OnGui()
        {
            evt = Event.current;
            
        }
        public override void update()
        {
            if (evt != null)
            {
                // A Return press fires OnLoginClick once; later events with Return do nothing
                // until a key-up event clears IsClick.
                if (evt.keyCode == KeyCode.Return)
                {
                    if (!IsClick)
                    {
                        IsClick = true;
                        OnLoginClick(null);
                    }
                    if (evt.type == EventType.KeyUp)
                    {
                        IsClick = false;
                    }
                }
            }
        }

        protected override void onShow()
        {
            base.onShow();
            // Restores the time scale to 1, then resets the background, music, login data and
            // panel state for a fresh login.
            Time.timeScale = 1f;
            Singleton<ResourceManager>.me.SetTexture(m_bgTexture, "UiTexUseCode/Login/1", "1");
            SingletonMonoBehaviour<AudioManager>.me.PlayRegistPanel("Audios/bgm/uibgm/denglu", GetPanelID(), AudioManager.ChannelName.BgMusic, true);
            //重置登录消息数据
            GameData.Ins.InitLoginReset();
            PanelManage.me.LoginReset();

            // Prefills the name field from PlayerPrefs "UserLoginName", which OnLoginClick writes
            // on each attempt.
            LoginName.label.text = PlayerPrefs.GetString("UserLoginName");

            PanelTools.FindChild<UILabel>(Root, "ver").text = "version:" + 1;
        }

        void OnLoginClick(GameObject go)
        {
            // An empty name shows a tip and stops; the password is not checked here.
            if (string.IsNullOrEmpty(LoginName.label.text))
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name611), ErrorID.Def);
                return;
            }

            DataManager.getLoginData().mLoginName = LoginName.label.text;
            DataManager.getLoginData().mKeysum = KeySum.label.text;

            PlayerPrefs.SetString("UserLoginName", LoginName.label.text);
            bool isContinue = false;
            // Keeps a history of distinct names under "UserLoginNameArr". The old array is copied
            // into one a slot larger, and the new name fills the last slot only if it is absent.
            // For example, ["a","b"] with "c" saves ["a","b","c"], while "a" saves the original
            // array unchanged.
            string[] arrLoginName = PlayerPrefsX.GetStringArray("UserLoginNameArr");
            string[] addLoginNameList = new string[arrLoginName.Length + 1];
            for (int i = 0; i < arrLoginName.Length; i++)
            {
                addLoginNameList[i] = arrLoginName[i];
                if (arrLoginName[i] == LoginName.label.text)
                {
                    isContinue = true;
                }
            }
            if (!isContinue)
            {
                addLoginNameList[addLoginNameList.Length - 1] = LoginName.label.text;
            }
            PlayerPrefsX.SetStringArray("UserLoginNameArr", isContinue ? arrLoginName : addLoginNameList);
            login();
        }




        public void login()
        {
            Debug.Log("login:" + GameData.Ins.hostURL);

            string gsid = GameData.m_serverId;
            string clientVersion = SDKParams.GetPakVersion();

            // Sends the typed name as both uid and nick, with sex fixed at 1, the package version
            // and the current server id.
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("login", LoginBack, false
            , UrlParam.GenParams("uid", LoginName.label.text)
            , UrlParam.GenParams("keysum", KeySum.label.text)
            , UrlParam.GenParams("sex", 1)
            , UrlParam.GenParams("nick", LoginName.label.text)
            , UrlParam.GenParams("version", clientVersion)
            , UrlParam.GenParams("gsid", gsid));
        }

        public void LoginBack(List<MsgData> allData)
        {

            // Hides every panel before either the guide or the main scene takes over.
            PanelManage.me.HideAll();


            PlayerPrefs.SetString("version", Singleton<Client.Data.UserData>.me.player.Version);

            // If the ShowCard guide starts, it takes over and the main scene is not loaded here.
            if (Singleton<GuideManager>.me.StartGuide(GuideType.ShowCard, null, null))
            {
                return;
            }

            string id = Singleton<Client.Data.UserData>.me.player.User.Uid;
            string nick = Singleton<Client.Data.UserData>.me.player.User.Nick;
            // When the guide step count is 1 and the uid equals the nick, onLoadComplete is stored
            // in Game.Ins.m_SceneLoadCompleteAct, and it forwards to GuideManager.onLoadComplete.
            if (Singleton<GuideManager>.me.stepCount == 1 && id == nick)
            {
                Game.Ins.m_SceneLoadCompleteAct = onLoadComplete;
            }

            DataManager.getMineData().SendGetMineData(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.MainPanel, GameData.MainSceneName);
        }

        private void onLoadComplete()
        {
            Singleton<GuideManager>.me.onLoadComplete();
        }

        protected override void onHide()
        {
            base.onHide();

            // Stops all audio and releases the background texture that onShow loaded.
            SingletonMonoBehaviour<AudioManager>.me.StopAll();
            m_bgTexture.mainTexture = null;
            Singleton<ResourcesPoolMgr>.me.UnloadBgTexture();
        }

        /// <summary>
        /// 动画
        /// </summary>
        private void LoginAnimLoad()
        {
            GameObject obj = null;
            string resName = "LoginAnim";
            // With bundles enabled, the prefab comes from ResourceDownManager and has its
            // materials reset; otherwise it loads from Resources under "UIPrefab/". Either way, an
            // instance is parented under Root.
            if (ResourceLoadConfig.IsUseBundle() == true)
            {
                SimpleResource res = Singleton<ResourceDownManager>.me.getResource(ResourceLoadType.Simple, resName) as SimpleResource;

                obj = res.mainData as GameObject;
                ParameterDef.SetGameOjbectMaterialsReset(obj);
            }
            else
            {
                obj = Resources.Load<GameObject>("UIPrefab/" + resName);
            }
            PanelTools.AddChildGameObject(Root, GameObject.Instantiate(obj));
        }

    }
}
