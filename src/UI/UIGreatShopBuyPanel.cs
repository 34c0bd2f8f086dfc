/*
 * Confirms the purchase of one seaway shop item. Before switching this panel in,
 * `UIGreatShopPanel.OnShopBuyHandler` fills the `UiLabourShopBuyData` singleton, and `onShow`
 * copies those fields onto the widgets. On confirm, the seaway coin balance is checked against the
 * shown price, the request may pass through the bag-overflow prompt, and then `seaway/buyitem` is
 * sent with the slot index. `BuyHandler` applies the coin value returned by the server, hides the
 * panel and rebuilds the shop list. `ShowNewEquipPro` and `ShowFanHui` switch the panel between
 * its buy mode and its return mode.
 */
namespace UI
{
    using Client;
    using Client.Data;
    using Net;
    using Net.Data;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class UIGreatShopBuyPanel : PanelBase
    {
        private const PanelID id = PanelID.GreatShopBuyPanel;
        public UISprite icon;
        public UILabel valueLabel;
        public UISprite moneyIcon;
        public UILabel nameLabel;
        public UILabel desc;
        public UILabel buyCount;
        public UILabel haveCount;
        public UIButton sureBtn;
        private UILabel m_itemProperty;
        private GameObject equipDis;
        public UISprite Kuang;
        public UISprite Di;
        public UILabel equipPos;
        public GameObject suiPian;
        public UILabel ItemNum;
        private GameObject pClothObj;
        private GameObject pFanHuiObj;
        private string jishushuxing;
        /// <summary>
        /// `fix` and `ench` are appended after `jishushuxing` in `ShowNewEquipPro` to build the
        /// property text.
        /// </summary>
        private string fix;
        private string ench;

        public UIGreatShopBuyPanel()
        {
        }

        public override string GetResPath() => 
            "UiShopBuy.prefab";

        public override PanelID GetPanelID() => 
            PanelID.GreatShopBuyPanel;

        protected override void Initimp(List<GameObject> prefabs)
        {
            this.ItemNum = PanelTools.Find<UILabel>(this.Root, "WuPinTu/TuPian/ItemNum");
            this.equipPos = PanelTools.Find<UILabel>(this.Root, "WuPinTu/EquipPos");
            this.suiPian = PanelTools.Find(this.Root, "WuPinTu/TuPian/SuiPian");
            this.mIsCanEase = true;
            this.icon = PanelTools.Find<UISprite>(this.Root, "WuPinTu/TuPian/Tu");
            this.valueLabel = PanelTools.Find<UILabel>(this.Root, "WuPinTu/JiaGe/JiaGe");
            this.moneyIcon = PanelTools.Find<UISprite>(this.Root, "WuPinTu/JiaGe/JinQianBiao");
            this.nameLabel = PanelTools.Find<UILabel>(this.Root, "WuPinTu/MingCheng");
            this.desc = PanelTools.Find<UILabel>(this.Root, "WuPinTu/JieShao/WenZi");
            this.buyCount = PanelTools.Find<UILabel>(this.Root, "WuPinTu/GouMaiShuLiang");
            this.haveCount = PanelTools.Find<UILabel>(this.Root, "WuPinTu/YongYou");
            this.sureBtn = PanelTools.FindChild(this.Root, "Button").GetComponent<UIButton>();
            this.pClothObj = PanelTools.FindChild(this.Root, "ButtonClose");
            this.pFanHuiObj = PanelTools.FindChild(this.Root, "FanHui");
            this.m_itemProperty = PanelTools.Find<UILabel>(this.Root, "WuPinTu/JieShao/ShuXing");
            this.equipDis = PanelTools.Find(this.Root, "WuPinTu/JieShao/equip");
            this.Kuang = PanelTools.Find<UISprite>(this.Root, "WuPinTu/TuPian/Kuang");
            this.Di = PanelTools.Find<UISprite>(this.Root, "WuPinTu/TuPian/Di");
            // The close button and the `FanHui` object both go through `OnClose`.
            UIEventListener.Get(this.pClothObj).onClick = new UIEventListener.VoidDelegate(this.OnClose);
            UIEventListener.Get(this.pFanHuiObj).onClick = new UIEventListener.VoidDelegate(this.OnClose);
            UIEventListener.Get(this.sureBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.SureBuyClick);
            // The panel starts hidden and appears only when it is switched in through
            // `Game.Ins.SwitchPanel`.
            this.SetVisible(false);
        }

        private void OnClose(GameObject go)
        {
            // Hiding goes through the panel switcher with `SwitchHidePanel` rather than through
            // `SetVisible`.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.GreatShopBuyPanel, null, true);
        }

        protected override void onShow()
        {
            base.onShow();
            // Every show resets the panel to buy mode: the confirm button is visible and the
            // return object is hidden.
            this.ShowFanHui(false);
            // The position label is hidden by default and turned back on only in the type-101
            // branch below.
            this.equipPos.gameObject.SetActive(false);
            this.nameLabel.text = Singleton<UiLabourShopBuyData>.me.name;
            this.valueLabel.text = Singleton<UiLabourShopBuyData>.me.value.ToString();
            this.desc.text = Singleton<UiLabourShopBuyData>.me.desc;
            this.icon.spriteName = Singleton<UiLabourShopBuyData>.me.iconName;
            this.moneyIcon.spriteName = Singleton<UiLabourShopBuyData>.me.moneyIconName;
            this.buyCount.text = Singleton<UiLabourShopBuyData>.me.buyCount;
            this.haveCount.text = Singleton<UiLabourShopBuyData>.me.haveCount;
            this.Kuang.spriteName = Singleton<UiLabourShopBuyData>.me.KuangQuality;
            this.Di.spriteName = Singleton<UiLabourShopBuyData>.me.DiQuality;
            // The fragment marker appears only for items whose type is `EquipPicec`.
            this.suiPian.SetActive((Singleton<UiLabourShopBuyData>.me.m_itemData.ItemType == (int)ENUM_ITEMTYPE.EquipPicec));
            // The count badge appears only above 1; `nums` 1 hides it, `nums` 5 shows "5".
            if (Singleton<UiLabourShopBuyData>.me.nums > 1)
            {
                this.ItemNum.gameObject.SetActive(true);
                this.ItemNum.text = Singleton<UiLabourShopBuyData>.me.nums.ToString();
            }
            else
            {
                this.ItemNum.gameObject.SetActive(false);
            }
            // Type-101 items take the equipment branch: their `EquipmentData` is looked up by
            // `mId`, and the slot type and attributes are shown.
            if (Singleton<UiLabourShopBuyData>.me.m_itemData.ItemType == 101)
            {
                this.equipDis.SetActive(true);
                this.equipPos.gameObject.SetActive(true);
                EquipmentData data = Singleton<Table<EquipmentData>>.me.GetById(Singleton<UiLabourShopBuyData>.me.mId);
                // The slot type is wrapped in 【】 brackets, as returned by `GetEquipType`.
                this.equipPos.text = "【" + DataMgr.DataManager.getEquipStrengthData().GetEquipType(data.Type) + "】";
                string str = DataMgr.DataManager.getEquipStrengthData().ShowPropertyToChinese(data.BaseAttrProperty, data.BaseAttrValue, false, false, null, null, false);
                string str2 = DataMgr.DataManager.getEquipStrengthData().ShowPropertyToChinese(data.AddadAttr1, 0, false, false, null, null, false);
                string str3 = DataMgr.DataManager.getEquipStrengthData().ShowPropertyToChinese(data.AddadAttr2, 0, false, false, null, null, false);
                // The text is the base attribute, a blank line, then each added attribute on its
                // own line. It is cached in `jishushuxing` so that `ShowNewEquipPro` can rebuild
                // it with `fix` and `ench`.
                this.jishushuxing = str + "    \n\n" + str2 + "\n" + str3;
                this.m_itemProperty.text = this.jishushuxing;
            }
            else
            {
                this.equipDis.SetActive(false);
                // Cleared so that equipment text from an earlier item does not remain on a
                // non-equipment item.
                this.m_itemProperty.text = string.Empty;
            }
        }

        private void SureBuyClick(GameObject go)
        {
            // The price is parsed back from `valueLabel`, which `onShow` set from
            // `value.ToString()`; with 300 coins and a price of 250 the purchase goes ahead.
            if (Singleton<UserData>.me.player.Seaway.Coin >= int.Parse(this.valueLabel.text))
            {
                // When `OpenBagOverflow` returns false, the purchase is sent at once; otherwise
                // `OnBagOverFlowHandle` has been passed to it as the callback.
                if (!PanelManage.me.OpenBagOverflow(new Action(this.OnBagOverFlowHandle)))
                {
                    this.OnBagOverFlowHandle();
                }
            }
            else
            {
                // Not enough seaway coin shows the `Name769` tip, and no request is sent.
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name769), 2);
            }
        }

        private void OnBagOverFlowHandle()
        {
            // The `addr` parameter is the shop slot index stored in `pos`, which is the item's
            // position in the shop grid.
            HttpMgr.me.SendMsg("seaway/buyitem", new MsgCallBackHandler(this.BuyHandler), false, new UrlParam[] { UrlParam.GenParams("addr", Singleton<UiLabourShopBuyData>.me.pos) });
            // The coin is deducted locally right after the request is sent and before any reply;
            // `BuyHandler` later overwrites it with the server value.
            Singleton<UserData>.me.player.Seaway.Coin -= int.Parse(this.valueLabel.text);
        }

        private void BuyHandler(List<MsgData> listData)
        {
            AudioManager.me.Play("Audios/ui/U_0016", AudioManager.ChannelName.Sound, false, false);
            for (int i = 0; i < listData.Count; i++)
            {
                // Only messages with id 0xad are read. Each one is parsed as `Coin`, and its
                // `Value` replaces the local seaway coin count, replacing the earlier local
                // deduction.
                if (listData[i].MsgId == 0xad)
                {
                    Coin coin = MsgJson.JsonDeserializeObject<Coin>(listData[i].Data);
                    Singleton<Client.Data.UserData>.me.player.Seaway.Coin = coin.Value;
                }
            }
            base.SetVisible(false);
            // The shop grid is rebuilt through `mShowShop.UpdateUiFromShop` on the shop panel so
            // it reflects the purchase.
            PanelManage.me.GetPanel<UIShopManager>(PanelID.ShopPanel).mShowShop.UpdateUiFromShop();
        }

        /// <summary>
        /// Switches to return mode, clears `fix` and `ench`, and shows the cached attribute text
        /// from `jishushuxing`.
        /// </summary>
        private void ShowNewEquipPro(Net.Data.NewEquip equip)
        {
            this.ShowFanHui(true);
            this.fix = string.Empty;
            this.ench = string.Empty;
            this.m_itemProperty.text = this.jishushuxing + this.fix + this.ench;
        }

        /// <summary>
        /// Exactly one of the two controls is active: the confirm button in buy mode, or the
        /// `FanHui` object in return mode.
        /// </summary>
        private void ShowFanHui(bool isRt)
        {
            if (isRt)
            {
                this.sureBtn.gameObject.SetActive(false);
                this.pFanHuiObj.SetActive(true);
            }
            else
            {
                this.sureBtn.gameObject.SetActive(true);
                this.pFanHuiObj.SetActive(false);
            }
        }
    }
}
