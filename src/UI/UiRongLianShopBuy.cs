/*
 * Fills a buy pop-up from UiRongLianShopBuyData.me each time it opens and buys the item with
 * smelting coins. Initimp wires the buttons and hides the panel. onShow copies the name, price,
 * description, icons, counts and quality frames into the widgets. Confirming checks the coin
 * balance, then sends SMELT_SHOP_BUY either at once or through the bag-overflow callback.
 * BuyHandler plays a sound, hides the panel and rebuilds the shop page.
 */
using System.Collections.Generic;
using Client.Data;
using Net;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The buy pop-up of the smelting shop (prefab UiShop/UiShopBuy): shows the goods the shop
    /// page put into UiRongLianShopBuyData and buys them with smelting coins.
    /// </summary>
    public class UiRongLianShopBuy : PanelBase
    {
        private UILabel valueLabel;
        private const PanelID id = PanelID.RongLianShopBuy;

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
            valueLabel = PanelTools.Find<UILabel>(Root, "WuPinTu/JiaGe/JiaGe");
            UIEventListener.Get(PanelTools.FindChild(Root, "FanHui")).onClick = OnCloseBtnClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "Button")).onClick = SureBuyClick;
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            UiRongLianShopBuyData data = UiRongLianShopBuyData.me;
            // FanHui gets a close handler in Initimp but is hidden on every show.
            PanelTools.FindChild(Root, "FanHui").SetActive(false);
            PanelTools.Find<UILabel>(Root, "WuPinTu/MingCheng").text = data.name;
            valueLabel.text = data.value.ToString();
            PanelTools.Find<UILabel>(Root, "WuPinTu/JieShao/WenZi").text = data.desc;
            PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/Tu").spriteName = data.iconName;
            PanelTools.Find<UISprite>(Root, "WuPinTu/JiaGe/JinQianBiao").spriteName = data.moneyIconName;
            PanelTools.Find<UILabel>(Root, "WuPinTu/GouMaiShuLiang").text = data.buyCount;
            PanelTools.Find<UILabel>(Root, "WuPinTu/YongYou").text = data.haveCount;
            PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/Kuang").spriteName = data.KuangQuality;
            PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/Di").spriteName = data.DiQuality;
        }

        private void SureBuyClick(GameObject go)
        {
            // The check allows an equal balance: SmeltCoin 80 with value 80 buys, while 50 against
            // 80 shows the tip and sends nothing.
            if (Singleton<UserData>.me.player.SmeltCoin < UiRongLianShopBuyData.me.value)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name46), 2);
                return;
            }
            // When OpenBagOverflow returns false the request is sent at once; when it returns
            // true, sending is left to the callback passed to it.
            if (!PanelManage.me.OpenBagOverflow(OnBagOverFlowHandle))
            {
                OnBagOverFlowHandle();
            }
        }

        private void OnBagOverFlowHandle()
        {
            // The item's pos from the shared data is sent as the "addr" parameter.
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg(ReqURL.SMELT_SHOP_BUY, BuyHandler, false,
                UrlParam.GenParams("addr", UiRongLianShopBuyData.me.pos));
        }

        private void BuyHandler(List<MsgData> listData)
        {
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0016", AudioManager.ChannelName.Sound, false, false);
            SetVisible(false);
            // Rebuilds the shop page through the ShopPanel's mShowShop so it reflects the
            // purchase.
            PanelManage.me.GetPanel<UIShopManager>(PanelID.ShopPanel).mShowShop.UpdateUiFromShop();
        }
    }
}
