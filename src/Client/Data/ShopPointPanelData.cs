/*
 * Builds and orders the point-shop goods list from the ShopPointData table. Init creates the list,
 * getShopPointDatas refills it with the rows the player's team level unlocks, and getShopPointList
 * hands out that same list object. CompareByShopPoint is a comparison for ShopPointData lists; it
 * ranks items through getCompareSort, which reads per-item purchase counts from
 * player.VIPMallCount.
 */
using Client.Data;
using System.Collections.Generic;
using UI;

namespace Client.Data
{
    public class ShopPointPanelData
    {

        /// <summary>
        /// 积分商店
        /// </summary>
       public ShopPointItem shopPointItem;

        private List<ShopPointData> m_ShopPointDatas;

        public ShopPointPanelData()
        {
            
        }

        public void Init()
        {
            m_ShopPointDatas = new List<ShopPointData>();
        }

        public List<ShopPointData> getShopPointList()
        {
            return m_ShopPointDatas;
        }

        /// <summary>
        /// Init must run first, since the list is only created there; each call clears the list and
        /// rebuilds it.
        /// </summary>
        public void getShopPointDatas()
        {
            m_ShopPointDatas.Clear();
            ShopPointData[] vipShopDatas = Singleton<Table<ShopPointData>>.me.datas;
            for (int i = 0; i < vipShopDatas.Length; i++)
            {
                if (Singleton<UserData>.me.player.TeamLevel >= vipShopDatas[i].NeedLevel)
                {
                    m_ShopPointDatas.Add(vipShopDatas[i]);
                }
            }
            
        }

        /// <summary>
        /// 按顺序排列
        /// </summary>
        public int CompareByShopPoint(ShopPointData x, ShopPointData y)
        {
            // Sorts by key, highest first: limited items still in stock come first (higher Id
            // first), then unlimited ones (key -50, ties broken by higher Id first), then sold-out
            // ones (key 0 remapped to -999). E.g. x is limited with Id 5 and stock, y is
            // unlimited: -50.CompareTo(5) is negative, so x comes first.
            int xSort = getCompareSort(x);
            int ySort = getCompareSort(y);
           
            xSort = xSort == 0 ? -999 : xSort; //限购已达上限的设置一个负数
            ySort = ySort == 0 ? -999 : ySort;

            if (xSort == ySort && xSort == -50)
            {
                return  y.Id.CompareTo(x.Id);
            }
            return ySort.CompareTo(xSort);
        }

        /// <summary>
        /// 获取对应id剩余购买数量
        /// </summary>
        /// <param name="spdata"></param>
        /// <returns></returns>
        public int getNetLimitCount(ShopPointData spdata)
        {
            if (spdata.LimitType == 0)
            {
                return -50;//返回一个较大的负数表示不限购
            }
            //判断被购买过，且没有被限购
            int ibuyCount = 0;
            Dictionary<int, int> buyCount = Singleton<UserData>.me.player.VIPMallCount;
            // With no purchase record the full LimitCount remains, and a missing Id leaves
            // ibuyCount at 0. E.g. LimitCount 5 with 2 bought gives 3.
            if (buyCount == null) return spdata.LimitCount;
            buyCount.TryGetValue(spdata.Id, out ibuyCount);
            return spdata.LimitCount - ibuyCount;
        }

        /// <summary>
        /// 获取对应物品的返回值
        /// </summary>
        public int getCompareSort(ShopPointData spdata)
        {
            if (spdata.LimitType == 0)
            {
                return -50;//返回一个较大的负数表示不限购
            }

            //判断被购买过，且没有被限购
            int ibuyCount = 0;
            Dictionary<int, int> buyCount = Singleton<UserData>.me.player.VIPMallCount;
            if (buyCount == null) return spdata.Id;
            buyCount.TryGetValue(spdata.Id , out ibuyCount);
            int netCount = spdata.LimitCount - ibuyCount;
            // Only a remaining count of exactly zero marks an item as sold out; any other count,
            // negative included, keeps the Id as the key.
            return  netCount == 0 ? 0 : spdata.Id;
        }
    }
}
