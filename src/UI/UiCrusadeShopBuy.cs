/***
 * 远征商店购买界面
 * */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using Net;
using Net.Data;

namespace UI
{
    /// <summary>
    /// Purchase dialog for the expedition shop. onShow fills the labels from UiCrusadeShopBuyData,
    /// and the buy button checks the player's expedition score before asking the server to buy the
    /// item at the stored position.
    /// </summary>
    public class UiCrusadeShopBuy : PanelBase
    {
        /// <summary>
        /// 装备的图标
        /// </summary>
        public UISprite icon;
        public UILabel valueLabel;
        /// <summary>
        /// 货币的类型
        /// </summary>
        public UISprite moneyIcon;
        public UILabel nameLabel;
        public UILabel desc;
        public UILabel buyCount;
        public UILabel haveCount;
        public UIButton sureBtn;
        public UISprite Kuang;
        public UISprite Di;
        public GameObject suiPian;
        //装备的存放位置
        public UILabel equipPos;

        /// <summary>
        /// Attribute text for equipment; it is cleared for other item types.
        /// </summary>
        private UILabel m_itemProperty;//属性说明
        private GameObject equipDis;
        public UILabel ItemNum;
        //关闭的
        private GameObject pClothObj;
        private GameObject pFanHuiObj;
        private const PanelID id = PanelID.CrusadeShopBuyPanel;
        //基础属性
        private string jishushuxing;
        //强化属性
        private string fix;
        //附魔属性
        private string ench;

        public override string GetResPath()
        {
            return "UiShopBuy.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.CrusadeShopBuyPanel;
        }

        /// <summary>
        /// Looks up every widget by path under Root and wires the close, return and buy buttons;
        /// onShow relies on these references.
        /// </summary>
        protected override void Initimp(System.Collections.Generic.List<UnityEngine.GameObject> prefabs) 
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
            sureBtn = PanelTools.FindChild(Root, "Button").GetComponent<UIButton>();
            pClothObj = PanelTools.FindChild(Root, "ButtonClose");
            pFanHuiObj =PanelTools.FindChild(Root, "FanHui");
            m_itemProperty = PanelTools.Find<UILabel>(Root, "WuPinTu/JieShao/ShuXing");
            equipDis = PanelTools.Find(Root, "WuPinTu/JieShao/equip");
            Kuang = PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/Kuang");
            Di = PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/Di");
            UIEventListener.Get(pClothObj).onClick = OnClose;
            // Both the close button and the return button hide the panel through the panel
            // switcher.
            UIEventListener.Get(pFanHuiObj).onClick = OnClose;
            UIEventListener.Get(sureBtn.gameObject).onClick = SureBuyClick;

            SetVisible(false);
        }
        private void OnClose(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.CrusadeShopBuyPanel);
        }

        /// <summary>
        /// UiCrusadeShopBuyData.me, including m_itemData, must be filled before the panel is shown,
        /// because every field is read from it here.
        /// </summary>
        protected override void onShow()
        {
            base.onShow();
            // Starts in buy mode, with the buy button shown and the return button hidden.
            ShowFanHui(false);
            equipPos.gameObject.SetActive(false);
            nameLabel.text = UiCrusadeShopBuyData.me.name;
            valueLabel.text = UiCrusadeShopBuyData.me.value.ToString();
            desc.text = UiCrusadeShopBuyData.me.desc;
            icon.spriteName = UiCrusadeShopBuyData.me.iconName;
            moneyIcon.spriteName = UiCrusadeShopBuyData.me.moneyIconName;
            buyCount.text = UiCrusadeShopBuyData.me.buyCount;
            haveCount.text = UiCrusadeShopBuyData.me.haveCount;
            Kuang.spriteName = UiCrusadeShopBuyData.me.KuangQuality;
            Di.spriteName = UiCrusadeShopBuyData.me.Di;

            // Chip items get the fragment marker.
            suiPian.SetActive(UiCrusadeShopBuyData.me.m_itemData.ItemType == (int)ItemTypeEnum.ITEM_TYPE_CHIP ? true : false);

            // A stack count appears only for more than one: nums 3 shows "3", and nums 1 hides the
            // label.
            if (UiCrusadeShopBuyData.me.nums > 1)
            {
                ItemNum.gameObject.SetActive(true);
                ItemNum.text = UiCrusadeShopBuyData.me.nums.ToString();
            }
            else 
            {
                ItemNum.gameObject.SetActive(false);
            }
            if (UiCrusadeShopBuyData.me.m_itemData.ItemType == (int)ItemType.EQUIP)
            {
                equipDis.SetActive(true);
                // For equipment the equipPos text is still filled below, but the label stays
                // hidden.
                equipPos.gameObject.SetActive(false);
                // Looked up by mId in the equipment table. The base line includes its value, and
                // the two added attributes are formatted with value 0.
                EquipmentData equipdate = Table<EquipmentData>.me.GetById(UiCrusadeShopBuyData.me.mId);
                equipPos.text = "【" + DataManager.getEquipStrengthData().GetEquipType(equipdate.Type) + "】";
                string shuxing = DataManager.getEquipStrengthData().ShowPropertyToChinese(equipdate.BaseAttrProperty, equipdate.BaseAttrValue, false, false, null, null, false);//基础属性   
                string add1 = DataManager.getEquipStrengthData().ShowPropertyToChinese(equipdate.AddadAttr1, 0, false, false, null, null, false);
                string add2 = DataManager.getEquipStrengthData().ShowPropertyToChinese(equipdate.AddadAttr2, 0, false, false, null, null, false);
                // Kept in jishushuxing so ShowNewEquipPro can rebuild the text from it.
                jishushuxing = shuxing + "    \n\n" + add1 + "\n" + add2;
                m_itemProperty.text = jishushuxing;
            }
            else
            {
                equipDis.SetActive(false);
                m_itemProperty.text = string.Empty;
            }
        }

        private void SureBuyClick(GameObject go)
        {
            // The price is parsed back from valueLabel, which onShow set from the data value, and
            // compared with ExpdScore; a score equal to the price is enough.
            if (UserData.me.player.ExpdScore >= int.Parse(valueLabel.text))
            {
                // When OpenBagOverflow returns false the request is sent at once; otherwise
                // sending is left to the callback passed to it.
                if (!PanelManage.me.OpenBagOverflow(OnBagOverFlowHandle))
                {
                    OnBagOverFlowHandle();
                }
            }
            else
            {
                // Not enough score, so the tip string Name128 is shown instead of buying.
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name128), 2);
            }

        }
        private void OnBagOverFlowHandle()
        {
            // Sends the stored position as "addr"; BuyHandler runs with the server reply.
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("expd/buyitem", BuyHandler, false, UrlParam.GenParams("addr", UiCrusadeShopBuyData.me.pos));
        }
        /// <summary>
        /// 购买
        /// </summary>
        private void BuyHandler(List<MsgData> listData)
        {
            //音效
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0016", AudioManager.ChannelName.Sound, false, false);
            // Runs on the server reply after the sound plays: it hides this dialog, then refreshes
            // the expedition main panel only when that panel is visible.
            SetVisible(false);
            if (PanelManage.me.IsVisiblePanelById(PanelID.ExpedPanel))
            {
                PanelManage.me.GetPanel<UIExpedMain>(PanelID.ExpedPanel).UpdateUI();
            }
         }

        /// <summary>
        /// 显示替换的装备属性
        /// </summary>
        private void ShowNewEquipPro(NewEquip equip)
        {
            // Switches to return mode; with fix and ench empty, the attribute text equals the
            // stored base text.
            ShowFanHui(true);
            //强化属性
            fix = string.Empty;
            //附魔属性
            ench = string.Empty;
            m_itemProperty.text = jishushuxing + fix + ench;
        }

        /// <summary>
        /// Shows exactly one of the buy button and the return button; true selects return.
        /// </summary>
        private void ShowFanHui(bool isRt)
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
