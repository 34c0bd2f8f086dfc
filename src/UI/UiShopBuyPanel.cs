/*
 * Shows one shop offer in a pop-up and buys it when confirmed. The shop manager's currently shown
 * shop decides which goods it reads. If that shop's achievement flag is set, it uses the
 * achievement reward chosen in the manager. Otherwise it uses the goods cell chosen there. onShow
 * fills the labels from that choice, and confirming sends the matching purchase request to the
 * manager before hiding the pop-up.
 */
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The buy pop-up of the shops of the shop screen (prefab UiShop/UiShopBuy): the goods cell
    /// the shop manager was handed (an achievement reward while the shop shows its achievements)
    /// with its icon, name, description, price and stock; confirm buys it through the shown shop.
    /// </summary>
    public class UiShopBuyPanel : PanelBase
    {
        const PanelID id = PanelID.NewShopBuyPanel;

        public override string GetResPath()
        {
            return "UiShopBuy.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            mIsCanEase = true;
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
            UIEventListener.Get(PanelTools.FindChild(Root, "FanHui")).onClick = OnCloseBtnClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "Button")).onClick = SureBuyClick;
            // The pop-up is built hidden and only appears when it is switched to.
            SetVisible(false);
        }

        /// <summary>
        /// This is read fresh from the shown shop on each use, so onShow and Buy take the same
        /// branch only while the shop's achievement flag stays unchanged between showing and
        /// confirming.
        /// </summary>
        private bool IsAchievement
        {
            get { return DataManager.getShopDataManager().GetNowShowShopDataBase().achievement; }
        }

        protected override void onShow()
        {
            base.onShow();
            PanelTools.FindChild(Root, "FanHui").SetActive(false);
            ItemData data;
            string price;
            string stock;
            // Achievement rewards take their currency icon from the shop's currencyType, while
            // ordinary goods take it from their own Currency field.
            if (IsAchievement)
            {
                AchievementData cj = DataManager.getShopDataManager().getCJItemIndex().ajData;
                data = cj.item.item;
                price = cj.needCoin.ToString();
                stock = cj.item.count.ToString();
                PanelTools.Find<UISprite>(Root, "WuPinTu/JiaGe/JinQianBiao").spriteName = Utils.getCurrencyIconName((int)DataManager.getShopDataManager().GetNowShowShopDataBase().currencyType);
            }
            else
            {
                UiShopItem3 item = DataManager.getShopDataManager().getItemIndex();
                data = item._itemData;
                price = item.shopItem.Money.ToString();
                stock = item.shopItem.Num.ToString();
                PanelTools.Find<UISprite>(Root, "WuPinTu/JiaGe/JinQianBiao").spriteName = Utils.getCurrencyIconName(item.shopItem.Currency);
            }
            ParameterDef.SetItemAtlasAndIcon(PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/Tu"), data.Icon, false);
            PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/Kuang").spriteName = CardUtils.getQualityBoxNameForItem(data.Quality);
            PanelTools.Find<UILabel>(Root, "WuPinTu/MingCheng").text = data.Name;
            PanelTools.Find<UILabel>(Root, "WuPinTu/JieShao/WenZi").text = data.Desc;
            PanelTools.Find<UILabel>(Root, "WuPinTu/JiaGe/JiaGe").text = price;
            PanelTools.Find<UILabel>(Root, "WuPinTu/GouMaiShuLiang").text = stock;
            // The owned count is looked up in the bag data by the item's id.
            PanelTools.Find<UILabel>(Root, "WuPinTu/YongYou").text = Singleton<UiBagData>.me.GetDrugCountById(data.Id).ToString();
        }

        private void SureBuyClick(GameObject go)
        {
            // Buy is handed to OpenBagOverflow, and this method buys at once only when that call
            // returns false; otherwise the purchase is left to that call.
            if (!PanelManage.me.OpenBagOverflow(Buy))
            {
                Buy();
            }
        }

        private void Buy()
        {
            if (IsAchievement)
            {
                DataManager.getShopDataManager().ButCJShopItem();
            }
            else
            {
                DataManager.getShopDataManager().BuyShopItem();
            }
            // The pop-up hides right after sending the request, and UiShopClassPanel redraws
            // through the buy callbacks it registers with the shop manager.
            SetVisible(false);
        }
    }
}
