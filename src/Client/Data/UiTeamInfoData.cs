/*
 * Handles changes to the player's nickname and avatar. A typed nickname is checked on the client,
 * then each change goes to the server through HttpMgr. When the reply comes back, the returned
 * value is written into the shared UserData player and the team info and main panels are
 * refreshed. The avatar choices come from the owned cards, so each choice's id is a card id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DataMgr;
using Random = UnityEngine.Random;
using UI;
using Net.Data;
using Net;

namespace Client.Data
{
    public class UiTeamInfoData
    {
        private string NickNew;
        public UiTeamInfoData()
        { }

        public void Init()
        {
            if (string.IsNullOrEmpty(NickNew))
            { }
        }

        #region 随机名
        /// <summary>
        /// Checks run in order: the default-name string, illegal characters, then a nickname equal
        /// to the player's Uid. The request is only sent when all three pass.
        /// </summary>
        public void ChangeNickConfirm(string _nick)
        {
            // This lookup runs before any check, even when the default-name check is the one that
            // rejects the nickname.
            bool hasUnlawChar = DataManager.getLabourData().IsUnlawCharacter(_nick);

            if(_nick== Singleton<StringManager>.me.GetById(StringIndex.Name163))
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name14), 2);
                return;
            }
            else if (hasUnlawChar== true)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name15), 2);
                return;
            }
            else if(_nick== Singleton<UserData>.me.player.Uid)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name733), 2);
                return;
            }
            // The typed nickname is sent as the "nick" parameter, and
            // onTeamChangeNickConfirmHandle handles the reply.
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("changenick", onTeamChangeNickConfirmHandle,false, UrlParam.GenParams("nick", _nick));
        }

        /// <summary>
        /// Stores the nickname the server returns, not the one that was typed, then closes the name
        /// panel.
        /// </summary>
        void onTeamChangeNickConfirmHandle(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                // If several nickname messages arrive, the last one wins. If none arrives, the
                // nickname stays the same, but the panel is still refreshed and closed.
                if (listData[i].MsgId == System.Convert.ToInt32(MsgId.ACK_RAND_NICK))
                {
                    RandNick itemData = MsgJson.JsonDeserializeObject<RandNick>(listData[i].Data);
                    Singleton<UserData>.me.player.User.Nick = itemData.Nick;
                }
            }

            UiTeamInfo uiTeamInfo = PanelManage.me.GetPanel<UiTeamInfo>(PanelID.TeamInfoPanel);
            uiTeamInfo.UpdateNick();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.TeamNameRandomPanel, null,true);
        }





        #endregion

        #region 随机头像
        public void ChangeHead(int id)
        {
            // onTeamHeadHandle handles the reply, which contains the value that is stored.
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("changehead", onTeamHeadHandle,false, UrlParam.GenParams("id", id));
        }

        /// <summary>
        /// Assumes the reply contains the head-portrait message, because the result is read without
        /// a null check.
        /// </summary>
        void onTeamHeadHandle(List<MsgData> listData)
        {
            MsgData msgData = Tools.me.GetSingleData(Net.Convert.MsgId2Int(MsgId.ACK_CHANGE_HEADPORT), listData);
            LabourChangemem itemData = MsgJson.JsonDeserializeObject<LabourChangemem>(msgData.Data);

            // The new avatar comes from the reply's State field, not from the id that was sent.
            Singleton<UserData>.me.player.User.HeadPort = itemData.State;

            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.TeamNameHeadPanel, null,true);
            // UpdateHead refreshes the team info head and the main panel frame. The main panel
            // head itself is refreshed just below.
            UpdateHead();

            UiMain uiMain = PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel);
            uiMain.UpdateHead();
        }



        /// <summary>
        /// Reads nothing from the server and only redraws the panels, so they show whatever
        /// HeadPort already holds.
        /// </summary>
        public void UpdateHead()
        {
            UiTeamInfo uiTeamInfo = PanelManage.me.GetPanel<UiTeamInfo>(PanelID.TeamInfoPanel);
            uiTeamInfo.UpdateHead();

            UiMain uiMain = PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel);
            uiMain.UpdateHeadKuang();

        }

        /// <summary>
        /// Builds one avatar choice per owned card, using the card's id and icon.
        /// </summary>
        public List<HeadListData> GetCanUseHeadList()
        {
            List<HeadListData> list = new List<HeadListData>();
            // An empty card list gives an empty choice list. Entries follow the card list order.
            for (int i = 0; i < CardList.me.cards.Count; i++)
            {
                HeadListData headData = new HeadListData();
                headData.id = CardList.me.cards[i].card.Id;
                // The icon is looked up by the card's table data id and its 2D figure, while the
                // entry id is the owned card's own Id.
                headData.icon = UiCardData.me.GetCardIconName(CardList.me.cards[i].data.Id, CardList.me.cards[i].data.Card2DFigure);
                list.Add(headData);
            }
            return list;
        }
        #endregion

     
    }



    /// <summary>
    /// Holds one avatar choice: the card id that ChangeHead sends, and the icon name shown for it.
    /// </summary>
    public class HeadListData
    {
        public int id;
        public string icon;
    }
}
