#if (DEBUG && LOG_UI) || LOG_ALL
#define _DEBUG
#endif
using UnityEngine;

using Client.Data;
using Common;

namespace UI
{
    public class GemBaseInfo
    {
        public UiCardModel uiCardModel;
        UILabel nameLabel;
        UILabel levelLabel;
        UILabel fpLabel;
        GameObject m_masterBtn;
        UILabel masterLabel;
        GameObject gemParent;
        private const int ITME_COUNT = 4;
        UIGemItem[] gemItems = new UIGemItem[ITME_COUNT];

        GameObject newItemParent;
        GameObject newIconParent;
        GameObject lockSpt;
        UISprite newItemIcon;
        UISprite newItemQualitySpt;
        UISprite newItemEffect;
        UISprite newTalent;
        UILabel newEnhanceLv;
        UILabel newItemName;
        int m_iCurCardId;
        GemStoneData m_gemData;

        public GemBaseInfo(GameObject root) 
        {
            nameLabel = PanelTools.Find<UILabel>(root, "HeroName");
            levelLabel = PanelTools.Find<UILabel>(root, "Level");
            m_masterBtn = PanelTools.Find(root, "DaShiButton");
            fpLabel = PanelTools.Find<UILabel>(root, "BattlePoint/ZhanDouLi");
            gemParent = PanelTools.Find(root, "TalentChoose");
            masterLabel = PanelTools.Find<UILabel>(m_masterBtn, "Label");
            for (int i = 0; i < gemItems.Length; i++)
            {
                gemItems[i] = new UIGemItem(PanelTools.Find(root, "TalentChoose/GemItem" + (i + 1)),i,true, UpdateSelcetState, CardShowType.SelfCard);
            }

            UIEventListener.Get(m_masterBtn).onClick = masterBtnClick;

            newItemParent = PanelTools.Find(root, "ItemIcon");
            newIconParent = PanelTools.Find(newItemParent, "TarotIcon");
            newItemIcon = PanelTools.Find<UISprite>(newIconParent, "Icon");
            newItemQualitySpt = PanelTools.Find<UISprite>(newIconParent, "IconBianKuang");
			newItemEffect = PanelTools.Find<UISprite>(newIconParent,"Effect");
			newTalent = PanelTools.Find<UISprite>(newIconParent,"ZiZhi");
            newEnhanceLv = PanelTools.Find<UILabel>(newIconParent, "Level");
            newItemName = PanelTools.Find<UILabel>(newItemParent, "Name");
            lockSpt = PanelTools.Find(root, "LockSprite");
            uiCardModel = PanelTools.Find(root,"UiCardModel").GetComponent<UiCardModel>();
            m_iCurCardId = 0;
        }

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

        void masterBtnClick(GameObject go)
        {
        }

        Card card { get { return Singleton<UiCardData>.me.card; } }

        public int GetCardId()
        {
            return m_iCurCardId;
        }

        public void updateShow(bool isUpdateDepth = false)
        {
            UpdateModle();
            SetHeroInfo(card);  
            if (isUpdateDepth)
            {
                Singleton<GameUIManager>.me.SetUIPanelDepth(gemParent);
            }
            lockSpt.SetActive(false);
            newItemParent.SetActive(true);
            UpdateItem();
            UpdateNewItem();
            UpdateSelcetState();
            UpdateRedPoint();
        }

        public void UpdateModle()
        {
            uiCardModel.UpdateUi();
        }
        
        /// <summary>
        /// 更新详细信息的宝石
        /// </summary>
        public void UpdateNewItem()
        {
            GemStone gem = DataMgr.DataManager.getGemData()._detailData;
            if (null == gem)
            {
                newItemParent.SetActive(false);
                lockSpt.SetActive(true);
                return;
            }

            newItemIcon.spriteName = gem.item.Icon;
            newItemQualitySpt.spriteName = CardUtils.getGemStoneQualityPoint(gem.gemStone.BreakLevel);
			newTalent.spriteName = Utils.GemStoneTalent(gem.gemStone.Quality);
            newEnhanceLv.text = gem.gemStone.EnhanceLevel.ToString();
            newItemName.text = gem.item.Name;
            
            Singleton<UiCardData>.me.GetColorsByQuality(gem.gemStone.BreakLevel, newItemName);
      
            newItemEffect.spriteName =  CardUtils.GetQulityToDiName(gem.gemStone.BreakLevel);

        }

        void SetHeroInfo(Card curCard)
        {
            Singleton<UiCardData>.me.UpdateCard();
            string heroName = curCard.data.CardName + Singleton<UiCardData>.me.JinjieNum(false);
            string heroLvel = "LV." + curCard.card.Level;
            string heroFp = curCard.card.Fp.ToString();
            Singleton<UiCardData>.me.GetColorsByQuality(curCard.card.Quality,nameLabel);
            nameLabel.text = heroName;
            levelLabel.text = heroLvel;
            fpLabel.text = heroFp;
            UpdateDaShiBtn();
            m_iCurCardId = curCard.data.Id;
        }

        public void UpdateDaShiBtn()
        {
            GemType type = DataMgr.DataManager.getGemData().gemType;
        }

        public void UpdateItem()
        {
            for (int i = 0; i < gemItems.Length; i++)
            {
               GemStone gem = Singleton<UiCardData>.me.mainPanel.gems[i];
					gemItems[i].SetGemStone(i, gem, UiCardData.GetmStoneRedType.none, ItemType.GemMainType);
            }

        }

        public void UpdateSelcetState()
        {
            for (int i = 0; i < gemItems.Length; i++)
            {
                gemItems[i].UpdateChooseState();
            }
            UpdateNewItem();
        }

        public void UpdateRedPoint()
        {
            for (int i = 0; i < gemItems.Length; i++)
            {
                gemItems[i].UpdateRedPoint();
            }
        }

        public bool IsBreakRed()
        {
            for (int i = 0; i < gemItems.Length; i++)
            {
                if (gemItems[i].IsRed(GemType.Tupo))
                {
                    return true;
                }
            }
            return false;
        }


      
    }
}
