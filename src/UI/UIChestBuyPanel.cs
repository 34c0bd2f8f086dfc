/*
 * Runs a quantity-and-price dialog for buying one item from whichever chest shop ChestManager
 * reports as current. onShow resets the quantity, reads the chosen item from
 * UiShopBuyData.m_itemData to fill in the icon, name and type label, then calls UpdateNeedCoin.
 * Every later step click, and every held-press tick in update, calls UpdateNeedCoin again to
 * recompute the cost and the isCanBuy field. OnBuyClick reads that field and posts to one of two
 * HTTP endpoints. MsgBack turns the reply messages into reward entries in the mail data lists
 * before opening the reward panel; closing clears m_itemData, so each show needs a fresh
 * selection.
 */
using System;
using Net;
using UnityEngine;
using Client.Data;
using Common;
using Net.Data;
using Newtonsoft.Json;
using Client;
using DataMgr;

namespace UI
{
    /// <summary>
    /// Buy panel for the current chest. Steps the quantity from 1 to 9999, shows the cost in red
    /// when it can't be afforded, and sends the purchase request.
    /// </summary>
    public class UIChestBuyPanel : PanelBase
    {
        /// <summary>
        /// Returned by GetPanelID, which identifies this panel as ChestBuyPanel.
        /// </summary>
        private const PanelID id = PanelID.ChestBuyPanel;

        private UILabel lblName;
        private UISprite sprKuang;
        private UISprite sprIcon;
        private UISprite sprDi;
        private UILabel lblbuyNum;
        private UILabel lblNeedCoin;
        private GameObject objSuiPian;
        private GameObject objZhiZi;
        private UILabel desc;
        private UISprite sprZhizi;
        private ItemData mData;
        private UILabel lblEquippro;
        private GameObject textObj;
        private UISprite needItem1Icon;
        private UISprite needItem2Icon;
        private UILabel lblNeedCoin2;
        public UISprite talent;

        /// <summary>
        /// Upper bound for buyNum, set to 9999 by Reset on each show; the +1 click, the held-press
        /// tick and OnNextPress all compare against it.
        /// </summary>
        private long maxNum;
        /// <summary>
        /// Lower bound of 1; OnPreClick and the held-press tick clamp to it, and OnPrePress ignores
        /// a press that starts here.
        /// </summary>
        private int minNum = 1;
        /// <summary>
        /// Current quantity, sent as the count parameter and multiplied by the unit price in
        /// UpdateNeedCoin; being a long, those products are computed in 64 bits.
        /// </summary>
        private long buyNum = 1;
        private bool iscanClick = true;
        long buyNeedNum;
        /// <summary>
        /// Copied from the current chest on each UpdateNeedCoin call; it decides whether the
        /// extra-item cost row is refreshed.
        /// </summary>
        bool isArtifact;
        private UILabel lblDecs;
        /// <summary>
        /// Starting label colour, reused for both cost labels whenever they are affordable.
        /// </summary>
        private Color _color;
        public GameObject star;
        public GameObject xiangou;
        public GameObject getTipBtn;
        float second;
        /// <summary>
        /// Seconds since the last held-press step; update sets it back to 0 each time it reaches
        /// 0.5.
        /// </summary>
        float time;//长按时间
        /// <summary>
        /// Set while the + or − button is held; update does nothing unless one of the two is true.
        /// </summary>
        bool isPressNext;//且长按
        bool isPressPre;//长按
        /// <summary>
        /// Result of the last UpdateNeedCoin call; OnBuyClick sends a request only while it is
        /// true, so it must be refreshed after every quantity change.
        /// </summary>
        bool isCanBuy;
       public override  string GetResPath()
        {
            return "UiShopJiFenBuy";
        }

       public override PanelID GetPanelID()
        {
            return id;
        }

        /// <summary>
        /// lblNeedCoin's starting colour is saved into _color so the panel can go back to it after
        /// showing red.
        /// </summary>
        protected override void Initimp(System.Collections.Generic.List<GameObject> prefabs)
        {
            // Each lookup uses a slash-separated child path under Root; renaming a node in the
            // prefab breaks the matching Find.
            lblName = PanelTools.Find<UILabel>(Root, "WuPinTu/MingCheng");
            lblbuyNum = PanelTools.Find<UILabel>(Root, "ShuMu/JiaGe");
            lblNeedCoin = PanelTools.Find<UILabel>(Root, "WuPinTu/JiaGe/JiaGe");
            needItem1Icon = PanelTools.Find<UISprite>(Root, "WuPinTu/JiaGe/JinQianBiao");
            needItem2Icon = PanelTools.Find<UISprite>(Root, "WuPinTu/JiaGe/JinQianBiao1");
            lblNeedCoin2 = PanelTools.Find<UILabel>(Root, "WuPinTu/JiaGe/JiaGe1");
            sprDi =PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/Di");
            sprKuang = PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/Kuang");
            sprIcon =PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/Tu");
            m_clostBtn = PanelTools.Find(Root, "ButtonClose");
            objSuiPian = PanelTools.Find(Root, "WuPinTu/TuPian/SuiPian");
            talent = PanelTools.Find<UISprite>(Root, "WuPinTu/TuPian/ZiZhi");
            desc = PanelTools.Find<UILabel>(Root, "WuPinTu/JieShao/JieShao");
            star = PanelTools.Find(Root, "WuPinTu/Star");
            xiangou = PanelTools.Find(Root, "WuPinTu/XianGou");
            objZhiZi = PanelTools.Find(Root, "WuPinTu/ZiZhi");

            // ShuMu/Jian lowers and ShuMu/Jia raises the quantity; each button gets a click
            // handler for a single step and a press handler for the held repeat.
            UIEventListener.Get(PanelTools.Find(Root, "ShuMu/Jian")).onClick = OnPreClick;
            UIEventListener.Get(PanelTools.Find(Root, "ShuMu/Jian")).onPress = OnPrePress;
            UIEventListener.Get(PanelTools.Find(Root, "ShuMu/Jia")).onClick = OnNextClick;
            UIEventListener.Get(PanelTools.Find(Root, "ShuMu/Jia")).onPress = OnNextPress;
            // The buy button relies only on the isCanBuy field from the last UpdateNeedCoin, not
            // on a fresh check.
            UIEventListener.Get(PanelTools.Find(Root, "Button")).onClick = OnBuyClick;

            lblEquippro = PanelTools.Find<UILabel>(Root, "WuPinTu/EquipPos");
            sprZhizi = PanelTools.Find<UISprite>(Root, "WuPinTu/ZiZhi/Num0");

            // The ZiZhi group, star and XianGou nodes start hidden, and this class only ever hides
            // them.
            objZhiZi.SetActive(false);
            _color = lblNeedCoin.color;
            textObj = PanelTools.Find(Root, "WuPinTu/ZiZhi1");
            // The picture node also acts as the tip button; UpdateTipHandle sets or clears its
            // click handler on each show.
            getTipBtn = PanelTools.Find(Root, "WuPinTu/TuPian");
            star.SetActive(false);
            xiangou.SetActive(false);
            // The panel stays hidden until it is switched in, at which point onShow fills it.
            SetVisible(false);
        }

        /// <summary>
        /// Reset must come before UpdateNeedCoin, so the cost is worked out for a quantity of 1.
        /// </summary>
        protected override void onShow()
        {
            base.onShow();
            Reset();
            // UpdateIcon fills mData, which UpdateTipHandle then reads for ItemType, so it has to
            // run first.
            UpdateIcon();
            UpdateNeedCoin();
            UpdateTipHandle();

        }
        public void UpdateTipHandle()
        {
            // The tip button is active only in the artifact shop, and not for item type 26.
            if (DataManager.getChestManager().GetNowChesetData().isArtifact && (mData.ItemType != 26))
            {
                UIEventListener.Get(getTipBtn).onClick =  OnGoToTipHandle;
            }
            else
            {
                UIEventListener.Get(getTipBtn).onClick = null;
            }
        }
        private void OnGoToTipHandle(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArtifactBuyTip, null,true);
        }
        /// <summary>
        /// Both shops send the shop row Id and buyNum. Artifact uses "itemIndex"; enchant uses
        /// "addr".
        /// </summary>
        private void OnBuyClick(GameObject go)
        {
            // The endpoint is chosen by the current chest's isArtifact flag, read at click time
            // rather than when the panel opened.
            if (DataManager.getChestManager().GetNowChesetData().isArtifact)
            {
                if (isCanBuy)
                {
                    // getPosId reads UiShopBuyData.m_itemData, which is still set here because
                    // closing has not happened yet; MsgBack handles the reply.
                    SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("artifact/exchange", MsgBack,false,UrlParam.GenParams("itemIndex", DataManager.getChestManager().GetNowChesetData().getPosId()), UrlParam.GenParams("count", buyNum));

                }
                else
                {
                    // Name1445 is the refusal tip for the artifact shop and Name1152 for the other
                    // shop; in both cases nothing is sent.
                    PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1445));
                }
            }
            else
            {
                if (!isCanBuy)
                {
                    PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1152));
                }
                else
                {
                    SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("enchantshop/buy", MsgBack,false, UrlParam.GenParams("addr", DataManager.getChestManager().GetNowChesetData().getPosId()), UrlParam.GenParams("count", buyNum));
                }
                
            
            }
        }
        /// <summary>
        /// Clears the selected item. UpdateIcon then needs m_itemData set again before the next
        /// show.
        /// </summary>
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
            // This also runs when MsgBack closes the panel, so the selection is already cleared
            // before the reward panel opens.
            Singleton<UiShopBuyData>.me.m_itemData = null;
            // Cleared so a later show with a non-artifact chest or type 26 item starts from no
            // handler.
            UIEventListener.Get(getTipBtn).onClick = null;
         
        }
        /// <summary>
        /// 可以点击
        /// </summary>
        private void resetClick()
        {
            iscanClick = true;
        }



        private void UpdateIcon()
        {

            // m_itemData must be non-null here, since Quality is read from it on the next line.
            mData = Singleton<UiShopBuyData>.me.m_itemData;
            // Quality is used as a 1-based index into m_BgQuality, so quality 0 would go out of
            // range.
            sprDi.spriteName = GameData.m_BgQuality[mData.Quality - 1];
            // The frame sprite comes from CardUtils by quality, while the background above comes
            // from the GameData table.
            sprKuang.spriteName = CardUtils.getQualityBoxName(mData.Quality);
            // Both cost icons need an atlas: the first uses the common atlas and the second the
            // item atlas, matching the ItemData Icon name that UpdateNeedCoin assigns to it.
            needItem1Icon.spriteName = Singleton<UiShopBuyData>.me.moneyIconName;
          
            ParameterDef.SetItemAtlasAndIcon(sprIcon, Singleton<UiShopBuyData>.me.iconName);

            needItem1Icon.atlas = Game.Ins.m_atlasALlPrefab.atlasCommon;
            needItem2Icon.atlas = Game.Ins.m_atlasALlPrefab.atlasItems;
            lblName.text = Singleton<UiShopBuyData>.me.name;
            // Hidden here and turned back on in UpdateShow only for item type 25.
            objSuiPian.SetActive(false);
            desc.text = Singleton<UiShopBuyData>.me.desc;
            UpdateShow(mData);
        }

        private void UpdateShow(ItemData itemData)
        {

            // These markers are hidden first so an earlier item's state does not carry over; case
            // 25 turns talent on again.
            textObj.SetActive(false);
            talent.gameObject.SetActive(false);
            // Types other than 19, 25 and 26 leave lblEquippro with whatever text it last had.
            switch (itemData.ItemType)
            {
                // 装备
                case 19:
                    lblEquippro.text = "【" +  Singleton<StringManager>.me.GetById(StringIndex.Name1444) + "】";
                    break;
                // 神器
                case 25:
                     talent.gameObject.SetActive(true);
                     // The artifact table id is the item id divided by 10, using integer division,
                     // e.g. 25013 gives 2501.
                     talent.spriteName = Utils.ArtifactTalent(Singleton<Table<ArtifactTableData>>.me.GetById((itemData.Id / 10)).Quality);
                    objSuiPian.SetActive(true);
                    lblEquippro.text = "【" +  Singleton<StringManager>.me.GetById(StringIndex.Name1424) + "】";
                    break;
                // 碎片
                case 26:

                    lblEquippro.text =  Singleton<StringManager>.me.GetById(StringIndex.Name1426);

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Steps up by one and caps at maxNum, showing a tip when the cap is hit.
        /// </summary>
        private void OnNextClick(GameObject go)
        {

            // For example, at 9999 a click gives 10000, which is set back to 9999 and shows the
            // Name1156 tip.
            buyNum += 1;
            if (buyNum > maxNum)
            {
                buyNum = maxNum;

                 PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1156));

            }

            UpdateNeedCoin();
        }

        void Reset()
        {
            // Runs on every show, so the quantity and long-press state never carry over from an
            // earlier opening.
            iscanClick = true;
            maxNum = 9999;
            minNum = 1;
            buyNum = 1;
            isPressNext = false;
            isPressPre = false;
            second = 0;
            time = 0;

        }

        private void OnPreClick(GameObject go)
        {
            // No tip is shown at the lower bound: from 1 a click gives 0, which is set back to 1.
            buyNum -= 1;
            if (buyNum < minNum)
            {
                buyNum = minNum;
            }

            UpdateNeedCoin();
        }
        /// <summary>
        /// While a step button is held, every 0.5 s changes the quantity by 5 and clamps it to
        /// 1–9999. For example, holding + from 1 gives 6, then 11.
        /// </summary>
        public override void update()
        {
            base.update();
            if (isPressNext == false && isPressPre == false) return;
            // Time.deltaTime is Unity's frame time, so steps follow real seconds whatever the
            // frame rate.
            time += Time.deltaTime;
            second += Time.deltaTime;
            if (time >= 0.5f)
            {
                time = 0;
                // If both flags were set, + wins, because isPressNext is checked first.
                if (isPressNext == true)
                {
                    buyNum += 5;
                }
                else
                {
                    buyNum -= 5;
                }
                // The clamp comes after the step, so holding − from 3 gives −2, which becomes 1.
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
        /// <summary>
        /// A press that starts at the cap does not begin the repeat. Releasing the button clears
        /// the timers.
        /// </summary>
        private void OnNextPress(GameObject go, bool b)
        {

            if (b == true)
            {

                if (buyNum == maxNum)
                {
                    return;
                }

                // Zeroing time makes the first repeated step arrive 0.5 s after the press.
                isPressNext = true;
                this.second = 0;
                time = 0;

            }
            else
            {
                time = 0;
                this.second = 0;

                isPressNext = false;
            }

        }
        private void OnPrePress(GameObject go, bool b)
        {
            if (b == true)
            {

                // Mirrors OnNextPress: a press already at 1 starts no repeat.
                if (buyNum == minNum)
                {
                    return;
                }
                isPressPre = true;
                this.second = 0;
                time = 0;
            }
            else
            {
                time = 0;
                this.second = 0;

                isPressPre = false;
            }

        }
        /// <summary>
        /// Works out the cost for buyNum and sets isCanBuy. For example, buyNum 3 at price 40 gives
        /// 120.
        /// </summary>
        private void UpdateNeedCoin()
        {
            // Read again on every call because the current chest can differ between shows.
            isArtifact = DataManager.getChestManager().GetNowChesetData().isArtifact;
            lblbuyNum.text = buyNum.ToString();
            if (isArtifact)
            {
                // getPosId maps m_itemData to the shop row; when no row is found the extra-cost
                // widgets are left as they were.
                ArtifactShopData artifactData = Singleton<Table<ArtifactShopData>>.me.GetById(DataManager.getChestManager().GetNowChesetData().getPosId());
                if (artifactData != null)
                {
                    if (artifactData.NeedItemId != -1)
                    {
                        lblNeedCoin2.gameObject.SetActive(true);
                        needItem2Icon.gameObject.SetActive(true);
                        needItem2Icon.spriteName = Singleton<Table<ItemData>>.me.GetById(artifactData.NeedItemId).Icon;
                        // The extra item needed scales with the quantity, and the red check below
                        // compares the bag count with that scaled amount.
                        lblNeedCoin2.text = (artifactData.NeedItemNum * buyNum).ToString();
                        // For example, with a need of 2, a quantity of 3 and 5 in the bag, the
                        // label shows 6 and turns red.
                        if (Singleton<UiBagData>.me.GetDrugCountById(artifactData.NeedItemId) >= artifactData.NeedItemNum * buyNum)
                        {
                            lblNeedCoin2.color = _color;
                        }
                        else {
                            lblNeedCoin2.color = Utils.getRedColor();
                        }
                    }
                    else
                    {
                        lblNeedCoin2.gameObject.SetActive(false);
                        needItem2Icon.gameObject.SetActive(false);
                    }
                }
            }
                // The cost uses the current chest's getSinglePrice for both shops; price 40 at
                // quantity 9999 gives 399960.
                lblNeedCoin.text = (buyNum * DataManager.getChestManager().GetNowChesetData().getSinglePrice()).ToString();
               // Despite its name, this local is true when the cost is more than the coins held.
               bool isCanBuy = buyNum * DataManager.getChestManager().GetNowChesetData().getSinglePrice() > DataManager.getChestManager().GetNowChesetData().getMyCoin();
               lblNeedCoin.color = isCanBuy ? Utils.getRedColor() : _color;
               // this.isCanBuy is false only when coins fall short and Is2CanNeed also returns
               // false; when coins suffice it is true whatever the extra item count.
               if (isCanBuy == true && DataManager.getChestManager().GetNowChesetData().Is2CanNeed()==false)
               {
                   this.isCanBuy = false;
               }
               else {
                   this.isCanBuy = true;
               }

        }
        /// <summary>
        /// Handles the purchase reply: closes the panel, rebuilds the reward list from each
        /// message, then shows the reward panel.
        /// </summary>
        private  void MsgBack(System.Collections.Generic.List<MsgData> allData)
        {
            // flag stays true unless a type 2 card arrives, and it decides at the end whether the
            // reward panel opens.
            bool flag = true;
            // Closing first hides the panel and clears m_itemData, so nothing below may depend on
            // the selected item.
            OnCloseBtnClick(null);
            // Both lists are cleared before filling, so rewards from an earlier purchase are not
            // shown again.
            DataManager.getMailData().mItemList.Clear();
            DataManager.getCallRewardData().mCardList.Clear();
            // Messages are handled in arrival order, so mItemList lists rewards in that order;
            // unmatched ids add nothing.
            for (int i = 0; i < allData.Count; i++)
            {

                int msgId = allData[i].MsgId;
                    // Carnival data replaces the player's event list and adds no reward entry.
                    if (msgId == Convert.ToInt32(MsgId.ACK_CARNIVAL))
                    {
                        CarnivalMsg _msg = MsgJson.JsonDeserializeObject<CarnivalMsg>(allData[i].Data);
                        Singleton<UserData>.me.player.Event.Carnivals = _msg.Carnivals;
                    }
                    else if (msgId == Convert.ToInt32(MsgId.ACK_ITEM))
                    {
                        Net.Data.Item _msg = MsgJson.JsonDeserializeObject<Net.Data.Item>(allData[i].Data);
                        Client.Data.Item item = new Client.Data.Item();
                        item.count = _msg.Changed;
                        // Only gains are listed; zero or negative changes are skipped.
                        if (_msg.Changed > 0)
                        {
                            item.ShowName = true;
                            item.item = Singleton<Table<ItemData>>.me.GetById(_msg.Id);
                            Utils.AddToArrayList(item, DataManager.getMailData().mItemList);
                            
                        }
                        

                    }
                    else if (msgId == Convert.ToInt32(MsgId.ACK_COIN))
                    {
                        BaseNetData _msg = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                         if (_msg.Changed > 0)
                         {
                             // Coin and diamond gains become reward items built by
                             // CreateClientItem with fixed arguments; losses are left out.
                             Client.Data.Item _item1 = Utils.CreateClientItem(_msg.Changed, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, true);
                             Utils.AddToArrayList(_item1, DataManager.getMailData().mItemList);
                         }
                    }
                    else if (msgId == Convert.ToInt32(MsgId.ACK_CARD_TRANSFORM))
                    {
                    }
                    else if (msgId == Convert.ToInt32(MsgId.ACK_DIAMOND))
                    {
                        BaseNetData _msg = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                        if (_msg.Changed > 0)
                        {
                            Client.Data.Item _item1 = Utils.CreateClientItem(_msg.Changed, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true);
                            Utils.AddToArrayList(_item1, DataManager.getMailData().mItemList);
                        }
                    }
                    else if (msgId == Convert.ToInt32(MsgId.ACK_VIGOUR))
                    {
                        VigourChange _msg = MsgJson.JsonDeserializeObject<VigourChange>(allData[i].Data);
                        // Unlike coin and diamond, vigour has no positive check, so a zero or
                        // negative change still adds an entry.
                        Client.Data.Item item = Utils.CreateClientItem(_msg.Changed, 100010, Singleton<StringManager>.me.GetById(StringIndex.Name582), "TiLi01", 10000, true);
                        Utils.AddToArrayList(item, DataManager.getMailData().mItemList);

                    }
                    else if (msgId == Convert.ToInt32(MsgId.ACK_LEVEL_AND_EXP))
                    {
                        // Card level and team level messages build entries with the same
                        // arguments, so both appear as the same kind of reward.
                        CardLevelAndExp _msg = MsgJson.JsonDeserializeObject<CardLevelAndExp>(allData[i].Data);
                        Client.Data.Item item1 = Utils.CreateClientItem(_msg.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001", 10000, true);
                        Utils.AddToArrayList(item1, DataManager.getMailData().mItemList);
                    }
                    else if (msgId == Convert.ToInt32(MsgId.ACK_TEAM_LEVEL))
                    {
                        CardLevelAndExp _msg = MsgJson.JsonDeserializeObject<CardLevelAndExp>(allData[i].Data);
                        Client.Data.Item item1 = Utils.CreateClientItem(_msg.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001", 10000, true);
                        Utils.AddToArrayList(item1, DataManager.getMailData().mItemList);
                    }
                    else if (msgId == Convert.ToInt32(MsgId.ACK_NEW_CARD))
                    {

                        NewCard _msg = MsgJson.JsonDeserializeObject<NewCard>(allData[i].Data);
                        // A type 2 card opens its own panel and sets flag to false, which stops
                        // the reward panel from opening below.
                        if (_msg.Card.Type == 2)
                        {
                            flag = false;
                            CardTableData cardData1 = Singleton<Table<CardTableData>>.me.GetById(_msg.Card.Id);
                            UiGetNewGodTalk sx = PanelManage.me.GetPanel<UiGetNewGodTalk>(PanelID.GetNewGodPanel);
                          
                            // The card data is set on the panel before switching to it, so the
                            // panel has it when shown.
                            sx.SetCardData(cardData1);
                            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GetNewGodPanel,null,true);
                        }
                        else {
                            Client.Data.Item item = new Client.Data.Item();
                            // Cloned so that renaming it to the card name leaves the shared table
                            // row unchanged.
                            item.item = Singleton<Table<ItemData>>.me.GetById(_msg.Card.Id).Clone();
                            item.item.Name = Singleton<Table<CardTableData>>.me.GetById(_msg.Card.Id).CardName;
                            item.count = 1;
                            
                            item.ShowName = true;
                            item.IsCard = true;
                            DataManager.getMailData().mItemList.Add(item);


                            // The raw card message also goes into mCardList, alongside its display
                            // entry in mItemList.
                            DataManager.getCallRewardData().mCardList.Add(_msg);
                        }

                    }
                    else if (msgId == Convert.ToInt32(MsgId.ACK_NEW_EQUIP))
                    {

                        // Equipment entries carry the server equip object as well as its ItemData,
                        // looked up by EquipId.
                        NewEquip _msg = MsgJson.JsonDeserializeObject<NewEquip>(allData[i].Data);
                        Client.Data.Equip equip = new Client.Data.Equip();
                        equip.equip = _msg.Equip;
                        equip.item = Singleton<Table<ItemData>>.me.GetById(_msg.Equip.EquipId);
                        equip.count = 1;
                        equip.ShowName = true;
                        DataManager.getMailData().mItemList.Add(equip);
                    }
                   
                }
           
            // The order matters: the shop depth is reset before switching, then the reward panel
            // root and its view are raised.
            if (flag)
            {

                SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound, false, false);
                UIMailReward panel = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
                // ClearUI then UpdateUIList rebuilds the reward panel from the mItemList filled
                // above.
                panel.ClearUI();
                panel.UpdateUIList();
                // acBack is an optional callback on the current chest; it runs after the list is
                // built, and only when the reward panel will show.
                if (DataManager.getChestManager().GetNowChesetData().acBack != null)
                {
                    DataManager.getChestManager().GetNowChesetData().acBack();
                }
                Singleton<GameUIManager>.me.SetTopPanelDepth(PanelManage.me.GetPanel<UIEnchantShop>(PanelID.EnchantShop).mView.gameObject,0);
                 Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel,null, true);
                // mDepthCount is raised once before each of the two depth calls that follow.
                mDepthCount++;
                Singleton<GameUIManager>.me.SetTopPanelDepth(panel.Root, 0);

                mDepthCount++;
                Singleton<GameUIManager>.me.SetTopPanelDepth(panel.view.gameObject, 2);
                 
            }
        }
    }
}
