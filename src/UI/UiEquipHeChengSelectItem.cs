/*
 * Lists every ItemSynthesis recipe with how many of its fragments the player owns. Rows are built
 * once, on the first show; later shows only refresh the counts. Choosing a row with enough
 * fragments stores the recipe in EquipRefineData.synthData and marks the source as card. It then
 * opens the synthesis panel, which reopens this list when it closes. The plus button opens the
 * gain panel for that fragment.
 */
using UnityEngine;
using Client;
using Client.Data;
using System.Collections.Generic;
using DataMgr;
using Common;

namespace UI
{
    // 选择碎片合成装备的界面
    public class UiEquipHeChengSelectItem : PanelBase
    {
        const PanelID id = PanelID.EquipHeChengSelectItem;
        private GameObject preItem;
        private UIScrollView view;
        private UIGrid grid;

        private List<ItemHeChengItem> items = new List<ItemHeChengItem>();
        public override PanelID GetPanelID()
        {
            return PanelID.EquipHeChengSelectItem;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // Row template cloned under the grid, once per recipe.
            preItem = prefabs[1];
            view = PanelTools.Find<UIScrollView>(Root, "Down/ScrollView");
            grid = PanelTools.Find<UIGrid>(Root, "Down/ScrollView/Grid");
            m_clostBtn = PanelTools.Find(Root, "CloseButton");
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            GameUIManager.me.SetUIPanelDepth(view.gameObject);
            GameUIManager.me.SetUIPanelDepth(m_clostBtn);
            // An empty list means the rows have not been built yet.
            if (items.Count == 0)
            {
                CreateItemList();
            }
            else
            {
                UpdateItemList();
            }
        }

        private void CreateItemList()
        {
            ItemSynthesis[] dataList = Table<ItemSynthesis>.me.datas;
            for (int i = 0; i < dataList.Length; i++)
            {
                ItemHeChengItem item = new ItemHeChengItem();
                GameObject obj = PanelTools.AddChild(grid.gameObject, preItem);
                // The panel's onHide is handed in so a row can close this panel before opening the
                // synthesis panel.
                item.Init(obj, onHide);
                item.UpdateUi(dataList[i]);
                items.Add(item);
            }
        }

        private void UpdateItemList()
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i].UpdateNum();
            }
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
    }

    public class ItemHeChengItem
    {
        UILabel lblName;
        UILabel lblNum;
        UISprite sprKuang;
        UISprite sprDi;
        UISprite sprIcon;

        private ItemData mData;
        private ItemSynthesis mSynthesisData;
        /// <summary>
        /// Callback a row uses to close the panel that owns it; it is checked for null before the
        /// call.
        /// </summary>
        public System.Action ClosePanel;

        public void Init(GameObject obj, System.Action c)
        {
            ClosePanel = c;
            lblName = PanelTools.Find<UILabel>(obj, "WeiZhi");
            lblNum = PanelTools.Find<UILabel>(obj, "Ming2");
            sprIcon = PanelTools.Find<UISprite>(obj, "Kuang/Icon");
            sprDi = PanelTools.Find<UISprite>(obj, "Kuang/Di");
            sprKuang = PanelTools.Find<UISprite>(obj, "Kuang");
            UIEventListener.Get(PanelTools.Find(obj, "XuanZe")).onClick = OnChooseItem;
            UIEventListener.Get(PanelTools.Find(obj, "Jia")).onClick = OnGetClick;
        }

        public void UpdateUi(ItemSynthesis sysnData)
        {
            mSynthesisData = sysnData;
            mData = Table<ItemData>.me.GetById(sysnData.Id);
            lblName.text = mData.Name;
            ParameterDef.SetItemAtlasAndIcon(sprIcon, mData.Icon);
            sprKuang.spriteName = CardUtils.getQualityBoxName(mData.Quality);
            sprDi.spriteName = GameData.m_BgQuality[mData.Quality-1];
            // The owned count shown here is also what OnChooseItem checks, so it must stay a plain
            // integer.
            lblNum.text = UiBagData.me.GetDrugCountById(mData.Id).ToString();
        }
        public void UpdateNum()
        {
            lblNum.text = UiBagData.me.GetDrugCountById(mData.Id).ToString();
        }

        private void OnChooseItem(GameObject go)
        {
            // Compares the count last shown against the recipe's Count: showing 12 with Count 10
            // opens the synthesis panel, while showing 8 shows a tip.
            if (int.Parse(lblNum.text) >= mSynthesisData.Count)
            {
                if (ClosePanel != null)
                {
                    ClosePanel();
                }
                // Marking the source as card makes the synthesis panel reopen this list when it
                // closes.
                DataManager.getEquipResolveData()._from = ResolveFrom.card;
                DataManager.getEquipRefineData().synthData = mSynthesisData;
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EquipHeCheng);
            }
            else
            {
                PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name1084), ErrorID.Def);
            }
        }

        private void OnGetClick(GameObject go)
        {
            UIHeroGain mUIHeroGain = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
            mUIHeroGain.m_GainTypeNum = (int)Item_Gain_Type.Item;
            mUIHeroGain.m_GainItemId = mData.Id;
            // Tells the gain panel it was opened from the card's equipment-change area.
            DataManager.getGainData().SetType(PanelFromType.Card, UiCardData.Tab.EquipChangeArea, PanelID.EquipUpStar);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel);
        }
    }
}
