/*
 * Turns a batch of JSON messages separated by '\r' into MsgData records and dispatches each
 * through DataTriggerMgr. It also converts reward messages into displayable items and cards.
 * getSaintSeiyaReward stores a callback, parses a fixed reply string and hands the list to
 * onGetSaintSeiyaReward. That method runs the callback and rebuilds the mail item list and
 * call-reward card list held by DataManager. It then refreshes the main panel and switches to the
 * mail reward panel.
 */
using UnityEngine;
using DataMgr;
using Net;
using Net.Data;
using System.Collections.Generic;
using System;
using UI;

namespace Client.Data
{
    public class UiSaintSeiyaData
    {
        /// <summary>
        /// Set by getSaintSeiyaReward and invoked at the start of onGetSaintSeiyaReward.
        /// </summary>
        System.Action saintSeiyaRewardCalback;

        public UiSaintSeiyaData()
        {
        }

        public void Init()
        {
        }

        public void getSaintSeiyaData()
        {
        }

        public void onSaintSeiyaHandle(List<MsgData> allData)
        {
            for (int i = 0; i < allData.Count; i++)
            {
                int data_id = allData[i].MsgId;
                if (data_id == System.Convert.ToInt32(MsgId.ACK_EVENT_FIRSTCHARGES_GIFTS))
                {
                    SaintSeiyaData data = MsgJson.JsonDeserializeObject<SaintSeiyaData>(allData[i].Data);
                    break;
                }
            }

        }


        /// <summary>
        /// Returns the list once every message is dispatched, or null right after an error message
        /// is dispatched; messages after the error are neither dispatched nor returned.
        /// </summary>
        public List<MsgData> parseNetData(string str)
        {
            string parseString = str.TrimEnd();
            Debuger.Log("origin result = " + parseString);
            // TrimEnd first removes trailing whitespace, so a final separator does not leave an
            // empty last entry.
            var jsons = parseString.Split('\r');
            var msgList = new List<MsgData>(jsons.Length);
            MsgData teamLevelUpMsgData = null;
            for (int i = 0; i < jsons.Length; i++)
            {
                // The id is the text between "MsgId": and the next comma; a negative result drops
                // the entry.
                int netcode = Utils.GetString2Int(jsons[i], "\"MsgId\":", ",");
                Debuger.Log("Recv MsgId(" + netcode + ")_" + (MsgId)netcode);
                if (netcode < 0)
                {
                    continue;
                }

                // A team level-up message is held back and appended last, and only the last one is
                // kept. Example: ids 7, level-up, 18 become 7, 18, level-up.
                if (netcode == System.Convert.ToInt32(MsgId.ACK_TEAM_LEVEL_UP))
                {
                    teamLevelUpMsgData = new MsgData(netcode, jsons[i]);
                    continue;
                }
                msgList.Add(new MsgData(netcode, jsons[i]));
            }
            if (teamLevelUpMsgData != null)
            {
                msgList.Add(teamLevelUpMsgData);
            }

            for (int i = 0; i < msgList.Count; ++i)
            {
                DataTriggerMgr.me.Do(msgList[i].MsgId, msgList[i].Data);
                if (msgList[i].MsgId == (int)MsgId.ACK_ERROR)
                {
                    return null;
                }
            }
            return msgList;
        }


        public void getSaintSeiyaReward(Action calback)
        {
            saintSeiyaRewardCalback = calback;
           string str_back= "{\"Netcode\":{\"MsgId\":7,\"ReqURL\":\"/event/claimfcreward\"},\"Changed\":200000,\"Value\":28019500}\r" +
"{\"Netcode\":{\"MsgId\":18,\"ReqURL\":\"/event/claimfcreward\"},\"Id\":121,\"Changed\":5,\"Value\":265}\r" +
"{\"Netcode\":{\"MsgId\":18,\"ReqURL\":\"/event/claimfcreward\"},\"Id\":2002,\"Changed\":10,\"Value\":170}\r" +
"{\"Netcode\":{\"MsgId\":18,\"ReqURL\":\"/event/claimfcreward\"},\"Id\":202,\"Changed\":1,\"Value\":23}";

			var list = parseNetData (str_back);

			onGetSaintSeiyaReward (list);
        }

        public void onGetSaintSeiyaReward(List<MsgData> listData)
        {
            saintSeiyaRewardCalback.Invoke();
            // Both shared lists are emptied and refilled from this batch, so entries from an
            // earlier reward are lost.
            DataMgr.DataManager.getMailData().mItemList.Clear();
            DataMgr.DataManager.getCallRewardData().mCardList.Clear();

            for (int i = 0; i < listData.Count; i++)
            {
                int netcode = listData[i].MsgId;
                if (netcode == System.Convert.ToInt32(MsgId.ACK_ITEM))
                {
                	Net.Data.Item info = MsgJson.JsonDeserializeObject<Net.Data.Item>(listData[i].Data);
                    Item item_data = new Item();
					item_data.count = info.Changed;
					item_data.ShowName=true;
					item_data.item=(Table<ItemData>.me.GetById (info.Id));
					Utils.AddToArrayList (item_data, DataMgr.DataManager.getMailData ().mItemList, false);
                }
				else if (netcode == System.Convert.ToInt32(MsgId.ACK_NEW_EQUIP))
				{
					Net.Data.NewEquip info =MsgJson.JsonDeserializeObject<Net.Data.NewEquip>(listData[i].Data);
					Equip equip = new Equip();
					equip.equip = info.Equip;
					equip.item = (Table<ItemData>.me.GetById(info.Equip.EquipId));
					equip.count = 1;
					equip.ShowName=true;
					Utils.AddToArrayList(equip,DataMgr.DataManager.getMailData().mItemList,false);//equip

				}
                else if (netcode == System.Convert.ToInt32(MsgId.ACK_NEW_CARD))
                {
					Net.Data.NewCard info = MsgJson.JsonDeserializeObject<Net.Data.NewCard>(listData[i].Data);
                    // A new card goes both into the crusade data and into the call-reward card
                    // list.
                    DataMgr.DataManager.getCrusadeData().AddCarditem(info, true);
					DataMgr.DataManager.getCallRewardData().mCardList.Add(info);
                }

				else if (netcode == System.Convert.ToInt32(MsgId.ACK_DIAMOND))
				{
					// Diamonds and coins are not looked up in the item table; CreateClientItem
					// builds a display item from Changed and fixed arguments.
					Net.Data.BaseNetData info = MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(listData[i].Data);
					Item TemItem= Utils.CreateClientItem(info.Changed,100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true, 1);
					Utils.AddToArrayList(TemItem,DataMgr.DataManager.getMailData().mItemList,false);//TemItem

				}
				else if (netcode == System.Convert.ToInt32(MsgId.ACK_COIN))
				{
					Net.Data.BaseNetData info =  MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(listData[i].Data);
					Item TemItem= Utils.CreateClientItem(info.Changed, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, true, 1);
					Utils.AddToArrayList(TemItem,DataMgr.DataManager.getMailData().mItemList,false);//TemItem
				}
				else if (netcode == System.Convert.ToInt32(MsgId.ACK_CARD_TRANSFORM))
				{
				

					Net.Data.BaseNetData info =MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(listData [i].Data);

					// Only the first mail item with a matching table id is marked as a card and
					// copied into the card list. If its item message comes later in the batch, or
					// never, nothing is added.
					for (int j = 0; j < DataMgr.DataManager.getMailData ().mItemList.Count; j++)
					{
						if (DataMgr.DataManager.getMailData().mItemList[j].item.Id == info.Id)
						{
							DataMgr.DataManager.getMailData().mItemList[j].IsCard = true;
							Net.Data.NewCard allinfo = new Net.Data.NewCard();
							allinfo.Card = new Net.Data.Card ();
							allinfo.Card.Id = info.Id;
							allinfo.Card.Changed = DataMgr.DataManager.getMailData ().mItemList [j].count;

							DataMgr.DataManager.getCallRewardData().mCardList.Add(allinfo);
							break;
						}
					}
				


				}
            }



			UiMain uiMain= PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel);
            uiMain.UpdateActivityBtnShow();
			uiMain.UpdateActivityPos();

			// The reward panel is rebuilt from the lists just filled, then shown on its own.
			UIMailReward uiMainReward= PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
			uiMainReward.ClearUI ();
			uiMainReward.UpdateUIList ();

			Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel,null, true);
        }
    }

}
