#if (DEBUG && LOG_UI) || LOG_ALL
#define _DEBUG
#endif
using UnityEngine;
using Client.Data;

namespace UI
{
    public class UIGemItem
    {

        public GameObject gemItem;
        public GameObject jiaBtn;
        GameObject canEquip;
        public UISprite spIcon;
        public UISprite gemKuang;
        public UISprite gemDi;
        public UISprite mDi;
        public UILabel gemName;
        public UILabel enhanceLv;
        public UILabel lblUnlockLv;
        public UISprite talent;
        public int index;
		public GameObject redPoint;
        public GameObject backGround;
        public GameObject root;
        GemStoneData m_gemData;
		GameObject chooseObj;
        public delegate void UpdateItemHandle();
        public UpdateItemHandle updateHandel;
        ItemType _itemType;
        CardShowType m_showType;
        private int needLevel;
        private bool isRed;
        GemStone gemStone;

        public GemStoneData GemData
        {
            get
            {
                if (null == m_gemData)
                {
                    m_gemData = DataMgr.DataManager.getGemData();
                }
                return m_gemData;
            }
        }

        public UIGemItem(GameObject obj, int _index,bool isTrue,UpdateItemHandle handle,CardShowType showType = CardShowType.SelfCard)
        {
            root = obj;
            index = _index;
            m_showType = showType;
            gemItem = PanelTools.Find(obj, "GemItem");
            spIcon = PanelTools.Find<UISprite>(gemItem, "Icon");
            gemKuang = PanelTools.Find<UISprite>(gemItem, "Frame");
            talent = PanelTools.Find<UISprite>(gemItem,"PinZhi");
            mDi = PanelTools.Find<UISprite>(gemItem, "Base");
            gemName = PanelTools.Find<UILabel>(gemItem, "Name");
            enhanceLv = PanelTools.Find<UILabel>(gemItem, "Lv");
            lblUnlockLv = PanelTools.Find<UILabel>(obj, "UnLuck");
            jiaBtn = PanelTools.Find(obj, "jiaHao");
            switch (m_showType)
            {
                case CardShowType.SelfCard:
                    canEquip = PanelTools.Find(obj, "CanEquip");
                    chooseObj = PanelTools.Find(obj,"XuanZhong");
                    redPoint = PanelTools.Find(obj,"RedPoint");
                    break;
                default:
                    break;
            }
            backGround = PanelTools.Find(obj, "BackGround");
            updateHandel = handle;
        }

        public void UpdateRedPoint()
        {
            switch (m_showType)
            {
                case CardShowType.SelfCard:
                    redPoint.SetActive(IsRed(GemData.gemType));
                    break;
                default:
                    break;
            }
        }

        public void UpdateCardMainRedpoint()
        {
            switch (m_showType)
            {
                case CardShowType.SelfCard:
                    redPoint.SetActive(IsMainRed());
                    break;
                default:
                    break;
            }
        }

        public bool IsMainRed()
        {
            for (int i = 0; i < 3; i++)
            {
                if (IsRed((GemType)i))
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsRed(GemType redType)
        {
            switch (redType)
            {
                case GemType.Detail:
                    {
                        if (null == gemStone)
                        {
                            return haveGemRed();
                        }
                        return GemData.IsDetailRed(gemStone, null);
                    }
                case GemType.Tupo:
                    {
                        return GemData.IsCanBreak(gemStone);
                    }
                case GemType.Enhance:
                    return false;
            }


            return false;
        }

        bool haveGemRed()
        {
            switch (m_showType)
            {
                case CardShowType.OtherCheckCard:
                    return false;
            }

            if (isRed)
            {
                GemData.GetGemTypeList(Singleton<UiCardData>.me.card);
                if (GemData.GetChooseStoneList().Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public void SetGemStone(int index, GemStone gem,UiCardData.GetmStoneRedType redType = UiCardData.GetmStoneRedType.none, ItemType itemType = ItemType.CardMainType)
        {
            SystemUnlockType type = Singleton<UiCardData>.me.getUnlcokGemStonId(index);
            SystemUnlockData unlockData = Singleton<Table<SystemUnlockData>>.me.GetById((int)type);
            _itemType = itemType;
            gemItem.SetActive(false);
            gemStone = gem;
            Card currentUseCard = GemData._card;

            if (currentUseCard.card.Level < unlockData.NeedLevel)
            {
                lblUnlockLv.gameObject.SetActive(true);
                jiaBtn.SetActive(false);
                backGround.SetActive(true);
                needLevel = unlockData.NeedLevel;
                string name = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name455), unlockData.NeedLevel);
                lblUnlockLv.text = name;
                switch (m_showType)
                {
                    case CardShowType.SelfCard:
                        canEquip.SetActive(false);

                        UIEventListener.Get(backGround).onClick = onOpenTips;
                        break;
                    default:
                        break;
                }

                isRed = false;
                return;
            }
            lblUnlockLv.gameObject.SetActive(false);
            jiaBtn.SetActive(true);
            backGround.SetActive(true);
            isRed = true;

            switch (m_showType)
            {
                case CardShowType.SelfCard:
                    canEquip.SetActive(true);

                    UIEventListener.Get(backGround).onClick = OnToGemSelectPanle;
                    break;
                default:
                    break;
            }
            if (gem != null)
            {
                gemItem.SetActive(true);
                backGround.SetActive(false);
                jiaBtn.SetActive(false);
                ParameterDef.SetItemAtlasAndIcon(spIcon, gem.item.Icon);

				talent.spriteName = Utils.GemStoneTalent(gem.gemStone.Quality);

                gemName.text = gem.item.Name;
                gemKuang.spriteName = CardUtils.getQualityBoxName(gem.gemStone.BreakLevel);
                mDi.spriteName = CardUtils.GetQulityToDiName(gem.gemStone.BreakLevel);
                enhanceLv.text = gem.gemStone.EnhanceLevel.ToString();
                enhanceLv.gameObject.SetActive(GemData.gemType != GemType.Tupo);
                isRed = false;
                switch (m_showType)
                {
                    case CardShowType.SelfCard:
                        canEquip.SetActive(false);

                        UIEventListener.Get(spIcon.gameObject).onClick = onToGemStoneHave;
                        break;
                    default:
                        break;
                }
               
            }
        }

        void onOpenTips(GameObject go)
        {
            string name = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1481), needLevel);
            GameData.Ins.ShowTips(name,2);
        }

        void OnToGemSelectPanle(GameObject go)
        {
            GemData.indexDetail = index;
            GemData.tempIndex = index;
            GemData.SetCard(Singleton<UiCardData>.me.card);
            if (updateHandel != null)
            {
                updateHandel();
            }
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GemSelect, null);
        }

        void onToGemStoneHave(GameObject go)
        {
            GemData.IndexPos = index;
            GemData.indexDetail = index;
            GemData.tempIndex = index;
            GemData.SetCard(Singleton<UiCardData>.me.card);
            GemData.SetDetaiData(Singleton<UiCardData>.me.mainPanel.gems[index]);
            PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).SetVisible(false);
            if (updateHandel != null)
            {
                updateHandel();
            }
            if (_itemType==ItemType.CardMainType)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GemMain, null);
            }
            else
            {
                PanelManage.me.GetPanel<GemstoneMain>(PanelID.GemMain).UpdateUi();
            }
        }

        public void UpdateChooseState()
        {
            chooseObj.SetActive(DataMgr.DataManager.getGemData().IndexPos == index);
        }
    }
}
