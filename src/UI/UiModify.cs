/*
 * Nickname editing panel with three buttons wired in Initimp. The first asks for confirmation and
 * submits the typed nick once the prompt closes, the second hides the panel, and the third fills
 * in a random nick for the player's sex. Each show reloads the current nick and sets the length
 * limit for the release version. It also installs a filter that lets only letters, digits and
 * Chinese characters into the input.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class UiModify : PanelBase
    {
        private UIInput mNick;
        private List<GameObject> mBtnList;
        private const PanelID id = PanelID.TeamNameRandomPanel;

        public override string GetResPath()
        {
            return "UiModifyNick.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.TeamNameRandomPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            mIsCanEase = true;
            mBtnList = new List<GameObject>();
            mNick = PanelTools.FindChild<UIInput>(Root, "Input");
            // Buttons Button1 to Button3 are stored at indexes 0 to 2, so a button's list index is
            // its number minus one.
            for (int i = 1; i < 4; i++)
            {
                mBtnList.Add(PanelTools.Find(Root, "ModifyTeamBT/Button" + i));
                UIEventListener.Get(mBtnList[i - 1]).onClick = buttonClick;
            }
            SetVisible(false);
        }

        private void buttonClick(GameObject go)
        {
            // The clicked object is mapped back to its list position; index keeps 0 when nothing
            // matches.
            int index = 0;
            for (int i = 0; i < mBtnList.Count; i++)
            {
                if (go == mBtnList[i])
                {
                    index = i;
                }
            }

            switch (index)
            {
                case 0:
                    PanelManage.me.ShowCommonTips_2(StringManager.me.GetById(StringIndex.Name177), ErrorID.Def);
                    // The prompt-close listener is added on each click of this button, and
                    // OnOkHandle removes it when it fires.
                    ObserverEvent.AddEventListener(SLG.eEventType.PormoptCloseMsg, OnOkHandle);
                    break;
                case 1:
                    SetVisible(false);
                    break;
                case 2:
                    // Only the label text changes; nothing is sent until the confirm path runs.
                    mNick.label.text = DataMgr.DataManager.getLoginData().GetRandomNick(Client.Data.UserData.me.player.User.Sex);

                    break;
                default:
                    break;

            }
        }

        void OnOkHandle(ObserverEventArgs args)
        {
            // The prompt-close listener is cleared before the typed label text is passed to
            // ChangeNickConfirm.
            SLG.GlobalEventSet.me.removeEvent(SLG.eEventType.PormoptCloseMsg);
            DataMgr.DataManager.getTeamInfoData().ChangeNickConfirm(mNick.label.text);
        }

        protected override void onShow()
        {
            base.onShow();
            SetName(Client.Data.UserData.me.player.User.Nick);
            // The default limit of 6 is set first so that the version checks below can override
            // it: 15 for Vietnam and 12 for English.
            mNick.characterLimit = 6;
            mNick.onValidate = OnValidation;

            if (Game.Ins.eReleaseVersion == EReleaseVersion.Vietnam)
            {
                mNick.characterLimit = 15;
            }
            if (Game.Ins.eReleaseVersion == EReleaseVersion.ENGLISH)
            {
                mNick.characterLimit = 12;
            }
            if (Game.Ins.eReleaseVersion == EReleaseVersion.THAILAND)
            {
                // Index 2 is Button3, the random-nick button, which is hidden for this version.
                mBtnList[2].SetActive(false);
            }
        }

        /// <summary>
        /// Used as the UIInput onValidate filter: returning the character accepts it, and returning
        /// '\0' drops it from the input.
        /// </summary>
        private char OnValidation(string text, int charIndex, char addedChar)
        {
            //支持中文 
            if (Utils.isIntergerOrLetter(addedChar.ToString()) || Utils.HasChinese(addedChar.ToString()))
            {
                return addedChar;
            }
            return '\0';

        }

        public void SetName(string name)
        {
            mNick.label.text = name;

        }

       
    }
}
