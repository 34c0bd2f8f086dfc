/*
 * Confirmation dialog for refreshing a shop's items, showing how many refreshes have been made and
 * the price of the next one in the current shop's currency. On show it gives the shop data manager
 * a callback that hides the dialog and fills its labels; the confirm button asks the manager to
 * refresh, while the close button only hides the dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using Net.Data;
using DataMgr;
using Client.Data;

namespace UI
{
    // It's A public Panel!! can be used in diffent shop!!
    public class UiShopRefPanel:PanelBase
    {
        const PanelID id = PanelID.NewShopRefPanel;


        UIButton sureBtn;
        public UILabel diamondLabel;
        UILabel countLabel;
        UISprite diamondIcon;

        bool isHadClick = false;
        public override string GetResPath()
        {
            return "UiShopRefresh.prefab";
        }


        public override PanelID GetPanelID()
        {
           return PanelID.NewShopRefPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            mIsCanEase = true;
            sureBtn = PanelTools.FindChild(Root, "Button").GetComponent<UIButton>();
            m_clostBtn = PanelTools.FindChild(Root, "Button1");
            diamondLabel = PanelTools.FindChild(Root, "diamondCount").GetComponent<UILabel>();
            countLabel = PanelTools.FindChild(Root, "shuaxinCount").GetComponent<UILabel>();
            diamondIcon = PanelTools.Find(Root,"Bg/TuBiao").GetComponent<UISprite>();
            UIEventListener.Get(sureBtn.gameObject).onClick = SureRefClick;
            SetVisible(false);

        }
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
        protected override void onShow()
        {
            base.onShow();
            // The manager calls this back to close the dialog once the refresh has gone through.
            DataManager.getShopDataManager().AddRefItemBackAction(() => { SetVisible(false); });
            isHadClick = false;
            UpdateUI();
        }
        void UpdateUI()
        {
            ShopOriginalModeDataBase _data = DataManager.getShopDataManager().GetNowOriginalModeData();
            SystemRefreshCostData _RefData = _data.getCurrencyType();
            diamondIcon.spriteName = Utils.getCurrencyIconName((int)_data.currencyType);
            // The price is chosen by RefNum minus PagerRefNum, an index into NeedMoney.
            int id=_data.getShopData().RefNum - _data.getShopData().PagerRefNum;
            countLabel.text = _data.getShopData().RefNum.ToString();
            // Counts past the end of the table reuse the last price: with 5 prices and an index of
            // 7, NeedMoney[4] is shown.
            if (id >=_RefData.NeedMoney.Length )
            {
                id = _RefData.NeedMoney.Length-1;
            }
            diamondLabel.text = _RefData.NeedMoney[id] + "";
        }

        void SureRefClick(GameObject go)
        {
            DataManager.getShopDataManager().RefShopItemDatas();
            
        }
    }
}
