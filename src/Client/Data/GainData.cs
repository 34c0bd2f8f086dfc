/*
 * Answers where an item can be obtained, working from the player's live shop stock in UserData and
 * from static data tables. Most shop checks scan one shop's Items array for an id with stock left.
 * When isequip is set, most of those checks and the instance search also accept the id times ten.
 * CheckHeroFragIns maps the item through drop rows to instances via CheckDropId, drops repeated
 * instance ids and orders the rest with SortInstance. SortInstance calls CheckIsOpen through
 * DataManager.getGainData() to rank instances by whether they are open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Net;
using Client;
using Net.Data;
using UI;
using UnityEngine;
using BattleClient;
using DataMgr;

namespace Client.Data
{
    /// <summary>
    /// 获取途径数据类
    /// </summary>
	public class GainData  
	{  
        /// <summary>
        /// Where the source list was opened from; filled by either SetType overload and set back to
        /// Null by ResetType.
        /// </summary>
        public PanelFromType m_panelType;
        public UiCardData.Tab PanelFromCardTab;
        public PanelID m_panelId;
        /// <summary>
        /// Equip mode: when true, most shop checks and CheckHeroFragIns also match itemid * 10, so
        /// 2051 also matches 20510.
        /// </summary>
        public bool isequip;
        /// <summary>
        /// Set to true by UIGainItem when it shows a MapType 3 instance; ResetType does not clear
        /// it.
        /// </summary>
        public bool isHaveLabourIns;
        /// <summary>
        /// Cleared by ResetType along with the panel-source fields.
        /// </summary>
        public Action<GameObject> act;
        /// <summary>
        /// 不需要排序而放在第一个副本ID
        /// </summary>
        private List<int> specialSortItemIds;

        public GainData()
        {
            // Looked up by CheckisSpecialSort; the ids are fixed here and nothing else in this
            // class adds to them.
            specialSortItemIds = new List<int>()
            {
                9001,9002,9003,9004,
            };
        }

        public void Init()
        {
 
        }

        /// <summary>
        /// Sets all three panel-source fields at once; the panel id falls back to PanelID.Null when
        /// omitted.
        /// </summary>
        public void SetType(PanelFromType m_panelType, UiCardData.Tab PanelFromCardTab,PanelID m_panelId = PanelID.Null)
        {
            this.m_panelType = m_panelType;
            this.PanelFromCardTab = PanelFromCardTab;
            this.m_panelId = m_panelId;
        }

        /// <summary>
        /// Changes only the panel type and leaves the card tab and panel id as they were.
        /// </summary>
        public void SetType(PanelFromType m_panelType)
        {
            this.m_panelType = m_panelType;
        }
        
        /// <summary>
        /// Restores the defaults of the panel-source fields, isequip and act; isHaveLabourIns keeps
        /// its value.
        /// </summary>
        public void ResetType()
        {
            this.m_panelType = PanelFromType.Null;
            this.PanelFromCardTab = UiCardData.Tab.QualityArea;
            m_panelId = PanelID.Null;
            isequip = false;
            act = null;
        }

        /// <summary>
        /// Every entry of _tmpInstanceArr must be an InstanceData, because the result of the as
        /// cast is dereferenced directly. An instance matches when any of its five drop slots
        /// equals dropId.dropid; on a match its id is written into dropId.instanceId before the
        /// add. Returns an empty list when no instance matches.
        /// </summary>
        public List<DropItemProb> CheckDropId(ArrayList _tmpInstanceArr, DropItemProb dropId)
        {
            List<DropItemProb> list = new List<DropItemProb>();
            for (int i = 0; i < _tmpInstanceArr.Count; i++)
            {
                InstanceData data = _tmpInstanceArr[i] as InstanceData;
                if (data.Drop1 == dropId.dropid || data.Drop2 == dropId.dropid || data.Drop3 == dropId.dropid || data.Drop4 == dropId.dropid || data.Drop5 == dropId.dropid)
                {
                    dropId.instanceId = data.Id;
                    list.Add(dropId);
                }
                
            }
            return list;
        }
		
		//检测商店中是否存在
        public bool CheckShopPoint(int itemid)
        {
            // Counts a row only if it sells the item and the team level has reached the row's
            // NeedLevel; NeedLevel 30 at team level 25 does not count.
            ShopPointData[] dataArr = Singleton<Table<ShopPointData>>.me.datas;
            for (int i = 0; i < dataArr.Length; i++)
            {
                if (dataArr[i].CommodityId == itemid && dataArr[i].NeedLevel <= Singleton<UserData>.me.player.TeamLevel)
                {
                    return true;
                }
            }
            return false;
        }
        //检测大海岛商店
        public bool CheckGreatIslandShop(int heroid)
        {
            // A null Seaway shop means false; null slots are skipped, and a slot counts only with
            // Num above zero.
            if (Singleton<UserData>.me.player.Seaway.Shop == null)
            {
                return false;
            }
            for (int i = 0; i < Singleton<UserData>.me.player.Seaway.Shop.Items.Length; i++)
            {
                if (Singleton<UserData>.me.player.Seaway.Shop.Items[i] != null)
                {
                    if (Singleton<UserData>.me.player.Seaway.Shop.Items[i].Id == heroid && Singleton<UserData>.me.player.Seaway.Shop.Items[i].Num > 0)
                    {
                        return true;
                    }
                    if (isequip && Singleton<UserData>.me.player.Seaway.Shop.Items[i].Id == heroid * 10 && Singleton<UserData>.me.player.Seaway.Shop.Items[i].Num > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        //检测装备兑换
        public bool CheckEquipShop(int heroid)
        {
            // The whole check is false until the EquipDecomposeOpen unlock passes.
            if (!Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.EquipDecomposeOpen, false))
            {
                return false;
            }
            SmeltShopData[] dataArr = Singleton<Table<SmeltShopData>>.me.datas;
            for (int i = 0; i < dataArr.Length; i++)
            {
                if (dataArr[i].ItemId == heroid)
                {
                    // Side effect: on a match the exchange panel's type is set to the row Id /
                    // 100, so Id 20315 gives 203.
                    UiEquipRongLianDuiHuanPanel temPanel = PanelManage.me.GetPanel<UiEquipRongLianDuiHuanPanel>(PanelID.EquipRongLianShop);
                    temPanel.type = dataArr[i].Id / 100;
                    return true;
                }
                // This match runs whether or not isequip is set, and the direction is reversed: it
                // accepts rows of Type 101 whose ItemId * 10 equals heroid.
                if (dataArr[i].Type == 101 && dataArr[i].ItemId * 10 == heroid)
                {
                    UiEquipRongLianDuiHuanPanel temPanel = PanelManage.me.GetPanel<UiEquipRongLianDuiHuanPanel>(PanelID.EquipRongLianShop);
                    temPanel.type = dataArr[i].Id / 100;
                    return true;
                }
            }
            return false;
        }
		//检测情报商店
        public bool CheckHeroFragShop(int heroid)
        {
            // Only the Items array is null-checked; player.Shop itself is dereferenced directly,
            // and null slots are skipped.
            if (Singleton<UserData>.me.player.Shop.Items == null)
            {
                return false;
            }
            for (int i = 0; i < Singleton<UserData>.me.player.Shop.Items.Length; i++)
            {
                if (Singleton<UserData>.me.player.Shop.Items[i] != null)
                {
                    if (Singleton<UserData>.me.player.Shop.Items[i].Id == heroid && Singleton<UserData>.me.player.Shop.Items[i].Num > 0)
                    {
                        return true;
                    }
                    if (isequip && Singleton<UserData>.me.player.Shop.Items[i].Id == heroid * 10  && Singleton<UserData>.me.player.Shop.Items[i].Num > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        //检测远达商店
        public bool CheckHeroFragExpdShop(int heroid)
        {
            if (Singleton<UserData>.me.player.ExpdShop.Items != null)
            { 
                // Slots are read without a null check here, so every entry of the array must be
                // non-null.
                for (int i = 0; i < Singleton<UserData>.me.player.ExpdShop.Items.Length; i++)
                {

                    if (Singleton<UserData>.me.player.ExpdShop.Items[i].Id == heroid && Singleton<UserData>.me.player.ExpdShop.Items[i].Num > 0)
                    {
                        return true;
                    }
                    if (isequip && Singleton<UserData>.me.player.ExpdShop.Items[i].Id == heroid * 10 && Singleton<UserData>.me.player.ExpdShop.Items[i].Num > 0)
                    {
                        return true;
                    }

                }
            }
            return false;
        }

        //检测奥普图商店
        public bool CheckTarotShop(int itemid)
        {
            // Both the shop and its Items array are null-guarded before the scan.
            var shop = Singleton<UserData>.me.player.GemShop;
            if (shop != null)
            {
                Net.Data.ShopItem[] items = shop.Items;
                if (items != null)
                {
                    for (int i = 0; i < items.Length; i++)
                    {
                        if (items[i].Id == itemid && items[i].Num > 0)
                        {
                            return true;
                        }
                        if (isequip && items[i].Id == itemid * 10 && items[i].Num > 0)
                        {
                            return true;
                        }
                    }
                } 
            }
            return false;
        }

        //检测竞技场商店
        public bool CheckHeroFragArenaShop(int heroid)
        { 
            // Arena and Arena.Shop are dereferenced directly; only Items is null-checked.
            if (Singleton<UserData>.me.player.Arena.Shop.Items != null)
            {
                for (int i = 0; i < Singleton<UserData>.me.player.Arena.Shop.Items.Length; i++)
                {
                    if (Singleton<UserData>.me.player.Arena.Shop.Items[i].Id == heroid && Singleton<UserData>.me.player.Arena.Shop.Items[i].Num > 0)
                    {
                        return true;
                    }
                    if (isequip && Singleton<UserData>.me.player.Arena.Shop.Items[i].Id == heroid*10 && Singleton<UserData>.me.player.Arena.Shop.Items[i].Num > 0)
                    {
                        return true;
                    }

                }
            }
            return false;
        }
		//检测修行商店
		public bool CheckHeroFragLabourShop(int heroid)
        {
            // A missing labour record or one with Id 0 yields false before its shop is read.
            if (Singleton<UserData>.me.player.Labour == null)
            {
                return false;
            }
            if (Singleton<UserData>.me.player.Labour.Id == 0)
            {
                return false;
            }
            if (Singleton<UserData>.me.player.Labour.Shop.Items != null)
            {
                for (int i = 0; i < Singleton<UserData>.me.player.Labour.Shop.Items.Length; i++)
                {
                    if (Singleton<UserData>.me.player.Labour.Shop.Items[i].Id == heroid && Singleton<UserData>.me.player.Labour.Shop.Items[i].Num > 0)
                    {
                        return true;
                    }

                    if (isequip && Singleton<UserData>.me.player.Labour.Shop.Items[i].Id == heroid*10 && Singleton<UserData>.me.player.Labour.Shop.Items[i].Num> 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
		//检测VIP商店
		public bool CheckHeroFragVipShop(int heroid)
        {
            // Returns false only when the hero button is hidden and the VIP row for the player's
            // level also has ShopVIP other than 1. Either condition alone lets the scan go on.
            if (!PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).m_heroBtn.activeSelf && Singleton<Table<VipData>>.me.GetByStrId(Singleton<UserData>.me.player.Vip, "Level").ShopVIP != 1)
            {
                return false;
            }
            if (Singleton<UserData>.me.player.VIPShop.Items != null)
            {
                for (int i = 0; i < Singleton<UserData>.me.player.VIPShop.Items.Length; i++)
                {
                    if (Singleton<UserData>.me.player.VIPShop.Items[i].Id == heroid && Singleton<UserData>.me.player.VIPShop.Items[i].Num > 0)
                    {
                        return true;
                    }
                    if (isequip && Singleton<UserData>.me.player.VIPShop.Items[i].Id == heroid * 10 && Singleton<UserData>.me.player.VIPShop.Items[i].Num > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool CheckHeroShop(int itemId)
        {
            // Decides from the item's ItemType alone (1 or 10) without reading any shop stock; the
            // row from GetById is dereferenced directly.
            ItemData data = Singleton<Table<ItemData>>.me.GetById(itemId);
            if (data.ItemType == 1 || data.ItemType == 10)
            {
                return true;
            } 
            return false;
        }
        //检测炼金材料
        public bool CheckHeroEnchantingShop(int itemId)
        {
            // True only for ItemType 19; like CheckHeroShop it reads no shop stock.
            ItemData data = Singleton<Table<ItemData>>.me.GetById(itemId);
            if (data.ItemType == 19)
            {
                return true;
            }
            return false;
        }
        public bool CheckCoinRollItem(int heroid)
        {
            // Maps the item to its GroupId and reports whether any coin roll row uses that group
            // as its RollId.
            int groupId = Singleton<Table<ItemData>>.me.GetById(heroid).GroupId;
            ArrayList arr = Singleton<Table<CoinRollItemData>>.me.GetAllData();
            for (int i = 0; i < arr.Count; i++)
            {
                CoinRollItemData data = arr[i] as CoinRollItemData;
                if (data.RollId == groupId)
                {
                    return true;
                }
            }
            return false;
        }
        public bool CheckDiamondRollItem(int heroid)
        {
            // Same group lookup as CheckCoinRollItem, run against the diamond roll table.
            int groupId = Singleton<Table<ItemData>>.me.GetById(heroid).GroupId;
            ArrayList arr = Singleton<Table<DiamonRollItemData>>.me.GetAllData();
            for (int i = 0; i < arr.Count; i++)
            {
                DiamonRollItemData data = arr[i] as DiamonRollItemData;
                if (data.RollId == groupId)
                {
                    return true;
                }
            }
            return false;
        }

        //是不是大海岛
        private bool CheckisSpecialSort(int itemid)
        {
            return specialSortItemIds.Contains(itemid);
        }

        /// <summary>
        /// 检索副本
        /// </summary>
        /// <param name="itemid"></param>
        /// <returns></returns>
        public List<int> CheckHeroFragIns(int itemid)
        {
            //大海岛特殊处理IDkey
            bool isSpecialSort = CheckisSpecialSort(itemid);
            // First pass: collect the drop rows that contain the item.
            ArrayList _tmpDropArr = Singleton<Table<DropItemData>>.me.GetAllData();
            List<DropItemProb> dropId = new List<DropItemProb>();
            for (int i = 0; i < _tmpDropArr.Count; i++)
            {
                DropItemData data = _tmpDropArr[i] as DropItemData; 
                for (int j = 0; j < data.Items.Length; j++)
                {
                    // A row contributes at most one entry, because the first matching slot breaks
                    // out of the inner loop.
                    if (isequip)
                    {
                        // Equip mode accepts the item or item * 10 and takes the probability and
                        // count from that slot.
                        if (data.Items[j] == itemid || data.Items[j] == itemid * 10)
                        {
                            dropId.Add(new DropItemProb(data.Id, 0, data.Probs[j], data.Count[j]));
                            break;
                        }
                    }
                    else
                    {
                        // If the item's own ItemType is 2, every row breaks at its first slot, so
                        // no drops are collected and the method returns an empty list.
                        if (Singleton<Table<ItemData>>.me.GetById(itemid).ItemType == 2)
                        {
                            break;
                        }
                        if (data.Items[j] == itemid)
                        {
                            dropId.Add(new DropItemProb(data.Id, 0, data.Probs[j], data.Count[j]));
                            break;
                        }
                    }
                }
            }
            List<DropItemProb> instanceIdList = new List<DropItemProb>();
            ArrayList _tmpInstanceArr = Singleton<Table<InstanceData>>.me.GetAllData();
            // Second pass: expand each collected drop into the instances whose drop slots
            // reference it.
            for (int i = 0; i < dropId.Count; i++)
            {
                List<DropItemProb> listtem = CheckDropId(_tmpInstanceArr, dropId[i]);
                instanceIdList.AddRange(listtem);
            }
            Debuger.Log("排除相同项前个数"+instanceIdList.Count);
            //根据id排除相同项
            RemoveEqualListItem(instanceIdList);
            // Sorting runs after deduplication, so only the first entry kept for each instance id
            // takes part.
            instanceIdList.Sort(SortInstance);
            Debuger.Log("排除相同项后个数" + instanceIdList.Count);
            // Projects the sorted entries to bare instance ids, keeping their order.
            List<int> allList = new List<int>(); 
            for (int i = 0; i < instanceIdList.Count; i++)
            {
                allList.Add(instanceIdList[i].instanceId);
            }
            return allList;
        }

        //这里用是特殊副本
        private static int SortInstance(DropItemProb x, DropItemProb y)
        {
            // The custom ordering applies only when both ids divided by 10000 are below 3, so
            // 10203 gives 1 and 20105 gives 2. Any other pair falls through to ascending id.
            if (x.instanceId / 10000 < 3 && y.instanceId / 10000 < 3)
            {
                // Both sides are checked as InstanceNormal even when their group is 2.
                bool leftIsOpen = DataMgr.DataManager.getGainData().CheckIsOpen(x.instanceId, GainType.InstanceNormal);
                bool rightIsOpen = DataMgr.DataManager.getGainData().CheckIsOpen(y.instanceId, GainType.InstanceNormal);
                //This是否开启为第1顺序判断
                if (x.instanceId / 10000 != y.instanceId / 10000)
                {
                    // Different groups: an open instance comes first; with equal open state the
                    // higher id wins, so 20105 sorts before 10203.
                    if (leftIsOpen != rightIsOpen)
                    {
                        return leftIsOpen ? -1 : 1;
                    }
                    return y.instanceId.CompareTo(x.instanceId);
                }
                //This开启前提下优先日常副本
                if (x.instanceId / 10000 == 1)
                {
                    // Same group 1: open before closed.
                    if (leftIsOpen == rightIsOpen)
                    {
                        if (leftIsOpen)
                        {
                            // Both open: higher probability first, then higher count, then lower
                            // id.
                            if (0 != x.probs.CompareTo(y.probs))
                            {
                                return - x.probs.CompareTo(y.probs);
                            }
                            else if (0 != x.count.CompareTo(y.count))
                            {
                                return - x.count.CompareTo(y.count);
                            }
                            else
                            {
                                return x.instanceId.CompareTo(y.instanceId);
                            }
                        }
                        else
                        {
                            // Both closed: plain ascending id.
                            return x.instanceId.CompareTo(y.instanceId);
                        }
                    }
                    else
                    {
                        return leftIsOpen ? -1 : 1;
                    }
                }
                //This冶炼之塔副本
                if (0 != x.probs.CompareTo(y.probs))
                {
                    // Same group other than 1 (0 or 2): open state is ignored, and the order is
                    // probability descending, then count descending, then id ascending.
                    return -x.probs.CompareTo(y.probs);
                }
                else if (0 != x.count.CompareTo(y.count))
                {
                    return -x.count.CompareTo(y.count);
                }
                else
                {
                    return x.instanceId.CompareTo(y.instanceId);
                }
            }
            else
            {
                // Pairs outside the first groups sort by ascending id.
                return x.instanceId.CompareTo(y.instanceId);
            }
        }

        #region 去除相同项
        /// <summary>
        /// Keeps the first entry for each instanceId. The inner loop walks backwards so that
        /// RemoveAt never shifts an index it still has to visit; ids [5,7,5,5] become [5,7].
        /// </summary>
        public void RemoveEqualListItem(List<DropItemProb> pList)
        {
            for (int i = 0; i < pList.Count; i++)
            {
                for (int j = pList.Count - 1; j > i; j--)
                {
                    if (pList[i].instanceId == pList[j].instanceId)
                    {
                        pList.RemoveAt(j);
                    }
                }
            }
        }


        #endregion

        /// <summary>
        /// 获取地图是不是开启
        /// </summary>
        /// <param name="index"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool CheckIsOpen(int index, GainType type)
        {
            // Starts as false, so every case that only breaks, and the default, reports not open.
            bool isOpen = false;
            switch (type)
            {
                case GainType.InstanceNormal:
                    // The row's NeedLevel matters only on the prerequisite branch; a recorded
                    // instance, or index 10101, is open regardless of level.
                    InstanceData insData = Singleton<Table<InstanceData>>.me.GetById(index);
                    //副本开启条件:当前已开启副本或已完成(完成包含扫荡)前置副本的下一副本且当前角色等级大于相应副本等级条件
                    isOpen = Singleton<UserData>.me.player.Instance.Instances.ContainsKey(index) || (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(DataManager.getInstaceDescData().GetPreInsId(index)) && insData.NeedLevel <= Singleton<UserData>.me.player.TeamLevel)||index == 10101;
                    break;
                case GainType.InstanceHard:
                    // Logs the hard instance that follows the last one recorded by
                    // GetEndInstanceID(2).
                    Debuger.Log("通过获取路径跳转前当前显示的卡牌ID+++++++++++" + DataManager.getInstaceDescData().getNextInsId(UIInstance.GetEndInstanceID(2)));
                    InstanceData heroInsData = Singleton<Table<InstanceData>>.me.GetById(index);
                    // Open if the instance is already recorded, or if it is that next instance and
                    // the level is high enough. The HighInstanceOpen unlock is required in either
                    // case.
                    isOpen = (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(index) || (index == DataManager.getInstaceDescData().getNextInsId(UIInstance.GetEndInstanceID(2)) && heroInsData.NeedLevel <= Singleton<UserData>.me.player.TeamLevel)) && Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.HighInstanceOpen,false);
                    break;
                // Index 30512 gives 305 - 300 = 5, so it counts as open once CurrentChapter
                // reaches 5, provided the labour Id and chapter are nonzero.
                case GainType.InstanceLabour:
                    //修行开启条件非初始修行副本且当前已开启副本或已完成(完成包含扫荡)前置副本的下一副本
                    isOpen = Singleton<UserData>.me.player.Labour.Id != 0 && Singleton<UserData>.me.player.Labour.CurrentChapter != 0 && (Singleton<UserData>.me.player.Labour.CurrentChapter >= (index / 100 - 300));
                    break;
                case GainType.Arena:
                    break;
                case GainType.Trial:
                    // Here index is a level threshold and equality counts, so NeedLevel 30 at team
                    // level 30 is open.
                    isOpen = Singleton<UserData>.me.player.TeamLevel >= index;
                    break;
                case GainType.Trian:
                    // Strictly greater, so the same level 30 threshold stays closed until team
                    // level 31.
                    isOpen = Singleton<UserData>.me.player.TeamLevel > index;
                    break;
                case GainType.GodAnimal:
                    // Ignores index and depends only on the GodInstanceOpen unlock.
                    isOpen = Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.GodInstanceOpen,false);
                    break;
                case GainType.ShopNormal:
                    break;
                case GainType.ShopArena:
                    break;
                case GainType.ShopExped:
                    break;
                case GainType.ShopSeaway:
                    break;
                case GainType.CallCoin:
                    break;
                case GainType.CallDiamond:
                    break;
                case GainType.WorldBoss:
                    // Needs both the activity-wide open flag and the WorldBoss unlock.
                    isOpen = DataManager.getNewActivityData().IsWorldBossOpenForAll() && Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.WorldBoss, false);
                    break;
                case GainType.ThousandTower:
                    break;
                default:
                    break;
            }
            return isOpen;

        }

	}   
}
