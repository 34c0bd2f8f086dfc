/*
 * Nickname panel for PanelID.LoginSelectRolePanel. On each show after init, it fills the input
 * with a random nickname from the login data. For the Thailand release the field is left empty and
 * the random button is hidden. Keystrokes are filtered by OnValidation. The confirm button runs
 * local checks and, if they pass, sends a changenick request. The reply handler copies the
 * returned nick into the player, hides the panel and starts the main panel's guide.
 */
using DataMgr;
using System.Collections.Generic;
using UnityEngine;
using Common;
using Net;
using Client.Data;
using Client;
using Net.Data;


namespace UI
{
    public class UiLoginSelectRole : PanelBase
    {
        private const PanelID id = PanelID.LoginSelectRolePanel;
        /// <summary>
        /// 更换一批名字按钮
        /// </summary>
        GameObject m_objSuiJiButton;
        //玩家输入框
        private UIInput input;
  

        public UiLoginSelectRole()
        {

        }

        public override string GetResPath()
        {
            return "LoginSelectRole.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.LoginSelectRolePanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {

            //玩家输入框
            input = PanelTools.FindChild<UIInput>(this.Root, "Input");
            m_objSuiJiButton = PanelTools.FindChild(this.Root, "SuiJiButton");
            UIEventListener.Get(PanelTools.FindChild(this.Root, "QueDingButton")).onClick = OnSureBtnClick;
            UIEventListener.Get(m_objSuiJiButton).onClick = OnRandomBtnClick;
            // UIInput calls onValidate for each typed character and drops the character when the
            // callback returns '\0'.
            input.onValidate = OnValidation;
            this.SetVisible(false);
        }

        protected override void onShow()
        {
            if (isInit == true)
            {
                string pName = string.Empty;
                if (Game.Ins.eReleaseVersion != EReleaseVersion.THAILAND)
                {
                   pName = DataManager.getLoginData().GetRandomNick(DataManager.getLoginData().mRole);
                }
                input.label.text = pName;
                Singleton<GameUIManager>.me.SetTopPanelDepth(Root, 20);

            }
            // This check sits outside the isInit block, so for the Thailand release the random
            // button is hidden on every show.
            if (Game.Ins.eReleaseVersion == EReleaseVersion.THAILAND)
            {
                m_objSuiJiButton.SetActive(false);
            }
        }


        /// <summary>
        /// Accepts a character if Utils treats it as a digit or letter, or if it contains Chinese.
        /// Anything else, for example a space, returns '\0' and is not inserted.
        /// </summary>
        char OnValidation(string text, int charIndex, char addedChar)
        {

            if (Utils.isIntergerOrLetter(addedChar.ToString())||Utils.HasChinese(addedChar.ToString()))
            {
                return addedChar;
            }
            else
            {
                return '\0';
            }
        }


        public void SetName(string name)
        {
            input.label.text = name;
        }

        /// <summary>
        /// The checks run in order, and the first failure shows an error tip and stops: text equal
        /// to string Name163, then text flagged by IsUnlawCharacter, then text equal to the
        /// player's Uid. IsUnlawCharacter is evaluated before any of them, even when an earlier
        /// check rejects the name.
        /// </summary>
        private void OnSureBtnClick(GameObject go)
        {
            Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V9);
            bool bChange = DataManager.getLabourData().IsUnlawCharacter(input.label.text);
            if (input.label.text == StringManager.me.GetById(StringIndex.Name163))
            {
                GameData.Ins.ShowTips(StringManager.me.GetById(StringIndex.Name14), (int)ToolTipType.TIP_ERROR);
                return;
            }
            else if (bChange == true)
            {
                GameData.Ins.ShowTips(StringManager.me.GetById(StringIndex.Name15), (int)ToolTipType.TIP_ERROR);
                return;
            }
            else if (input.label.text == UserData.me.player.Uid)
            {
                GameData.Ins.ShowTips(StringManager.me.GetById(StringIndex.Name733), (int)ToolTipType.TIP_ERROR);
                return;
            }
            else
            {
                ChangeNickConfirm(input.label.text);
            }
        }
        // 登录回调
        void LoginBack(List<MsgData> allData)
        {
            if (!GuideManager.me.StartGuide(GuideType.ShowCard))
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.MainPanel, GameData.MainSceneName, true);
            }
        }

        private void OnRandomBtnClick(GameObject go)
        {
            input.label.text = DataManager.getLoginData().GetRandomNick(DataManager.getLoginData().mRole);
        }
        public void ChangeNickConfirm(string _nick)
        {
            HttpMgr.me.SendMsg("changenick", onTeamChangeNickConfirmHandle, false, UrlParam.GenParams("nick", _nick));
        }
        /// <summary>
        /// Each ACK_RAND_NICK message in the reply overwrites the nick, so with several the last
        /// one wins. With none, the nick stays as it was, yet the panel still hides and the guide
        /// still starts.
        /// </summary>
        void onTeamChangeNickConfirmHandle(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == (int)MsgId.ACK_RAND_NICK)
                {
                    RandNick rn = MsgJson.JsonDeserializeObject<RandNick>(listData[i].Data);
                    UserData.me.player.User.Nick = rn.Nick;
                }
            }
            SetVisible(false);
            PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).showGuide();
            // StartFirstLogin runs only while the guide step count is 2 or lower.
            if (GuideManager.me.stepCount <= 2)
            {
                Singleton<U8SDKMgr>.me.StartFirstLogin(UserData.me.player);
            }
        }
        void onGuideBack()
        {
            PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).showGuide();
        }
    }
}
