/*
 * Shows a shop item's purchase confirmation and sends the buy request. onShow copies everything it
 * displays from the UiShopBuyData singleton and picks, by item type, either an equipment view with
 * slot and attributes or a text description. SureBuyClick branches on the currency type. Coin and
 * diamond purchases go through the bag overflow prompt to shop/buy, whose reply only refreshes the
 * shop. Type 10 sends enchantshop/buy, whose reply is turned into the mail reward list and shown
 * on the reward panel. Both requests read pos from the singleton at click time, not at show time.
 */
using System;
using System.Collections.Generic;
using UI;
using Client;
using UnityEngine;
using Client.Data;
using Net.Data;
using Net;
using DataMgr;

namespace UI
{
    public class UIShopBuy : PanelBase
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
        private GameObject equipDis;
        private GameObject itemsDis;
        public UILabel ItemNum;
        GameObject pClothObj;
        GameObject pFanHuiObj;
        private const PanelID id = PanelID.ShopBuyPanel;
        /// <summary>
        /// Holds the attribute text built for the last equipment item shown; onShow overwrites it
        /// each time an equipment item is displayed.
        /// </summary>
        string jishushuxing;
        string fix;
        string ench;

        public override string GetResPath()
        {
            return "UiShopBuy.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ShopBuyPanel;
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
            equipDis = PanelTools.Find(Root,"WuPinTu/JieShao/Equip");
            itemsDis = PanelTools.Find(Root, "WuPinTu/JieShao/QiTa");
            // The close and back buttons share OnClose.
            UIEventListener.Get(pClothObj).onClick = OnClose;
            UIEventListener.Get(pFanHuiObj).onClick = OnClose;
            m_itemProperty = PanelTools.Find<UILabel>(Root, "WuPinTu/JieShao/Equip/ShuXing");
            Di = PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/Di");
            Kuang = PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/Kuang");
            // The buy button is the only path to a request; its handler reads the currency type
            // from the singleton on every click.
            UIEventListener.Get(sureBtn.gameObject).onClick = SureBuyClick;
            SetVisible(false);
        }

        private void OnClose(GameObject go)
        {
            // Closing goes through Game.Ins.SwitchPanel with SwitchHidePanel, unlike the reply
            // handlers, which call SetVisible(false) directly.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.ShopBuyPanel);
        }

        /// <summary>
        /// Fills everything from the UiShopBuyData singleton, which must be set before the panel is
        /// shown.
        /// </summary>
        protected override void onShow()
        {
            base.onShow();
            // Always resets to the buy button; the back-button state is only entered through
            // ShowNewEquipPro.
            ShowFanHui(false);
            // The slot label is hidden for every item and turned back on only in the equipment
            // branch below.
            equipPos.gameObject.SetActive(false);
            nameLabel.text = Singleton<UiShopBuyData>.me.name;
            valueLabel.text = Singleton<UiShopBuyData>.me.value.ToString();
            ParameterDef.SetItemAtlasAndIcon(icon, Singleton<UiShopBuyData>.me.iconName, false);
            moneyIcon.spriteName = Singleton<UiShopBuyData>.me.moneyIconName;
            buyCount.text = Singleton<UiShopBuyData>.me.buyCount;
            haveCount.text = Singleton<UiShopBuyData>.me.haveCount;
            // Frame and background arrive as ready sprite names in the data, so no quality lookup
            // happens here.
            Kuang.spriteName = Singleton<UiShopBuyData>.me.KuangQuality;
            Di.spriteName = Singleton<UiShopBuyData>.me.DiQuality;
            // Item type 9 shows the shard marker.
            suiPian.SetActive((Singleton<UiShopBuyData>.me.m_itemData.ItemType == 9) ? true : false);
            // A stack count is shown only for bundles of more than one.
            if (Singleton<UiShopBuyData>.me.nums > 1)
            {
                ItemNum.gameObject.SetActive(true);
                ItemNum.text = Singleton<UiShopBuyData>.me.nums.ToString();
            }
            else
            {
                ItemNum.gameObject.SetActive(false);
            }
            // Type 101 items are equipment: the view shows slot and attributes from the equipment
            // table by mId instead of the text description.
            if (Singleton<UiShopBuyData>.me.m_itemData.ItemType == (int)ENUM_ITEMTYPE.Equip)
            {
                itemsDis.SetActive(false);
                equipDis.SetActive(true);
                // equipData is used without a null check, so for equipment items mId has to be an
                // id present in the equipment table.
                EquipmentData equipData = Singleton<Table<EquipmentData>>.me.GetById(Singleton<UiShopBuyData>.me.mId);
                // The slot name comes from the strength data by equipData.Type and is wrapped in 【
                // 】 brackets.
                equipPos.text = "【" + DataManager.getEquipStrengthData().GetEquipType(equipData.Type) + "】";
                equipPos.gameObject.SetActive(true);
                // Only the base attribute is passed with its value; the two added attributes below
                // are passed 0 as their value.
                string baseAttr = DataManager.getEquipStrengthData().ShowPropertyToChinese(equipData.BaseAttrProperty, equipData.BaseAttrValue, false, false);
                string pEn1 = DataManager.getEquipStrengthData().ShowPropertyToChinese(equipData.AddadAttr1, 0, false, false);
                string pEn2 = DataManager.getEquipStrengthData().ShowPropertyToChinese(equipData.AddadAttr2, 0, false, false);
                // The layout is the base attribute, a blank line, then each added attribute on its
                // own line; with parts A, B and C the text is "A    \n\nB\nC".
                jishushuxing = baseAttr + "    \n\n" + pEn1 + "\n" + pEn2;
                m_itemProperty.text = jishushuxing;
            }
            else
            {
                itemsDis.SetActive(true);
                equipDis.SetActive(false);
                // The equipment branch leaves desc untouched, so while hidden it can still hold
                // the text of an earlier item.
                desc.text = Singleton<UiShopBuyData>.me.desc;
            }
            // Overrides the currency icon from the data for coins (1) and diamonds (2); other
            // types keep moneyIconName.
            switch (Singleton<UiShopBuyData>.me.type)
            {
                case 1:
                    moneyIcon.spriteName = "common22";
                    break;
                case 2:
                    moneyIcon.spriteName = "common20";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Coin purchases are not balance-checked here; the server reply decides. Diamond and
        /// enchant purchases compare against the price label first.
        /// </summary>
        void SureBuyClick(GameObject go)
        {
            // Types are matched as 1, 10 and anything else, so every type other than 1 and 10
            // takes the diamond path.
            if (Singleton<UiShopBuyData>.me.type == 1)//金币
            {
                // OpenBagOverflow returning false means no overflow prompt, so the buy proceeds at
                // once; otherwise the prompt calls back.
                if (!PanelManage.me.OpenBagOverflow(OnBagOverFlowHandle))
                {
                    OnBagOverFlowHandle();
                }
            }
            else if (Singleton<UiShopBuyData>.me.type == 10)
            {
                // Enchant-point purchases skip the bag overflow check and always buy one.
                if (Singleton<UserData>.me.player.EnchantCoin >= int.Parse(valueLabel.text))
                {
                    // Sends the enchant shop request; its reply goes to CallHandle, not
                    // BuyHandler.
                    MshHandle();
                }
                else
                {
                    // On a shortage only a tip is shown and the panel stays open.
                    GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name1334), 2);
                }
            }
            else //钻石
            {
                // The price is parsed back from valueLabel, which onShow set from the data's
                // value. With 50 diamonds and a label of "60", the shortage tip is shown.
                if (Singleton<UserData>.me.player.Diamond >= int.Parse(valueLabel.text))
                {
                    if (!PanelManage.me.OpenBagOverflow(OnBagOverFlowHandle))
                    {
                        OnBagOverFlowHandle();
                    }
                }
                else
                {
                    GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name165), 2);
                }
            }
        }

        void OnBagOverFlowHandle()
        {
            // The item is identified to the server only by the data's pos as addr; unlike the
            // enchant request, no count is sent.
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("shop/buy", BuyHandler, false, new UrlParam[] { UrlParam.GenParams("addr", Singleton<UiShopBuyData>.me.pos) });
        }

        void MshHandle()
        {
            // Sends pos as addr and a fixed count of 1.
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("enchantshop/buy", CallHandle, false,
    new UrlParam[] { UrlParam.GenParams("addr", Singleton<UiShopBuyData>.me.pos), UrlParam.GenParams("count", 1) });
            
        }

        /// <summary>
        /// Rebuilds the mail reward list from the reply. Both lists are cleared first so earlier
        /// rewards do not mix in.
        /// </summary>
        private void CallHandle(List<MsgData> jsonList)
        {
            var mailData = DataMgr.DataManager.getMailData();
            mailData.mItemList.Clear();
            DataManager.getCallRewardData().mCardList.Clear();
            // Messages are handled in reply order, and ids other than the four matched below are
            // ignored.
            for (int i = 0; i < jsonList.Count; i++)
            {
                int id = jsonList[i].MsgId;
                if (id == Convert.ToInt32(MsgId.ACK_ITEM))
                {
                    Net.Data.Item item = MsgJson.JsonDeserializeObject<Net.Data.Item>(jsonList[i].Data);
                    // Only gains are listed; unchanged or spent items are skipped.
                    if (item.Changed > 0)
                    {
                        Client.Data.Item showItem = new Client.Data.Item();
                        showItem.count = item.Changed;
                        showItem.ShowName = true;
                        // The display item is looked up in the item table by the reply's Id, with
                        // its count set to the amount gained.
                        showItem.item = Singleton<Table<ItemData>>.me.GetById(item.Id);
                        Utils.AddToArrayList(showItem, mailData.mItemList);
                    }
                }
                else if (id == Convert.ToInt32(MsgId.ACK_ENCHANT_COIN))
                {
                    BaseNetData BaseNetData = MsgJson.JsonDeserializeObject<BaseNetData>(jsonList[i].Data);
                    // A positive change is a gain to show. Otherwise the spend is reflected on the
                    // enchant shop's coin display and its depth is restored.
                    if (BaseNetData.Changed > 0)
                    {
                        // The gain is listed as an item built by Utils.CreateClientItem from the
                        // changed amount plus fixed id, name and icon arguments.
                        Client.Data.Item item = Utils.CreateClientItem(BaseNetData.Changed, 100006, Singleton<StringManager>.me.GetById(StringIndex.Name1262), "FuMoJiFen01", 10000);
                        Utils.AddToArrayList(item, mailData.mItemList);
                    }
                    else
                    {
                        PanelManage.me.GetPanel<UIEnchantShop>(PanelID.EnchantShop).UpdateMyCoin();
                        Singleton<Common.GameUIManager>.me.SetUIPanelDepth(PanelManage.me.GetPanel<UIEnchantShop>(PanelID.EnchantShop).Root);
                        Singleton<Common.GameUIManager>.me.SetUIPanelDepth(PanelManage.me.GetPanel<UIEnchantShop>(PanelID.EnchantShop).mView.gameObject);
                    }
                }
                else if (id == Convert.ToInt32(MsgId.ACK_NEW_EQUIP))
                {
                    NewEquip item = MsgJson.JsonDeserializeObject<NewEquip>(jsonList[i].Data);
                    // Each new piece of equipment is listed as one entry with count 1.
                    Client.Data.Equip equip = new Client.Data.Equip();
                    equip.equip = item.Equip;
                    equip.item = Singleton<Table<ItemData>>.me.GetById(item.Equip.EquipId);
                    equip.count = 1;
                    equip.ShowName = true;
                    Utils.AddToArrayList(equip, mailData.mItemList);
                }
                else if(id == Convert.ToInt32(MsgId.ACK_SOUL_COIN))
                {
                    Coin validData = MsgJson.JsonDeserializeObject<Coin>(jsonList[i].Data);
                    // Like enchant coins, soul coins are listed only on a positive change, but a
                    // spend here has no further effect.
                    if (validData.Changed > 0)
                    {
                        Client.Data.Item item = Utils.CreateClientItem(validData.Changed, 100008, Singleton<StringManager>.me.GetById(StringIndex.Name995), "LingHunShi01", 10000);
                        Utils.AddToArrayList(item, mailData.mItemList);
                    }
                }

            }
            // The sound and the reward panel follow even when the list is empty, for example when
            // the reply held only an enchant coin spend.
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound, false, false);
            UIMailReward rewardPanel = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
            // ClearUI and then UpdateUIList rebuild the reward panel from the mItemList filled
            // above.
            rewardPanel.ClearUI();
            rewardPanel.UpdateUIList();
            // The reward panel is switched in before its depth is raised, so it is on top; the
            // view goes two levels above its root.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel, null);

            Singleton<Common.GameUIManager>.me.SetTopPanelDepth(PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel).Root, 0);
            Singleton<Common.GameUIManager>.me.SetTopPanelDepth(PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel).view.gameObject, 2);
            // This panel hides last, after the reward panel has been put on top.
            SetVisible(false);
        }

        /// <summary>
        /// The reply is not inspected; the shop reloads its UI to show the new state.
        /// </summary>
        void BuyHandler(List<MsgData> listData)
        {
            // Hides before refreshing the shop, and unlike CallHandle it shows no reward panel.
            SetVisible(false);
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0016", AudioManager.ChannelName.Sound, false, false);
            // The refresh reaches the shop through the ShopPanel's mShowShop.
            PanelManage.me.GetPanel<UIShopManager>(PanelID.ShopPanel).mShowShop.UpdateUiFromShop();
        }

        void ShowNewEquipPro(NewEquip equip)
        {
            ShowFanHui(true);
        }

        /// <summary>
        /// true shows the back button instead of the buy button; false does the reverse.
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
