/*
 * Holds the bag screen's shared state and builds the item lists it shows. Init builds the map from
 * each bag type to its tab filters and resets the left list. UpdateOpen then records which bag
 * types are unlocked, and OpenBagPanel, SetPreHandel and SetNextHandel use that list to pick a
 * panel or step between bags. SetFilter clears listArea.items and refills it from the bag,
 * equipment, artifact and gem singletons according to the chosen tab, and Select copies one entry
 * from that list into detailArea. GetItemDataById also clears and refills listArea.items, so
 * calling it replaces whatever list the bag screen last built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Client.Data;
using UnityEngine;
using UI;
using Net;
namespace Client.Data
{
    /// <summary>
    /// Ui Bag数据
    /// </summary>
    public class UiBagData : Singleton<UiBagData>
    {
        /// <summary>
        /// Tab filters for each bag type, filled by InitDic in display order; a new dictionary is
        /// created on every Init, so it is null until Init runs.
        /// </summary>
        public Dictionary<ENUM_BAGTYPE, List<ListArea.Filter>> mBagTypeDic;
        /// <summary>
        /// Unlocked bag types in ascending enum order, rebuilt by UpdateOpen; getOpenBag hands out
        /// this same list object rather than a copy.
        /// </summary>
        List<ENUM_BAGTYPE> openBags;
        public int bagIndex;

        /// <summary>
        /// 左侧格子数据区
        /// </summary>
        public ListArea listArea = new ListArea();

        /// <summary>
        /// 右侧背包详细数据区
        /// </summary>
        public DetailArea detailArea = new DetailArea();

        /// <summary>
        /// Currently shown bag; SetPreHandel and SetNextHandel move it by enum value and wrap using
        /// the count of open bags.
        /// </summary>
        public ENUM_BAGTYPE m_BagType;//背包类型

        /// <summary>
        /// ChangeSellClick sets this back to true one second later through ResetCanSell.
        /// </summary>
        public bool isCanSell = true;
        //装备收取/////////////////////////////////////////////
        Item[] m_items = null;
        public bool changeIndex = true;
        ////////////////////////////////////////////////
        public void ChangeSellClick()
        {
            // Each call starts its own one-second timer, so overlapping clicks each set the flag
            // again when their delay ends.
            Game.Ins.StartCoroutine(ResetCanSell());
        }
        IEnumerator ResetCanSell()
        {
            // WaitForSeconds counts scaled game time, so with Time.timeScale at zero the flag is
            // not restored.
            yield return new WaitForSeconds(1.0f);
            isCanSell = true;
        }

        /// <summary>
        /// Replaces the dictionary, the open-bag list and the item list with new instances, so
        /// references taken earlier from getOpenBag, getFilterList or listArea.items keep pointing
        /// at the old objects.
        /// </summary>
        public void Init()
        {
            listArea.filter = ListArea.Filter.All;
            listArea.items = new List<Item>();
            mBagTypeDic = new Dictionary<ENUM_BAGTYPE, List<ListArea.Filter>>();
            openBags = new List<ENUM_BAGTYPE>();
            InitDic();
        }

        /// <summary>
        /// The order of these calls is the tab order, because getFilterList returns filters in
        /// insertion order: NormalBag gets All, Equip, StarStone, QualityStone, Other, Artifect,
        /// and GemBag gets GemCost, BaoShi, GemPiece.
        /// </summary>
        void InitDic()
        {
            AddDic(ENUM_BAGTYPE.NormalBag, ListArea.Filter.All);//全部
            AddDic(ENUM_BAGTYPE.NormalBag, ListArea.Filter.Equip);//装备
            AddDic(ENUM_BAGTYPE.NormalBag, ListArea.Filter.StarStone);//魂石
            AddDic(ENUM_BAGTYPE.NormalBag, ListArea.Filter.QualityStone);//进阶
            AddDic(ENUM_BAGTYPE.NormalBag, ListArea.Filter.Other);//其它
            AddDic(ENUM_BAGTYPE.NormalBag, ListArea.Filter.Artifect);//神器

            AddDic(ENUM_BAGTYPE.GemBag, ListArea.Filter.GemCost);//宝石消耗
            AddDic(ENUM_BAGTYPE.GemBag, ListArea.Filter.BaoShi);//宝石
            AddDic(ENUM_BAGTYPE.GemBag, ListArea.Filter.GemPiece);//宝石碎片
        }

        /// <summary>
        /// 获得tab名
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public string GetTabName(ListArea.Filter filter)
        {
            // Maps each filter to its localized label through StringManager; any filter outside
            // the nine listed cases returns an empty string.
            switch (filter)
            {
                case ListArea.Filter.All:
                    return Singleton<StringManager>.me.GetById(StringIndex.Name994);
                case ListArea.Filter.Equip:
                    return Singleton<StringManager>.me.GetById(StringIndex.Name1008);
                case ListArea.Filter.StarStone:
                    return Singleton<StringManager>.me.GetById(StringIndex.Name94);
                case ListArea.Filter.QualityStone:
                    return Singleton<StringManager>.me.GetById(StringIndex.Name100);
                case ListArea.Filter.Other:
                    return Singleton<StringManager>.me.GetById(StringIndex.Name80);
                case ListArea.Filter.Artifect:
                    return Singleton<StringManager>.me.GetById(StringIndex.Name1424);
                case ListArea.Filter.GemCost:
                    return Singleton<StringManager>.me.GetById(StringIndex.Name1552);
                case ListArea.Filter.BaoShi:
                    return Singleton<StringManager>.me.GetById(StringIndex.Name1553);
                case ListArea.Filter.GemPiece:
                    return Singleton<StringManager>.me.GetById(StringIndex.Name1505);
                default:
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// 添加到字典
        /// </summary>
        /// <param name="type"></param>
        /// <param name="filter"></param>
        void AddDic(ENUM_BAGTYPE type, ListArea.Filter filter)
        {
            // Creates the list the first time a bag type is seen and appends afterwards; adding
            // the same pair twice stores the filter twice.
            List<ListArea.Filter> list = null;
            if (!mBagTypeDic.TryGetValue(type, out list))
            {
                list = new List<ListArea.Filter>();
                mBagTypeDic.Add(type, list);
            }
            list.Add(filter);
        }

        /// <summary>
        /// 设置开启的背包
        /// </summary>
        public void UpdateOpen()
        {
            // Clearing first keeps repeated calls from duplicating entries; only enum values 0 and
            // 1 are tested, and IsOpen returns false for anything other than NormalBag and GemBag.
            openBags.Clear();
            for (int i = 0; i < 2; i++)
            {
                if (IsOpen((ENUM_BAGTYPE)i))
                {
                    openBags.Add((ENUM_BAGTYPE)i);
                }
            }
        }

        /// <summary>
        /// 返回开启的背包
        /// </summary>
        /// <returns></returns>
        public List<ENUM_BAGTYPE> getOpenBag()
        {
            return openBags;
        }

        /// <summary>
        /// 设置当前背包
        /// </summary>
        /// <param name="type"></param>
        public void setBagType(ENUM_BAGTYPE type)
        {
            m_BagType = type;
        }

        /// <summary>
        /// 获得当前背包
        /// </summary>
        /// <returns></returns>
        public ENUM_BAGTYPE getBagTtpe()
        {
            return this.m_BagType;
        }

        /// <summary>
        /// Steps back one enum value, wrapping from NormalBag to the value equal to the open-bag
        /// count minus one; for example, with two open bags NormalBag wraps to value 1. UpdateOpen
        /// should have run so the count is current, and the bag panel is redrawn afterwards.
        /// </summary>
        public void SetPreHandel()
        {
            if (m_BagType == ENUM_BAGTYPE.NormalBag)
            {
                m_BagType = (ENUM_BAGTYPE)(getOpenBag().Count - 1);
            }
            else
            {
                int index = (int)m_BagType;
                index--;
                m_BagType = (ENUM_BAGTYPE)index;
            }
            PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).UpdateBag();
        }

        /// <summary>
        /// Mirror of SetPreHandel: the bag whose value equals the open-bag count minus one wraps to
        /// NormalBag, and any other bag advances by one value before the bag panel is redrawn.
        /// </summary>
        public void SetNextHandel()
        {

            if (m_BagType == (ENUM_BAGTYPE)(getOpenBag().Count - 1))
            {
                m_BagType = ENUM_BAGTYPE.NormalBag;
            }
            else
            {
                int index = (int)m_BagType;
                index++;
                m_BagType = (ENUM_BAGTYPE)index;
            }
            PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).UpdateBag();
        }

        /// <summary>
        /// Unlock state comes from SystemUnlockShowData, with the second argument false for both
        /// bag types.
        /// </summary>
        bool IsOpen(ENUM_BAGTYPE type)
        {
            switch (type)
            {
                case ENUM_BAGTYPE.NormalBag:
                    return SystemUnlockShowData.me.CanOpen(SystemUnlockType.BagOpen, false);
                case ENUM_BAGTYPE.GemBag:
                    return SystemUnlockShowData.me.CanOpen(SystemUnlockType.GemStoneOpen, false);
                default:
                    return false;
            }
        }


        /// <summary>
        /// 打开背包特判逻辑
        /// </summary>
        public void OpenBagPanel()
        {
            // Refreshes the open list before deciding: no unlocked bag opens nothing, one opens
            // BagPanel directly, and two or more open UIBagMain.
            UpdateOpen();
            if (openBags.Count == 0)
            {
                return;
            }
            else if (openBags.Count == 1)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.BagPanel, null, true);
            }
            else
            {
                //打开主页面，对应的模块会打开
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIBagMain, null, true);
            }

        }


        /// <summary>
        /// 获得指定背包
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<ListArea.Filter> getFilterList(ENUM_BAGTYPE type)
        {
            // Returns the live list stored in the dictionary, so a caller that modifies it changes
            // the tabs; a bag type with no registered filters gives null.
            if (mBagTypeDic.ContainsKey(type))
            { 
                return mBagTypeDic[type];
            }
            return null;
        }

        /// <summary>
        /// Decides whether a tab shows a red-dot hint: BaoShi, GemPiece and Other each delegate to
        /// a helper, while GemCost and every other filter give false.
        /// </summary>
        public bool GetIsRed(ListArea.Filter tabType)
        {
            bool redPoint = false;
            switch (tabType)
            {
                case ListArea.Filter.BaoShi:
                    redPoint = GetIsGemRed();
                    break;
                case ListArea.Filter.GemPiece:
                    redPoint = isGemPieceRed();
                    break;
                case ListArea.Filter.Other:
                    //红点提示部分： 
                    //背包中，类型为20/21，包含点击打开调起礼包相关购买逻辑。
                    redPoint = GetIsConsumeRed();
                    break;
                case ListArea.Filter.GemCost:
                    redPoint = false;
                    break;

            }
            return redPoint;
        }

        bool GetIsGemRed()
        {
            return false;
            
        }
         /// <summary>
         /// True as soon as any gem fragment stack holds at least the count in the ItemSynthesis
         /// row looked up by that fragment's own item id; for example, 12 fragments against a row
         /// count of 10 gives true.
         /// </summary>
         bool isGemPieceRed()
        {
           
            for (int i = 0; i < Singleton<BagList>.me.mBags.Count; i++)
            {
                Item item = Singleton<BagList>.me.mBags[i];
                if (item.item != null && item.item.ItemType == (int)ItemTypeEnum.ITEM_TYPE_GEMDEBRIS)//宝石碎片的
                {
                   
                    ItemSynthesis mData = Singleton<Table<ItemSynthesis>>.me.GetById(item.item.Id);

                    long mCount = mData.Count;
                    if (item.count >= mCount)
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Stops at the first bag entry whose type is a consumable gift pack or a gift pack index;
        /// entries with no item data are skipped.
        /// </summary>
        bool GetIsConsumeRed()
        {
            bool redPoint = false;
            for (int i = 0; i < Singleton<BagList>.me.mBags.Count; i++)
            {
                Item item = Singleton<BagList>.me.mBags[i];
                if (item.item == null) continue;
                if ((ItemTypeEnum)item.item.ItemType == ItemTypeEnum.ITEM_TYPE_CONSUMABLE_GIFTPACK || (ItemTypeEnum)item.item.ItemType == ItemTypeEnum.ITEM_TYPE_GIFTPACK_INDEX)
                {
                    redPoint = true;
                    break;
                }
            }

            return redPoint;

        }
        bool IsGemRed()
        {
            listArea.items.Clear();
            AddGemCost();

            for (int i = 0; i < listArea.items.Count; i++)
            {
                if (!IsGemType(listArea.items[i].item.ItemType))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Appends clones of every gem prop and gem enhance stack without clearing listArea.items
        /// first; SetFilter clears the list before calling it.
        /// </summary>
        void AddGemCost()
        {
            ItemTypeEnum type;
            for (int i = 0; i < Singleton<BagList>.me.mBags.Count; i++)
            {
                Item item = Singleton<BagList>.me.mBags[i];
                type = (ItemTypeEnum)item.item.ItemType;

                if (type == ItemTypeEnum.ITEM_TYPE_GemPROP ||
                    type == ItemTypeEnum.ITEM_TYPE_GemEnhance)
                {
                    listArea.items.Add(item.Clone());
                }
            }
            
            
        }

        /// <summary>
        /// True for gem fragment, gem composite and gem item types.
        /// </summary>
        bool IsGemType(int type)
        {
            return (type == (int)ItemTypeEnum.ITEM_TYPE_GEMDEBRIS) ||
                (type == (int)ItemTypeEnum.ITEM_TYPE_GEMCOMPOSITE)||
                (type == (int)ItemTypeEnum.ITEM_TYPE_GEM);
        }

        /// <summary>
        /// Rebuilds everything through Init, which also drops the current item list and resets the
        /// filter to All.
        /// </summary>
        public void Refresh()
        {
            Init();
        }

        /// <summary>
        /// 设置过滤类型
        /// </summary>
        /// <param name="filter"></param>
        public void SetFilter(ListArea.Filter filter)
        {
            // The filter is stored before the Add helpers run, because AddEquipsToList and
            // AddArtifactToList sort only when listArea.filter is their own tab; under All they
            // append unsorted after the plain bag items.
            listArea.filter = filter;

            ClearList();
            if (filter == ListArea.Filter.All)
            {
                AddAllItemToList();
                AddEquipsToList(false);
                AddArtifactToList(false);
            }
            else if (filter == ListArea.Filter.Equip)
            {
                AddEquipsToList(true);
            }
            else if (filter == ListArea.Filter.QualityStone)
            {
                AddQualityStoneToList();
            }
            else if (filter == ListArea.Filter.StarStone)
            {
                AddStarStoneToList();
            }
            else if(filter == ListArea.Filter.Other)
            {
                AddOtherItemsToList();
            }
            else if (filter == ListArea.Filter.Artifect)
            {
                AddArtifactToList(true);
            }
            else if (filter == ListArea.Filter.GemCost)
            {
                AddGemCost();
            }
            else if (filter == ListArea.Filter.GemPiece)
            {
                AddGemPieceToList();
            }
            else if (filter == ListArea.Filter.BaoShi)
            {
                AddGemStoneToList();
            }
        }
        /// <param name="id"></param>
        /// <returns></returns>
        public Item GetItemDataById(int id)
        {
            // Rebuilds listArea.items from the bag, leaving out gem, gem composite and gem-turn
            // entries, then returns the first entry whose item id matches, or null. This
            // overwrites any list SetFilter built, and the returned Item is the bag's own object,
            // not a clone.
            ClearList();
            AddGemItemList();
            for (int i = 0; i < listArea.items.Count; i++)
            {
                if (listArea.items[i].item.Id == id)
                {
                    return listArea.items[i];
                }
            }
            return null;
        }
        /// <param name="pos"></param>
        public void Select(int pos)
        {
            // Only the upper bound is checked: a position at or beyond the item count logs an
            // error and leaves detailArea unchanged; for example, pos 5 with 5 items is rejected.
            if (pos < listArea.items.Count)
            {
                detailArea.item = listArea.items[pos];
            }
            else
            {
                Debuger.LogError("Error in UiBagData.Select. The pos out of range.");
            }
        }

        void ClearList()
        {
            listArea.items.Clear();
        }

        /// <summary>
        /// 添加化神符
        /// </summary>
        void AddEquipsToList(bool isShowPiece = true)
        {
            // Takes an array snapshot of the bag equipment list and appends those entries as they
            // are, while fragment stacks from the general bag are cloned.
            m_items = Singleton<EquipList>.me.mBagEquip.ToArray();
            int count = m_items.Length;
            for (int i = 0; i < count; i++)
            {
                listArea.items.Add(m_items[i]);
            }

            if (isShowPiece)
            {
                //化神符碎片也放在背包中
                for (int i = 0; i < Singleton<BagList>.me.mBags.Count; i++)
                {
                    Item item = Singleton<BagList>.me.mBags[i];
                    if (item.item != null && item.item.ItemType == (int)ItemTypeEnum.ITEM_TYPE_CHIP)//化神符碎片的
                    {
                        listArea.items.Add(item.Clone());
                    }
                }
            }

            //转化物品顺序
            if (listArea.filter == ListArea.Filter.Equip)
            {
                // Sorting happens only on the Equip tab, so under All the equipment keeps the
                // order it had in EquipList.
                listArea.items.Sort(Utils.BagEquipChange);
            }
        }

        /// <summary>
        /// 添加法器
        /// </summary>
        void AddArtifactToList(bool isShowPiece = true)
        {
            // Same pattern as AddEquipsToList, with artifacts from ArtifactList and artifact
            // fragments from the general bag.
            m_items = Singleton<ArtifactList>.me.mBagArtifact.ToArray();
            int count = m_items.Length;
            for (int i = 0; i < count; i++)
            {
                listArea.items.Add(m_items[i]);
            }

            if (isShowPiece)
            {
                //直接从背包中查找道具
                for (int i = 0; i < Singleton<BagList>.me.mBags.Count; i++)
                {
                    Item item = Singleton<BagList>.me.mBags[i];
                    if (item.item != null && item.item.ItemType == (int)ItemTypeEnum.ITEM_TYPE_ARTIFACT_CHIP)//神器碎片
                    {
                        listArea.items.Add(item.Clone());
                    }
                }
            }

            //转化物品顺序
            if (listArea.filter == ListArea.Filter.Artifect)
            {
                // Sorting happens only on the Artifect tab; under All the artifacts stay in
                // ArtifactList order.
                listArea.items.Sort(Utils.BagArtifactChange);
            }
        }
        /// <summary>
        /// Adds bag entries directly, without cloning, skipping gem fragment, gem, gem composite
        /// and gem-turn types.
        /// </summary>
        void AddAllItemToList()
        {
            foreach (Item item1 in Singleton<BagList>.me.mBags)
            {
                if (item1.item.ItemType != (int)ItemTypeEnum.ITEM_TYPE_GEMDEBRIS &&
                    item1.item.ItemType != (int)ItemTypeEnum.ITEM_TYPE_GEM &&
                    item1.item.ItemType != (int)ItemTypeEnum.ITEM_TYPE_GEMCOMPOSITE &&
                item1.item.ItemType != (int)ItemTypeEnum.ITEM_TYPE_GEMTURN)
                    listArea.items.Add(item1);
            }
        }
        /// <summary>
        /// Same as AddAllItemToList except that gem fragments are kept; GetItemDataById uses it.
        /// </summary>
        void AddGemItemList()
        {
            foreach (Item item1 in Singleton<BagList>.me.mBags)
            {
                if (
                 item1.item.ItemType != (int)ItemTypeEnum.ITEM_TYPE_GEM &&
                    item1.item.ItemType != (int)ItemTypeEnum.ITEM_TYPE_GEMCOMPOSITE &&
                item1.item.ItemType != (int)ItemTypeEnum.ITEM_TYPE_GEMTURN)
                    listArea.items.Add(item1);
            }
        }

        /// <summary>
        /// The StarStone tab collects ITEM_TYPE_QUALITYSTONE stacks, while AddQualityStoneToList
        /// collects ITEM_TYPE_ARTIFACT_QUALITYSTONE.
        /// </summary>
        void AddStarStoneToList()
        {
            for (int i = 0; i < Singleton<BagList>.me.mBags.Count; i++)
            {
                Item item = Singleton<BagList>.me.mBags[i];
                if (item.item != null && item.item.ItemType == (int)ItemTypeEnum.ITEM_TYPE_QUALITYSTONE)
                {
                    listArea.items.Add(item.Clone());
                }
            }
        }

        //宝石部分
        void AddGemStoneToList()
        {
            // Entries from GemStoneList go in first, uncloned, followed by clones of general bag
            // gem stacks whose ids pass FiltrateToList.
            for (int i = 0; i < Singleton<GemStoneList>.me.mBagGemStoneList.Count; i++)
            {
                Item item = Singleton<GemStoneList>.me.mBagGemStoneList[i];
                listArea.items.Add(item);
            }



            //放其他的
            for (int i = 0; i < Singleton<BagList>.me.mBags.Count; i++)
            {
                Item item = Singleton<BagList>.me.mBags[i];
                if (item.item != null && item.item.ItemType == (int)ItemTypeEnum.ITEM_TYPE_GEM && FiltrateToList(item.item.Id))
                {
                    listArea.items.Add(item.Clone());
                }
            }
           

           

        }


        /// <summary>
        /// 过滤非法的宝石
        /// </summary>
        /// <param name="pItemId">The item identifier.</param>
        public bool FiltrateToList(int pItemId)
        {
            // Only ids greater than 100 pass: 100 gives false and 101 gives true.
            return pItemId <= 100 ? false : true;
        }


        //宝石碎片部分
        void AddGemPieceToList()
        {
            // Clones every gem fragment stack in bag order.
            for (int i = 0; i < Singleton<BagList>.me.mBags.Count; i++)
            {
                Item item = Singleton<BagList>.me.mBags[i];
                if (item.item != null && item.item.ItemType == (int)ItemTypeEnum.ITEM_TYPE_GEMDEBRIS)
                {
                    listArea.items.Add(item.Clone());
                }
            }
        }


        //进阶部分
        void AddQualityStoneToList()
        {
            for (int i = 0; i < Singleton<BagList>.me.mBags.Count; i++)
            {
                Item item = Singleton<BagList>.me.mBags[i];
                if (item.item != null && item.item.ItemType == (int)ItemTypeEnum.ITEM_TYPE_ARTIFACT_QUALITYSTONE)
                {
                    listArea.items.Add(item.Clone());
                }
            }
        }

        /// <summary>
        /// Takes every bag stack except both quality stone types, equipment and artifact fragments,
        /// and gem fragments, so types such as gift packs and gems also land on this tab.
        /// </summary>
        void AddOtherItemsToList()
        {
            for (int i = 0; i < Singleton<BagList>.me.mBags.Count; i++)
            {
                Item item = Singleton<BagList>.me.mBags[i];
                if (item.item != null && item.item.ItemType != (int)ItemTypeEnum.ITEM_TYPE_ARTIFACT_QUALITYSTONE
                    && item.item.ItemType != (int)ItemTypeEnum.ITEM_TYPE_QUALITYSTONE
                    && item.item.ItemType != (int)ItemTypeEnum.ITEM_TYPE_CHIP
                    && item.item.ItemType != (int)ItemTypeEnum.ITEM_TYPE_ARTIFACT_CHIP
                    && item.item.ItemType != (int)ItemTypeEnum.ITEM_TYPE_GEMDEBRIS
                    )
                {
                    listArea.items.Add(item.Clone());
                }
            }

        }

        /// <summary>
        /// 获得背包中得所有装备
        /// </summary>
        /// <returns></returns>
        public List<Item> GetAllEquipsDataFromBag()
        {

            // Returns the live EquipList list, not a copy.
            return Singleton<EquipList>.me.mBagEquip;
        }

        /// <summary>
        /// 获得背包中所有法宝
        /// </summary>
        /// <returns></returns>
        public List<Item> GetAllArtifactFromBag()
        {

            return Singleton<ArtifactList>.me.mBagArtifact;
        }
        /// <summary>
        /// 获得背包中所有可强化的物品
        /// </summary>
        /// <returns></returns>
        public List<Item> GetAllQiangHuaItem()
        {
            // Expands each materials stack into one new Item per unit, each sharing the stack's
            // item data; for example, a stack with count 3 yields three entries.
            List<Item> listData = new List<Item>();
            for (int i = 0; i < Singleton<BagList>.me.mBags.Count; i++)
            {
                Item item = Singleton<BagList>.me.mBags[i];
                if (item.item != null && item.item.ItemType == (int)ItemTypeEnum.ITEM_TYPE_MATERIALS)
                {
                    for (int j = 0; j < item.count; j++)
                    {
                        Item newitem = new Item();
                        newitem.item = item.item;
                        listData.Add(newitem);
                    }
                }
            }
            return listData;
        }
        /// <summary>
        /// 获得背包中所有经验物品
        /// </summary>
        /// <returns></returns>
        public List<Item> GetAllExpDataFromBag()
        {
            // Same expansion as GetAllQiangHuaItem, applied to experience items.
            List<Item> listData = new List<Item>();
            for (int i = 0; i < Singleton<BagList>.me.mBags.Count; i++)
            {
                Item item = Singleton<BagList>.me.mBags[i];
                if (item.item != null && item.item.ItemType == (int)ItemTypeEnum.ITEM_TYPE_EXP)
                {
                    for (int j = 0; j < item.count; j++)
                    {
                        Item newitem = new Item();
                        newitem.item = item.item;
                        listData.Add(newitem);
                    }
                }
            }
            return listData;
        }
        /// <summary>
        /// 根据物品类型获得背包中此类型所有物品列表
        /// </summary>
        /// <param name="TypeIndex"></param>
        /// <returns></returns>
        public List<Item> GetAllItemsByItemType(int TypeIndex)
        {
            // Unlike the two expanding helpers, keeps one clone per matching stack.
            List<Item> listData = new List<Item>();
            for (int i = 0; i < Singleton<BagList>.me.mBags.Count; i++)
            {
                Item item = Singleton<BagList>.me.mBags[i];
                if (item.item != null && item.item.ItemType == TypeIndex)
                {
                    listData.Add(item.Clone());
                }
            }
            return listData;
        }
        //根据ID获取药水的数量
        public int GetDrugCountById(int id)
        {
            // Reads the count straight from the player's bag dictionary; TryGetValue leaves 0 when
            // the id is absent.
            int count = 0;
            Singleton<UserData>.me.player.Bag.Item.TryGetValue(id, out count);
            return count;
        }

        public int GetArtifactById()
        {
            int count = 0;
            foreach (KeyValuePair<long, Net.Data.Artifect> item in Singleton<UserData>.me.player.Bag.Artifact)
            {
            }
            return count;
        }


        /// <summary>
        /// Same scan as GetIsConsumeRed, but it also accepts the plain gift pack type and returns
        /// on the first match.
        /// </summary>
        public bool IsHaveGift()
        {
            for (int i = 0; i < Singleton<BagList>.me.mBags.Count; i++)
            {
                Item item = Singleton<BagList>.me.mBags[i];
                if (item.item != null)
                {
                    if (item.item.ItemType == (int)ItemTypeEnum.ITEM_TYPE_GIFTPACK ||
                        (ItemTypeEnum)item.item.ItemType == ItemTypeEnum.ITEM_TYPE_CONSUMABLE_GIFTPACK 
                        || (ItemTypeEnum)item.item.ItemType == ItemTypeEnum.ITEM_TYPE_GIFTPACK_INDEX)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 左侧格子数据区
        /// </summary>
        public class ListArea
        {
            /// <summary>
            /// The numeric values matter: All is -1 and the others run from 0 to 7; GetTabName,
            /// GetIsRed and SetFilter switch on these members.
            /// </summary>
            public enum Filter
            {
                [Description("全部")]
                All = -1,
                [Description("装备")]
                Equip = 0,
                [Description("魂石")]
                StarStone = 1,
                [Description("进阶")]
                QualityStone = 2,
                [Description("其它")]
                Other = 3,
                [Description("神器")]
                Artifect = 4,

                [Description("塔罗消耗")]
                GemCost = 5,

                [Description("塔罗牌")]
                BaoShi = 6,

                [Description("塔罗牌碎片")]
                GemPiece = 7,
            }

            public Filter filter;
            /// <summary>
            /// Shared buffer refilled by SetFilter and GetItemDataById; it mixes live bag objects
            /// and clones, depending on which helper added each entry.
            /// </summary>
            public List<Item> items;



            }//ListArea

            /// <summary>
            /// 右侧背包详细数据区
            /// </summary>
              public class DetailArea
            {
                /// <summary>
                /// Entry chosen by Select; it is the same object that listArea.items held at the
                /// moment of selection.
                /// </summary>
                public Item item;


            }//DetailArea
        }
    }
