/*
 * Keeps the client's mail list and turns server replies for fetching, claiming, reading and
 * deleting mail into local state and panel updates. Each Send method issues an HTTP request
 * through HttpMgr and names a handler. The handlers pick messages by MsgId and store the mail
 * dictionary on the shared player data. They rebuild mMails from it, sorted by
 * Utils.CompareByMails, and redraw the email panel. The claim-all and read handlers also turn each
 * reward message into a display item in mItemList and, when that list is not empty, switch to the
 * mail reward panel. Init must run before any handler, because the three lists stay null until it
 * does.
 */
using System;
using System.Collections.Generic;
using DataMgr;
using UnityEngine;
using Net;
using Net.Data;
using UI;
using Label = UnityEngine.UI.Text;

namespace Client.Data
{
    public class UiMailData 
    {
        /// <summary>
        /// Lets CheckRedPoint send its mail/get request only once while the player has no mail
        /// data; nothing here sets it back to true.
        /// </summary>
        private bool firstCall = true;
        /// <summary>
        /// Creates nothing; the lists are built by Init.
        /// </summary>
        public UiMailData()
        {
            
            
        }

        /// <summary>
        /// Replaces all three lists with new empty ones, so calling it again drops any mail or
        /// reward items gathered so far.
        /// </summary>
        public void Init()
        {
            mItemCountList  = new List<Item>();
            mItemList = new List<Item>();
            mMails = new List<MailData>();
        }

        /// <summary>
        /// Reward items gathered by the latest claim-all or single-read reply. Each of those
        /// handlers clears it first, and whether it ends up empty decides if the reward panel
        /// opens.
        /// </summary>
        public List<Item> mItemList;
        /// <summary>
        /// Second reward list, filled only by item and equipment messages. The claim-all handler
        /// clears it and its card-transform step searches it. The single-read handler only adds
        /// equipment to it and never clears it.
        /// </summary>
        public List<Item> mItemCountList;
        /// <summary>
        /// Flat copy of the values of the player's mail dictionary, rebuilt in full after each
        /// fetch or claim.
        /// </summary>
        public List<MailData> mMails;//邮件列表

        /// <summary>
        /// Requests the full mail set; OnMailBackHandle replaces the local list from the reply.
        /// Also called after a delete and after reading a single mail.
        /// </summary>
        public void SendGetMailMsg()
        {
            HttpMgr.me.SendMsg("mail/get", OnMailBackHandle);
        }

        /// <summary>
        /// Only ACK_MAILS messages are used; other ids in the reply are skipped. The email panel is
        /// reset and redrawn even when no ACK_MAILS message arrived, and then it shows mMails
        /// unchanged.
        /// </summary>
        private void OnMailBackHandle(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                int id = listData[i].MsgId;
                if (id == Convert.ToInt32(MsgId.ACK_MAILS))
                {
                    var mail = MsgJson.JsonDeserializeObject<Mail>(listData[i].Data);
                    // The deserialized Mail replaces the player's stored one, which CheckRedPoint
                    // and the claim handler read afterwards.
                    Singleton<UserData>.me.player.Mail = mail;
                    
                    // Cleared first so the rebuild does not append to the previous contents.
                    mMails.Clear();
                    foreach (var obj in Singleton<UserData>.me.player.Mail.Mails)
                    {
                        // Copies each dictionary key into the mail's Id so entries in the flat
                        // list still carry their id. IsHaveAdd is recomputed from the current read
                        // state on every rebuild.
                        obj.Value.Id = obj.Key;
                        obj.Value.IsHaveAdd = GetAttachment(obj.Value);
                        mMails.Add(obj.Value);
                    }
                    mMails.Sort(Utils.CompareByMails);
                }
            }
            UIEmail email = PanelManage.me.GetPanel<UIEmail>(PanelID.EmailPanel);
            email.ResetScrollViewPos();
            email.ClearUI();
            email.UpdateUiList();
        }

        /// <summary>
        /// Tells whether a mail still has something to claim. A read mail (IsRead == 1) never does;
        /// an unread one does if Items or Values holds at least one entry. Example: IsRead 0, Items
        /// null and Values with two entries gives true; the same mail with IsRead 1 gives false.
        /// </summary>
        public bool GetAttachment(MailData mailData)
        {
            if (mailData.IsRead == 1) return false;
            if (mailData.Items != null && mailData.Items.Count > 0) return true;
            if(mailData.Values != null && mailData.Values.Count > 0) return true;
            return false;
        }

        /// <summary>
        /// 此处修改为领取全部奖励
        /// </summary>
        public void SendGoMailMsg()
        {
            // OpenBagOverflow receives the handler as a callback. When it returns false the
            // handler runs at once; otherwise the claim request is sent only if that callback is
            // invoked.
            if(!PanelManage.me.OpenBagOverflow(OnBagOverFlowHandle))
            {
                OnBagOverFlowHandle();
            }  
        }
        private void OnBagOverFlowHandle()
        {
            // The claim sound plays when the request is sent, not when its reply arrives.
            AudioManager.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound, false, false);
            HttpMgr.me.SendMsg("mail/go", OnGOMailBackHandle);
        }

        /// <summary>
        /// Messages are processed in reply order. That order matters for ACK_CARD_TRANSFORM, which
        /// looks up an item added by an earlier ACK_ITEM or ACK_NEW_EQUIP message in the same
        /// reply.
        /// </summary>
        public void OnGOMailBackHandle(List<MsgData> listData)
        {
            // Both reward lists start empty for each reply, so the card-transform step only finds
            // entries from this claim.
            mItemList.Clear();
            mItemCountList.Clear();
            
            for (int i = 0; i < listData.Count; i++)
            {
                int id = listData[i].MsgId;
                // Marks every mail id listed in the reply as read in the player's dictionary, so
                // GetAttachment returns false for those mails during the rebuild below.
                if (id == Convert.ToInt32(MsgId.ACK_READ_MAILS))
                {
                    var mailGo = MsgJson.JsonDeserializeObject<MailGo>(listData[i].Data);
                    for (int j = 0; j < mailGo.Ids.Length; j++)
                    {
                        Singleton<UserData>.me.player.Mail.Mails[mailGo.Ids[j]].IsRead = 1;
                    }
                }
                if (id == Convert.ToInt32(MsgId.ACK_ITEM))
                {
                    var item = MsgJson.JsonDeserializeObject<Net.Data.Item>(listData[i].Data);
                    // Builds a display item from the item table entry for the id, with Changed as
                    // its count, and adds it to both lists.
                    var rewardItem = new Client.Data.Item {ShowName = true, count = item.Changed, item = Singleton<Table<ItemData>>.me.GetById(item.Id)};
                    Utils.AddToArrayList(rewardItem, mItemList);
                    Utils.AddToArrayList(rewardItem, this.mItemCountList, true);
                }

                    if (id == Convert.ToInt32(MsgId.ACK_NEW_EQUIP))
                    {
                        var equip = MsgJson.JsonDeserializeObject<Net.Data.NewEquip>(listData[i].Data);

                    // An equipment reward always counts as one. Its table entry is looked up by
                    // the equip's EquipId, and it goes into both lists.
                    var rewardItem = new Equip();
                        rewardItem.equip = equip.Equip;
                    rewardItem.item = Singleton<Table<ItemData>>.me.GetById(equip.Equip.EquipId);
                    rewardItem.count = 1;
                    rewardItem.ShowName = true;

                        Utils.AddToArrayList(rewardItem, this.mItemList, true);
                        Utils.AddToArrayList(rewardItem, this.mItemCountList, true);
                    }

                    if (id == Convert.ToInt32(MsgId.ACK_ARENA_SCORE))
                    {
                        var arenaScore = MsgJson.JsonDeserializeObject<Net.Data.ArenaScore>(listData[i].Data);

                        // Currency-style rewards are built by Utils.CreateClientItem from the
                        // changed amount, a fixed id, a name from StringManager, a sprite name and
                        // a further number. They go into mItemList only.
                        var rewardItem = Utils.CreateClientItem(arenaScore.Changed, 100000, Singleton<StringManager>.me.GetById(StringIndex.Name586), "JingJiChangJiFen01", 10000);
                        Utils.AddToArrayList(rewardItem, mItemList);
                    }

                    if (id == Convert.ToInt32(MsgId.ACK_DIAMOND))
                    {
                        var dimondChange = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                        var rewardItem = Utils.CreateClientItem(dimondChange.Changed, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001);
                        Utils.AddToArrayList(rewardItem, mItemList);
                    }
                    if (id == Convert.ToInt32(MsgId.ACK_COIN))
                    {
                        var coinChange = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                        var rewardItem = Utils.CreateClientItem(coinChange.Changed, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000);
                        Utils.AddToArrayList(rewardItem, mItemList);
                    }
                
                if (id == Convert.ToInt32(MsgId.ACK_COIN_GLORYCOIN))
                {
                    var glorycoinChange = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    var rewardItem = Utils.CreateClientItem(glorycoinChange.Changed, 100012, Singleton<StringManager>.me.GetById(StringIndex.Name1410), "RongYaoBi01", 10000);
                    Utils.AddToArrayList(rewardItem, mItemList);
                }

                if (id == Convert.ToInt32(MsgId.ACK_VIGOUR))
                    {
                        var vigourChange = MsgJson.JsonDeserializeObject<VigourChange>(listData[i].Data);
                        var rewardItem = Utils.CreateClientItem(vigourChange.Changed, 100010, Singleton<StringManager>.me.GetById(StringIndex.Name582), "TiLi01", 10000);
                        Utils.AddToArrayList(rewardItem, mItemList);
                    }

                    if (id == Convert.ToInt32(MsgId.ACK_LABOUR_COIN))
                    {
                        var coin = MsgJson.JsonDeserializeObject<Coin>(listData[i].Data);
                        var rewardItem = Utils.CreateClientItem(coin.Changed, 100004, Singleton<StringManager>.me.GetById(StringIndex.Name587), "GongHuiBi01", 10000);
                        Utils.AddToArrayList(rewardItem, mItemList);
                    }

                    if (id == Convert.ToInt32(MsgId.ACK_TEAM_LEVEL))
                    {
                        var cardLevelAndExp = MsgJson.JsonDeserializeObject<CardLevelAndExp>(listData[i].Data);
                        var rewardItem = Utils.CreateClientItem(cardLevelAndExp.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001", 10000);
                        Utils.AddToArrayList(rewardItem, mItemList);
                    }
					
					if (id == Convert.ToInt32(MsgId.ACK_SOUL_COIN))
                    {
                        var soulCoin = MsgJson.JsonDeserializeObject<Coin>(listData[i].Data);
                        // Soul coin, smelt coin, enchant coin, gem coin and gem token are added
                        // only when Changed is above zero. The other currency blocks add an item
                        // for any Changed value, including zero or negative.
                        if (soulCoin.Changed > 0)
                        {
                        var data = Utils.CreateClientItem(soulCoin.Changed, 100008, Singleton<StringManager>.me.GetById(StringIndex.Name995), "LingHunShi01", 10000);
                            Utils.AddToArrayList(data, mItemList);
                        }
                    }
					
					if (id == Convert.ToInt32(MsgId.ACK_SMELT_COIN))
                    {
                        var smeltCoin = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                        if (smeltCoin.Changed > 0)
                        { 
                            var data = Utils.CreateClientItem(smeltCoin.Changed, 100006, Singleton<StringManager>.me.GetById(StringIndex.Name1082),
                                "RongLianBi01", 10000);
                            // Adds to the mItemList of the object returned by
                            // DataManager.getMailData(), not through this instance's own field.
                            Utils.AddToArrayList(data, DataManager.getMailData().mItemList);
                        }
                    }
                if (id == Convert.ToInt32(MsgId.ACK_ENCHANT_COIN))
                {
                    var smeltCoin = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    if (smeltCoin.Changed > 0)
                    {
                        var data = Utils.CreateClientItem(smeltCoin.Changed, 100006, Singleton<StringManager>.me.GetById(StringIndex.Name1262),
                            "FuMoJiFen01", 10000);
                        Utils.AddToArrayList(data, DataManager.getMailData().mItemList);
                    }
                }

                    if ((int)MsgId.ACK_SEAWAY_COIN == id)
                    {
                        var coinPt = MsgJson.JsonDeserializeObject<Coin>(listData[i].Data);
                        var data = Utils.CreateClientItem(coinPt.Changed, 100007, Singleton<StringManager>.me.GetById(StringIndex.Name583),
                             "HangHaiBi01", 10000);
                    Utils.AddToArrayList(data, mItemList);
                    }

                    if (id == Convert.ToInt32(MsgId.ACK_EXPD_SCORE))
                {
                    var expdScore = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    var data = Utils.CreateClientItem(expdScore.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name588),
                        "ZhanZhengJiFen01", 10000);
                    Utils.AddToArrayList(data, mItemList);
                    }

                    if (id == Convert.ToInt32(MsgId.ACK_NEW_CARD))
                    {
                        // The new card goes to the crusade data and to the call-reward card list
                        // but adds nothing to mItemList. A reply holding only cards therefore does
                        // not open the reward panel.
                        var newCard = MsgJson.JsonDeserializeObject<Net.Data.NewCard>(listData[i].Data);
                        //自动读取邮件　若背包已满　不能领取英雄
                        DataManager.getCrusadeData().AddCarditem(newCard, true);
                    DataManager.getCallRewardData().mCardList.Add(newCard);
                    }

                    if (id == Convert.ToInt32(MsgId.ACK_GEMCOIN))
                    {
                        var gemCoin = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                        if (gemCoin.Changed > 0)
                        {
                        var data = Utils.CreateClientItem(gemCoin.Changed, 100101, Singleton<StringManager>.me.GetById(StringIndex.Name1506), "ZhanBu20", 10101);
                    Utils.AddToArrayList(data, mItemList);
                        }
                    }

                    if (id == Convert.ToInt32(MsgId.ACK_GEMTOKEN))
                {
                    var gemToken = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                        if (gemToken.Changed > 0)
                        {
                    var data = Utils.CreateClientItem(gemToken.Changed, 100102, Singleton<StringManager>.me.GetById(StringIndex.Name1551),
                                "21", 10101);
                    Utils.AddToArrayList(data, mItemList);                           
                    }
                    }

                    if (id == Convert.ToInt32(MsgId.ACK_CARD_TRANSFORM))
                    {
                        //卡牌转化
                        var item = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);

                        // Walks mItemCountList from the end and stops at the first match, so when
                        // several entries share the id only the last one added is converted. The
                        // match is flagged IsCard and renamed from the item table. It is also
                        // added to the call-reward card list with its count as Changed. If nothing
                        // matches, nothing changes.
                        for (int j = this.mItemCountList.Count-1; j>= 0; j--)
                        {
                            if (mItemCountList[j].item.Id == item.Id)
                            {
                                this.mItemCountList[j].IsCard = true;
                                mItemCountList[j].item.Name = Singleton<Table<ItemData>>.me.GetById(item.Id).Name;
                            
                                var newC = new NewCard();
                                newC.Card = new Net.Data.Card();
                                newC.Card.Id = item.Id;
                                newC.Card.Changed = this.mItemCountList[j].count;
                                DataManager.getCallRewardData().mCardList.Add(newC);
                                break;
                            }                        
                        }
                    }
                }
            // Rebuilds mMails from the updated dictionary, so mails marked read above now get
            // IsHaveAdd false, then redraws the email panel.
            mMails.Clear();
            foreach (var obj in Singleton<UserData>.me.player.Mail.Mails)
            {
                obj.Value.Id = obj.Key;
                obj.Value.IsHaveAdd = GetAttachment(obj.Value);
                mMails.Add(obj.Value);
            }
            mMails.Sort(Utils.CompareByMails);

            UIEmail email = PanelManage.me.GetPanel<UIEmail>(PanelID.EmailPanel);
            email.ResetScrollViewPos();
            email.ClearUI();
            email.UpdateUiList();
            // Without reward items the reward panel is not opened; card-only or empty replies end
            // here with just the mail list refreshed.
            if (mItemList.Count == 0)
            {
                return;
            }
            UIMailReward panel1 = PanelManage.me.GetPanel <UIMailReward>(PanelID.MailRewardPanel);
            panel1.ClearUI();
            panel1.UpdateUIList();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel,PanelID.MailRewardPanel);
        }
        /// <summary>
        /// 删除已领取邮件
        /// </summary>
        public void SendDelMailMsg()
        {
            HttpMgr.me.SendMsg("mail/del", OnDelMailBackHandle);
        }

        /// <summary>
        /// 删除已领取邮件收到消息的回调
        /// </summary>
        /// <param name="listData"></param>
        private void OnDelMailBackHandle(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                int id = listData[i].MsgId;
                if (id == Convert.ToInt32(MsgId.ACK_DEL_MAILS))
                {
                }
            }
            // The reply's contents are not used. The whole list is fetched again, so the local
            // mail list changes only when that second reply arrives.
            SendGetMailMsg();
        }

        /// <summary>
        /// Mail id for the pending single read, kept in a field because the bag-overflow callback
        /// takes no arguments. A second SendReadMailMsg before the request is sent replaces it.
        /// </summary>
        private int m_curMailId;
        public void SendReadMailMsg(int mailId)
        {
            m_curMailId = mailId;
            // Same bag-overflow gate as SendGoMailMsg, with the single-mail handler as the
            // callback.
            if (!PanelManage.me.OpenBagOverflow(OnBagOverFlowSingleHandle))
            {
                OnBagOverFlowSingleHandle();
            }
        }

        private void OnBagOverFlowSingleHandle()
        {
            // Sends mail/read with m_curMailId as the id parameter, read at this moment rather
            // than when SendReadMailMsg ran.
            HttpMgr.me.SendMsg("mail/read", OnReadMailBackHandle, false, UrlParam.GenParams("id", m_curMailId));
        }

        /// <summary>
        /// Handles a single-mail read reply. Unlike the claim-all handler it plays the sound on
        /// arrival and clears only mItemList. It changes no mail's read flag itself; the mail list
        /// is updated by the SendGetMailMsg calls below.
        /// </summary>
        public void OnReadMailBackHandle(List<MsgData> listData)
        {
            AudioManager.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound, false, false);
            mItemList.Clear();
            for (int i = 0; i < listData.Count; i++)
            {
                int id = listData[i].MsgId;
                if (id == Convert.ToInt32(MsgId.ACK_READ_MAIL))
                {
                }

                if (id == Convert.ToInt32(MsgId.ACK_ITEM))
                {
                    var item = MsgJson.JsonDeserializeObject<Net.Data.Item>(listData[i].Data);
                    // Item rewards go only to mItemList here, not to mItemCountList.
                    Utils.AddToArrayList(new Item() {ShowName = true, count = item.Changed, item = Singleton<Table<ItemData>>.me.GetById(item.Id)}, mItemList);
                }

                if (id == Convert.ToInt32(MsgId.ACK_NEW_EQUIP))
                    {
                        var equip = MsgJson.JsonDeserializeObject<Net.Data.NewEquip>(listData[i].Data);

                    var rewardItem = new Equip();
                        rewardItem.equip = equip.Equip;
                    rewardItem.item = Singleton<Table<ItemData>>.me.GetById(equip.Equip.EquipId);
                    rewardItem.count = 1;
                    rewardItem.ShowName = true;
                    // Equipment goes to both lists. This handler does not clear mItemCountList, so
                    // these entries stay until the next claim-all reply or Init.
                    Utils.AddToArrayList(rewardItem, this.mItemList, true);
                    Utils.AddToArrayList(rewardItem, this.mItemCountList, true);
                }

                if (id == Convert.ToInt32(MsgId.ACK_ARENA_SCORE))
                {
                    var arenaScore = MsgJson.JsonDeserializeObject<Net.Data.ArenaScore>(listData[i].Data);

                    var rewardItem = Utils.CreateClientItem(arenaScore.Changed, 100000, Singleton<StringManager>.me.GetById(StringIndex.Name586), "JingJiChangJiFen01", 10000);
                    Utils.AddToArrayList(rewardItem, mItemList);
                }

                if (id == Convert.ToInt32(MsgId.ACK_DIAMOND))
                {
                    var dimondChange = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    var rewardItem = Utils.CreateClientItem(dimondChange.Changed, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001);
                    Utils.AddToArrayList(rewardItem, mItemList);
                }

                if (id == Convert.ToInt32(MsgId.ACK_COIN))
                {
                    var coinChange = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    var rewardItem = Utils.CreateClientItem(coinChange.Changed, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000);
                    Utils.AddToArrayList(rewardItem, mItemList);
                }

                if (id == Convert.ToInt32(MsgId.ACK_VIGOUR))
                {
                    var vigourChange = MsgJson.JsonDeserializeObject<VigourChange>(listData[i].Data);
                    var rewardItem = Utils.CreateClientItem(vigourChange.Changed, 100010, Singleton<StringManager>.me.GetById(StringIndex.Name582), "TiLi01", 10000);
                    Utils.AddToArrayList(rewardItem, mItemList);
                }

                if (id == Convert.ToInt32(MsgId.ACK_LABOUR_COIN))
                {
                    var coin = MsgJson.JsonDeserializeObject<Coin>(listData[i].Data);
                    var rewardItem = Utils.CreateClientItem(coin.Changed, 100004, Singleton<StringManager>.me.GetById(StringIndex.Name587), "GongHuiBi01", 10000);
                    Utils.AddToArrayList(rewardItem, mItemList);
                }

                if (id == Convert.ToInt32(MsgId.ACK_NEW_CARD))
                {
                    // Same card handling as in the claim-all handler: crusade data plus
                    // call-reward list, nothing in mItemList.
                    var newCard = MsgJson.JsonDeserializeObject<Net.Data.NewCard>(listData[i].Data);
                    //自动读取邮件　若背包已满　不能领取英雄
                    DataManager.getCrusadeData().AddCarditem(newCard, true);
                DataManager.getCallRewardData().mCardList.Add(newCard);
                }
                
                if (id == Convert.ToInt32(MsgId.ACK_SOUL_COIN))
                {
                    var soulCoin = MsgJson.JsonDeserializeObject<Coin>(listData[i].Data);
                    if (soulCoin.Changed > 0)
                    {
                    var data = Utils.CreateClientItem(soulCoin.Changed, 100008, Singleton<StringManager>.me.GetById(StringIndex.Name995), "LingHunShi01", 10000);
                        Utils.AddToArrayList(data, mItemList);
                    }
                }

                if (id == Convert.ToInt32(MsgId.ACK_SMELT_COIN))
                {
                    var smeltCoin = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    if (smeltCoin.Changed > 0)
                    {
                    var data = Utils.CreateClientItem(smeltCoin.Changed, 100006, Singleton<StringManager>.me.GetById(StringIndex.Name1082), "RongLianBi01", 10000);
                        Utils.AddToArrayList(data, DataManager.getMailData().mItemList);
                    }
                }

                if (id == Convert.ToInt32(MsgId.ACK_COIN_GLORYCOIN))
                {
                    var glorycoinChange = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    // This id matches the one used for glory coin in the claim-all handler.
                    var rewardItem = Utils.CreateClientItem(glorycoinChange.Changed, 100012, Singleton<StringManager>.me.GetById(StringIndex.Name1410), "RongYaoBi01", 10000);
                    Utils.AddToArrayList(rewardItem, mItemList);
                }

                if (id == Convert.ToInt32(MsgId.ACK_ENCHANT_COIN))
                {
                    var enchantCoin = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    if (enchantCoin.Changed > 0)
                    {
                        var data = Utils.CreateClientItem(enchantCoin.Changed, 100006, Singleton<StringManager>.me.GetById(StringIndex.Name1262), "FuMoJiFen01", 10000);
                        Utils.AddToArrayList(data, DataManager.getMailData().mItemList);
                    }
                }

                if ((int) MsgId.ACK_SEAWAY_COIN == id)
                {
                    var coinPt = MsgJson.JsonDeserializeObject<Coin>(listData[i].Data);
                    var data = Utils.CreateClientItem(coinPt.Changed, 100007, Singleton<StringManager>.me.GetById(StringIndex.Name583), "HangHaiBi01", 10000);
                    Utils.AddToArrayList(data, mItemList);
                }

                if (id == Convert.ToInt32(MsgId.ACK_EXPD_SCORE))
                {
                    var expdScore = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    var data = Utils.CreateClientItem(expdScore.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name588), "ZhanZhengJiFen01", 10000);
                    Utils.AddToArrayList(data, mItemList);
                    
                }

                if (id == Convert.ToInt32(MsgId.ACK_TEAM_LEVEL))
                {
                    var cardLevelAndExp = MsgJson.JsonDeserializeObject<CardLevelAndExp>(listData[i].Data);
                    var rewardItem = Utils.CreateClientItem(cardLevelAndExp.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001", 10000);
                    Utils.AddToArrayList(rewardItem, mItemList);
                }

                if (id == Convert.ToInt32(MsgId.ACK_GEMCOIN))
                {
                    var gemCoin = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    if (gemCoin.Changed > 0)
                    {
                        var data = Utils.CreateClientItem(gemCoin.Changed, 100101, Singleton<StringManager>.me.GetById(StringIndex.Name1506), "ZhanBu20", 10101);
                        Utils.AddToArrayList(data, mItemList);
                    }
                }

                if (id == Convert.ToInt32(MsgId.ACK_GEMTOKEN))
                {
                    var gemToken = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    if (gemToken.Changed > 0)
                    {
                        var data = Utils.CreateClientItem(gemToken.Changed, 100102, Singleton<StringManager>.me.GetById(StringIndex.Name1551), "21", 10101);
                        Utils.AddToArrayList(data, mItemList);
                    }
                }

                if (id == Convert.ToInt32(MsgId.ACK_CARD_TRANSFORM))
                {
                    //卡牌转化
                    var item = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    // Card transform here searches mItemList from the end, with the same flagging
                    // and call-reward entry as in the claim-all handler.
                    for (int x = mItemList.Count - 1; x >= 0; x--)
                    {
                        if (mItemList[x].item.Id == item.Id)
                        {
                            mItemList[x].IsCard = true;
                            mItemList[x].item.Name = Singleton<Table<ItemData>>.me.GetById(item.Id).Name;
                            var newC = new NewCard();
                            newC.Card = new Net.Data.Card();
                            newC.Card.Id = item.Id;
                            newC.Card.Changed = this.mItemList[x].count;
                            DataManager.getCallRewardData().mCardList.Add(newC);
                            break;
                        }
                    }
                }

                if (id == Convert.ToInt32(MsgId.ACK_DEL_MAILS))
                {
                    // A delete acknowledgement in the read reply triggers a refetch at once,
                    // inside the loop.
                    SendGetMailMsg();
                }
            }
            
            // With no reward items the handler returns before refetching, so the mail list is
            // reloaded only if the reply held an ACK_DEL_MAILS message.
            if (mItemList.Count == 0)
            {
                return;
            }
            // The refetch is only requested; the reward panel below opens without waiting for its
            // reply.
            SendGetMailMsg();
            UIMailReward panel1 = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
            panel1.ClearUI();
            panel1.UpdateUIList();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel,PanelID.MailRewardPanel);
        }

        public void release()
        {
        }
        /// <summary>
        /// Answers from the stored mail dictionary: true as soon as any mail has IsHaveAdd set or
        /// IsRead equal to 0. Without mail data it sends one mail/get request, guarded by
        /// firstCall, and returns false. Later calls return false until UpdateMainMailRedPoint
        /// stores the reply.
        /// </summary>
        public bool CheckRedPoint()
        {
            if (Singleton<UserData>.me.player.Mail != null)
            {
                foreach (var obj in Singleton<UserData>.me.player.Mail.Mails)
                {
                    if (obj.Value.IsHaveAdd||obj.Value.IsRead==0)
                    {
                        return true;
                    }
                }
            }
            else
            {
                if (firstCall)
                {
                    HttpMgr.me.SendMsg("mail/get", UpdateMainMailRedPoint);
                    firstCall = false;
                }
                
            }
            return false;
        }

        /// <summary>
        /// Stores the fetched mail and asks the main panel to redraw its mail red point. Unlike the
        /// other fetch handlers it neither rebuilds mMails nor computes IsHaveAdd, so CheckRedPoint
        /// sees whatever IsHaveAdd values the deserialized mails carry.
        /// </summary>
        private void UpdateMainMailRedPoint(List<MsgData> listdata)
        {
            for (int i = 0; i < listdata.Count; i++)
            {
                int id = listdata[i].MsgId;
                if (id == Convert.ToInt32(MsgId.ACK_MAILS))
                {
                    var mail = MsgJson.JsonDeserializeObject<Mail>(listdata[i].Data);
                    Singleton<UserData>.me.player.Mail = mail;
                }
            }
            PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).UpdateMailRedPoint();
        }
        private bool isHaveSendMsg;
        /// <summary>
        /// Rebuilds mMails from an ACK_MAILS reply the way OnMailBackHandle does, but neither sorts
        /// the list nor touches any panel.
        /// </summary>
        private void OnMailCheckRedBackHandle(List<MsgData> listData)
        {
            isHaveSendMsg = false;
            if (isHaveSendMsg)
            {
                
            }
            for (int i = 0; i < listData.Count; i++)
            {
                int id = listData[i].MsgId;
                if (id == Convert.ToInt32(MsgId.ACK_MAILS))
                {
                    var mail = MsgJson.JsonDeserializeObject<Mail>(listData[i].Data);
                    Singleton<UserData>.me.player.Mail = mail;

                    mMails.Clear();
                    foreach (var obj in Singleton<UserData>.me.player.Mail.Mails)
                    {
                        obj.Value.Id = obj.Key;
                        obj.Value.IsHaveAdd = GetAttachment(obj.Value);
                        mMails.Add(obj.Value);
                    }
                }
            }
        }
    }
}
