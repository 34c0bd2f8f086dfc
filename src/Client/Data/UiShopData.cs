/*
 * Works out the ordinary shop's refresh schedule and holds its refresh cost. CalcTime writes the
 * next-refresh text into RefreshTime, which UiShop shows, and reports whether a fixed refresh hour
 * has passed since the shop's last refresh. ShopRefValue is written by the cost code in UiShop and
 * UiShopRef and read before a paid refresh.
 */
using System;
using System.Collections.Generic;
using Client.Data;
using UI;
using Net;
using UnityEngine;
using Common;

namespace Client.Data
{
    public class UiShopData
    {
        public const int SYSTEM_REF_ID = 15;//普通商店刷新
        public int ShopRefValue = 0; //商店刷新使用数量，需要根据次数计算得出
        public string RefreshTime;
        /// <summary>
        /// Refresh hours in ascending order, paired index by index with mTimeStr. CalcTime takes
        /// the first hour above the current one, so the order matters.
        /// </summary>
        int[] mTimeRang = new int[] { 9, 12, 18, 21 };
        string[] mTimeStr = new string[] { "9:00", "12:00", "18:00", "21:00" };

        public UiShopData()
        {
        }

        public void Init()
        {

        }

        //打开商店主界面
        public void OpenSHop()
        {
        }

        //计算时间是否已经到了刷新时间
        public bool CalcTime()
        {
            RefreshTime = null;
            DateTime time = Utils.GetTime(Singleton<ServerTime>.me.serverTime.ToString());
            string Timestr = string.Format("{0:HH:mm:ss}", time);
            string Datestr = time.ToString("yyyy-MM-dd");
            // Only the hour is used; minutes and seconds are ignored.
            int curTime = int.Parse(Timestr.Split(':')[0]);
            for (int i = 0; i < mTimeRang.Length; i++)
            {
                // E.g. at 13:40 the first hour above 13 is 18, so the text ends in 18:00. From
                // 21:00 on no hour is above the current one, and the last pass picks 9:00 with the
                // next-day string.
                if (curTime < mTimeRang[i])
                {
                    RefreshTime = Singleton<StringManager>.me.GetById(StringIndex.Name166) + Singleton<StringManager>.me.GetById(StringIndex.Name167) + mTimeStr[i];
                    break;
                }
                else if ((i == (mTimeRang.Length - 1)))//处理数大的默认到第二天
                {
                    RefreshTime = Singleton<StringManager>.me.GetById(StringIndex.Name166) + Singleton<StringManager>.me.GetById(StringIndex.Name168) + mTimeStr[0];
                }
            }
            DateTime loginTime = Utils.GetTime(Singleton<UserData>.me.player.Shop.LastRefTime.ToString());
            string LoginTimestr = string.Format("{0:HH:mm:ss}", loginTime);
            string LoginDatestr = loginTime.ToString("yyyy-MM-dd");
            int loginTime2 = int.Parse(LoginTimestr.Split(':')[0]);
            for (int i = 0; i < mTimeRang.Length; i++)
            {
                // True when the last refresh was on another day, or earlier today before some
                // refresh hour that has now been reached. E.g. a last refresh at 10:xx and a
                // current time of 12:05 pass at hour 12, while a last refresh at 12:30 and a
                // current time of 17:00 pass none.
                if ((Datestr.Equals(LoginDatestr) && curTime >= mTimeRang[i] && loginTime2 < mTimeRang[i]) || (!Datestr.Equals(LoginDatestr)))
                    return true;
            }
            return false;
        }

        //打开商店主界面
        void onShopOpenHandler(List<MsgData> listData)
        {
            UIShopManager shopManager = PanelManage.me.GetPanel<UIShopManager>(PanelID.ShopPanel);
            if (Singleton<UserData>.me.player.Shop != null)
            {
                shopManager.mShowShop.ClearItems();
                //刷新商店
                shopManager.mShowShop.UpdateUiFromShop();
            }
        }
    }
}
