/*
 * Shows one premium shop item and confirms its purchase. Initimp finds the widgets once and wires
 * the close, return and confirm buttons. onShow then copies every display value from the
 * UIVipShopBuyData singleton, and adds equipment stats when the item is equipment. A confirm click
 * checks funds for currency type 2, passes through the bag-overflow prompt, and sends vshop/buy
 * with the slot position. BuyHandler hides the dialog, plays a sound and redraws the current shop
 * from player data.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Client.Data;
using Net.Data;
using Net;

namespace UI
{
    /// <summary>
    /// Confirmation dialog for one premium shop item; everything it shows is read from
    /// UIVipShopBuyData, which UIVipShop fills before switching here.
    /// </summary>
    public class UIVipShopBuy : PanelBase
    {

        public UISprite icon;
        public UILabel valueLabel;
        public UISprite moneyIcon;

        public UILabel nameLabel;
        public UILabel desc;
        public UILabel buyCount;
        public UILabel haveCount;
        public UIButton sureBtn;

        public UISprite Kuang;
        public UISprite Di;
        public UILabel equipPos;
        public GameObject suiPian;

        UILabel m_itemProperty;
        GameObject equipDis;
        public UILabel ItemNum;
        GameObject pClothObj;
        GameObject pFanHuiObj;
        private PanelID id = PanelID.VipShopBuyPanel;

		/// <summary>
		/// Holds the equipment stat text that onShow composes; it is rebuilt on each opening of an
		/// equipment item.
		/// </summary>
		string jishushuxing;
		string fix;
		string ench;
		
        public override string GetResPath()
        {
            return ("UiShopBuy.prefab");
        }
        public override PanelID GetPanelID()
        {
            return id;
        }
        protected override void Initimp(List<GameObject> prefabs)
        {
            ItemNum = PanelTools.Find<UILabel>(Root, "WuPinTu/TuPian/ItemNum");
            equipPos = PanelTools.Find<UILabel>(Root, "WuPinTu/EquipPos");
            mIsCanEase = true;

			suiPian = PanelTools.Find(Root, "WuPinTu/TuPian/SuiPian");

            icon = PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/Tu");
            valueLabel = PanelTools.Find<UILabel>(Root, "WuPinTu/JiaGe/JiaGe");
            moneyIcon = PanelTools.Find<UISprite>(Root, "WuPinTu/JiaGe/JinQianBiao");

            nameLabel = PanelTools.Find<UILabel>(Root, "WuPinTu/MingCheng");
            desc = PanelTools.Find<UILabel>(Root, "WuPinTu/JieShao/WenZi");
            buyCount = PanelTools.Find<UILabel>(Root, "WuPinTu/GouMaiShuLiang");
            haveCount = PanelTools.Find<UILabel>(Root, "WuPinTu/YongYou");
            // The confirm button is found as a child and its UIButton component taken, so
            // SureBuyClick can be attached to its GameObject below.
            sureBtn = PanelTools.FindChild(Root, "Button").GetComponent<UIButton>();

            pClothObj = PanelTools.FindChild(Root, "ButtonClose");
            pFanHuiObj = PanelTools.FindChild(Root, "FanHui");

            equipDis = PanelTools.Find(Root, "WuPinTu/JieShao/equip");
            // The close button and the FanHui return button both run OnClose, so either one only
            // hides this dialog.
            UIEventListener.Get(pClothObj).onClick = OnClose;
            UIEventListener.Get(pFanHuiObj).onClick = OnClose;
            m_itemProperty = PanelTools.Find<UILabel>(Root, "WuPinTu/JieShao/ShuXing");
            Di = PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/Di");
            Kuang = PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/Kuang");

            UIEventListener.Get(sureBtn.gameObject).onClick = SureBuyClick;

            // The dialog starts hidden and becomes visible only when the shop switches to
            // VipShopBuyPanel.
            SetVisible(false);

        }

        private void OnClose(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.VipShopBuyPanel);
        }

        protected override void onShow()
        {
            base.onShow();
            // The panel is reused between openings, so the equipment slot label is hidden and the
            // confirm button restored first; a previous ShowNewEquipPro may have swapped it for
            // the return button.
            equipPos.gameObject.SetActive(false);
            ShowFanHui(false);

            nameLabel.text = Singleton<UIVipShopBuyData>.me.name;
            valueLabel.text = Singleton<UIVipShopBuyData>.me.value.ToString();
            desc.text = Singleton<UIVipShopBuyData>.me.desc;
            icon.spriteName = Singleton<UIVipShopBuyData>.me.iconName;
            moneyIcon.spriteName = Singleton<UIVipShopBuyData>.me.moneyIconName;
            buyCount.text = Singleton<UIVipShopBuyData>.me.buyCount;
            haveCount.text = Singleton<UIVipShopBuyData>.me.haveCount;
            Kuang.spriteName = Singleton<UIVipShopBuyData>.me.KuangQuality;
            Di.spriteName = Singleton<UIVipShopBuyData>.me.DiQuality;
			// ItemType 9 shows the fragment marker, the same rule the shop grid uses for its
			// items.
			suiPian.SetActive(Singleton<UIVipShopBuyData>.me.m_itemData.ItemType == 9 ? true : false);

            // Only items with a positive count can open this dialog, so a count of exactly 1 hides
            // the label and 2 or more shows the number.
            if (Singleton<UIVipShopBuyData>.me.nums > 1)
            {
                ItemNum.gameObject.SetActive(true);
                ItemNum.text = Singleton<UIVipShopBuyData>.me.nums.ToString();
            }
            else
            {
                ItemNum.gameObject.SetActive(false);
            }

            // ItemType 101 is treated as equipment; its stats are looked up from the equipment
            // table by the same id.
            if (Singleton<UIVipShopBuyData>.me.m_itemData.ItemType == (int)ENUM_ITEMTYPE.Equip)
            {
                equipDis.SetActive(true);
                equipPos.gameObject.SetActive(true);
                // mId is the item id copied from the clicked shop item, and it is reused as the
                // key into the equipment table.
                EquipmentData fEquipmentData = Singleton<Table<EquipmentData>>.me.GetById(Singleton<UIVipShopBuyData>.me.mId);
                equipPos.text = "【" + DataMgr.DataManager.getEquipStrengthData().GetEquipType(fEquipmentData.Type) + "】";
               
                //基础属性	
                string str = DataMgr.DataManager.getEquipStrengthData().ShowPropertyToChinese(fEquipmentData.BaseAttrProperty, fEquipmentData.BaseAttrValue);

                // 附加属性1
                string fix = DataMgr.DataManager.getEquipStrengthData().ShowPropertyToChinese(fEquipmentData.AddadAttr1, 0);

                // 附加属性2
                string ench = DataMgr.DataManager.getEquipStrengthData().ShowPropertyToChinese(fEquipmentData.AddadAttr2, 0);

                // The text is laid out as the base stat line, a blank line, and then each added
                // stat on its own line; the added stats are passed with a value of 0.
                jishushuxing = str + "    " + "\n\n" + fix + "\n" + ench;

                m_itemProperty.text = jishushuxing;
            }
            else
            {
                equipDis.SetActive(false);
                m_itemProperty.text = string.Empty;
            }

            // Overrides the icon copied from the shop item for currencies 1 and 2; any other type
            // keeps the copied icon.
            switch (Singleton<UIVipShopBuyData>.me.type)
            {
                case 1:
                    moneyIcon.spriteName = "common22";
                    break;
                case 2:
                    moneyIcon.spriteName = "common20";
                    break;
            }
        }

        void SureBuyClick(GameObject go)
        {
			// Only currency type 2 is checked against diamonds on the client; type 1 goes straight
			// to the bag check.
			if (Singleton<UIVipShopBuyData>.me.type == 1)
            {
				// OpenBagOverflow returning false is treated as no overflow prompt, so the
				// purchase is sent at once; otherwise the prompt calls the handler later.
				if(!PanelManage.me.OpenBagOverflow(OnBagOverFlowHandle))
                {
                    OnBagOverFlowHandle();
                }
            }
            else
            {
                // The price is parsed back from valueLabel, which onShow filled from the integer
                // value, so the label must keep holding only that number.
                if (Singleton<UserData>.me.player.Diamond >= int.Parse(valueLabel.text))
                {
                    if (!PanelManage.me.OpenBagOverflow(OnBagOverFlowHandle))
                    {
                        OnBagOverFlowHandle();
                    }
                }
                else
                {
                    // When diamonds are short, only the tip is shown and no request is sent.
                    GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name165), 2);
                }
            }
        }

        private void OnBagOverFlowHandle()
        {
            UrlParam[] urls = new UrlParam[1];
            // The purchase is identified by the item's slot position in the grid, not by its item
            // id.
            urls[0] = UrlParam.GenParams("addr", Singleton<UIVipShopBuyData>.me.pos);
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg ("vshop/buy", BuyHandler, false, new UrlParam[1] { urls[0] });
        }

        void BuyHandler(List<MsgData> listData)
        {
			// The dialog is hidden before the shop redraws, so the refreshed grid is not covered
			// by the confirmation view.
			SetVisible(false);
            SingletonMonoBehaviour<AudioManager>.me.Play ("Audios/ui/U_0016", AudioManager.ChannelName.Sound);
            // The dialog is hidden and the current shop is redrawn from player data, which shows
            // the updated stock.
            PanelManage.me.GetPanel<UIShopManager>(PanelID.ShopPanel).mShowShop.UpdateUiFromShop();
		}

        /// <summary>
        /// Replaces the confirm button with the return button; the equip argument is not read.
        /// </summary>
        void ShowNewEquipPro(NewEquip equip)
        {
			ShowFanHui(true);
        }

        /// <summary>
        /// Exactly one of the two is active: the confirm button when isRt is false, and the FanHui
        /// return button when it is true.
        /// </summary>
        void ShowFanHui(bool isRt)
        {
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
