/*
 * Confirmation dialog for buying one shop-point item. A tile in UiShopPointPanel puts itself into
 * DataManager.getShopPointPanelData().shopPointItem and opens this panel. onShow resets the
 * quantity limits from that tile, copies its icon and text, and prices the order. The minus and
 * plus buttons change the quantity by one per click, and by five every half second while held.
 * Buying sends "vmall/buy", and MsgBack turns the reply into reward entries, closes the dialog and
 * refreshes the shop grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DataMgr;
using Common;
using Net;
using Net.Data;

namespace UI
{
    public class UiShopPointBuyPanel : PanelBase
    {
        private const PanelID id = PanelID.ShopPointBuyPanel;

        /// <summary>
        /// Six star slots, filled in Initimp from the nodes StarClone0 to StarClone5; UpdateShow
        /// lights the first few of them for a card.
        /// </summary>
        private GameObject[] stars = new GameObject[6];
        private UILabel lblName;
        private UISprite sprKuang;
        private UISprite sprIcon;
        private UISprite sprDi;

        private UILabel lblbuyNum;
        private UILabel lblNeedCoin;
        private GameObject objSuiPian;
        private GameObject objLimit;
        private GameObject objZhiZi;
        private UILabel lblLimitNum;
        private UILabel desc;
        private UISprite sprZhizi;
        /// <summary>
        /// buyNum is kept between minNum (1) and maxNum by every button and in update. maxNum is
        /// the remaining limit count or 9999, and Reset sets all three again on each show.
        /// </summary>
        private int minNum = 1;
        private long maxNum;
        private long buyNum = 1;

        /// <summary>
        /// Never assigned in this class.
        /// </summary>
        private long buyNeedNum;
        private UILabel lblEquippro;
        private GameObject textObj;

        private UILabel lblDecs;

        private Color _color;
        /// <summary>
        /// Blocks repeat buy requests: OnBuyClick clears it, and resetClick, scheduled through
        /// Game.Ins.InvokeFun, sets it again. Reset also sets it on each show.
        /// </summary>
        private bool iscanClick = true;

        public UiShopPointBuyPanel()
        {
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ShopPointBuyPanel;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            lblName = PanelTools.Find<UILabel>(Root, "WuPinTu/MingCheng");
            lblbuyNum = PanelTools.Find<UILabel>(Root, "ShuMu/JiaGe");
            lblNeedCoin = PanelTools.Find<UILabel>(Root, "WuPinTu/JiaGe/JiaGe");
            sprDi = PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/Di");
            sprKuang = PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/Kuang");
            sprIcon = PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/Tu");
            m_clostBtn = PanelTools.Find(Root, "ButtonClose");
            objSuiPian = PanelTools.Find(Root, "WuPinTu/TuPian/SuiPian");
            objLimit = PanelTools.Find(Root, "WuPinTu/XianGou");
            lblLimitNum = PanelTools.Find<UILabel>(Root, "WuPinTu/XianGou/CiShu");
            desc = PanelTools.Find<UILabel>(Root, "WuPinTu/JieShao/JieShao");
            objZhiZi = PanelTools.Find(Root, "WuPinTu/ZiZhi");

            UIEventListener.Get(PanelTools.Find(Root, "ShuMu/Jian")).onClick = OnPreClick;
            UIEventListener.Get(PanelTools.Find(Root, "ShuMu/Jian")).onPress = OnPrePress;
            UIEventListener.Get(PanelTools.Find(Root, "ShuMu/Jia")).onClick = OnNextClick;
            UIEventListener.Get(PanelTools.Find(Root, "ShuMu/Jia")).onPress = OnNextPress;
            UIEventListener.Get(PanelTools.Find(Root, "Button")).onClick = OnBuyClick;

            lblEquippro = PanelTools.Find<UILabel>(Root, "WuPinTu/EquipPos");
            sprZhizi = PanelTools.Find<UISprite>(Root, "WuPinTu/ZiZhi/Num0");

            // Keeps the price label's normal colour so UpdateNeedCoin can switch back to it after
            // showing red.
            _color = lblNeedCoin.color;

            for (var i = 0; i < stars.Length; i++)
            {
                stars[i] = PanelTools.Find(Root, "WuPinTu/Star/StarClone" + i);
            }
            textObj = PanelTools.Find(Root, "WuPinTu/ZiZhi1");

            SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // Reset must come first, because UpdateIcon prints maxNum in the limit label and
            // UpdateNeedCoin prices the reset buyNum.
            Reset();
            UpdateIcon();
            UpdateNeedCoin();
        }

        /// <summary>
        /// Set only by UpdateNeedCoin: true when buyNum times the unit VipCoin price does not
        /// exceed the player's VipCoin.
        /// </summary>
        bool isCanBuy = false;
        private void OnBuyClick(GameObject go)
        {
            // When the player cannot afford the order, a tip is shown and no request is sent.
            if(!isCanBuy)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1152),
                    ErrorID.Def);
                return;
            }
            if(iscanClick)
            {
                // The flag drops before the request and comes back through resetClick via
                // Game.Ins.InvokeFun with argument 1, so quick repeat clicks send one request.
                iscanClick = false;
                Game.Ins.InvokeFun(resetClick, 1);
                // The request carries the selected shop entry's Id as "addr" and the current
                // quantity as "count".
                Net.UrlParam[] up = { Net.UrlParam.GenParams("addr", DataManager.getShopPointPanelData().shopPointItem.getData().Id) ,
                                    Net.UrlParam.GenParams("count",buyNum)
                                };
                SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("vmall/buy", MsgBack, false, up);
            }
            
        }

        private void resetClick()
        {
            iscanClick = true;
        }

        private void MsgBack(List<MsgData> allData)
        {

            bool isToGetCardTalk = true;

            // The dialog closes first, and both reward lists are cleared, so the reward panel
            // shows only what this reply adds.
            OnCloseBtnClick(null);
            DataManager.getMailData().mItemList.Clear();
            DataManager.getCallRewardData().mCardList.Clear();
            for (int i = 0; i < allData.Count; i++)
            {
                int msgId = allData[i].MsgId;
                // A carnival message replaces the player's Carnivals data outright and adds
                // nothing to the reward list.
                if (msgId == Convert.ToInt32(Net.MsgId.ACK_CARNIVAL))
                {
                    CarnivalMsg carnival = Net.MsgJson.JsonDeserializeObject<CarnivalMsg>(allData[i].Data);
                    Net.Data.Player player = Singleton<Client.Data.UserData>.me.player;
                    player.Event.Carnivals = carnival.Carnivals;
                    continue;
                }
                if (msgId == Convert.ToInt32(Net.MsgId.ACK_ITEM))
                {
                    var item = Net.MsgJson.JsonDeserializeObject<Item>(allData[i].Data);

                    Client.Data.Item mItem = new Client.Data.Item();
                    mItem.count = item.Changed;
                    mItem.ShowName = true;
                    mItem.item = Singleton<Table<ItemData>>.me.GetById(item.Id);

                    Utils.AddToArrayList(mItem, DataManager.getMailData().mItemList);
                    continue;
                }

                if (msgId == Convert.ToInt32(Net.MsgId.ACK_COIN))
                {
                    BaseNetData coin = Net.MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                    // Coin and diamond changes are listed as rewards only when Changed is
                    // positive, so a spend reported in the same reply is not shown as a reward.
                    if (coin.Changed > 0)
                    {
                        Client.Data.Item mItem = Utils.CreateClientItem(coin.Changed, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01",
                                                                      10000, true);
                        Utils.AddToArrayList(mItem, DataManager.getMailData().mItemList);
                    }
                    continue;
                }
                else if (msgId == Convert.ToInt32(Net.MsgId.ACK_CARD_TRANSFORM))
                {
                    // Card transform messages are skipped.
                    continue;
                }

                else if (msgId == Convert.ToInt32(Net.MsgId.ACK_DIAMOND))
                {
                    BaseNetData coin = Net.MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                    if (coin.Changed > 0)
                    {
                        Client.Data.Item mItem = Utils.CreateClientItem(coin.Changed, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01",
                                                                        10001, true);
                        Utils.AddToArrayList(mItem, DataManager.getMailData().mItemList);
                    }
                    continue;
                }

                else if (msgId == Convert.ToInt32(Net.MsgId.ACK_VIGOUR))
                {
                    VigourChange exp = Net.MsgJson.JsonDeserializeObject<VigourChange>(allData[i].Data);
                    // Vigour, level/exp and team-level changes are added without a positive check;
                    // the last two build the same entry.
                    Client.Data.Item mItem = Utils.CreateClientItem(exp.Changed, 100010, Singleton<StringManager>.me.GetById(StringIndex.Name582), "TiLi01",
                                                                    10000, true);
                    Utils.AddToArrayList(mItem, DataManager.getMailData().mItemList);
                    continue;
                }

                else if (msgId == Convert.ToInt32(Net.MsgId.ACK_LEVEL_AND_EXP))
                {
                    CardLevelAndExp cardExp = Net.MsgJson.JsonDeserializeObject<CardLevelAndExp>(allData[i].Data);
                    Client.Data.Item mItem = Utils.CreateClientItem(cardExp.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001",
                                                                   10000, true);
                    Utils.AddToArrayList(mItem, DataManager.getMailData().mItemList);
                    continue;
                }

                else if (msgId == Convert.ToInt32(Net.MsgId.ACK_TEAM_LEVEL))
                {
                    CardLevelAndExp cardExp = Net.MsgJson.JsonDeserializeObject<CardLevelAndExp>(allData[i].Data);
                    Client.Data.Item mItem = Utils.CreateClientItem(cardExp.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001",
                                                                     10000, true);
                    Utils.AddToArrayList(mItem, DataManager.getMailData().mItemList);
                    continue;

                }

                else if (msgId == Convert.ToInt32(Net.MsgId.ACK_NEW_CARD))
                {
                    NewCard nc = Net.MsgJson.JsonDeserializeObject<NewCard>(allData[i].Data);
                    // A card of Type 2 opens the new-god panel and sets isToGetCardTalk to false,
                    // which stops the reward panel at the end; the rest of the reply is still
                    // read.
                    if (nc.Card.Type == 2)
                    {
                        isToGetCardTalk = false;
                        CardTableData cardpart = Singleton<Table<CardTableData>>.me.GetById(nc.Card.Id);
                        UiGetNewGodTalk ugn = PanelManage.me.GetPanel<UiGetNewGodTalk>(PanelID.GetNewGodPanel);
                        ugn.SetCardData(cardpart);
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GetNewGodPanel, null, true);
                    }
                    else
                    {
                        Client.Data.Item item = new Client.Data.Item();
                        // Other cards become reward entries built from a Clone of the item row,
                        // renamed to the card's name, and are also recorded in the call-reward
                        // card list.
                        item.item = Singleton<Table<ItemData>>.me.GetById(nc.Card.Id).Clone();
                        item.item.Name = Singleton<Table<CardTableData>>.me.GetById(nc.Card.Id).CardName;
                        item.count = 1;
                        item.ShowName = true;
                        item.IsCard = true;
                        DataManager.getMailData().mItemList.Add(item);
                        DataManager.getCallRewardData().mCardList.Add(nc);
                    }
                    continue;
                }

                else if (msgId == Convert.ToInt32(Net.MsgId.ACK_NEW_EQUIP))
                {
                    NewEquip nc = Net.MsgJson.JsonDeserializeObject<NewEquip>(allData[i].Data);
                    Client.Data.Equip itemOld = new Client.Data.Equip();
                    itemOld.equip = nc.Equip;
                    itemOld.item = Singleton<Table<ItemData>>.me.GetById(nc.Equip.EquipId);
                    itemOld.count = 1;
                    itemOld.ShowName = true;
                    DataManager.getMailData().mItemList.Add(itemOld);

                    continue;
                }
            }
            // Runs only if no Type 2 card was received: plays a sound, rebuilds UIMailReward from
            // the filled list and switches to it.
            if (isToGetCardTalk)
            {
                SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound);
                UIMailReward reward = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
                reward.ClearUI();
                reward.UpdateUIList();
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel, null, true);
            }

            // The shop grid is refreshed on every reply, so remaining counts and price colours
            // reflect the purchase.
            PanelManage.me.GetPanel<UiShopPointPanel>(PanelID.ShopPointPanel).UpdateItemList();

        }

        private void UpdateIcon()
        {
            ShopPointItem shopItem = DataManager.getShopPointPanelData().shopPointItem;
            sprDi.spriteName = shopItem.sprDi.spriteName;
            sprKuang.spriteName = shopItem.sprKuang.spriteName;
            sprIcon.atlas = shopItem.sprIcon.atlas;
            sprIcon.spriteName = shopItem.sprIcon.spriteName;
            lblName.text = shopItem.lblName.text;
            objSuiPian.SetActive(shopItem.objSuiPian.activeSelf);
            objLimit.SetActive(shopItem.objLimitLeft.activeSelf);
            // Shows maxNum over the table LimitCount, e.g. "3/5" when three of five remain; for
            // unlimited entries maxNum is 9999.
            lblLimitNum.text = maxNum + "/" + shopItem.getData().LimitCount;
            desc.text = shopItem.desc;
            UpdateShow(shopItem.getData());
        }

        private void UpdateShow(ShopPointData data)
        {
            lblEquippro.text = string.Empty;
            // The extra text node is hidden by default and shown only for cards (CommodityType 6).
            textObj.SetActive(false);
            switch (data.CommodityType)
            {
                case 6:
                    CardTableData cardData = Singleton<Table<CardTableData>>.me.GetById(data.CommodityId);
                    objZhiZi.SetActive(true);
                    textObj.SetActive(true);
                    Client.Data.Card card = new Client.Data.Card();
                    card.data = cardData;
                    Utils.TalentShow(card, sprZhizi);
                    lblEquippro.text = cardData.Type == 1 ? "【" + Singleton<StringManager>.me.GetById(StringIndex.Name1153) + "】" : "【" + Singleton<StringManager>.me.GetById(StringIndex.Name1154) + "】";
                    // Ids above 10000 show no stars. Otherwise Star sets how many of the six slots
                    // light, e.g. Star 4 lights slots 0 to 3 and hides 4 and 5; values above six
                    // light all of them.
                    int star = data.CommodityId > 10000 ? 0 : cardData.Star;
                    for (int i = 0; i < stars.Length; i++)
                    {
                        if (i < star)
                        {
                            stars[i].SetActive(true);
                        }
                        else
                        {
                            stars[i].SetActive(false);
                        }
                    }
                    break;
                case 7:
                    lblEquippro.text = "【" + Singleton<StringManager>.me.GetById(StringIndex.Name1155) + "】";
                    objZhiZi.SetActive(false);
                    for (int i = 0; i < stars.Length; i++)
                    {
                        stars[i].SetActive(false);
                    }
                    break;
                case 9:
                    objZhiZi.SetActive(false);
                    EquipmentData dt = Singleton<Table<EquipmentData>>.me.GetById(data.CommodityId);
                    lblEquippro.text = "【" + DataManager.getEquipStrengthData().GetEquipType(dt.Type) + "】";
                    for (int i = 0; i < stars.Length; i++)
                    {
                        stars[i].SetActive(false);
                    }
                    break;
                // Any other commodity type leaves the stars and aptitude node as the last shown
                // item left them.
                default:
                    break;
            }
        }

        private void OnNextClick(GameObject go)
        {
            buyNum++;
            // Going past the limit clamps to maxNum and shows a tip; OnPreClick clamps at minNum
            // silently.
            if (buyNum > maxNum)
            {
                buyNum = maxNum;
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1156), ErrorID.Def);
            }
            UpdateNeedCoin();
        }
        private void Reset()
        {
            iscanClick = true;
            // For limited entries (LimitType 1) the maximum is parsed from the tile's
            // remaining-count label text, so it matches what the tile shows; int.Parse throws if
            // that text is not a number.
            maxNum = DataManager.getShopPointPanelData().shopPointItem.getData().LimitType == 1 ? int.Parse(DataManager.getShopPointPanelData().shopPointItem.lblLeftCount.text) : 9999;
            minNum = 1;
            buyNum = 1;
            isPressNext = false;
            isPressPre = false;
            second = 0;
            time = 0;
        }

        private void OnPreClick(GameObject go)
        {
            buyNum--;
            if (buyNum < minNum)
            {
                buyNum = minNum;
            }
            UpdateNeedCoin();
        }

        private float second = 0;
        private float time = 0f;
        bool isPressNext = false;
        bool isPressPre = false;

        public override void update()
        {
            base.update();
            if (!isPressNext && !isPressPre)
            {
                return;
            }

            // Repeats only while a button is held: every 0.5 seconds of accumulated frame time,
            // buyNum moves by 5. Holding plus from 1 for one second gives 6, then 11; holding
            // minus from 8 gives 3, then clamps to 1.
            time += Time.deltaTime;
            second += Time.deltaTime;
            if (time >= 0.5f)
            {
                time = 0;
                if (isPressNext)
                {
                    // Plus takes precedence if both flags are set.
                    buyNum += 5;
                }
                else
                {
                    buyNum -= 5;
                }

                // Both clamps run after each step, so a step of five never leaves the range
                // [minNum, maxNum].
                if (buyNum > maxNum)
                {
                    buyNum = maxNum;
                }


                if (buyNum <= minNum)
                {
                    buyNum = minNum;
                }
                UpdateNeedCoin();
            }
        }

        private void OnNextPress(GameObject go, bool b)
        {
            if (b)
            {
                // A press at the maximum starts no repeat; releasing always stops it and clears
                // both timers.
                if (buyNum == maxNum)
                {
                    return;
                }
                isPressNext = true;
                second = 0;
                time = 0;
            }
            else
            {
                time = 0;
                second = 0;
                isPressNext = false;
                return;
            }
        }

        private void OnPrePress(GameObject go, bool b)
        {
            if (b)
            {
                // Likewise, a press at the minimum does not start the minus repeat.
                if (buyNum == minNum)
                {
                    return;
                }
                isPressPre = true;
                second = 0;
                time = 0;
            }
            else
            {
                time = 0;
                second = 0;
                isPressPre = false;
                return;
            }
        }

        private void UpdateNeedCoin()
        {
            lblbuyNum.text = buyNum.ToString();
            // The total is buyNum times the unit VipCoin price. With 3 items at 50 each, 150
            // against a balance of 120 turns the label red and blocks buying.
            lblNeedCoin.text = (buyNum * DataManager.getShopPointPanelData().shopPointItem.getData().VipCoin).ToString();
            if (buyNum * DataManager.getShopPointPanelData().shopPointItem.getData().VipCoin > Singleton<Client.Data.UserData>.me.player.VipCoin)
            {
                isCanBuy = false;
                lblNeedCoin.color = Utils.getRedColor();
            }
            else
            {
                isCanBuy = true;
                lblNeedCoin.color = _color;
            }
        }
    }
}
