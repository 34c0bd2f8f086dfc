/*
 * Shows the ways a hero fragment or an item can be obtained, as a list of rows in a scroll view.
 * onShow resets shared state and calls UpdateGainUi first. That call picks the hero or the item
 * layout from m_GainTypeNum and sets pGrid, mScroll and itemId, which every later step reads.
 * onShow then asks the gain data about drop instances and each shop or roll source, cloning one
 * row per source under pGrid and naming it so that OnClickHandle can route on the name's first
 * character. onHide destroys the rows, so each show rebuilds the list, and callers must set the
 * type and id fields before showing.
 */
using System;
using System.Collections.Generic;
using Client;
using UnityEngine;
using Client.Data;
using BattleClient;
using Common;
using Net;
using DataMgr;
using System.Linq;
using EnumType;

namespace UI
{
    /// <summary>
    /// Panel registered as GainPanel; its content depends on the public m_Gain fields assigned
    /// before it is shown.
    /// </summary>
    public class UIHeroGain : PanelBase
    {
        /// <summary>
        /// Selects the layout in UpdateGainUi: 0 means the hero layout for m_GainHeroid, 1 means
        /// the item layout for m_GainItemId, and any other value leaves itemId at 0 with no layout
        /// change.
        /// </summary>
        public int m_GainTypeNum;
        public int m_GainHeroid;
        public int m_GainItemId;
        /// <summary>
        /// Read only by the hero layout when the panel was opened from the Hero or HeroTuiJian
        /// panels, so it must be non-null then; onBack clears it.
        /// </summary>
        public Card m_CurrenCallHeroCard;
        /// <summary>
        /// Gets one true per source found during onShow; only its Count is read, to decide whether
        /// the fallback row is added. It is cleared at the start of each show.
        /// </summary>
        private List<Boolean> otherActivity = new List<bool>();
        /// <summary>
        /// Row template cloned for every source row; taken from prefabs[1] in Initimp.
        /// </summary>
        private GameObject m_Item;
        private GameObject m_HeroIndex;
        private GameObject m_ItemIndex;
        public GameObject suiPian;
        private GameObject mHeroClose;
        private GameObject mHeroXXClose;
        private GameObject mHeroGrid;
        private GameObject mItemClose;
        private GameObject mItemXXClose;
        private GameObject mItemGrid;
        private UIScrollView mScroll;
        private UIScrollView mHeroScroll;
        private UIScrollView mItemScroll;
        private UILabel mHeroName;
        private UILabel mHeroFragCount;
        private UISprite mHeroPic;
        private UILabel mItemName;
        private UILabel mItemFragCount;
        private UISprite mItemTupian;
        /// <summary>
        /// Grid of whichever layout UpdateGainUi picked; every row is parented here, and onHide
        /// destroys its children.
        /// </summary>
        private GameObject pGrid;
        private UISprite pKuang;
        private UISprite Di;
        private const PanelID id=PanelID.GainPanel;
        /// <summary>
        /// Item whose sources are listed; every Check call in onShow receives it, so it must be set
        /// by UpdateGainUi before those calls.
        /// </summary>
        private int itemId = 0;
        //武录境
        GameObject wuLuJing;
        UISprite talentLable;

		private bool isequip = false;
        static Dictionary<string, int> alk;
        static Dictionary<string, int> all;

        public UIHeroGain()
        {
            
        }
        public override string GetResPath()
        {
            return "UiCardGain.prefab";
        }
        
        //面板ID
        public override PanelID GetPanelID()
        {
            return PanelID.GainPanel;
        }

        //初始化
        protected override void Initimp(List<GameObject> prefabs)
        {
            // The second loaded prefab is the row template; index 0 is not used here.
            m_Item = prefabs[1];
            // Both sub-roots are looked up once; each show activates one and deactivates the
            // other, so the field sets for both layouts coexist.
            m_HeroIndex = PanelTools.Find(Root,"UiCardGain");
            mHeroScroll = PanelTools.Find<UIScrollView>(Root,"UiCardGain/ScrollViewBody/ScrollView");
            mHeroClose = PanelTools.Find(Root,"UiCardGain/FanHuiButton");
            mHeroXXClose = PanelTools.Find(Root, "UiCardGain/CloseButton");
            mHeroGrid = PanelTools.Find(Root,"UiCardGain/ScrollViewBody/ScrollView/Grid");
            mHeroName = PanelTools.Find<UILabel>(Root,"UiCardGain/Bg/MingZi");
            mHeroFragCount = PanelTools.Find<UILabel>(Root, "UiCardGain/Bg/HuoQuJinDu");
            mHeroPic = PanelTools.Find<UISprite>(Root,"UiCardGain/Item/TuPian");
            // Found from the panel root rather than under UiCardGain; onShow hides it, and it is
            // shown again only for hero ids 1000 to 1999 that have a displayable card.
            talentLable = PanelTools.Find<UISprite>(Root, "ZiZhi/Num0");

            m_ItemIndex = PanelTools.Find(Root,"UiItemGain");
            mItemScroll = PanelTools.Find<UIScrollView>(Root,"UiItemGain/ScrollViewBody/ScrollView");
            mItemClose = PanelTools.Find(Root, "UiItemGain/FanHuiButton");
            mItemXXClose = PanelTools.Find(Root, "UiItemGain/CloseButton");
            mItemGrid = PanelTools.Find(Root,"UiItemGain/ScrollViewBody/ScrollView/Grid");
            mItemName = PanelTools.Find<UILabel>(Root,"UiItemGain/Item/MingZi");
            mItemFragCount = PanelTools.Find<UILabel>(Root,"UiItemGain/Item/Label");
            mItemTupian = PanelTools.Find<UISprite>(Root,"UiItemGain/Item/TuPian");
            pKuang = PanelTools.Find<UISprite>(Root,"UiItemGain/Item/Kuang");
            Di = PanelTools.Find<UISprite>(Root,"UiItemGain/Item/Di");

            // Every back, close and background control routes to onBack, so each close path resets
            // the same shared state.
            UIEventListener.Get(mHeroClose).onClick=onBack;
            UIEventListener.Get(PanelTools.Find(Root,"UiCardGain/Bg/Di")).onClick=onBack;
            UIEventListener.Get(PanelTools.Find(Root,"UiItemGain/Bg/Di")).onClick=onBack;
            UIEventListener.Get(mHeroXXClose).onClick = onBack;
            UIEventListener.Get(mItemClose).onClick = onBack;
            UIEventListener.Get(mItemXXClose).onClick = onBack;
            wuLuJing = PanelTools.Find(Root,"WuLuJing");

            suiPian = PanelTools.Find(Root, "UiItemGain/Item/SuiPian");
            // Starts hidden until a caller assigns the fields and shows it.
            SetVisible(false);
        }
        /// <summary>
        /// Builds the row list in a fixed order: layout first, then drop instances, then each shop
        /// and roll source, then a fallback row, and finally the choice between the grid and the
        /// empty view.
        /// </summary>
        protected override void onShow()
        {
            // Cleared so its Count reflects only the sources found in this show.
            otherActivity.Clear();
            base.onShow();
            talentLable.gameObject.SetActive(false);
            // Zeroed so an unknown m_GainTypeNum makes every Check call below receive 0.
            itemId = 0;
            int activityCount = 0;
            // Reset before UpdateGainUi, which sets it only for Equip items; the item count label
            // reads it right after.
            DataMgr.DataManager.getGainData().isequip = false;

            // Must run before any row is cloned, because it sets pGrid, mScroll and itemId.
            UpdateGainUi();
            // Reset before CheckHeroFragIns so that the flag read below starts false for this
            // show.
            DataManager.getGainData().isHaveLabourIns = false;
            List<int> dropInsIds = DataManager.getGainData().CheckHeroFragIns(itemId);
            // A null list adds nothing; a non-empty list adds however many rows AddDropInsToList
            // allows, but still only one to activityCount and one entry to otherActivity.
            if(dropInsIds!=null)//获得副本
            {
                AddDropInsToList(dropInsIds);
                if(dropInsIds.Count !=0){
                    activityCount +=1;
                    otherActivity.Add(true);
                }
            }
            // Adds to otherActivity but not to activityCount. If the labour source is the only
            // source, no fallback row is added and activityCount stays 0, so the empty view is
            // shown.
            if(DataManager.getGainData().isHaveLabourIns)
            {
                // Sends the open request only when Labour has a non-zero Id, no loaded Instance
                // and a non-zero CurrentChapter; the callback OpenGongHui has an empty body.
                if (UserData.me.player.Labour.Id != 0 && UserData.me.player.Labour.Instance == null && UserData.me.player.Labour.CurrentChapter != 0)
                {
                    DataManager.getLabourData().SendLabourOpen(OpenGongHui);
                }
                otherActivity.Add(true);
            }
            // Each shop block below follows one pattern: clone a row, give it a name whose first
            // letter OnClickHandle dispatches on, fill its text and icon, hook the click, and
            // count it.
            if (DataManager.getGainData().CheckHeroShop(itemId))
            {
                GameObject shopItemSingle = PanelTools.AddChild(pGrid, m_Item);
                // Prefix y opens the hero shop, after the shop-unlock check in OnClickHandle.
                shopItemSingle.name = "yingxiongshop";
                // The subtitle appends the item's Name, so itemId must exist in the ItemData table
                // for this row.
                shopItemSingle.GetComponent<UIGainItem>().UpdateOtherUi(Singleton<StringManager>.me.GetById(StringIndex.Name1209), "YingXiongShangDian", Singleton<StringManager>.me.GetById(StringIndex.Name1314)+Singleton<Table<ItemData>>.me.GetById(itemId).Name);
                UIEventListener.Get(shopItemSingle).onClick = OnClickHandle;
                activityCount++;
                otherActivity.Add(true);
            }
            if (DataManager.getGainData().CheckHeroEnchantingShop(itemId))
            {
                GameObject shopItemSingle = PanelTools.AddChild(pGrid, m_Item);
                // Prefix z is not in the unlock-gated list; a click sets the chest manager to
                // Enchant and opens EnchantShop.
                shopItemSingle.name = "zyingxiongshop";
                shopItemSingle.GetComponent<UIGainItem>().UpdateOtherUi(Singleton<StringManager>.me.GetById(StringIndex.Name1276), "YingXiongFuMoShangDian", string.Empty);
                UIEventListener.Get(shopItemSingle).onClick = OnClickHandle;
                activityCount++;
                otherActivity.Add(true);
            }
            if(DataManager.getGainData().CheckShopPoint(itemId))
            {
                GameObject shopItemSingle = PanelTools.AddChild(pGrid, m_Item);
                // Capital J is matched case-sensitively in OnClickHandle and opens ShopPointPanel
                // without the shop-unlock check.
                shopItemSingle.name = "Jifen";
                shopItemSingle.GetComponent<UIGainItem>().UpdateOtherUi(Singleton<StringManager>.me.GetById(StringIndex.Name1158), "Shop", string.Empty);
                UIEventListener.Get(shopItemSingle).onClick = OnClickHandle;
                activityCount++;
                otherActivity.Add(true);
            }
            if (DataManager.getGainData().CheckGreatIslandShop(itemId))
            {
                GameObject shopItemSingle = PanelTools.AddChild(pGrid, m_Item);
                // Prefix g opens the SEAWAYSHOP shop.
                shopItemSingle.name = "greatshangdian";
                shopItemSingle.GetComponent<UIGainItem>().UpdateOtherUi(Singleton<StringManager>.me.GetById(StringIndex.Name734), "HaiShangHeiShi", string.Empty);
                UIEventListener.Get(shopItemSingle).onClick = OnClickHandle;
                activityCount++;
                otherActivity.Add(true);
            }
            if (DataManager.getGainData().CheckEquipShop(itemId))
            {
                GameObject shopItemSingle = PanelTools.AddChild(pGrid, m_Item);
                // Prefix r is checked twice on click: first the shop unlock, then
                // EquipDecomposeOpen.
                shopItemSingle.name = "ronglianshop";
                shopItemSingle.GetComponent<UIGainItem>().UpdateOtherUi(Singleton<StringManager>.me.GetById(StringIndex.Name1120), "RongLianShangDian", string.Empty);
                UIEventListener.Get(shopItemSingle).onClick = OnClickHandle;
                activityCount++;
                otherActivity.Add(true);
            }
            if (DataManager.getGainData().CheckHeroFragShop(itemId))
            {
                GameObject shopItemSingle = PanelTools.AddChild(pGrid, m_Item);
                // Prefix p opens PUTONGSHOP.
                shopItemSingle.name = "putongshangdian";
                shopItemSingle.GetComponent<UIGainItem>().UpdateOtherUi(Singleton<StringManager>.me.GetById(StringIndex.Name145), "PuTongShangDian", string.Empty);
                UIEventListener.Get(shopItemSingle).onClick = OnClickHandle;
                activityCount++;
                otherActivity.Add(true);
            }
            if(DataManager.getGainData().CheckHeroFragLabourShop(itemId))
            {
                GameObject shopItemSingle = PanelTools.AddChild(pGrid, m_Item);
                // Prefix l opens LABOURSHOP.
                shopItemSingle.name = "labourshangdian";
                shopItemSingle.GetComponent<UIGainItem>().UpdateOtherUi(Singleton<StringManager>.me.GetById(StringIndex.Name474), "Shop", string.Empty);
                UIEventListener.Get(shopItemSingle).onClick = OnClickHandle;
                activityCount++;
                otherActivity.Add(true);
            }
            if (DataManager.getGainData().CheckHeroFragVipShop(itemId))
            {
                GameObject shopItemSingle = PanelTools.AddChild(pGrid, m_Item);
                // Prefix v opens GAOJISHOP.
                shopItemSingle.name = "vipshangdian";
                shopItemSingle.GetComponent<UIGainItem>().UpdateOtherUi(Singleton<StringManager>.me.GetById(StringIndex.Name590), "GaoJiShangDian", string.Empty);
                UIEventListener.Get(shopItemSingle).onClick = OnClickHandle;
                activityCount++;
                otherActivity.Add(true);
            }
            if (DataManager.getGainData().CheckHeroFragExpdShop(itemId))
            {
                GameObject shopItemSingle = PanelTools.AddChild(pGrid, m_Item);
                // Prefix e opens YIJISHOP.
                shopItemSingle.name = "expdshangdian";
                shopItemSingle.GetComponent<UIGainItem>().UpdateOtherUi(Singleton<StringManager>.me.GetById(StringIndex.Name146), "JuLongYiJi", string.Empty);
                UIEventListener.Get(shopItemSingle).onClick = OnClickHandle;
                activityCount++;
                otherActivity.Add(true);
            }
            if (DataManager.getGainData().CheckTarotShop(itemId))
            {
                GameObject shopItemSingle = PanelTools.AddChild(pGrid, m_Item);
                // Prefix t opens the NGem shop; the row reuses the icon of the row above.
                shopItemSingle.name = "tarotShop";
                shopItemSingle.GetComponent<UIGainItem>().UpdateOtherUi(Singleton<StringManager>.me.GetById(StringIndex.Name1500), "JuLongYiJi", string.Empty);
                UIEventListener.Get(shopItemSingle).onClick = OnClickHandle;
                activityCount++;
                otherActivity.Add(true);
            }
            if (DataManager.getGainData().CheckHeroFragArenaShop(itemId))
            {
                GameObject shopItemSingle = PanelTools.AddChild(pGrid, m_Item);
                // Prefix a opens ARENASHOP.
                shopItemSingle.name = "areanshangdian";
                shopItemSingle.GetComponent<UIGainItem>().UpdateOtherUi(Singleton<StringManager>.me.GetById(StringIndex.Name147), "JingJiShangDian", string.Empty);
                UIEventListener.Get(shopItemSingle).onClick = OnClickHandle;
                activityCount++;
                otherActivity.Add(true);
            }
            if (DataManager.getGainData().CheckCoinRollItem(itemId))
            {
                GameObject shopItemSingle = PanelTools.AddChild(pGrid, m_Item);
                // Prefixes c and d both load the call-hero scene and are not shop-unlock gated.
                shopItemSingle.name = "coinroll";
                shopItemSingle.GetComponent<UIGainItem>().UpdateOtherUi(Singleton<StringManager>.me.GetById(StringIndex.Name148), "ZhaoHuan", Singleton<StringManager>.me.GetById(StringIndex.Name1314)+Singleton<Table<ItemData>>.me.GetById(itemId).Name);
                UIEventListener.Get(shopItemSingle).onClick = OnClickHandle;
                activityCount++;
                otherActivity.Add(true);
            }
            if (DataManager.getGainData().CheckDiamondRollItem(itemId))
            {
                GameObject shopItemSingle = PanelTools.AddChild(pGrid, m_Item);
                shopItemSingle.name = "diamondroll";
                shopItemSingle.GetComponent<UIGainItem>().UpdateOtherUi(Singleton<StringManager>.me.GetById(StringIndex.Name149), "ZhaoHuan", Singleton<StringManager>.me.GetById(StringIndex.Name1314) + Singleton<Table<ItemData>>.me.GetById(itemId).Name);
                UIEventListener.Get(shopItemSingle).onClick = OnClickHandle;
                activityCount++;
                otherActivity.Add(true);
            }
            // Added only when no source set a flag. Its name starts with x and it uses
            // OnClickTipsHandle, which only shows a tip.
            if (otherActivity.Count == 0)
            {
                GameObject shopItemSingle = PanelTools.AddChild(pGrid, m_Item);
                shopItemSingle.name = "xyunying";
                shopItemSingle.GetComponent<UIGainItem>().UpdateOtherUi(Singleton<StringManager>.me.GetById(StringIndex.Name1312), "QiTaYunYingHuoDong", Singleton<StringManager>.me.GetById(StringIndex.Name1313));
                UIEventListener.Get(shopItemSingle).onClick = OnClickTipsHandle;
                activityCount++;
            }
            // Any counted row keeps the grid. The scroll is reset and the grid repositioned so the
            // newly cloned children are laid out.
            if(activityCount!=0)
            {
                mHeroGrid.SetActive(true);
                wuLuJing.SetActive(false);
                mScroll.ResetPosition();
                pGrid.GetComponent<UIGrid>().Reposition();
            }
            else
            {
                mHeroGrid.SetActive(false);
                wuLuJing.SetActive(true);
            }
        }
        /// <summary>
        /// Adds one row per instance id, with at most two rows of MapType 1 and one of MapType 12;
        /// other types are not capped. For example, types [1,1,1,12,12,3] give four rows: the first
        /// two type-1 entries, the first type-12 entry and the type-3 entry.
        /// </summary>
        private void AddDropInsToList(List<int> pDropInsIds)
        {
            int ChapterCount = 0;
            int InstanceCount = 0;
            Debuger.Log("实际实例化个数" + pDropInsIds.Count);
            for (int i = 0; i < pDropInsIds.Count; i++)
            {
                // Every id must exist in the InstanceData table, since its MapType is read without
                // a null check.
                if (Singleton<Table<InstanceData>>.me.GetById(pDropInsIds[i]).MapType == 1)
                {
                    if (ChapterCount == 2)
                    {
                        continue;
                    }
                    ChapterCount++;
                }
                if (Singleton<Table<InstanceData>>.me.GetById(pDropInsIds[i]).MapType == 12)
                {
                    if (InstanceCount == 1)
                    {
                        continue;
                    }
                    InstanceCount++;
                }
                GameObject instanceItemSingle = PanelTools.AddChild(pGrid, m_Item);
                // The row name is the instance id in decimal; OnClickHandle routes on its first
                // digit and parses the whole name back to an int.
                instanceItemSingle.name = pDropInsIds[i].ToString();
                instanceItemSingle.GetComponent<UIGainItem>().UpdateInsUi(pDropInsIds[i]);
                // Rows that the row component reports as not opened get the tip handler instead of
                // navigation.
                if (instanceItemSingle.GetComponent<UIGainItem>().isKaiQi)
                {
                    UIEventListener.Get(instanceItemSingle).onClick = OnClickHandle;
                }
                else
                {
                    UIEventListener.Get(instanceItemSingle).onClick = OnCanNotInHandle;
                }
            }
        }
        /// <summary>
        /// Fills the header of the chosen layout and sets pGrid, mScroll and itemId, which onShow
        /// and OnClickHandle read later.
        /// </summary>
        private void UpdateGainUi()
        {
            switch (m_GainTypeNum)
            {
                case 0:      //英雄获得途径界面
                    // Raises the inherited depth counter, then sets the depth of the hero scroll
                    // view.
                    mDepthCount++;
                    GameUIManager.me.SetUIPanelDepth(mHeroScroll.gameObject);
                    ItemData card = Singleton<Table<ItemData>>.me.GetById(m_GainHeroid);
                    m_HeroIndex.SetActive(true);
                    m_ItemIndex.SetActive(false);
                    pGrid = mHeroGrid;
                    mScroll=mHeroScroll;
                    mHeroName.text = card.Name;                   
                    // Quality indexes m_BgQuality from 0, so it must be at least 1; quality 1 uses
                    // entry 0.
                    Di.spriteName =GameData.m_BgQuality[card.Quality-1];
                    // The count text depends on the panel the view was opened from, which the gain
                    // data records.
                    if (DataManager.getGainData().m_panelType == PanelFromType.Bag)
                    {
                        mHeroFragCount.text = Singleton<StringManager>.me.GetById(StringIndex.Name150) + Singleton<UiBagData>.me.GetDrugCountById(m_GainHeroid).ToString();
                    }
                    else if (DataManager.getGainData().m_panelType == PanelFromType.Hero || DataManager.getGainData().m_panelType == PanelFromType.HeroTuiJian)
                    {
                        // Shows the soulstone progress of the card passed in, for example
                        // "(12/30)".
                        mHeroFragCount.text = "(" + m_CurrenCallHeroCard.Soulstone.CurrentNum + "/" + m_CurrenCallHeroCard.Soulstone.TotalNum + ")";
                    }
                    else if (DataManager.getGainData().m_panelType == PanelFromType.Card && DataManager.getGainData().PanelFromCardTab == UiCardData.Tab.TeZhiArea)
                    {
                        int currentNum = 0; int totalNum = 0;
                        // The total is the sum of the first Star entries of the star table. For
                        // example, a table Star of 3 and per-star costs [10,20,30,...] give 60.
                        // tempTableData is read whenever tempData exists.
                        CardStarData tempData = Singleton<Table<CardStarData>>.me.GetById(m_GainHeroid);
                        CardTableData tempTableData = Singleton<Table<CardTableData>>.me.GetById(m_GainHeroid);
                        // A missing star table entry leaves the total at 0.
                        // An item absent from the bag counts as 0 owned.
                        if (UserData.me.player.Bag.Item.ContainsKey(m_GainHeroid))
                        {
                            currentNum = UserData.me.player.Bag.Item[m_GainHeroid];
                        }
                        for (int i = 0; tempData != null && i < tempTableData.Star;i++ )
                        {
                            totalNum += tempData.Star[i];
                        }
                        mHeroFragCount.text = "(" + currentNum + "/" + totalNum + ")";
                    }
                    else
                    {
						// A starMaxExp of -1 leaves the count empty; otherwise it shows starExp
						// over starMaxExp.
						mHeroFragCount.text = Singleton<UiCardData>.me.mainPanel.starMaxExp == -1 ? string.Empty : "(" + Singleton<UiCardData>.me.mainPanel.starExp.ToString() + "/" + Singleton<UiCardData>.me.mainPanel.starMaxExp.ToString() + ")";
                    }
                    ParameterDef.SetItemAtlasAndIcon(mHeroPic, Singleton<Table<ItemData>>.me.GetById(m_GainHeroid).Icon, false);
                    itemId = m_GainHeroid;
                    // Integer division picks ids from 1000 to 1999: 1234/1000 is 1, while
                    // 2001/1000 is 2.
                    if (itemId / 1000 == 1)
                    {
                        Card curCard = DataManager.getHeroTuJianData().GetShowCard(itemId);
                        if (curCard != null && talentLable != null)
                        {
                            Utils.TalentShow(curCard, talentLable);
                            talentLable.gameObject.SetActive(true);
                        }
                    }
                    break;
                case 1:      //物品获得途径界面
                    mDepthCount++;
                    GameUIManager.me.SetUIPanelDepth(mItemScroll.gameObject);
                    ItemData item = Singleton<Table<ItemData>>.me.GetById(m_GainItemId);
                    m_HeroIndex.SetActive(false);
                    m_ItemIndex.SetActive(true);
                    pGrid=mItemGrid;
                    mScroll=mItemScroll;
                    mItemName.text = item.Name;
                    // Item type 9 shows the SuiPian marker on the icon.
                    suiPian.SetActive(item.ItemType == 9 ? true : false);
                    pKuang.spriteName=CardUtils.getQualityBoxName(item.Quality);
                    Di.spriteName = GameData.m_BgQuality[item.Quality - 1];
                    // Equip items set the shared flag, which blanks the owned-count text below.
                    if (item.ItemType == (int)ENUM_ITEMTYPE.Equip)
                    {
                        DataManager.getGainData().isequip = true;
                    }
                    mItemFragCount.text = DataManager.getGainData().isequip ? string.Empty : Singleton<StringManager>.me.GetById(StringIndex.Name150) + Singleton<UiBagData>.me.GetDrugCountById(m_GainItemId).ToString();
                    // Item type 24 hides the count label entirely.
                    mItemFragCount.gameObject.SetActive(!(item.ItemType == 24));
                    ParameterDef.SetItemAtlasAndIcon(mItemTupian, item.Icon, false);
                    itemId = m_GainItemId;
                    break;
                default:
                    itemId = 0;
                    break;
            }
        }
        /// <summary>
        /// Click handler for instance rows that are not opened; it only shows a tip.
        /// </summary>
        private void OnCanNotInHandle(GameObject go)
        {
            GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name151), 2);
        }

        private void OpenGongHui(List<MsgData> jsonList)
        {

        }
        /// <summary>
        /// Routes a row click by the first character of the row's name, set in onShow or
        /// AddDropInsToList. Shop prefixes are checked for unlock first, then the underlying panels
        /// are hidden, then the destination is opened.
        /// </summary>
        private void OnClickHandle(GameObject go)
        {
            // If the shop unlock fails, the method returns before any panel is hidden, so the
            // current view stays as it is. Digit-named instance rows and the z, J, c and d rows
            // skip this check.
            switch (go.name.Substring(0, 1)) 
            {
                case "y":
                case "p":
                case "l":
                case "v":
                case "a":
                case "e":
                case "g":
                case "r":
                case "t":
                    if(!Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.ShopOpen, false))
                    {
                        PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1353), ErrorID.Def);
                        return;
                    }
                    break;
            }
            // Stores the current card's id before the card panel is hidden, but only while that
            // panel is visible.
            if (UiCardData.me.card != null && UiCardData.me.card.card != null && PanelManage.me.IsVisiblePanelById(PanelID.CardPanel))
            {
                UiCardData.me.m_cardId = UiCardData.me.card.card.Id;
            }
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.HeroListPanel, null, true);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.CardPanel, null, true);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.EquipQuery, null, true);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.EquipUpStar, null, true);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.GodPanel, null, true);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.HeroTuJian, null, true);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.EquipRefineSelectItem, null, true);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.EquipHeChengSelectItem, null, true);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.UICardAdvancedPanel, null, true);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.GodTuPoPanel, null, true);
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.BagPanel, null, true);
            switch (go.name.Substring(0, 1))
            {
                // Digits 1 and 2 are regular instances: the name is parsed as the instance id and
                // copied into the instance view, GameData and the instance description data before
                // that panel opens.
                case "1":///副本
                case "2":
                    UIInstance ui = PanelManage.me.GetPanel<UIInstance>(PanelID.InstancePanel);
                    ui.UpdataInsView(int.Parse(go.name));
                    ui.StarInit(true);
                    GameData.Ins.currentInsanceId = int.Parse(go.name);
                    // The step is the last digit minus one, with 0 mapped to 9: id 10203 gives
                    // step 2, and id 10210 gives 9.
                    GameData.Ins.currentInstanceStep = GameData.Ins.currentInsanceId % 10 == 0 ? 9 : GameData.Ins.currentInsanceId % 10 - 1;
                    GameData.Ins.SceneTypeEnum = EnumType.SceneTypeEnum.Battle_Result_To_Default;
                    DataManager.getInstaceDescData().curretInstanceId = GameData.Ins.currentInsanceId;
                    DataManager.getInstaceDescData().UpdateInstanceData();
                    SetVisible(false);
                    DataManager.getGridData().m_gridType = GridType.InstanceGrid;
                    // Passes the looked-up item id on to the instance flow.
                    GameData.Ins.mGetItemId = itemId;
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.InstanceDescPanel, null, true);
                    break;
                case "3"://公会副本
                    // Dropping the last two digits gives the opened id: 30105 becomes 301.
                    DataManager.getLabourData().mOpenId = int.Parse(go.name) / 100;
                    DataManager.getLabourData().GetIds();
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourInsChapter, null, true);
                    break;
                case "4"://世界boss
                    // The exact name 40101 opens the arena panel; every other name starting with 4
                    // opens the world boss panel.
                    if (go.name == "40101")
                    {
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaPanel, null, true);
                    }
                    else
                    { 
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.WorldBossMain, null, true);
                    }
                    break;
                case "5"://竞技场
                    break;
                case "6"://英雄试炼
                    // The characters at index 2 and 3 are read as single digits and passed
                    // zero-based: name 60213 gives 2 and 1, so the trial panel receives (1, 0).
                    int cha = int.Parse(go.name.Substring(2, 1));
                    int tr = int.Parse(go.name.Substring(3, 1));
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ActivityTrialPanel, null, true);
                    PanelManage.me.GetPanel<UIActivityTrial>(PanelID.ActivityTrialPanel).OnClickHandle(cha - 1, tr - 1);
                    break;
                case "7":
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ActivityTrainPanel, null, true);
                    break;
                case "8":
                    if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.GodInstanceOpen, true))
                    {
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ActivityGodAnimalPanel, null, true);
                    }
                    break;
                case "9":
                    break;
                case "y":
                    DataManager.getShopDataManager().OpenShop(NewShopType.HEROSHOP);
                    break;
                case "p":
                    DataManager.getShopDataManager().OpenShop(NewShopType.PUTONGSHOP);
                    break;
                case "l":
                    DataManager.getShopDataManager().OpenShop(NewShopType.LABOURSHOP);
                    break;
                case "v":
                    DataManager.getShopDataManager().OpenShop(NewShopType.GAOJISHOP);
                    break;
                case "a":
                    DataManager.getShopDataManager().OpenShop(NewShopType.ARENASHOP);
                    break;
                case "e":
                    DataManager.getShopDataManager().OpenShop(NewShopType.YIJISHOP);
                    break;
                case "c":
                    // The load callback is set before the scene switch so that onLoadComplete runs
                    // once the scene has loaded; onLoadComplete clears it.
                    Game.Ins.m_SceneLoadCompleteAct = onLoadComplete;
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.CallHeroPanel, GameData.CallSceneName, true);
                    break;
                case "d":
                    Game.Ins.m_SceneLoadCompleteAct = onLoadComplete;
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.CallHeroPanel, GameData.CallSceneName, true);
                    break;
                case "g":
                    DataManager.getShopDataManager().OpenShop(NewShopType.SEAWAYSHOP);
                    break;
                case "r":
                    if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.EquipDecomposeOpen, true))
                    {
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EquipRongLianShop, null, true);
                    }
                    break;
                case "J":
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ShopPointPanel, null, true);
                    break;
                case "z":
                    DataManager.getChestManager().nowShowShop = ChestType.Enchant;
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EnchantShop, null, true);
                    break;
                case "t":
                    DataManager.getShopDataManager().OpenShop(NewShopType.NGem);
                    break;
                default :
                    break;
            }
       }

        /// <summary>
        /// Handles only the fallback row, whose name starts with x; any other name does nothing.
        /// </summary>
        private void OnClickTipsHandle(GameObject go)
        {
            switch (go.name.Substring(0, 1))
            {
                case "x":
                    PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1315), ErrorID.Def);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Clears the callback first so it runs once per scene load, then sets up the call-hero
        /// panel's 3D objects.
        /// </summary>
        void onLoadComplete()
        {
            Game.Ins.m_SceneLoadCompleteAct = null;
            PanelManage.me.GetPanel<UiCallHero>(PanelID.CallHeroPanel).Set3DSceneObj();
        }
        /// <summary>
        /// Clears the stored card id, the hero card and the gain data's type before hiding, so the
        /// next opener starts from reset values.
        /// </summary>
        private void onBack(GameObject go)
        {
            UiCardData.me.m_cardId = 0;
            m_CurrenCallHeroCard = null;
            DataManager.getGainData().ResetType();
            SetVisible(false);
            
        }
        /// <summary>
        /// Destroys every row under the active grid so the next onShow builds the list from
        /// scratch.
        /// </summary>
        protected override void onHide()
        {
            base.onHide();
            // pGrid is null until UpdateGainUi has run a hero or item layout at least once.
            if (null == pGrid)
            {
                return;
            }
            foreach (Transform item in pGrid.transform)
            {
                PanelTools.DestroyGameObjectItem(item.gameObject);
            }
        }
    }
}
