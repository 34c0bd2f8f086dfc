/*
 * Shows looping broadcast notices one at a time on the TV panel. Reload turns server LoopNotify
 * entries into TvItemData with countdowns. Each showNotice call shows the first entry whose time
 * window holds the server time and whose countdown is zero. The same call counts every entry down
 * at most once per unscaled second.
 */
using UnityEngine;
using DataMgr;
using Net.Data;
using UI;
using System;
using System.Collections.Generic;

namespace Client.Data
{
    public class TvItemData
    {
        public DateTime StartTime;//开始时间
        public DateTime EndTime;//结束时间

        public int Interval;//时间间隔
        public int CountTime;//倒计时（每秒递减）
        public bool IsRuning;//是否正在播放
        public string Desc;//描述

    }

    public class UiTVData
    {
        private UiTvPanel m_tvPanel;
        private List<TvItemData> m_playList = new List<TvItemData>();
        /// <summary>
        /// Starts at zero, so the first call steps the countdown as soon as a second has passed
        /// since startup.
        /// </summary>
        private float m_time;

        public UiTVData()
        {

        }

        void SetTVPanel()
        {
            if (m_tvPanel == null)
            {
                m_tvPanel = PanelManage.me.GetPanel<UiTvPanel>(PanelID.TvPanel);
            }

        }

        public void Reload(Net.Data.LoopNotify[] m_datas)
        {
            m_playList.Clear();
            for (int i = 0; i < m_datas.Length; i++)
            {
                TvItemData natPlayTemp = new TvItemData();
                // The first showing waits 60 steps after Reload, not a full interval.
                natPlayTemp.CountTime = 60;
                // Multiplied by 60 to give one-second countdown steps; 5 becomes 300.
                natPlayTemp.Interval = m_datas[i].Interval * 60;
                natPlayTemp.StartTime = Utils.GetTime(m_datas[i].StartTime.ToString());
                natPlayTemp.EndTime = Utils.GetTime(m_datas[i].EndTime.ToString());
                natPlayTemp.Desc = m_datas[i].Content;
                natPlayTemp.IsRuning = false;
                m_playList.Add(natPlayTemp);
                Debuger.Log("TV Add " + natPlayTemp.Desc + " S " + natPlayTemp.StartTime.ToString() + " E " + natPlayTemp.EndTime.ToString());
            }

        }

        public void showNotice()
        {
            SetTVPanel();
            //获取当前时间
            DateTime m_now = Utils.GetTime(Singleton<ServerTime>.me.serverTime.ToString());
            // ToArray copies references, so changes through this array update the entries in
            // m_playList.
            TvItemData[] m_TvItemArray = m_playList.ToArray();

            for (int i = 0; i < m_TvItemArray.Length; i++)
            {

                TvItemData natPlayTemp = m_TvItemArray[i];


                TimeSpan ts1 = m_now.Subtract(natPlayTemp.StartTime);
                TimeSpan ts2 = natPlayTemp.EndTime.Subtract(m_now);

                // Both spans are non-negative only while StartTime <= now <= EndTime, with both
                // ends inside.
                if (ts1.Ticks >= 0 && ts2.Ticks >= 0)
                {
                    if (m_TvItemArray[i].IsRuning == true)
                    {
                        // A running entry inside its window ends the scan, so no later entry can
                        // start.
                        break;
                    }
                    else if (m_TvItemArray[i].CountTime == 0)
                    {
                        // The countdown is reloaded with the full interval before the panel gets
                        // the entry.
                        m_TvItemArray[i].IsRuning = true;
                        m_TvItemArray[i].CountTime = m_TvItemArray[i].Interval;
                        //显示TV
                        m_tvPanel.showCommonNotice(m_TvItemArray[i].Desc, m_TvItemArray[i]);
                        break;
                    }
                }
            }

            //每秒递减一次倒计时
            if (UnityEngine.Time.unscaledTime - m_time >= 1.0f)
            {
                m_time = Time.unscaledTime;
                // Every entry counts down, even outside its window, and stops at zero.
                for (int i = 0; i < m_TvItemArray.Length; i++)
                {
                    if (m_TvItemArray[i].CountTime <= 0)
                    {
                        m_TvItemArray[i].CountTime = 0;
                    }
                    else
                    {
                        m_TvItemArray[i].CountTime--;
                    }
                }
            }
        }

    }
}
