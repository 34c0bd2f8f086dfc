/*
 * Shows the confirmation popup for buying one labour shop item. Initimp caches the widgets and
 * wires the close, back and confirm buttons. onShow fills them only from the UiLabourShopBuyData
 * singleton that UiLabourShop sets, and adds slot and attribute text for equipment. Confirm checks
 * labour coins against the shown price and lets the bag-overflow prompt step in, then posts
 * labour/buyitem and deducts the price locally. BuyHandler applies the server's coin value, hides
 * the popup and redraws the shop page.
 */
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using Net;
using Net.Data;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class UiLabourShopBuy : PanelBase
    {
        public UISprite icon;
        public UILabel valueLabel;
        public UISprite moneyIcon;
        public UILabel nameLabel;
        public UILabel desc;
        public UILabel buyCount;
        public UILabel haveCount;
        public UIButton sureBtn;
        public GameObject suiPian;
        private UILabel m_itemProperty;
        private GameObject equipDis;
        public UISprite Kuang;
        public UISprite Di;
        public UILabel equipPos;
        public UILabel ItemNum;
        private GameObject pClothObj;
        private GameObject pFanHuiObj;

        private const PanelID id = PanelID.LabourShopBuyPanel;
        private string jishushuxing;
        private string fix;
        private string ench;

        public override string GetResPath()
        {
            return "UiShopBuy.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.LabourShopBuyPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            this.ItemNum = PanelTools.Find<UILabel>(Root, "WuPinTu/TuPian/ItemNum");
            this.equipPos = PanelTools.Find<UILabel>(Root, "WuPinTu/EquipPos");

            this.suiPian = PanelTools.Find(Root, "WuPinTu/TuPian/SuiPian");
            this.mIsCanEase = true;
            this.icon = PanelTools.Find<UISprite>(this.Root, "WuPinTu/TuPian/Tu");
            this.valueLabel = PanelTools.Find<UILabel>(this.Root, "WuPinTu/JiaGe/JiaGe");
            this.moneyIcon = PanelTools.Find<UISprite>(this.Root, "WuPinTu/JiaGe/JinQianBiao");
            this.nameLabel = PanelTools.Find<UILabel>(this.Root, "WuPinTu/MingCheng");
            this.desc = PanelTools.Find<UILabel>(this.Root, "WuPinTu/JieShao/WenZi");
            this.buyCount = PanelTools.Find<UILabel>(this.Root, "WuPinTu/GouMaiShuLiang");
            this.haveCount = PanelTools.Find<UILabel>(this.Root, "WuPinTu/YongYou");
            this.sureBtn = PanelTools.FindChild(Root, "Button").GetComponent<UIButton>();
            this.pClothObj = PanelTools.FindChild(Root, "ButtonClose");
            this.pFanHuiObj = PanelTools.FindChild(Root, "FanHui");
            this.m_itemProperty = PanelTools.Find<UILabel>(this.Root, "WuPinTu/JieShao/ShuXing");
            this.equipDis = PanelTools.Find(this.Root, "WuPinTu/JieShao/equip");
            this.Kuang = PanelTools.Find<UISprite>(this.Root, "WuPinTu/TuPian/Kuang");
            this.Di = PanelTools.Find<UISprite>(this.Root, "WuPinTu/TuPian/Di");

            // Both the close button and FanHui go to OnClose, which hides the popup through the
            // panel switcher.
            UIEventListener.Get(pClothObj).onClick = OnClose;
            UIEventListener.Get(pFanHuiObj).onClick = OnClose;
            UIEventListener.Get(sureBtn.gameObject).onClick = this.SureBuyClick;
            this.SetVisible(false);
        }

        void OnClose(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.LabourShopBuyPanel, null, true);
        }

        protected override void onShow()
        {
            base.onShow();
            // Each showing starts in purchase mode, with confirm visible and FanHui hidden; the
            // slot label stays hidden unless the item is equipment.
            this.ShowFanHui(false);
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
            suiPian.SetActive(Singleton<UiLabourShopBuyData>.me.m_itemData.ItemType == 9 ? true : false);
            // The stack badge shows only for counts above one, the same rule the shop cells use.
            if (Singleton<UiLabourShopBuyData>.me.nums > 1)
            {
                ItemNum.gameObject.SetActive(true);
                ItemNum.text = Singleton<UiLabourShopBuyData>.me.nums.ToString();
            }
            else
            {
                ItemNum.gameObject.SetActive(false);
            }
            // For equipment the item id is also the EquipmentData key. The base attribute is shown
            // with its value and the two added attributes with 0, and the joined text is also kept
            // in jishushuxing.
            if (Singleton<UiLabourShopBuyData>.me.m_itemData.ItemType == (int)ENUM_ITEMTYPE.Equip)
            {
                this.equipDis.SetActive(true);
                this.equipPos.gameObject.SetActive(true);
                EquipmentData equipData = Singleton<Table<EquipmentData>>.me.GetById(Singleton<UiLabourShopBuyData>.me.mId);
                this.equipPos.text = "【" + DataManager.getEquipStrengthData().GetEquipType(equipData.Type) + "】";
                string baseAttr = DataManager.getEquipStrengthData().ShowPropertyToChinese(equipData.BaseAttrProperty, equipData.BaseAttrValue, false, false, null, null, false);
                string addAttr1 = DataManager.getEquipStrengthData().ShowPropertyToChinese(equipData.AddadAttr1, 0, false, false, null, null, false);
                string addAttr2 = DataManager.getEquipStrengthData().ShowPropertyToChinese(equipData.AddadAttr2, 0, false, false, null, null, false);
                this.jishushuxing = baseAttr + "    \n\n" + addAttr1 + "\n" + addAttr2;
                this.m_itemProperty.text = this.jishushuxing;
            }
            else
            {
                this.equipDis.SetActive(false);
                this.m_itemProperty.text = string.Empty;
            }
        }

        private void SureBuyClick(GameObject go)
        {
            // The price is parsed back from valueLabel, which onShow filled from the buy data; for
            // example, 120 coins against a price of 150 shows the Name46 tip.
            if (Singleton<UserData>.me.player.Labour.Coin >= int.Parse(this.valueLabel.text))
            {
                // OpenBagOverflow receives the purchase as a callback. When it returns false the
                // purchase runs here at once; otherwise only that callback can run it.
                if (!PanelManage.me.OpenBagOverflow(new System.Action(this.OnBagOverFlowHandle)))
                {
                    this.OnBagOverFlowHandle();
                }
            }
            else
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name46), 2);
            }
        }

        private void OnBagOverFlowHandle()
        {
            // addr carries the shop cell index stored by UiLabourShop. The price is taken off the
            // local coins right after sending, before any reply, and BuyHandler overwrites the
            // balance if an ACK_LABOUR_COIN message comes back.
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("labour/buyitem", this.BuyHandler, false, new UrlParam[] { 
                UrlParam.GenParams("addr", Singleton<UiLabourShopBuyData>.me.pos) });
            Singleton<UserData>.me.player.Labour.Coin -= int.Parse(this.valueLabel.text);
        }

        private void BuyHandler(List<MsgData> listData)
        {
            // The purchase sound plays for every reply, even one with no coin message. Afterwards
            // the popup hides and whichever page the shop manager's mShowShop holds is rebuilt.
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0016", AudioManager.ChannelName.Sound, false, false);
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == (int)MsgId.ACK_LABOUR_COIN)
                {
                    Coin msg = MsgJson.JsonDeserializeObject<Coin>(listData[i].Data);
                    Singleton<UserData>.me.player.Labour.Coin = msg.Value;
                }
            }
            SetVisible(false);
            PanelManage.me.GetPanel<UIShopManager>(PanelID.ShopPanel).mShowShop.UpdateUiFromShop();
        }

        /// <summary>
        /// 显示新装备
        /// </summary>
        /// <param name="equip"></param>
        private void ShowNewEquipPro(NewEquip equip)
        {
            this.ShowFanHui(true);
            this.fix = string.Empty;
            this.ench = string.Empty;
            this.m_itemProperty.text = this.jishushuxing + this.fix + this.ench;
        }

        /// <summary>
        /// 是否显示返回，或者，购买
        /// </summary>
        /// <param name="isRt"></param>
        private void ShowFanHui(bool isRt)
        {
            // true swaps the confirm button for FanHui, and false puts confirm back.
            if (isRt)
            {
                sureBtn.gameObject.SetActive(false);
                pFanHuiObj.SetActive(true);
            }
            else
            {
                sureBtn.gameObject.SetActive(true);
                pFanHuiObj.SetActive(false);
            }
        }
    }
}
