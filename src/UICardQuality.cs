/*
 * Shows a card's quality-upgrade page. It refreshes every bag item slot, then shows either the
 * upgrade area or, at top quality, the card's full picture and name. The upgrade button sends a
 * card/upstep request. The callback updates bag counts, refreshes the card data and the card
 * panel, and opens the star success panel.
 */
using UnityEngine;
using Net;
using Client.Data;
using UI;

public class UiCardQuality : UiCommon
{
    public UiCardBagItem []Items;

    public UITexture icon;
    public UILabel lbCardname;
    public UIButton btUpquality;
    public GameObject Upquality;
    public GameObject Topquality;

    public override void UpdateUi()
    {
        for (int i = 0; i < Items.Length; i++)
        {
            Items[i].UpdateUi();
        }
        // Quality 14 is the cutoff: quality 13 still shows the upgrade area, while 14 and above
        // show the final art loaded from Resources under Cards/.
        if (Singleton<UiCardData>.me.card.card.Quality < 14)
        {
            Upquality.SetActive(true);
            Topquality.SetActive(false);
        }
        else
        {
            Upquality.SetActive(false);
            Topquality.SetActive(true);
            icon.mainTexture = Resources.Load("Cards/" + Singleton<UiCardData>.me.card.GetCard2DFigurelName()) as Texture2D;
            lbCardname.text = Singleton<UiCardData>.me.card.data.CardName;
        }
    }

    void Awake()
    {
        UIEventListener.Get(btUpquality.gameObject).onClick = UpqualityClick;
    }

    void UpqualityClick(GameObject go)
    {
       HttpMgr.me.SendMsg("card/upstep", UpqualityCallback, false, UrlParam.GenParams("id", Singleton<UiCardData>.me.card.card.Id));
    }

    void UpqualityCallback(System.Collections.Generic.List<MsgData> allData)
    {
        foreach (var msg in allData)
        {
            // Only ACK_ITEM messages change the bag: each sets the new count of the item it
            // names.
            if (msg.MsgId == (int)MsgId.ACK_ITEM)            //成功响应
            {
                var data = MsgJson.JsonDeserializeObject<Net.Data.Item>(msg.Data);
                Singleton<UserData>.me.player.Bag.Item[data.Id] = data.Value;

            }
        }
        // Card data is refreshed before the card panel redraws, so the panel reads the upgraded
        // values.
        Singleton<UiCardData>.me.UpdateCard();
        PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).UpdateUi(false);
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.StarSuccessPanel, null, true);
    }

    
}
