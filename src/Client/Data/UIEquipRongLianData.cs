/*
 * Holds a shop refresh counter, a refresh time string and a ShopItem, with empty Init and OpenSHop
 * hooks and a CalcTime check that returns false. Its server handler redraws the shop panel's item
 * list when the player's SmeltShop data is present.
 */
using System.Collections.Generic;
using DataMgr;
using Client.Data;
using UnityEngine;
using UI;
using Net;
namespace Client.Data
{
    public class UIEquipRongLianData
    {
        public const int SYSTEM_REF_ID = 23;

        /*
         * 刷新价格，每次刷新的时候该值增加，刷新完毕恢复初始值
         * */
        public int ShopRefValue;
        /// <summary>
        /// 本商店刷新时间
        /// </summary>
        public string RefreshTime;
        public ShopItem item;
        public void Init()
        {

        }
        public void OpenSHop()
        {
           
        }
        //计算是否需要刷新时间
        public bool CalcTime()
        {
            // No elapsed-time check is made, so callers never get a refresh request.
            return false;
        }
        #region 服务器
        void onShopOpenHandler(List<MsgData> listData)
        {
            // The panel is looked up before the null check, and listData is ignored: the redraw
            // reads the player's SmeltShop directly.
            UIShopManager UiMShop = PanelManage.me.GetPanel<UIShopManager>(PanelID.ShopPanel);
            if (Singleton<UserData>.me.player.SmeltShop != null)
            {
                UiMShop.mShowShop.ClearItems();
                UiMShop.mShowShop.UpdateUiFromShop();
            }
        }
        #endregion
    }
}
