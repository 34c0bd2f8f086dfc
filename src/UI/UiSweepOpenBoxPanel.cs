/*
 * Dialog for opening a diamond box during a sweep. On show it reads how many times the box at
 * sweepBoxIndex has been opened, shows that count against MaxBoxNum and prices the next open from
 * the tower box cost row. The open button checks the player's diamonds, sends /tower/sweepbox and
 * sets delegeteHandle as the tower data's delege. That handler swaps the box sprite, refreshes the
 * counts, calls updateSingleBtn and hands deleClick to the mail reward panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Client;
using Client.Data;
using DataMgr;

namespace UI
{
    public class UiSweepOpenBoxPanel : PanelBase
    {
        private const PanelID id = PanelID.QCTSweepBuyBox;

        UILabel needDiamond;
        UISprite icon;
        UILabel labelCount;
        public System.Action updateSingleBtn;

        public override PanelID GetPanelID()
        {
            return id;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            mIsCanEase = true;
            SetVisible(false);
            m_clostBtn = PanelTools.Find(Root, "QuXiao");
            labelCount = PanelTools.Find<UILabel>(Root, "OpenCount/OpenCount");
            UIEventListener.Get(PanelTools.Find(Root, "KaiQi")).onClick = OnBuyRewardClick;
            needDiamond = PanelTools.Find<UILabel>(Root, "Diamond/JiaGe");
            icon = PanelTools.Find<UISprite>(Root, "BaoXiang/BaoXiangWuPin");
        }

        protected override void onShow()
        {
            base.onShow();
            UpdateShow();
            icon.spriteName = "QianCengTa/QianCeng11";
        }

        public void UpdateShow()
        {
            Debuger.Log("更新显示");
            int timesNum = getTimes();
            needDiamond.text = getNeedDiamond(timesNum).ToString();
            labelCount.text = timesNum + "/" + Singleton<UserData>.me.player.Tower.MaxBoxNum;
        }

        int getTimes()
        {
            Debuger.Log("当前显示宝箱索引：" + DataManager.getQCTdata().sweepBoxIndex);
            Net.Data.Tower powerTower = Singleton<UserData>.me.player.Tower;
            int times = 0;
            // A null or empty SweepDiamondBox, or no entry for the current box index, all count as
            // zero opens.
            if (powerTower.SweepDiamondBox == null || powerTower.SweepDiamondBox.Count == 0)
            {
                times = 0;
            }
            else if (powerTower.SweepDiamondBox.ContainsKey(DataManager.getQCTdata().sweepBoxIndex))
            {
                times = powerTower.SweepDiamondBox[DataManager.getQCTdata().sweepBoxIndex];
            }
            return times;
        }

        int getNeedDiamond(int times)
        {
            int result = 0;
            SystemRefreshCostData refreshCost = Singleton<Table<SystemRefreshCostData>>.me.GetById((int)RefreshCostType.TowerBoxNeed);
            // The price is NeedMoney[times], capped at the last entry. With costs {10, 20, 50},
            // open counts of 2 or more all cost 50.
            if (times >= refreshCost.NeedMoney.Length)
            {
                result = refreshCost.NeedMoney[refreshCost.NeedMoney.Length - 1];
            }
            else
            {
                result = refreshCost.NeedMoney[times];
            }
            return result;
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        private void OnBuyRewardClick(GameObject go)
        {
            // The price is read back from the label written by UpdateShow, so UpdateShow must have
            // run before a click. If diamonds are short, a tip is shown and nothing is sent.
            if (int.Parse(needDiamond.text) > Singleton<UserData>.me.player.Diamond)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name17), ErrorID.Def);
                return;
            }
            // num carries the current box index and mode is 0; the reply goes to the tower data's
            // OnRewardFinish.
            SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("/tower/sweepbox", DataManager.getQCTdata().OnRewardFinish, false,
                new Net.UrlParam[] { Net.UrlParam.GenParams("num", DataManager.getQCTdata().sweepBoxIndex), Net.UrlParam.GenParams("mode", 0) });
            // delege is assigned, not added to, so this replaces any handler already held there.
            DataManager.getQCTdata().delege = delegeteHandle;
        }


        private void delegeteHandle()
        {
            icon.spriteName = "QianCengTa/QianCeng12";
            UpdateShow();
            if (updateSingleBtn != null)
            {
                updateSingleBtn();
            }
            // The mail reward panel receives deleClick, which sets the box sprite back to
            // QianCeng11.
            PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel).deleClick = deleClick;
        }

        void deleClick()
        {
            icon.spriteName = "QianCengTa/QianCeng11";
        }
    }
}
