/*
 * Holds the guild mining state that the mining panels share: the raw mine array from the network,
 * the display lists built from it, the page cursor and the slave count. UpdateMineDatas turns
 * m_ListMineData into MineItemData entries and pushes them to the main mining panel, and
 * ChangePage leads back into it through SendPageMsg. The info and record panels read m_MineDatas,
 * and the slave panel reads mSlaveDatas and mSlaveNum, so Init must run before any of these lists
 * is touched.
 */
using System;
using System.Collections.Generic;
using UI;
using DataMgr;
using UnityEngine;

namespace Client.Data
{
    public class GuildMiningData
    {
        public const int MAX_ITEM_NUM = 13;
        public const int MAX_SLAVE_NUM = 10;

        public List<MineItemData> m_MineDatas;
        public List<MineItemData> mSlaveDatas;
        public int maxPageIndex = 5;
        public int pageIndex;//当前页
        public int mSlaveNum = 1;//奴隶数
        public int showLabourId;//显示的军团
        private int mUpdateCount = 0;
        
        public Net.Data.MineInLabour[] m_ListMineData;
        /// <summary>
        /// True when the player belongs to no labour; otherwise true only when the shown labour id
        /// equals the player's own.
        /// </summary>
        public bool IsMyLabourMine
        {
            get
            {
                if (Singleton<UserData>.me.player.Labour == null)
                {
                    return true;
                }
                return showLabourId == Singleton<UserData>.me.player.Labour.Id;
            }
        }
        /// <summary>
        /// Once this is true, the slave panel removes its buy button.
        /// </summary>
        public bool IsHaveMaxSlave
        {
            get { return mSlaveNum >= 5; }
        }

        public void Init()
        {
            m_MineDatas = new List<MineItemData>();
            mSlaveDatas = new List<MineItemData>();
        }

        public void UpdateMineDatas()
        {
            // With no network array yet, an array of 1 to 13 null entries is made, because the int
            // overload of Random.Range excludes its upper bound.
            if (m_ListMineData == null)
            {
                int num = UnityEngine.Random.Range(1, 14);
                m_ListMineData = new Net.Data.MineInLabour[num];
            }
            m_MineDatas.Clear();
            for (int i = 0, max = m_ListMineData.Length; i < max; ++i)
            {
                // Null entries are replaced in place with default objects so that Level and CurGet
                // can be read.
                if (m_ListMineData[i] == null)
                {
                    m_ListMineData[i] = new Net.Data.MineInLabour();
                }
                var data = new MineItemData();
                data.level = m_ListMineData[i].Level;
                // fp carries the refresh count. The first push carries 0 and the next carries 1,
                // because the counter is raised only after the panel has been updated.
                data.fp = this.mUpdateCount;
                data.MineralResources = m_ListMineData[i].CurGet;
                m_MineDatas.Add(data);
            }
            PanelManage.me.GetPanel<UiGuildMiningMainPanel>(PanelID.GuildMiningMain).UpdateMiningItem(m_MineDatas);
            mUpdateCount++;
        }

        public void UpdateSlaveListData()
        {
            mSlaveDatas.Clear();
            for (int i = 0, max = 4; i < max; ++i)
            {
                mSlaveDatas.Add(default(MineItemData));
            }
        }

        public string getItemName(int index)
        {
            return string.Empty;
        }

        public void SendGetListData()
        {
            SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("mine/info", NetBackHandle);
        }

         void NetBackHandle(List<Net.MsgData> listData)
        {
            
        }

        public void SendSearchMsg()
        {
            SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("mine/search", NetBackHandle);
        }

        public void ChangePage(bool left)
        {
            // With a single page, nothing moves or refreshes. Otherwise the index wraps: with
            // maxPageIndex 5, going left from 0 gives 4 and going right from 4 gives 0.
            if (maxPageIndex == 1) return;
            if (left)
            {
                pageIndex--;
                if (pageIndex < 0)
                {
                    pageIndex = maxPageIndex - 1;
                }
            }
            else
            {
                pageIndex++;
                if (pageIndex >= maxPageIndex)
                {
                    pageIndex = 0;
                }
            }
            SendPageMsg(pageIndex);
        }

        public void SendPageMsg(int page)
        {
            UpdateMineDatas();
        }

        public void SetDefind()
        {
        }

        public void SendGetSingleMineData()
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.SingleMinePanel);
        }
    }
}
