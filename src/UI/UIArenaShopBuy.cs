/*
 * Shows the arena shop buy dialog filled from UIArenaShopBuyData, checks the arena point balance
 * on confirm, and sends the purchase by slot address. Initimp caches the widgets and wires the
 * close, return and confirm buttons. onShow copies the shared data into them and, for equipment,
 * builds attribute text from the equipment table. Confirming passes the bag overflow check before
 * OnBagOverFlowHandle sends "arena/buyitem" and deducts points, and BuyHandler hides the dialog
 * when the reply comes back.
 */
using Client.Data;
using DataMgr;
using Net;
using Net.Data;
using System;
using System.Collections.Generic;
using UI;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Purchase dialog. Its content comes from UIArenaShopBuyData, which the shop fills before
    /// switching to this panel.
    /// </summary>
    public class UIArenaShopBuy : PanelBase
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
        public UILabel equipPos;
        public UILabel ItemNum;

        /// <summary>
        /// This is the attribute text area. It is filled only for equipment and cleared for every
        /// other item.
        /// </summary>
        private UILabel m_itemProperty;
        private GameObject equipDis;
        public UISprite Kuang;
        private UISprite Di;

        private GameObject pClothObj;
        private GameObject pFanHuiObj;

        private const PanelID id = PanelID.ArenaShopBuyPanel;
        private string fix;
        private string ench;

        public override string GetResPath()
        {
            return "UiShopBuy.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ArenaShopBuyPanel;
        }

        /// <summary>
        /// This must run before onShow, which writes into every widget found here. The panel starts
        /// hidden.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            ItemNum = PanelTools.Find<UILabel>(Root, "WuPinTu/TuPian/ItemNum");
            equipPos = PanelTools.Find<UILabel>(Root, "WuPinTu/EquipPos");
            mIsCanEase = true;
            icon = PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/Tu");
            valueLabel = PanelTools.Find<UILabel>(Root, "WuPinTu/JiaGe/JiaGe");
            suiPian = PanelTools.Find(Root, "WuPinTu/TuPian/SuiPian");
            moneyIcon = PanelTools.Find<UISprite>(Root, "WuPinTu/JiaGe/JinQianBiao");
            nameLabel = PanelTools.Find<UILabel>(Root, "WuPinTu/MingCheng");
            desc = PanelTools.Find<UILabel>(Root, "WuPinTu/JieShao/WenZi");
            buyCount = PanelTools.Find<UILabel>(Root, "WuPinTu/GouMaiShuLiang");
            haveCount = PanelTools.Find<UILabel>(Root, "WuPinTu/YongYou");
            sureBtn = PanelTools.FindChild<UIButton>(Root, "Button");
            pClothObj = PanelTools.FindChild(Root, "ButtonClose");
            pFanHuiObj = PanelTools.FindChild(Root, "FanHui");
            // The close and return buttons both go to OnClose.
            UIEventListener.Get(pClothObj).onClick = OnClose;
            UIEventListener.Get(pFanHuiObj).onClick = OnClose;

            m_itemProperty = PanelTools.Find<UILabel>(Root, "WuPinTu/JieShao/ShuXing");
            equipDis = PanelTools.Find(Root, "WuPinTu/JieShao/equip");
            Kuang = PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/Kuang");
            Di = PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/Di");
            UIEventListener.Get(sureBtn.gameObject).onClick = SureBuyClick;
            SetVisible(false);
        }

        /// <summary>
        /// This hides through the panel switcher, while a finished purchase hides through
        /// SetVisible in BuyHandler.
        /// </summary>
        private void OnClose(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.ArenaShopBuyPanel);
        }

        protected override void onShow()
        {
            // Hidden first; only equipment items show it again below.
            equipPos.gameObject.SetActive(false);
            base.onShow();
            // Each show starts with the confirm button visible and the return button hidden, which
            // undoes any earlier ShowNewEquipPro.
            ShowFanHui(false);

            nameLabel.text = Singleton<UIArenaShopBuyData>.me.name;
            valueLabel.text = Singleton<UIArenaShopBuyData>.me.value.ToString();
            desc.text = Singleton<UIArenaShopBuyData>.me.desc;
            icon.spriteName = Singleton<UIArenaShopBuyData>.me.iconName;
            moneyIcon.spriteName = Singleton<UIArenaShopBuyData>.me.moneyIconName;
            buyCount.text = Singleton<UIArenaShopBuyData>.me.buyCount;
            haveCount.text = Singleton<UIArenaShopBuyData>.me.haveCount;
            Kuang.spriteName = Singleton<UIArenaShopBuyData>.me.KuangQuality;
            Di.spriteName = Singleton<UIArenaShopBuyData>.me.DiQuality;
            // Equipment fragments get the fragment marker, matching the shop tile.
            suiPian.SetActive(Singleton<UIArenaShopBuyData>.me.m_itemData.ItemType == (int)ENUM_ITEMTYPE.EquipPicec ? true : false);
            // nums was parsed from the tile's count label, which already holds the absolute count.
            // A slot of 5 shows "5", and a slot of 1 hides the badge.
            if (Singleton<UIArenaShopBuyData>.me.nums > 1)
            {
                ItemNum.gameObject.SetActive(true);
                ItemNum.text = Singleton<UIArenaShopBuyData>.me.nums.ToString();
            }
            else
            {
                ItemNum.gameObject.SetActive(false);
            }
            // ItemType 101 is treated as equipment, and the item id is used as the EquipmentData
            // key.
            if (Singleton<UIArenaShopBuyData>.me.m_itemData.ItemType == 101)
            {
                equipDis.SetActive(true);
                equipPos.gameObject.SetActive(true);
                // The equipment row for this item id is read field by field below, so it must
                // exist.
                EquipmentData equipment = Table<EquipmentData>.me.GetById(Singleton<UIArenaShopBuyData>.me.mId);
                equipPos.text = "【" + DataManager.getEquipStrengthData().GetEquipType(equipment.Type) + "】";
                // The base attribute is converted with its value, while the two added attributes
                // are passed a value of 0.
                string propertyStr = DataManager.getEquipStrengthData().ShowPropertyToChinese(equipment.BaseAttrProperty, equipment.BaseAttrValue);
                string addAttrStr1 = DataManager.getEquipStrengthData().ShowPropertyToChinese(equipment.AddadAttr1, 0);
                string addAttrStr2 = DataManager.getEquipStrengthData().ShowPropertyToChinese(equipment.AddadAttr2, 0);
                // Kept in a field so ShowNewEquipPro can append to it.
                jishushuxing = propertyStr + "    \n\n" + addAttrStr1 + "\n" + addAttrStr2;
                m_itemProperty.text = jishushuxing;
            }
            else
            {
                equipDis.SetActive(false);
                // Clearing the text stops an earlier equipment item's attributes from showing for
                // this item.
                m_itemProperty.text = string.Empty;
            }
        }

        string jishushuxing;

        //商店购买
        private void SureBuyClick(GameObject go)
        {
			// The price is read back from the label that onShow filled.
			if (Singleton<UserData>.me.player.Arena.Value >= int.Parse(valueLabel.text))
			{

				// If OpenBagOverflow returns false, no overflow prompt opened and the buy goes
				// straight on. Otherwise the prompt calls back.
				if (!PanelManage.me.OpenBagOverflow(OnBagOverFlowHandle))
				{
					OnBagOverFlowHandle();
				}
			}
			else
			{
				GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name91), 2);
			}


        }

        /// <summary>
        /// This runs either directly from SureBuyClick or as the overflow prompt's callback. The
        /// slot index from the shared data goes out as the addr parameter.
        /// </summary>
        void OnBagOverFlowHandle()
        {
            HttpMgr.me.SendMsg("arena/buyitem", BuyHandler, false, UrlParam.GenParams ("addr",Singleton<UIArenaShopBuyData>.me.pos));

            // Points are deducted locally right after sending, without waiting for the reply.
            Singleton<UserData>.me.player.Arena.Value -= int.Parse(valueLabel.text);

        }

        /// <summary>
        /// Any reply hides the dialog; the message list is not read.
        /// </summary>
        private void BuyHandler(List<MsgData> listData)
        {
            SetVisible(false);
        }

        /// <summary>
        /// Switches to the return button and rebuilds the attribute label from jishushuxing. With
        /// fix and ench both empty, the label ends up equal to the base attribute text.
        /// </summary>
        private void ShowNewEquipPro(NewEquip equip)
        {
            //显示返回按钮
            ShowFanHui(true);

            fix = "";
            ench = "";
            m_itemProperty.text = jishushuxing + fix + ench;
        }

        /// <summary>
        /// Exactly one of the confirm and return buttons is visible at a time.
        /// </summary>
        private void ShowFanHui(bool isRt)
        {
            // Only ShowNewEquipPro passes true; onShow passes false.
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
