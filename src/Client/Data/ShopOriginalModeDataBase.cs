/*
 * Base for refreshable original-mode shops. Subclasses supply tip text, a refresh request, a
 * refresh cost row, a refresh-ticket count and an icon name. nextRefTime formats the next
 * scheduled refresh from the refresh-time table. ArenaOnlineShopPanelData is one such shop: it is
 * paid in GloryCoin and uses glory endpoints. It opens once the team level is reached and
 * cross-arena data exists, and that result is cached. Its red point shows when a refresh is due or
 * a glory rank reward can be claimed.
 */
using System;
using Client;
using DataMgr;
using Net;
using UI;


namespace Client.Data
{
    public abstract class ShopOriginalModeDataBase : ShopDataBase
    {
        /// <summary>
        /// 小时刷新的次数
        /// </summary>
        public int ShuaxinCount;

        public int juanShuaXinCount;
        public override void setShopMode()
        {
            mShopMode = ShopMode.OriginalMode;
        }
        /// <summary>
        /// 提示文本
        /// </summary>
        /// <returns></returns>
        public abstract string getTiShi();
        /// <summary>
        /// 刷新商店
        /// </summary>
        /// <param name="refShopBack"></param>
        public abstract void refShopItemsData(MsgCallBackHandler refShopBack);
        /// <summary>
        /// 刷新的货币消耗数据
        /// </summary>
        /// <returns></returns>
        public abstract SystemRefreshCostData getCurrencyType();
        /// <summary>
        /// 刷新卷数量
        /// </summary>
        /// <returns></returns>
        public abstract int getPropCount();
        /// <summary>
        /// 刷新卷图标
        /// </summary>
        /// <returns></returns>
        public abstract string getIconShuaName();

        /// <summary>
        /// Compares only the hour of the server time with the hour of each scheduled entry, in
        /// stored order. The first later entry is formatted with Name1212's sibling string
        /// Name1211; if none is later, the first entry is formatted with Name1212. Example: with
        /// ["09:00","12:00","21:00"] at hour 12, the result is "21:00"; at hour 22 it is "09:00".
        /// Minutes are ignored, so "12:45" is skipped at 12:30.
        /// </summary>
        public string nextRefTime()
        {
            SystemRefreshTime data = getRefTime();
            if (data != null)
            {
                // Formatting as HH:mm:ss lets the hour be split off as a 0–23 integer.
                DateTime serverTime = Utils.GetTime(Singleton<ServerTime>.me.serverTime.ToString());
                string s = string.Format("{0:HH:mm:ss}", serverTime);
                int currentReftime = int.Parse(s.Split(':')[0]);
                string[] array = data.Time;
                for (int i = 0; i < array.Length; i++)
                {
                    int time = int.Parse(array[i].Split(':')[0]);
                    if (currentReftime < time)
                    {
                        return string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1211), array[i]);
                    }
                }
                return string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1212), array[0]);
            }
            // Shops without a schedule, where getRefTime returns null, get an empty string.
            return string.Empty;
        }
    }

    public class ArenaOnlineShopPanelData : ShopOriginalModeDataBase
    {
        public override void Init()
        {
            SetShopType(NewShopType.ArenaOnline);
            currencyType = CurrencyType.GloryCoin;
            base.Init();
        }

        public override string getShopDesc()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name1409);
        }

        public override string getShopName()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name1408);
        }

        public override string getTiShi()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name1411);
        }


        public override void getNetItemsData(MsgCallBackHandler openShop)
        {
            HttpMgr.me.SendMsg("glory/open", openShop, false);
        }

        public override void refShopItemsData(MsgCallBackHandler refShopBack)
        {
            HttpMgr.me.SendMsg("glory/refresh", refShopBack, false);
        }

        public override void buyShopItem(MsgCallBackHandler buyItemBack, int index)
        {
            HttpMgr.me.SendMsg("glory/buy", buyItemBack, false, UrlParam.GenParams("addr", index));
        }
        public override void buyCJShopItem(MsgCallBackHandler buyItemBack,int index)
        {
            // The reward id is sent as itemid, and the reply goes to the caller's handler.
            HttpMgr.me.SendMsg("glory/reward", buyItemBack, false, UrlParam.GenParams("itemid", index));
        }

        public override SystemRefreshTime getRefTime()
        {
            return Singleton<Table<SystemRefreshTime>>.me.GetById(11);
        }

        public override bool IsOpen()
        {
            // A true result is cached, so it is not rechecked. A false result is recomputed on
            // each call.
            if (isOpen)
            {
                return isOpen;
            }
            SystemUnlockData tablebyid = Singleton<Table<SystemUnlockData>>.me.GetById((int)SystemUnlockType.ArenaOnlie);
            // Both conditions must hold: the level requirement and cross-arena data being present.
            if (Singleton<UserData>.me.player.TeamLevel >= tablebyid.NeedLevel && Singleton<UserData>.me.player.CrossArena != null)
            {
                isOpen = true;
            }
            return isOpen;
        }

        public override Net.Data.Shop getShopData()
        {
            return Singleton<UserData>.me.player.GloryShop;
        }

        public override SystemRefreshCostData getCurrencyType()
        {
            return Singleton<Table<SystemRefreshCostData>>.me.GetById(35);
        }

        public override long getCoin()
        {
            return Singleton<UserData>.me.player.GloryCoin;
        }

        public override int getPropCount()
        {
            return 0;
        }

        public override string getIconShuaName()
        {
            return string.Empty;
        }

        public override bool RedPoint()
        {
            // A refresh that is due takes precedence. The reward check runs only when no refresh
            // is due.
            bool result = IsRefTime();
            if (!result)
            {
                result=this.checkCJRedPoint();
            }
            return result;
        }

        public override bool checkCJRedPoint()
        {
            bool result = false;
            // Without cross-arena data, a nonzero HistoryTop and the reward bits, no reward counts
            // as claimable.
            if (Singleton<UserData>.me.player.CrossArena != null && Singleton<UserData>.me.player.CrossArena.HistoryTop != 0 && Singleton<UserData>.me.player.CrossArena.GloaryRewardBit != null)
            {
                GloryRewardData[] datas = Singleton<Table<GloryRewardData>>.me.datas;
                if (datas == null)
                {
                    return false;
                }
                for (int i = 0; i < datas.Length; i++)
                {
                    // Reads the glory table directly rather than ShopDataManager.achievements.
                    // Example: with HistoryTop 50, a row with NeedRank 100 and its bit unset is
                    // claimable, while HistoryTop 150 does not qualify for that row.
                    if (datas[i].NeedRank >= Singleton<UserData>.me.player.CrossArena.HistoryTop && !Singleton<UserData>.me.player.CrossArena.GloaryRewardBit.Get(datas[i].Id))
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }
    }
}
