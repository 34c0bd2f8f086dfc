/*
 * Shows a confirmation dialog for one limited-sale item taken from the new-activity data's
 * buyData. It displays the icon, quality frame and background, the diamond price, the quantity,
 * how many the player already owns and, for equipment, its slot and properties. Confirming checks
 * the diamond balance first. Then either the bag-overflow check runs the purchase through its
 * callback, or the purchase runs at once. The purchase sends event/limititem and closes the dialog
 * without waiting, and the reply is handled by the new-activity data. The close and back buttons
 * only hide the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DataMgr;
using Client.Data;
using Net;
using Net.Data;
using Item = Client.Data.Item;

namespace UI
{
    /// <summary>
    /// Plain data holder with no logic of its own.
    /// </summary>
    public class LimitItemData {
        public int Id;
        public int nowSell;
        public int shouldSell;
        public Item item;
        public int maxTimes;
    }

    public class UiXianShiBuyPanel : PanelBase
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
        public GameObject suiPian;
        public UILabel equipPos;
        UILabel m_itemProperty;
        GameObject equipDis;
        public UILabel ItemNum;
        GameObject pClothObj; 
        GameObject pFanHuiObj;
        const PanelID id = PanelID.XianShiBuyPanel;
        /// <summary>
        /// Built on show for equipment: the base property, a blank line, then each of the two added
        /// attributes on its own line.
        /// </summary>
        string jishushuxing;
        string fix;
        string ench;

        public override string GetResPath()
        {
            return String.Empty;
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            ItemNum = PanelTools.Find<UILabel>(Root, "WuPinTu/TuPian/ItemNum");
            equipPos = PanelTools.Find<UILabel>(Root, "WuPinTu/EquipPos");
            suiPian = PanelTools.Find(Root, "WuPinTu/TuPian/SuiPian");
            mIsCanEase = true;
            icon = PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/Tu");
            valueLabel = PanelTools.Find<UILabel>(Root, "WuPinTu/JiaGe/JiaGe");
            moneyIcon = PanelTools.Find<UISprite>(Root, "WuPinTu/JiaGe/JinQianBiao");
            nameLabel = PanelTools.Find<UILabel>(Root, "WuPinTu/MingCheng");
            desc = PanelTools.Find<UILabel>(Root, "WuPinTu/JieShao/QiTa/WenZi");
            buyCount = PanelTools.Find<UILabel>(Root, "WuPinTu/GouMaiShuLiang");
            haveCount = PanelTools.Find<UILabel>(Root, "WuPinTu/YongYou");
            sureBtn = PanelTools.FindChild(Root, "Button").GetComponent<UIButton>();
            pClothObj = PanelTools.FindChild(Root, "ButtonClose");
            pFanHuiObj = PanelTools.FindChild(Root, "FanHui");
            equipDis = PanelTools.Find(Root, "WuPinTu/JieShao/Equip");
            UIEventListener.Get(pClothObj).onClick = OnClose;
            UIEventListener.Get(pFanHuiObj).onClick = OnClose;
            m_itemProperty = PanelTools.Find<UILabel>(Root, "WuPinTu/JieShao/Equip/ShuXing");
            Di = PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/Di");
            Kuang = PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/Kuang");

            UIEventListener.Get(sureBtn.gameObject).onClick = SureBuyClick;
            SetVisible(false);
        }

        void OnClose(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            ShowFanHui(false);
            equipPos.gameObject.SetActive(false);
            nameLabel.text = DataManager.getNewActivityData().buyData.item.item.Name;
            // The price is kept only as this label's text, and SureBuyClick parses it back, so the
            // text must stay a plain integer.
            valueLabel.text = DataManager.getNewActivityData().buyData.nowSell.ToString();
            desc.text = DataManager.getNewActivityData().buyData.item.item.Desc;
           ParameterDef.SetItemAtlasAndIcon(icon, DataManager.getNewActivityData().buyData.item.item.Icon, false);

            moneyIcon.spriteName = "common20";
            buyCount.text = StringManager.me.GetById(StringIndex.Name42) + DataManager.getNewActivityData().buyData.item.count + StringManager.me.GetById(StringIndex.Name43);
            // The owned count comes from the bag data. When the item is not in the bag, the Name90
            // string is shown instead.
            if (UiBagData.me.GetItemDataById(DataManager.getNewActivityData().buyData.item.item.Id) != null)
            {
                haveCount.text = StringManager.me.GetById(StringIndex.Name44) + UiBagData.me.GetItemDataById(DataManager.getNewActivityData().buyData.item.item.Id).count + StringManager.me.GetById(StringIndex.Name43);
            }
            else
            {
                haveCount.text = StringManager.me.GetById(StringIndex.Name90);
            }
            
            Kuang.spriteName = CardUtils.getQualityBoxName(DataManager.getNewActivityData().buyData.item.item.Quality);
            // Quality is used as a one-based index, so quality 1 selects m_BgQuality[0] and
            // quality must be at least 1.
            Di.spriteName = GameData.m_BgQuality[DataManager.getNewActivityData().buyData.item.item.Quality - 1];
            suiPian.SetActive(DataManager.getNewActivityData().buyData.item.item.ItemType == 9 ? true : false);
            // The count overlay appears only for stacks larger than one.
            if (DataManager.getNewActivityData().buyData.item.count > 1)
            {
                ItemNum.gameObject.SetActive(true);
                ItemNum.text = DataManager.getNewActivityData().buyData.item.count.ToString();

            }
            else
            {
                ItemNum.gameObject.SetActive(false);
            }
            if (DataManager.getNewActivityData().buyData.item.item.ItemType == (int)ItemType.EQUIP)
            {
                equipDis.SetActive(true);
                equipPos.gameObject.SetActive(true);
                // The equipment row is looked up in the equipment table by the same item id.
                EquipmentData data = Table<EquipmentData>.me.GetById(DataManager.getNewActivityData().buyData.item.item.Id);
                equipPos.text = "【" + DataManager.getEquipStrengthData().GetEquipType(data.Type) + "】";
                string basicProperties = DataManager.getEquipStrengthData().ShowPropertyToChinese(data.BaseAttrProperty, data.BaseAttrValue, false);
                // The added attributes are passed the value 0, unlike the base property, which is
                // passed its table value.
                string property1 = DataManager.getEquipStrengthData().ShowPropertyToChinese(data.AddadAttr1, 0, false);
                string property2 = DataManager.getEquipStrengthData().ShowPropertyToChinese(data.AddadAttr2, 0, false);
                jishushuxing = basicProperties + "    \n\n" + property1 + "\n" + property2;
                m_itemProperty.text = jishushuxing;
            }
            else
            {
                equipDis.SetActive(false);
                m_itemProperty.text = string.Empty;
            }
            
        }

        void SureBuyClick(GameObject go)
        {
            // The balance is compared with the parsed price label. With a price of 50 and 49
            // diamonds, the Name165 tip is shown and nothing is sent.
            if (UserData.me.player.Diamond >= int.Parse(valueLabel.text))
            {
                // When OpenBagOverflow returns false, the purchase is sent directly. When it
                // returns true, the handler has been handed to it and is not called here.
                if (!PanelManage.me.OpenBagOverflow(OnBagOverFlowHandle))
                {
                    OnBagOverFlowHandle();
                }
            }
            else
            {
                GameData.Ins.ShowTips(StringManager.me.GetById(StringIndex.Name165), 2);
            }
        }

        void OnBagOverFlowHandle()
        {
            // Sends the DiscountGift event id, the current xianShiDay, the item id and
            // rewardLunCount. The reply goes to the new-activity data's MsgBack, not to this
            // panel.
            HttpMgr.me.SendMsg("event/limititem", DataManager.getNewActivityData().MsgBack, false, UrlParam.GenParams("eventid", (int)ActivityType.DiscountGift), UrlParam.GenParams("dayid", DataManager.getNewActivityData().xianShiDay), UrlParam.GenParams("itemid", DataManager.getNewActivityData().buyData.item.item.Id), UrlParam.GenParams("rewardParam", DataManager.getNewActivityData().rewardLunCount));
            // The panel closes and the sound plays as soon as the request is sent, before any
            // reply arrives.
            OnClose(null);
            AudioManager.me.Play("Audios/ui/U_0016", AudioManager.ChannelName.Sound);
        }

        /// <summary>
        /// Closes the panel and plays the same sound as the send path, with the signature of a
        /// message-list reply handler.
        /// </summary>
        void BuyHandler(List<MsgData> listData)
        {
            OnClose(null);
            AudioManager.me.Play("Audios/ui/U_0016", AudioManager.ChannelName.Sound);
        }

        void ShowNewEquipPro(NewEquip equip)
        {
            ShowFanHui(true);
        }

        /// <summary>
        /// true swaps the confirm button for the back button. false restores the confirm button,
        /// and onShow always uses false.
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
