/*
 * Lets the player pick how many of a selected bag item to use, sends that use to the server and
 * shows what came back. When the panel is shown, it reads the item from the shared choose data and
 * its count from the bag data. The four count buttons move useCount within limits, and the confirm
 * button posts "item/use" with MsgBack as the callback. MsgBack rebuilds the shared mail reward
 * item list and the call-reward card list from each ack message in the response. It then refreshes
 * the bag panel, hides this panel and switches to the mail reward panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Net.Data;
using UI;

namespace UI
{
public class UIItemRandomPanel : PanelBase
{
    private const PanelID id = PanelID.GiftRandom;
    private GameObject zhezhao;
    private GameObject subOneBtn;
    private GameObject subTenBtn;
    private GameObject addOneBtn;
    private GameObject addTenBtn;
    private GameObject sureBtn;
    private GameObject closeBtn;
    private UILabel canUseCountTip;
    private UILabel selectName;
    private UILabel showLablePre;
    private UILabel showLableAfter;
    private UILabel zuiduoTips;
    /// <summary>
    /// The amount to use. It starts at 1 and goes back to 1 after each send. The add buttons keep
    /// it at or below both countInBag and 50.
    /// </summary>
    public int useCount = 1;
    /// <summary>
    /// Id of the item in the last send. MsgBack passes it to the bag panel's UpdateUi.
    /// </summary>
    private int useItem;
    /// <summary>
    /// How many of the chosen item the bag holds. It is read on show and again after each send. The
    /// add buttons use it as their upper bound, and the right-hand count label shows it for
    /// non-card items.
    /// </summary>
    private int countInBag;

    public override string GetResPath()
    {
        return "UirandomGiftSelect.prefab";
    }

    public override PanelID GetPanelID()
    {
        return PanelID.GiftRandom;
    }

    /// <summary>
    /// Finds each label and button under Root by its hierarchy path and wires the click handlers.
    /// The background mask and the back button both hide the panel.
    /// </summary>
    protected override void Initimp(List<GameObject> prefabs)
    {
        canUseCountTip = PanelTools.Find<UILabel>(Root, "TiShi/XinXiTiShi");
        selectName = PanelTools.Find<UILabel>(Root, "TiShi/XinXiTiShi1");
        zuiduoTips = PanelTools.Find<UILabel>(Root, "TiShi/XinXiTiShi2");
        zhezhao = PanelTools.Find(Root, "Bg/ZheZhao");
        UIEventListener.Get(zhezhao).onClick = OnHideHandle;
        subOneBtn = PanelTools.Find(Root, "ShuLiang/JianShao/JianYi");
        subTenBtn = PanelTools.Find(Root, "ShuLiang/JianShao/JianShi");
        addOneBtn = PanelTools.Find(Root, "ShuLiang/ZengJia/JiaYi");
        addTenBtn = PanelTools.Find(Root, "ShuLiang/ZengJia/JiaShi");
        closeBtn = PanelTools.Find(Root, "ButtonBack");
        UIEventListener.Get(subOneBtn).onClick = OnGetCountHandle;
        UIEventListener.Get(subTenBtn).onClick = OnGetCountHandle;
        UIEventListener.Get(addOneBtn).onClick = OnGetCountHandle;
        UIEventListener.Get(addTenBtn).onClick = OnGetCountHandle;
        showLablePre = PanelTools.Find<UILabel>(Root, "ShuLiang/Shu/Qian");
        showLableAfter = PanelTools.Find<UILabel>(Root, "ShuLiang/Shu/Hou");
        sureBtn = PanelTools.Find(Root, "Button");
        UIEventListener.Get(sureBtn).onClick = OnSureHandle;
        UIEventListener.Get(closeBtn).onClick = OnHideHandle;

        // OnGetCountHandle tells the four count buttons apart only by GameObject name, so these
        // names must match its switch cases.
        subOneBtn.name = "1";
        subTenBtn.name = "2";
        addOneBtn.name = "3";
        addTenBtn.name = "4";

        // The panel stays hidden until it is shown on purpose.
        SetVisible(false);
    }

    void OnSureHandle(GameObject go)
    {
        // useCount can only reach 0 through the add-ten branch when the bag count is 0. In that
        // case a tip is shown and nothing is sent.
        if (useCount == 0)
        {
            PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1348));
            return;
        }

        // After sending, the bag count is re-read, the amount resets to 1 and the labels refresh
        // while the request is still pending.
        SendUseMsg(DataMgr.DataManager.getUiChooseData()._itemRandomData.item.Id, useCount);
        countInBag = Singleton<Client.Data.UiBagData>.me.GetDrugCountById(DataMgr.DataManager.getUiChooseData()._itemRandomData.item.Id);
        useCount = 1;
        UpdateNumCount();
    }

    /// <summary>
    /// Remembers the item id for MsgBack, then posts the id and count as URL parameters. MsgBack
    /// handles the response.
    /// </summary>
    public void SendUseMsg(int itemId, long useCount)
    {
        useItem = itemId;
        SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg(
        "item/use",
        MsgBack,
        false,
        Net.UrlParam.GenParams("id", itemId),
        Net.UrlParam.GenParams("count", useCount));
    }

    protected override void onShow()
    {
        base.onShow();
        // This runs before countInBag is refreshed, so the right label may briefly show the old
        // count. UpdateUI calls UpdateNumCount again afterwards with the new value.
        UpdateNumCount();

        countInBag = Singleton<Client.Data.UiBagData>.me.GetDrugCountById(DataMgr.DataManager.getUiChooseData()._itemRandomData.item.Id);

        UpdateUI();
    }

    /// <summary>
    /// Fills the bag-count tip, the maximum tip and the item name tip. The maximum is 1 for a card
    /// drop and 50 otherwise.
    /// </summary>
    public void UpdateUI()
    {
        canUseCountTip.text = Singleton<StringManager>.me.GetById(StringIndex.Name1349) + countInBag;
        zuiduoTips.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1388), IsCard() ? 1 : 50);
        selectName.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1350), DataMgr.DataManager.getUiChooseData()._itemRandomData.item.Name);
        UpdateNumCount();
    }

    /// <summary>
    /// Every branch that changes useCount falls through to UpdateNumCount. The card branches return
    /// early without refreshing the labels.
    /// </summary>
    void OnGetCountHandle(GameObject go)
    {
        switch (go.name)
        {
            case "1":
                // Decrements only while above 1. At 1 it shows a tip instead, so this button never
                // goes below 1.
                if (useCount > 1)
                {
                    useCount--;
                }
                else
                {
                    PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1346));
                }
                break;

            case "2":
                // Subtracts ten, or clamps to 1. For example, 15 becomes 5, while 11 gives
                // 11-10=1, which is not greater than 1, so it is set to 1.
                if (useCount - 10 > 1)
                {
                    useCount -= 10;
                }
                else
                {
                    useCount = 1;
                }
                break;

            case "3":
                // A card drop allows exactly one use, so both add buttons refuse with a tip.
                if (IsCard())
                {
                    PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1387));
                    return;
                }
                // Both limits apply: the hard cap of 50 is checked first, then the bag count. For
                // example, with 3 in the bag and useCount at 3, the bag-limit tip appears.
                if (useCount < 50)
                {
                    if (useCount < countInBag)
                    {
                        useCount++;
                    }
                    else
                    {
                        PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1347));
                    }
                }
                else
                {
                    PanelManage.me.ShowCommonTips(string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1393), 50));
                }
                break;

            case "4":
                if (IsCard())
                {
                    PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1387));
                    return;
                }
                // For example, with 100 in the bag, 35 becomes 45. With 5 chosen and 12 in the
                // bag, 15 is within 50 but over 12, so the count becomes 12.
                if (useCount + 10 <= 50)
                {
                    // Landing exactly on the bag count is allowed without the tip; only going past
                    // it takes the else branch, which sets the count to the bag count and shows
                    // the limit tip.
                    if (useCount + 10 <= countInBag)
                    {
                        useCount += 10;
                    }
                    else
                    {
                        useCount = countInBag;
                        PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1347));
                    }
                }
                else
                {
                    // Past 50, the count is set to the smaller of the bag count and 50. For
                    // example, 45 with 100 in the bag becomes 50. The tip is formatted with the
                    // resulting count, not a fixed 50.
                    useCount = countInBag >= 50 ? 50 : countInBag;
                    PanelManage.me.ShowCommonTips(string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1393), useCount));
                }
                break;
        }

        UpdateNumCount();
    }

    /// <summary>
    /// The left label is the chosen amount. The right label is the maximum: "1" for a card,
    /// otherwise the bag count.
    /// </summary>
    private void UpdateNumCount()
    {
        showLablePre.text = useCount.ToString();
        showLableAfter.text = IsCard() ? "1" : countInBag.ToString();
    }

    /// <summary>
    /// This counts as a card only when drop data exists and its first Type entry equals
    /// DropType.CARD. Without drop data, the item is treated as a regular item.
    /// </summary>
    private bool IsCard()
    {
        if (DataMgr.DataManager.getUiChooseData()._dropData != null && DataMgr.DataManager.getUiChooseData()._dropData.Type[0] == (int)DropType.CARD)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Hides the panel and calls SetDataNull on the shared choose data that onShow, UpdateUI and
    /// IsCard read from.
    /// </summary>
    void OnHideHandle(GameObject go)
    {
        SetVisible(false);
        DataMgr.DataManager.getUiChooseData().SetDataNull();
    }

    /// <summary>
    /// Builds a reward entry with count 1 from a Clone of the item table row for the card id. When
    /// b is true, it takes the name from the card table and the quality from the card and marks the
    /// entry as a card. The entry goes into the call-reward drop item list.
    /// </summary>
    public void AddCarditem(Net.Data.NewCard newCard, bool b = false) 
    {
        Client.Data.Item clientData = new Client.Data.Item();
        clientData.item = Singleton < Table<ItemData>>.me.GetById(newCard.Card.Id).Clone();
        if (b)
        {
            clientData.item.Name = Singleton < Table<CardTableData>>.me.GetById(newCard.Card.Id).CardName;
            clientData.item.Quality = newCard.Card.Quality;
        }
        clientData.count = 1;
        clientData.ShowName = true;
        clientData.IsCard = b;
        Utils.AddToArrayList(clientData, DataMgr.DataManager.getCallRewardData().mDropItem, true);


    }


    /// <summary>
    /// Turns one "item/use" response into reward entries for the mail reward panel. The switch at
    /// the end relies on the mail item list built here.
    /// </summary>
    private void MsgBack(List<Net.MsgData> allData)
    {
        // Both shared lists are cleared first, so the reward panel shows only this response's
        // results.
        DataMgr.DataManager.getMailData().mItemList.Clear();
        DataMgr.DataManager.getCallRewardData().mCardList.Clear();
        for (int i = 0; i < allData.Count; i++)
        {
            int msgId = allData[i].MsgId;
            if (msgId == System.Convert.ToInt32(Net.MsgId.ACK_ITEM))
            {
                Item netData = Net.MsgJson.JsonDeserializeObject<Item>(allData[i].Data);
                // Only positive changes are listed. The coin, diamond and soul coin branches
                // follow the same rule.
                if (netData.Changed > 0)
                {
                    Client.Data.Item clientData = new Client.Data.Item();
                    clientData.count = netData.Changed;
                    clientData.ShowName = true;
                    clientData.item = Singleton<Table<ItemData>>.me.GetById(netData.Id);
                    Utils.AddToArrayList(clientData, DataMgr.DataManager.getMailData().mItemList);
                }
            }
            else if (msgId == System.Convert.ToInt32(Net.MsgId.ACK_COIN))
            {
                BaseNetData netData = Net.MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                if (netData.Changed > 0)
                {
                    // Coins and diamonds have no item table row, so their entries are built from
                    // fixed ids, localized names and icon names.
                    Client.Data.Item clientData = Utils.CreateClientItem(netData.Changed, 100002, 
                        Singleton<StringManager>.me.GetById(StringIndex.Name577),
                        "JinBi01", 10000, true);
                    Utils.AddToArrayList(clientData, DataMgr.DataManager.getMailData().mItemList);
                }
            }
            else if (msgId == System.Convert.ToInt32(Net.MsgId.ACK_DIAMOND))
            {
                BaseNetData netData = Net.MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                if (netData.Changed > 0)
                {
                    Client.Data.Item clientData = Utils.CreateClientItem(netData.Changed, 100001,
                        Singleton<StringManager>.me.GetById(StringIndex.Name578),
                        "ZuanShi01", 10001, true);
                    Utils.AddToArrayList(clientData, DataMgr.DataManager.getMailData().mItemList);
                }
            }
            else if (msgId == System.Convert.ToInt32(Net.MsgId.ACK_LEVEL_AND_EXP))
            {
                Net.Data.CardLevelAndExp netData = Net.MsgJson.JsonDeserializeObject<Net.Data.CardLevelAndExp>(allData[i].Data);
                // The level/exp and team level branches add an entry without checking whether
                // Changed is positive.
                Client.Data.Item clientData = Utils.CreateClientItem(
                    netData.Changed,
                    100005,
                    Singleton<StringManager>.me.GetById(StringIndex.Name581), 
                    "100001",
                    10000,
                    true);
                Utils.AddToArrayList(clientData, DataMgr.DataManager.getMailData().mItemList);
            }
            else if (msgId == System.Convert.ToInt32(Net.MsgId.ACK_TEAM_LEVEL))
            {
                Net.Data.CardLevelAndExp netData = Net.MsgJson.JsonDeserializeObject<Net.Data.CardLevelAndExp>(allData[i].Data);
                Client.Data.Item clientData = Utils.CreateClientItem(
                    netData.Changed,
                    100005,
                    Singleton<StringManager>.me.GetById(StringIndex.Name581),
                    "100001",
                    10000,
                    true);
                Utils.AddToArrayList(clientData, DataMgr.DataManager.getMailData().mItemList);
            }
            else if (msgId == System.Convert.ToInt32(Net.MsgId.ACK_NEW_CARD))
            {
                Net.Data.NewCard card = Net.MsgJson.JsonDeserializeObject<Net.Data.NewCard>(allData[i].Data);
                // A new card is recorded in the call-reward card list and also handed to the
                // crusade data's AddCarditem with the card flag set.
                DataMgr.DataManager.getCallRewardData().mCardList.Add(card);
                DataMgr.DataManager.getCrusadeData().AddCarditem(card, true);
            }
            else if (msgId == System.Convert.ToInt32(Net.MsgId.ACK_CARD_TRANSFORM))
            {
                Net.Data.BaseNetData baseNet = Net.MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                // Searches only entries already in the mail item list, so the matching item ack
                // must come earlier in allData. The first entry with the same id is marked as a
                // card, and a card carrying that entry's count is added. If nothing matches,
                // nothing happens.
                for (int j = 0; j < DataMgr.DataManager.getMailData().mItemList.Count; j++)
                {
                    if (DataMgr.DataManager.getMailData().mItemList[j].item.Id == baseNet.Id)
                    {
                        DataMgr.DataManager.getMailData().mItemList[j].IsCard = true;
                        Net.Data.NewCard newCard = new Net.Data.NewCard();
                        newCard.Card = new Card();
                        newCard.Card.Id = baseNet.Id;
                        newCard.Card.Changed = DataMgr.DataManager.getMailData().mItemList[j].count;
                        DataMgr.DataManager.getCallRewardData().mCardList.Add(newCard);
                        break;
                    }
                }
            }
            else if (msgId == System.Convert.ToInt32(Net.MsgId.ACK_NEW_EQUIP))
            {
                // Each equipment ack adds its own entry with count 1, keeping the server's equip
                // data beside the table row.
                Net.Data.NewEquip netData = Net.MsgJson.JsonDeserializeObject<NewEquip>(allData[i].Data);
                Client.Data.Equip clientData = new Client.Data.Equip();
                clientData.equip = netData.Equip;
                clientData.item = Singleton < Table<ItemData>>.me.GetById(netData.Equip.EquipId);
                clientData.count = 1;
                clientData.ShowName = true;
                Utils.AddToArrayList(clientData, DataMgr.DataManager.getMailData().mItemList);
            }
            else if (msgId == System.Convert.ToInt32(Net.MsgId.ACK_SOUL_COIN))
            {
                Net.Data.Coin netData = Net.MsgJson.JsonDeserializeObject<Coin>(allData[i].Data);
                if (netData.Changed > 0)
                {
                    Client.Data.Item clientData = Utils.CreateClientItem(netData.Changed, 100008, 
                        Singleton<StringManager>.me.GetById(StringIndex.Name995),
                        "LingHunShi01", 10000, true);
                    Utils.AddToArrayList(clientData, DataMgr.DataManager.getMailData().mItemList);
                }
            }
        }

        // When the resolve source is the bag, the bag panel is refreshed here. The same refresh
        // steps below also run unconditionally.
        if (DataMgr.DataManager.getEquipResolveData()._from == Client.Data.ResolveFrom.bag)
        {
            UIBag bagPanel = PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel);
            bagPanel.updateItem(true);
            bagPanel.BagDetails.Hide();
            Singleton<Client.Data.UiBagData>.me.SetFilter(Singleton<Client.Data.UiBagData>.me.listArea.filter);
            bagPanel.RepositionList();
            bagPanel.UpdateUi(false, useItem);
        }

        SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound);

        // The reward panel reference is taken now because ClearUI and UpdateUIList are called on
        // it after the switch.
        UIMailReward panel = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
        PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).updateItem(true);
        PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).BagDetails.Hide();
        Singleton<Client.Data.UiBagData>.me.SetFilter(Singleton<Client.Data.UiBagData>.me.listArea.filter);
        PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).RepositionList();
        PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).UpdateUi(false, useItem);
        SetVisible(false);
        // The reward panel is switched in first, and then its list is cleared and rebuilt from the
        // mail item list filled above.
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel);
        panel.ClearUI();
        panel.UpdateUIList();
    }

}
}
