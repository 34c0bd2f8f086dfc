/*
 * Keeps the main screen's short chat preview and the player's world, labour and system channel
 * switches. Init must run first: it creates chatList and loads the switches from PlayerPrefs. Each
 * switch stays true when no key is stored. UpdateChatListData merges the enabled channels into
 * chatList, sorts it and trims it to four entries, then asks the main panel to redraw its chat.
 */
using System.Collections.Generic;
using Common;
using Net.Data;
using DataMgr;
using UI;
using System;
using UnityEngine;
using Net;

namespace Client.Data
{
    public class UiMainData
    {
        public bool IfCoinSure = false;
        public bool IfVigourSure = false;
        public bool isShowWorld = true;
        public bool isShowLabour = true;
        public bool isShowSystem = true;
        public Action isUpdate;

        public List<ChatData> chatList;
        public void Init()
        {
            chatList = new List<ChatData>();
            GetSystemSet();
        }

        public void GetSystemSet()
        {
            // A stored 1 turns a channel on and any other stored value turns it off. A missing key
            // leaves the field as it is.
            if (PlayerPrefs.HasKey("world"))
                isShowWorld = PlayerPrefs.GetInt("world") == 1;
            if (PlayerPrefs.HasKey("labour"))
                isShowLabour = PlayerPrefs.GetInt("labour") == 1;
            if (PlayerPrefs.HasKey("system"))
                isShowSystem = PlayerPrefs.GetInt("system") == 1;
        }
        /// <summary>
        /// Counts calls to UpdateChatListData and stops rising at 2.
        /// </summary>
        int num = 0;

        public void UpdateChatListData(ChatData[] worldData,ChatData[] labourData,List<ChatData> mMainSystemChatList)
        {
            // The first two calls after construction return here without touching chatList. From
            // the third call on, the merge runs.
            if(num < 2)
            {
                num++;
                return;
            }
            // Returns when both arrays are empty and the chat data manager's own system list is
            // empty.
            if (worldData.Length == 0 && labourData.Length == 0 && DataManager.getChatData().mMainSystemChatList.Count == 0)
            {
                return;
            }
            if (isShowWorld)
                chatList.AddRange(worldData);
            if (isShowLabour)
                chatList.AddRange(labourData);
            if (isShowSystem)
                chatList.AddRange(mMainSystemChatList);
            chatList.Sort(Utils.CompareChatByTime);

            // Trims from the front so the last four entries in sorted order remain. With 7
            // entries, RemoveRange(0, 3) drops the first three.
            if (chatList.Count > 4)
            {
                chatList.RemoveRange(0, chatList.Count - 4);
            }

            // The system list passed in is emptied after its messages are merged, so the next call
            // does not append them again. The world and labour arrays are left as they are.
            mMainSystemChatList.Clear();
            PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).UpdateChat();
        }
    }
}
