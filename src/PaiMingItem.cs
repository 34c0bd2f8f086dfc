/*
 * Fills one row of a ranking list from an EventFp entry and its 1-based position, and on click
 * asks the server for that player's lineup to show in a tips panel. UpdateUi stores the entry in
 * mData, and OnObjClick reads it later, so a row has to be filled before it is clicked. NETBack
 * scans the reply batch for the rank-embattle acknowledgement, opens the ZhanLiBiPinTips panel and
 * hands it the decoded PvpData.
 */
using Client.Data;
using DataMgr;
using Net;
using Net.Data;
using UI;
using System.Collections.Generic;
using UnityEngine;

public class PaiMingItem : MonoBehaviour
{
    public UISprite Icon;
    public UILabel Name;
    public UILabel Fp;
    public UILabel level;
    public UISprite shiwei;
    public UISprite gewei;

    public GameObject first;
    public GameObject second;
    public GameObject thrid;

    public UISprite kuang;
    private EventFp mData;

    public int index; 

    private void Awake()
    {
        // The handler is attached once per object. It reads mData, so it only has data to send
        // after UpdateUi has run.
        UIEventListener.Get(this.gameObject).onClick = OnObjClick;
    }

    public void UpdateUi(EventFp data,int index)
    {
        mData = data;

        // Every badge object is switched off first, so a row filled again never keeps a medal or
        // digit from its previous position.
        shiwei.gameObject.SetActive(false);
        gewei.gameObject.SetActive(false);
        first.SetActive(false);
        second.SetActive(false);
        thrid.SetActive(false);

        Icon.spriteName = "C0" + data.Player.Head.ToString().Substring(1);

        CardTableData cardData = Table<CardTableData>.me.GetById(data.Player.Head);

        Icon.spriteName = UiCardData.me.GetCardIconName(cardData.Id, cardData.Card2DFigure);

        Name.text = data.Player.Nick;

        Fp.text = UserData.getPowerStr((int)data.FP);

        kuang.spriteName = "Team/" + Table<FrameTeamData>.me.GetById(data.Player.Frame).FrameFigure;

        level.text = data.Player.TeamLevel.ToString();

        // Positions 1 to 3 show medal objects and 4 to 9 show one digit sprite. Anything above 9
        // is split into tens and units, so 27 gives num_2 in shiwei and num_7 in gewei.
        if (index == 1)
        {
            first.SetActive(true);
        }
        else if (index == 2)
        {
            second.SetActive(true);
        }
        else if (index == 3)
        {
            thrid.SetActive(true);
        }
        else if (index <= 9)
        {
            gewei.spriteName = "num/num_" + index;
            gewei.gameObject.SetActive(true);
        }
        else
        {
            shiwei.gameObject.SetActive(true);
            gewei.gameObject.SetActive(true);

            shiwei.spriteName = "num/num_" + index / 10;
            gewei.spriteName = "num/num_" + (index % 10);
        }

    }

    void OnObjClick(GameObject go)
    {
        HttpMgr.me.SendMsg("rank/embattle",NETBack,false,
         UrlParam.GenParams("pid", mData.Player.Pid));
    }

    void NETBack(List<MsgData> jsonList)
    {
        // A reply batch may hold several messages. Only ACK_RANK_EMBATTLE entries are acted on,
        // and each one opens and refills the tips panel.
        for (int i = 0; i < jsonList.Count; i++)
        {
            if (jsonList[i].MsgId == (int)(MsgId.ACK_RANK_EMBATTLE))
            {
                RankEmbattle rankEbattleData = MsgJson.JsonDeserializeObject<RankEmbattle>(jsonList[i].Data);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ZhanLiBiPinTips,null,true);
                UI.PanelManage.me.GetPanel<UiZhanLiTips>(PanelID.ZhanLiBiPinTips).UpdateRankGridList(rankEbattleData.PvpData);
            }
        }
    }
}
