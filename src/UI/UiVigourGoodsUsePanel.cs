/*
 * Lets the player choose how many of an item to use and sends the use request. UpdateUI fills the
 * panel, the increase, decrease and max buttons keep num between 1 and the owned count, and the
 * use button posts "item/use" with the item id and num. MsgBack closes the panel. Unless it was
 * opened from a buy flow, it then refreshes the bag and turns the reply's messages into reward
 * entries in the mail data lists. It also rebuilds and redisplays the mail list, and opens the
 * reward panel if any item was gained.
 */
using System;
using Client.Data;
using Net;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class UiVigourGoodsUsePanel : PanelBase
    {
        private const PanelID id = PanelID.VigourGoodsUsePanel;

        private UISprite Icon;
        private UISprite kuang;
        private UILabel Name;
        private UILabel Num;
        private UILabel useNum;
        private UISprite Di;

        /// <summary>
        /// How many to use. The buttons keep it between 1 and the item's count, and it is reset to
        /// 1 on show and after a reply.
        /// </summary>
        private int num = 1;
        /// <summary>
        /// True when opened from a buy flow; MsgBack then closes the panel and returns at once.
        /// </summary>
        private bool formbuy;
        private Item showItem;

        private static Comparison<Net.Data.MailData> ala;

        /// <summary>
        /// Id sent by SendUseMsg, passed to the bag's UpdateUi in MsgBack.
        /// </summary>
        int useItem;
        public override string GetResPath()
        {
            return "UiVigourGoodsUse.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.VigourGoodsUsePanel;
        }

    
        protected override void Initimp(List<GameObject> prefabs)
        {
            mIsCanEase = true;

            m_clostBtn = PanelTools.Find(Root, "QuXiaoBtn");
            Icon = PanelTools.Find<UISprite>(Root, "TuBiao/Sprite");
            kuang = PanelTools.Find<UISprite>(Root, "TuBiao/Kuang");
            Name = PanelTools.Find<UILabel>(Root, "itemName");
            Num = PanelTools.Find<UILabel>(Root, "OwnNum");
            useNum = PanelTools.Find<UILabel>(Root, "percentLabel");
            Di = PanelTools.Find<UISprite>(Root, "TuBiao/Di");

            UIEventListener.Get(PanelTools.Find(Root, "IncreaseBtn")).onClick = OnNextClick;
            UIEventListener.Get(PanelTools.Find(Root, "DecreaseBtn")).onClick = OnPreClick;
            UIEventListener.Get(PanelTools.Find(Root, "MaxBtn")).onClick = MaxUse;
            UIEventListener.Get(PanelTools.Find(Root, "ShiYongBtn")).onClick = UseBtnClick;

            // The panel starts hidden.
            Root.SetActive(false);
        }

        protected override void onShow()
        {
            base.onShow();
            num = 1;
        }

        public void UpdateUI(Item _item, bool isfromBuy)
        {
            formbuy = isfromBuy;
            showItem = _item; 
            ParameterDef.SetItemAtlasAndIcon(Icon, _item.item.Icon);
            kuang.spriteName = CardUtils.getQualityBoxName(_item.item.Quality);
            Name.text = _item.item.Name;
            Num.text = Singleton<StringManager>.me.GetById(StringIndex.Name816) + _item.count;
            // The background table is indexed by quality minus one, so qualities are expected to
            // start at 1.
            Di.spriteName = GameData.m_BgQuality[_item.item.Quality - 1];

            ShowUseNum();
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        void OnNextClick(GameObject go)
        {
            num++;

            // Clamped to the owned count; with 3 owned, pressing at 3 gives 4 and then 3.
            if (num >= showItem.count)
                num = (int)showItem.count;

            ShowUseNum();
        }

        void OnPreClick(GameObject go)
        {
            num--;

            // num never goes below 1.
            if (num <= 1)
                num = 1;

            ShowUseNum();
        }

        void MaxUse(GameObject go)
        {
            num = (int)showItem.count;
            ShowUseNum();
        }

        void ShowUseNum()
        {
            // Shows chosen over owned, for example "2/5".
            useNum.text = num + "/" + showItem.count;
        }

        void UseBtnClick(GameObject go)
        {
           SendUseMsg(showItem.item.Id, num);
        }

        public void SendUseMsg(int id,long count)
        {
            useItem = id;
            // MsgBack runs with the reply's message list; the request carries the item id and the
            // chosen count.
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("item/use", this.MsgBack, false, new UrlParam[2]
        {
            UrlParam.GenParams("id", id),
            UrlParam.GenParams("count", count)
        });
        }

        void MsgBack(List<MsgData> allData)
        {
            
            // Closing comes first, so a buy-flow reply still closes the panel before returning.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.VigourGoodsUsePanel);
            if (formbuy) return;
            // The bag reloads its items, hides its details, reapplies the current filter and
            // repositions its list, then updates with the used item's id.
            PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).updateItem(true);
            PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).BagDetails.Hide();
            Singleton<UiBagData>.me.SetFilter(Singleton<UiBagData>.me.listArea.filter);
            PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).RepositionList();
            PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).UpdateUi(false, useItem);
            num = 1;
            // Both reward lists are cleared, so they hold only what this reply brings; the
            // ACK_CARD_TRANSFORM branch depends on that.
            DataMgr.DataManager.getMailData().mItemList.Clear();
            DataMgr.DataManager.getMailData().mItemCountList.Clear();
            for (int i = 0; i < allData.Count; i++)
            {
                int msgId = allData[i].MsgId;
                if (msgId == Convert.ToInt32(MsgId.ACK_READ_MAILS))
                {
                    Net.Data.MailGo mdata = MsgJson.JsonDeserializeObject<Net.Data.MailGo>(allData[i].Data);
                    // Each id in the message marks that player mail as read, indexing Mails
                    // directly.
                    for (int j = 0; j < mdata.Ids.Length; j++)
                    {
                        Singleton<UserData>.me.player.Mail.Mails[mdata.Ids[j]].IsRead = 1;
                    }
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_ITEM))  //道具变更 
                {
                    Net.Data.Item mItemReward = MsgJson.JsonDeserializeObject<Net.Data.Item>(allData[i].Data);
                    // The used item's own change is skipped, so the consumed item is not listed as
                    // a reward.
                    if (mItemReward.Id != showItem.item.Id)
                    {
                        Client.Data.Item item = new Client.Data.Item();
                        item.ShowName = true;
                        item.count = mItemReward.Changed;
                        item.item = Table<ItemData>.me.GetById(mItemReward.Id);
                        Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemList);
                        Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemCountList, true);
                    }
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_NEW_EQUIP))  //增加装备
                {
                    Net.Data.NewEquip mEquipReward = MsgJson.JsonDeserializeObject<Net.Data.NewEquip>(allData[i].Data);
                    Client.Data.Equip item = new Client.Data.Equip();
                    item.equip = mEquipReward.Equip;
                    item.item = Table<ItemData>.me.GetById(mEquipReward.Equip.EquipId);
                    item.count = 1;//one
                    item.ShowName = true;
                    Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemList, true);
                    Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemCountList, true);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_ARENA_SCORE))  //竞技场积分
                {
                    Net.Data.ArenaScore mJJCData = MsgJson.JsonDeserializeObject<Net.Data.ArenaScore>(allData[i].Data);
                    // Each currency becomes a display item with its own fixed id, name string and
                    // sprite, and goes only into mItemList, not the count list.
                    Client.Data.Item item = Utils.CreateClientItem(mJJCData.Changed, 100000, Singleton<StringManager>.me.GetById(StringIndex.Name586), "JingJiChangJiFen01", 10000, true);
                    Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemList);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_DIAMOND))  //钻石
                {
                    Net.Data.BaseNetData mZSData = MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(allData[i].Data);
                    Client.Data.Item item = Utils.CreateClientItem(mZSData.Changed, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true);
                    Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemList);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_COIN))  //金币
                {
                    Net.Data.BaseNetData mJBData = MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(allData[i].Data);
                    Client.Data.Item item = Utils.CreateClientItem(mJBData.Changed, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, true);
                    Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemList);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_LABOUR_COIN))  //公会币
                {
                    Net.Data.Coin mGHBData = MsgJson.JsonDeserializeObject<Net.Data.Coin>(allData[i].Data);
                    Client.Data.Item item = Utils.CreateClientItem(mGHBData.Changed, 100004, Singleton<StringManager>.me.GetById(StringIndex.Name587), "GongHuiBi01", 10000, true);
                    Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemList);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_EXPD_SCORE))  //战斗积分
                {
                    Net.Data.BaseNetData mZDJFData = MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(allData[i].Data);
                    Client.Data.Item item = Utils.CreateClientItem(mZDJFData.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name588), "ZhanZhengJiFen01", 10000, true);
                    Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemList);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_NEW_CARD)) //新获得卡牌
                {
                    Net.Data.NewCard mCardReward = MsgJson.JsonDeserializeObject<Net.Data.NewCard>(allData[i].Data);
                    // New cards go to the crusade data and the summon card list but not into
                    // mItemList, so a reply with only cards doesn't open the reward panel.
                    DataMgr.DataManager.getCrusadeData().AddCarditem(mCardReward);
                    DataMgr.DataManager.getCallRewardData().mCardList.Add(mCardReward);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_CARD_TRANSFORM)) //英雄碎片id
                {
                    Net.Data.BaseNetData mCardId = MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(allData[i].Data);
                    // Scans the count list from its end for an entry with this item id, which only
                    // an earlier ACK_ITEM or ACK_NEW_EQUIP in this same reply can have added. The
                    // match is marked as a card, renamed from the item table and added to the
                    // summon card list with its count as Changed. Only the last matching entry is
                    // used.
                    for (int j = DataMgr.DataManager.getMailData().mItemCountList.Count - 1; j >= 0; j--)
                    {
                        if (DataMgr.DataManager.getMailData().mItemCountList[j].item.Id == mCardId.Id)
                        {
                            DataMgr.DataManager.getMailData().mItemCountList[j].IsCard = true;
                            DataMgr.DataManager.getMailData().mItemCountList[j].item.Name = Table<ItemData>.me.GetById(mCardId.Id).Name;
                            Net.Data.NewCard mNewCard = new Net.Data.NewCard();
                            mNewCard.Card = new Net.Data.Card();
                            mNewCard.Card.Id = mCardId.Id;
                            mNewCard.Card.Changed = DataMgr.DataManager.getMailData().mItemCountList[j].count;
                            DataMgr.DataManager.getCallRewardData().mCardList.Add(mNewCard);
                            break;
                        }
                    }
                }
            }
            // The mail list is rebuilt from the player's mails, whose read flags may have changed above.
            DataMgr.DataManager.getMailData().mMails.Clear();
            foreach (var obj in Singleton<UserData>.me.player.Mail.Mails)
            {
                // Each mail takes its dictionary key as Id and gets IsHaveAdd recomputed from
                // GetAttachment, before the list is sorted with Utils.CompareByMails.
                obj.Value.Id = obj.Key;
                obj.Value.IsHaveAdd = DataMgr.DataManager.getMailData().GetAttachment(obj.Value);
                DataMgr.DataManager.getMailData().mMails.Add(obj.Value);
            }
            DataMgr.DataManager.getMailData().mMails.Sort(Utils.CompareByMails);
            // The mail panel is rebuilt for every reply that gets this far: scroll position reset,
            // cleared, then refilled.
            var rm = PanelManage.me.GetPanel<UIEmail>(PanelID.EmailPanel);
            rm.ResetScrollViewPos();
            rm.ClearUI();
            rm.UpdateUiList();
            // The reward panel opens, with a sound, only when mItemList got at least one entry.
            if (DataMgr.DataManager.getMailData().mItemList.Count == 0) return;
            var ml = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
            ml.ClearUI();
            ml.UpdateUIList();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel); 
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound);
        }
    }
}
