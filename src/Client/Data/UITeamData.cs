/*
 * Sends the code typed on the exchange panel to the server's "item/cdkey" request and turns the
 * reply messages into reward entries for the mail reward panel. GetTeamEncode starts the request
 * and ItemCdkeyHandler receives the reply. The handler rebuilds the item list owned by the mail
 * data with one entry per equipment, item, diamond or coin message. It then hides the exchange
 * panel and redraws and shows the reward panel from that list. Because the list is shared with the
 * mail data, every reply replaces whatever it held before.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Client.Data
{
    public class UITeamData
    {
        public void Init()
        {

        }

        public void GetTeamEncode( string _code )
        {
            // The code travels as the "id" parameter, and the reply list is delivered to
            // ItemCdkeyHandler.
            Net.HttpMgr.me.SendMsg("item/cdkey", ItemCdkeyHandler, false, Net.UrlParam.GenParams("id", _code));
        }

        void ItemCdkeyHandler(List<Net.MsgData> listData)
        {
            // Clearing first makes the reward panel show only this reply; without it, entries left
            // by an earlier mail or code would appear too.
            DataMgr.DataManager.getMailData().mItemList.Clear();
            for ( int i = 0 ; i < listData.Count ; i++)
            {
                // Message ids are compared as ints, and a message with any other id adds nothing.
                if (listData[i].MsgId == System.Convert.ToInt32(Net.MsgId.ACK_NEW_EQUIP))
                {
                    Net.Data.NewEquip data = Net.MsgJson.JsonDeserializeObject<Net.Data.NewEquip>(listData[i].Data);
                    // Each equipment message becomes one entry with count 1, its display data
                    // looked up by the equipment's EquipId.
                    Equip equip = new Equip
                    {
                        equip = data.Equip,
                        item = Singleton<Table<ItemData>>.me.GetById(data.Equip.EquipId),
                        count = 1,
                        ShowName = true,
                    };
                    Utils.AddToArrayList(equip, DataMgr.DataManager.getMailData().mItemList, false);

                }
                else if (listData[i].MsgId == System.Convert.ToInt32(Net.MsgId.ACK_ITEM))
                {
                    Net.Data.Item data = Net.MsgJson.JsonDeserializeObject<Net.Data.Item>(listData[i].Data);
                    Item item = new Item();
                    item.ShowName = true;
                    // The count is the message's Changed amount, and the display row comes from
                    // the item table by the message's Id.
                    item.count = data.Changed;
                    item.item = Singleton<Table<ItemData>>.me.GetById(data.Id);
                    Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemList, false);

                }
                else if (listData[i].MsgId == System.Convert.ToInt32(Net.MsgId.ACK_DIAMOND))
                {
                    // Diamonds have no table lookup here, so a synthetic ItemData with a fixed id
                    // and icon is built; the amount goes into Name as text while count stays 0, so
                    // Changed = 50 shows as the name "50".
                    Net.Data.BaseNetData data = Net.MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(listData[i].Data);
                    Item item = new Item
                    {
                        ShowName = true,
                        count = 0,
                    };
                 
                    ItemData Itemdata = new ItemData() {
                        Id = 100001,
                        Quality = 1,
                        Name = data.Changed.ToString(),
                        Icon = "ZuanShi01",
                    };
                    item.item = Itemdata;
                    Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemList, false);

                }
                else if (listData[i].MsgId == System.Convert.ToInt32(Net.MsgId.ACK_COIN))
                {
                    // Coins follow the diamond path with their own fixed id and icon; the amount
                    // again becomes the Name text.
                    Net.Data.BaseNetData data = Net.MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(listData[i].Data);
                    Item item = new Item {
                        ShowName = true,
                        count = 0,
                    };
                    ItemData Itemdata = new ItemData {
                        Id = 100002,
                        Quality = 1,
                        Name = data.Changed.ToString(),
                        Icon = "100000",
                    };
                    item.item = Itemdata;
                    Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemList, false);

                }
            }
            // The reward panel is redrawn only after the loop, because ClearUI and UpdateUIList
            // build it from the list filled above.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, UI.PanelID.TeamExchangePanel, null, true);
            UI.UIMailReward panel = UI.PanelManage.me.GetPanel<UI.UIMailReward>(UI.PanelID.MailRewardPanel);
            panel.ClearUI();
            panel.UpdateUIList();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.MailRewardPanel, null, true);
        }


    } 

}
