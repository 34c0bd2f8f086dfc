/*
 * Draws one numbered gem slot of the current card in one of three states and binds its click to
 * match. If the card's level is below the slot's unlock level, it shows a lock with the level
 * needed and a tip on click. If the slot is open but empty, clicking opens the gem selection
 * panel. If a gem is fitted, it shows that gem and clicking opens its detail view. The click
 * handlers write the slot index and card into the shared GemStoneData before switching panels.
 */
using UnityEngine;
using Client.Data;
namespace  UI
{
    public class UINewGemItem
    {

        UISprite mIcon, mStar, mTalent;
        UILabel enhanceLv, mName;
        public UpdateItemHandle updateHandel;
        public delegate void UpdateItemHandle();
        GameObject itemObj;

        /// <summary>
        /// The child nodes, including the GemItem group, are looked up once. _index is fixed for
        /// the item's lifetime and is what the click handlers use.
        /// </summary>
        public UINewGemItem(GameObject obj, int _index,bool isTrue)
        {
            Root = obj;
            index = _index;

            mIcon = PanelTools.Find<UISprite>(obj, "Icon");
          
            itemObj = PanelTools.Find(obj, "GemItem");
            mStar = PanelTools.Find<UISprite>(itemObj, "Star");
            mTalent = PanelTools.Find<UISprite>(itemObj, "ZiZhi");
            enhanceLv = PanelTools.Find<UILabel>(itemObj, "Level");
            mName = PanelTools.Find<UILabel>(itemObj, "Name");
            openLv = PanelTools.Find<UILabel>(obj, "OpenLv");
            redPoint = PanelTools.Find(itemObj,"RedPoint");

        }

        ItemType _itemType;
        GameObject Root;
        GemStoneData m_gemData;
        public GemStoneData GemData
        {
            get
            {
                if (m_gemData == null)
                    m_gemData = DataMgr.DataManager.getGemData();
                return m_gemData;
            }
        }
        /// <summary>
        /// Slot index, 0 to 3 in GemstoneShowPanel.
        /// </summary>
        public int index;//第几个

        /// <summary>
        /// 主界面显示
        /// </summary>
        /// <param name="index"></param>
        /// <param name="gem"></param>
        /// <param name="redType"></param>
        /// <param name="itemType"></param>
        public void SetGemStone(int index, GemStone gem, UiCardData.GetmStoneRedType redType = UiCardData.GetmStoneRedType.none, ItemType itemType = ItemType.CardMainType)
        {
           // The index parameter only chooses the unlock rule. The stored index field stays the
           // one set in the constructor.
           SystemUnlockType systemUnlockType= Singleton<UiCardData>.me.getUnlcokGemStonId(index);
            SystemUnlockData systemUnlockData= Singleton<Table<SystemUnlockData>>.me.GetById((int)systemUnlockType);
            _itemType = itemType;
            gemStone = gem;
            // Gem details and the level label start hidden, and only the branch below shows what
            // is needed.
            itemObj.SetActive(false);
            openLv.gameObject.SetActive(false);
            // The level is read from GemData._card, so it must be synced to the shown card first.
            // For example, with NeedLevel 30 and card level 25 the slot is locked, and the tip
            // text is "30" followed by a localized string.
            if (GemData._card.card.Level < systemUnlockData.NeedLevel)
            {
                mIcon.spriteName = "Closs";
                openTips = systemUnlockData.NeedLevel+ Singleton<StringManager>.me.GetById(StringIndex.Name455);
                openLv.gameObject.SetActive(true);
                openLv.text = openTips;
                UIEventListener.Get(Root).onClick = null;
                // Setting the click each call means the handler always matches the current state.
                UIEventListener.Get(Root).onClick = onOpenTips;
            }
            else
            {
                mIcon.spriteName = "Open";
                UIEventListener.Get(Root).onClick = null;
                UIEventListener.Get(Root).onClick = OnToGemSelectPanle;
                // A fitted gem replaces the "Open" sprite with its own icon, shows name, quality,
                // break level and enhance level, and changes the click to the detail view.
                if (gem != null)
                {
                    itemObj.SetActive(true);
                    mIcon.spriteName = gem.item.Icon;

                    mTalent.spriteName = Utils.GemStoneTalent(gem.gemStone.Quality);

                   
                    mStar.spriteName =CardUtils.getGemStoneQualityPoint(gem.gemStone.BreakLevel);
                    
                    enhanceLv.text = gem.gemStone.EnhanceLevel.ToString();
                    mName.text = gem.item.Name;

                    UIEventListener.Get(Root).onClick = null;
                    UIEventListener.Get(Root).onClick = onToGemStoneHave;

                }

            }

        }
        private void onToGemStoneHave(GameObject go)
        {
            // The slot becomes both the position and the detail index, and the detail data is
            // taken from mainPanel.gems at that slot before the show panel is hidden.
            GemData.IndexPos = index;
            GemData.indexDetail = index;
            GemData.SetCard(Singleton<UiCardData>.me.card);
            GemData.SetDetaiData(Singleton<UiCardData>.me.mainPanel.gems[index]);
            
            PanelManage.me.GetPanel<GemstoneShowPanel>(PanelID.GemStoneShow).SetVisible(false);
            // From a GemMainType item, GemMain is opened as the only panel. Otherwise GemMain's
            // existing views are just refreshed through UpdateCommon.
            if(_itemType==ItemType.GemMainType)
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GemMain, null);
            else
                PanelManage.me.GetPanel<GemstoneMain>(PanelID.GemMain).UpdateCommon();
        }
        private void OnToGemSelectPanle(GameObject go)
        {
            // Only the position is set here; indexDetail keeps its previous value.
            GemData.IndexPos = index;
            GemData.SetCard(Singleton<UiCardData>.me.card);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GemSelect, null);
        }

        string openTips = string.Empty;
        void onOpenTips(GameObject go)
        {
            GameData.Ins.ShowTips(openTips,2);
        }

        UILabel openLv;
        GameObject redPoint;
        GemStone gemStone;
    }

}
