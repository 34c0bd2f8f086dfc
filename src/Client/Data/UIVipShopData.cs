/*
 * Decides, when the VIP shop opens, whether to ask the server for a new item list or just redraw
 * the shown shop from stored player data. OpenSHop calls CalcTime, which compares the server time
 * with the player's last VIP shop refresh time by calendar date and hour. A first visit (last
 * refresh time of zero) or a due refresh sends "vshop/open", and its reply handler clears and
 * redraws the shop panel's current shop. Otherwise the shown shop redraws at once. ShopRefValue is
 * the refresh price: UIVipShop writes it and reads it back.
 */
using System;
using System.Collections.Generic;
using UI;
using User = Client.Data.UserData;
using Net;
using Net.Data;

namespace Client.Data
{
    public class UIVipShopData
    {
        public const int SYSTEM_REF_ID = 18;

        /// <summary>
        /// Set by UIVipShop.UpdateNeedCount and read for the refresh label and for the diamond
        /// check before a refresh request.
        /// </summary>
        public int ShopRefValue;
        public string RefreshTime;
        private int[] mTimeRang = new int[] { 9, 12, 18, 21 };
        private string[] mTimeStr = new string[] { "9:00", "12:00", "18:00", "21:00" };
        /// <summary>
        /// The single hour that CalcTime tests for a same-day refresh.
        /// </summary>
        private int nTimeRefresh = 21;

        public UIVipShopData() { }

        public void Init()
        {
        }

        public void OpenSHop()
        {
            bool isUpdate = CalcTime();
            if (Singleton<UserData>.me.player.VIPShop.LastRefTime == 0)	 //	用户首次进来VIP商店
            {
                SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg ("vshop/open", onShopOpenHandler, false, new UrlParam[0]);
            }
            else if (isUpdate)   //跨天或过了刷新时间，直接刷新商店
            {
                SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg ("vshop/open", onShopOpenHandler, false, new UrlParam[0]);
            }
            else
            {
                UIShopManager shop = PanelManage.me.GetPanel<UIShopManager>(PanelID.ShopPanel);
                shop.mShowShop.UpdateUiFromShop();
            }
        }

        /// <summary>
        /// 计算时间
        /// </summary>
        /// <returns></returns>
        public bool CalcTime()
        {
            DateTime time = Utils.GetTime(Singleton<ServerTime>.me.serverTime.ToString());
            string hourandtime = string.Format("{0:HH:mm:ss}", time);
            string currTime = time.ToString("yyyy-MM-dd");
            // Only the hour field is kept, so minutes and seconds never change the result.
            int hourandtimeInt = int.Parse(hourandtime.Split(':')[0]);


            DateTime refreshTime = Utils.GetTime(Singleton<UserData>.me.player.VIPShop.LastRefTime.ToString());
            string hourandtime2 = string.Format("{0:HH:mm:ss}", refreshTime);
            string refreshTime2 = refreshTime.ToString("yyyy-MM-dd");
            int hourandtime2Int = int.Parse(hourandtime2.Split(':')[0]);

            // Example: a last refresh at 20:xx and now 21:xx on the same day gives true, while a
            // last refresh at 21:xx and now 23:xx gives false. Any different calendar day gives
            // true.
            if ((currTime.Equals(refreshTime2) && hourandtimeInt >= nTimeRefresh && hourandtime2Int < nTimeRefresh)
                || !currTime.Equals(refreshTime2))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        private void onShopOpenHandler(List<MsgData> listData)
        {
            UIShopManager shop = PanelManage.me.GetPanel<UIShopManager>(PanelID.ShopPanel);
            // Without VIPShop data there is nothing to draw, so the items are left as they are.
            if (Singleton<UserData>.me.player.VIPShop != null)
            {
                shop.mShowShop.ClearItems();
                shop.mShowShop.UpdateUiFromShop();
            }
        } 
    }
}
