/*
 * Drives the sweep-mode buff purchase view. Init binds the main button and three QCTSweepBuffItem
 * buttons. UpdateShow draws the remaining sweep buff count, the button text, the stars left and
 * each buff slot by star cost. The main button sends tower/sweepbuff in one of two modes,
 * depending on whether sweep buffs remain. The public widget fields are used without checks, so
 * they must be assigned before Init.
 */
using UnityEngine;
using UI;
using Client.Data;
using Net;
using DataMgr;

public class UiQCTSweepBuffBuy : UiCommon {

	public UILabel leftStars;
    public UILabel btnName;
    public UILabel lblLeftBuff;
    public GameObject btn;
    public QCTSweepBuffItem[] buffBtns = new QCTSweepBuffItem[3];

    public UiQCTSweepBuffBuy() :
        base()
    {

    }

    public override void Init()
    {
        base.Init();
        Debuger.Log("Sweep   Buff   Init");
        UIEventListener.Get(btn).onClick = OnOverClick;
        for (int i = 0; i < 3; i++)
        {
            buffBtns[i] = new QCTSweepBuffItem();
            buffBtns[i].Init(PanelTools.Find(gameObject, "Button" + (i + 1)), this);
        }
    }
    public override void UpdateUi()
    {
        UpdateShow();
    }

    public void UpdateShow()
    {
        // The remaining count is SweepBuffMax minus SweepBuffIndex, so a max of 3 with an index of
        // 1 shows 2.
        lblLeftBuff.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1075), Singleton<UserData>.me.player.Tower.SweepBuffMax - Singleton<UserData>.me.player.Tower.SweepBuffIndex);

        btnName.text = Singleton<UserData>.me.player.Tower.SweepBuffIndex < Singleton<UserData>.me.player.Tower.SweepBuffMax ? Singleton<StringManager>.me.GetById(StringIndex.Name1019) : Singleton<StringManager>.me.GetById(StringIndex.Name1020);

        Net.Data.Tower tower = Singleton<UserData>.me.player.Tower;
        leftStars.text = (tower.OneceGetStar - tower.ConsumStar).ToString();
        if (tower.Buff == null) return;

        // Slots follow the star cost: 3 goes to the first button, 15 to the second, and anything
        // else to the third.
        foreach (var buff in tower.Buff)
        {
            QCTBuffData data = Singleton<Table<QCTBuffData>>.me.GetById(buff.Key);
            if (data.NeedStar == 3)
            {
                buffBtns[0].Show(data, buff.Value);
            }
            else if (data.NeedStar == 15)
            {
                buffBtns[1].Show(data, buff.Value);
            }
            else
            {
                buffBtns[2].Show(data, buff.Value);
            }
        }
    }

    /// <summary>
    /// Only refreshes the star label. QCTSweepBuffItem calls it after each purchase reply.
    /// </summary>
    public void CheckIsClose()
    {
        Net.Data.Tower tower = Singleton<UserData>.me.player.Tower;
        leftStars.text = (tower.OneceGetStar - tower.ConsumStar).ToString();
    }

    void OnOverClick(GameObject go)
    {
        // Mode 0 is sent while SweepBuffIndex is below SweepBuffMax, and its reply redraws this
        // view. Mode 1 is sent otherwise, and its reply resets the sweep panel's tweener.
        if (Singleton<UserData>.me.player.Tower.SweepBuffIndex < Singleton<UserData>.me.player.Tower.SweepBuffMax)
        {
            HttpMgr.me.SendMsg("tower/sweepbuff", BackDo, false, UrlParam.GenParams("mode", 0));
        }
        else
        {
            HttpMgr.me.SendMsg("tower/sweepbuff", BackDo1, false, UrlParam.GenParams("mode", 1));
        }
    }

    void BackDo(System.Collections.Generic.List<Net.MsgData> data)
    {
        UpdateShow();
    }

    void BackDo1(System.Collections.Generic.List<Net.MsgData> data)
    {
        // sweepIndex is set to 1, passed to ResetTweener, and then advanced to 2.
        DataMgr.DataManager.getQCTdata().sweepIndex = 1;
        PanelManage.me.GetPanel<UiQianCengTaSaoDangPanel>(PanelID.QCTSaoDang).ResetTweener(DataMgr.DataManager.getQCTdata().sweepIndex);
        DataMgr.DataManager.getQCTdata().sweepIndex++;
    }
}
