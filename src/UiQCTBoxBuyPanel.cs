/*
 * Shows one diamond box per five cleared hard tower floors and prices buying 1, 2, 5 or 10 more
 * openings across all of them. UpdateUi builds a BoxItem per box, each reading its opened count
 * from the player's tower data, and UpdateUseDiamond totals the cost from one cost table row. Each
 * buy button sends a sweepbox request with mode 1; when the reply arrives the boxes are refreshed
 * and the rewards are passed to the tower data. The finish button sends mode 2 and, on reply,
 * closes this panel and the sweep panel and returns to the tower panel. A single box click opens a
 * separate buy panel, which calls back into its BoxItem to refresh the totals.
 */
using Common;
using Client.Data;
using DataMgr;
using Net;
using UI;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UiQCTBoxBuyPanel : UiCommon
{      
    public UIScrollView view;
    public UIGrid grid;

    public GameObject objJiaGe;
    public GameObject objMaxLabel;
    public GameObject overObj;
    public GameObject openOne;
    public GameObject openTwo;
    public GameObject openFive;
    public GameObject openTen;

    public UILabel oneLabel;
    public UILabel twoLabel;
    public UILabel fiveLabel;
    public UILabel tenLabel;

    public GameObject itemObj;
    public GameObject viewParent;

    /// <summary>
    /// Rebuilt on each UpdateUi; its diamondTimes values drive the price totals.
    /// </summary>
    List<BoxItem> boxItems = new List<BoxItem>();

    public override void Init()
    {
        base.Init();

        UIEventListener.Get(overObj).onClick = OnOverClick;
        // All four buy buttons share one handler, which tells them apart by the clicked object.
        UIEventListener.Get(openOne).onClick = OnOpenBoxClick;
        UIEventListener.Get(openTwo).onClick = OnOpenBoxClick;
        UIEventListener.Get(openFive).onClick = OnOpenBoxClick;
        UIEventListener.Get(openTen).onClick = OnOpenBoxClick;
    }

    private void OnOverClick(GameObject go)
    {
        // The finish request sends num 0 with mode 2; the panel closes only after the reply.
        HttpMgr.me.SendMsg("/tower/sweepbox", ClosePanel, false, new UrlParam[] { UrlParam.GenParams("num",0),UrlParam.GenParams("mode",2) });
    }

    private void ClosePanel(List<MsgData> listData)
    {          
        Hide();
        PanelManage.me.GetPanel<UiQianCengTaSaoDangPanel>(PanelID.QCTSaoDang).SetVisible(false);
        Game.Ins.BackJumpInitNull();
        // Sets tower state index 3 before switching back to the tower panel.
        DataManager.getQCTdata().stateIndex = 3;
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.QianCengTaPanel, null, true);
    }

    public override void Hide()
    {
        base.Hide();
        // Destroy is deferred until the end of the frame, so childCount does not change inside the
        // loop and every child is destroyed.
        for (int i = 0; i < grid.transform.childCount;i++)
        {
            Destroy(grid.GetChild(i).gameObject);
        }
    }

    public override void UpdateUi()
    {
        GameUIManager.me.SetUIPanelDepth(view.gameObject);

        boxItems.Clear();
        // One box per five floors, rounded down, e.g. progress 23 gives 4 boxes for 5F, 10F, 15F
        // and 20F.
        int layerCount = UserData.me.player.Tower.HardProgress / 5;
        for (int i = 0; i < layerCount;i++)
        {
            GameObject obj = PanelTools.AddChild(grid.gameObject, itemObj);
            PanelManage.me.ChangePrebText(obj);
            BoxItem item = new BoxItem();
            // Box numbers start at 1, matching the keys of SweepDiamondBox and the floor label
            // index*5.
            item.Init(obj, (i + 1),UpdateUseDiamond);
            item.UpdateUi();
            boxItems.Add(item);
            // Dragging is allowed only above three boxes.
            obj.GetComponent<UIDragScrollView>().enabled = layerCount <= 3 ? false : true;
        }
        view.ResetPosition();
        grid.Reposition();
        UpdateUseDiamond();
    }

    public void UpdateUseDiamond()
    {
        int one = getNeedDiamond(1);
        int two = getNeedDiamond(2);
        int five = getNeedDiamond(5);
        int ten = getNeedDiamond(10);

        oneLabel.text = one.ToString();
        twoLabel.text = two.ToString();
        fiveLabel.text = five.ToString();
        tenLabel.text = ten.ToString();

        // When every total is 0, no box has a paid opening left, so the maximum label replaces the
        // prices.
        if(one == 0 && two == 0 && five == 0 && ten == 0)
        {
            objJiaGe.SetActive(false);
            objMaxLabel.SetActive(true);
        }
        else
        {
            objJiaGe.SetActive(true);
            objMaxLabel.SetActive(false);
        }
    }
    /// <summary>
    /// Sums, over every box, the price of its next buyTimes openings, counted from its current
    /// diamondTimes. Openings from index 10 up add nothing, and indexes past the price table use
    /// its last price. For example, a box at 8 with buyTimes 5 adds the prices at 8 and 9 only.
    /// </summary>
    int getNeedDiamond(int buyTimes)
    {
        SystemRefreshCostData data = Table<SystemRefreshCostData>.me.GetById(22);
        int re = 0;
        for(int i = 0;i < boxItems.Count;i++)
        {
            for(int j = 0;j < buyTimes;j++)
            {
                if(boxItems[i].diamondTimes + j < 10)
                {
                    re += (boxItems[i].diamondTimes + j >= data.NeedMoney.Length) ? data.NeedMoney[data.NeedMoney.Length - 1] : data.NeedMoney[boxItems[i].diamondTimes + j];
                }          
            }
        }
        return re;
    }

    private void OnOpenBoxClick(GameObject go)
    {
        int num = 1;
        // The chained checks set the count by button identity; a click from any other object keeps
        // the default of 1.
        if (go == openOne)
        {
            num = 1;
        }
        if (go == openTwo)
        {
            num = 2;
        }
        if (go == openFive)
        {
            num = 5;
        }
        if (go == openTen)
        {
            num = 10;
        }
        HttpMgr.me.SendMsg("/tower/sweepbox", MsgBack, false, new UrlParam[] { UrlParam.GenParams("num", num), UrlParam.GenParams("mode",1) });
          
    }

    void MsgBack(List<MsgData> listData)
    {
        // After a purchase every box reloads its count and shows the open icon, and the totals are
        // recomputed.
        for(int i = 0;i < boxItems.Count;i++)
        {
            boxItems[i].UpdateUi();
            boxItems[i].UpdateBoxIcon(true);
        }
        UpdateUseDiamond();
        DataMgr.DataManager.getQCTdata().OnRewardFinish(listData);
        addDelegate();
    }

    public void addDelegate()
    {
        // Links the mail reward panel's click to UpdateIcon, so closing that panel turns the box
        // icons back to closed.
        PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel).deleClick = UpdateIcon;
    }

    public void UpdateIcon()
    {
        for (int i = 0; i < boxItems.Count; i++)
        {
            boxItems[i].UpdateBoxIcon(false);
        }
    }
}

/// <summary>
/// One diamond box row: it shows the floor label and the opened count, keeps diamondTimes for the
/// price totals and opens the single box buy panel when clicked.
/// </summary>
public class BoxItem
{
    private UILabel progress;
    private UISprite icon;
    private UILabel openTimes;
    public int index;
    public int diamondTimes;
    /// <summary>
    /// Called after this box's count changes so the owning panel can recompute its totals.
    /// </summary>
    public Action backDo;

    public void Init(GameObject go, int _index, Action _backdo)
    {
        backDo = _backdo;
        index = _index;
        progress = PanelTools.Find<UILabel>(go, "Item/Title/Label");
        icon = PanelTools.Find<UISprite>(go, "Item/WuPinTu/TuPian/Tu");
        openTimes = PanelTools.Find<UILabel>(go, "Item/WuPinTu/HuiFu/JiaGe");
        UIEventListener.Get(go).onClick = OnBuyClick;
    }

    public void UpdateUi()
    {
        Net.Data.Tower tower = UserData.me.player.Tower;
        progress.text = (index * 5).ToString() + "F";
        int opened = 0;
        // Boxes without an entry in SweepDiamondBox count as opened 0 times.
        if (tower.SweepDiamondBox != null && tower.SweepDiamondBox.Count != 0 && tower.SweepDiamondBox.ContainsKey(index))
        {
            opened = tower.SweepDiamondBox[index];
        }
        diamondTimes = opened;
        openTimes.text = opened.ToString() + "/" + tower.MaxBoxNum;
        icon.spriteName = "QianCengTa/QianCeng11";
    }

    public void UpdateBoxIcon(bool isOpen)
    {
        icon.spriteName = isOpen ? "QianCengTa/QianCeng12" : "QianCengTa/QianCeng11";
    }

    private void OnBuyClick(GameObject go)
    {
        Game.Ins.BackJumpInitNull();
        // The chosen box number is stored in the tower data before the buy panel opens, and the
        // callback is attached after the switch.
        DataManager.getQCTdata().sweepBoxIndex = index;
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.QCTSweepBuyBox, null, true);
        PanelManage.me.GetPanel<UiSweepOpenBoxPanel>(PanelID.QCTSweepBuyBox).updateSingleBtn = UpdateNeedDia;
    }

    /// <summary>
    /// Runs after a single box purchase: it reloads this box's count first, then lets the owner
    /// recompute totals that depend on it.
    /// </summary>
    private void UpdateNeedDia()
    {
        UpdateUi();
        if (backDo != null)
        {
            backDo();
        }
    }

    private void UpdateIcon()
    {
        UpdateBoxIcon(false);
    }
}
