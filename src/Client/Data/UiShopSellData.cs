/*
 * Caches the bag items of item type 3 that the sell panel offers, and totals their coin value.
 * CanSell and GetAllCanSell refetch the cache, while GetCoinSum and Clear only use it, so one of
 * the former must run before the sum.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Net;
using Client.Data;
using DataMgr;
using Common;

/// <summary>
/// 物品出售的数据
/// </summary>
namespace Client.Data
{
    public class UiShopSellData : Singleton<UiShopSellData>
    {
        private List<Item> pList = new List<Item>();//可出卖列表
        //获得可出卖列表
        private List<Item> GetPList()
        {
            if (pList.Count != 0)
            {
                pList.Clear();
            }
            pList = Singleton<UiBagData>.me.GetAllItemsByItemType(3);

            return pList;
        }
        //获得可出卖物品
        public List<Item> GetAllCanSell()
        {
            return GetPList();
        }
        //是否可以显示出卖界面
        public bool CanSell()
        {
            if (GetPList().Count > 0)
            {
                return true;
            }
            return false;
        }
        //获得所有可获得的金币数
        public int GetCoinSum()
        {
            // Each entry counts SellCoin times its stack size, e.g. 10 coins times 3 gives 30.
            return pList.Sum(i => i.item.SellCoin * i.count);//加上了数量
        }

        public void Clear()
        {
            pList.Clear();
        }
    }
}
