/*
 * Main guild mining panel. Initimp creates 13 mine slots from prefabs[1] under the nodes Mine0 to
 * Mine12 and wires the buttons for lineup, slaves, mine info, rival guilds, shop, record log,
 * search and paging. onShow asks the guild mining data to refresh its mines. UpdateMiningItem
 * fills the slots from the list it is given. Most buttons open another panel through
 * Game.Ins.SwitchPanel, and the shop and lineup buttons hide this panel first. Closing runs the
 * base close only when the current mine is not the player's own guild mine.
 */
using Client.Data;
using Common;
using DataMgr;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class UiGuildMiningMainPanel : PanelBase
    {
        private const PanelID id = PanelID.GuildMiningMain;

        private GuildMiningItem[] m_GuildItems;

        private GameObject leftBtn;
        private GameObject rightBtn;

        private UILabel lblLabourName;
        private UILabel lblServerId;
        private UILabel lblGloryValue;

        public override PanelID GetPanelID()
        {
            return PanelID.GuildMiningMain;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // The slot count 13 is repeated in UpdateMiningItem. Both must change together with
            // the Mine nodes in the prefab.
            m_GuildItems = new GuildMiningItem[13];
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
            for (int i = 0; i < 13; i++)
            {
                m_GuildItems[i] = new GuildMiningItem();
                // Each clone is parented under its MineN anchor and then reset to that anchor's
                // local origin.
                GameObject go = PanelTools.AddChild(PanelTools.Find(Root, "MineItemParent/Mine" + i), prefabs[1]);
                m_GuildItems[i].Init(go);
                go.transform.localPosition = Vector3.zero;
            }

            leftBtn = PanelTools.Find(Root, "LeftOrRightBtn/LeftClick");
            rightBtn = PanelTools.Find(Root, "LeftOrRightBtn/RightClick");

            UIEventListener.Get(PanelTools.Find(Root, "UnderXinXi/BuZhen")).onClick = OnChangeSquad;
            UIEventListener.Get(PanelTools.Find(Root, "UnderXinXi/NuLi")).onClick = OnSlaveClick;
            UIEventListener.Get(PanelTools.Find(Root, "UnderXinXi/XiangQing")).onClick = OnMiningInfo;
            UIEventListener.Get(PanelTools.Find(Root, "UnderXinXi/DiDuiGongHui")).onClick = OnRivalGuildClick;
            UIEventListener.Get(PanelTools.Find(Root, "UnderXinXi/Shop")).onClick = OnMiningShopClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "ZhanJi")).onClick = OnRecordLogClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "SouSuo")).onClick = OnSearchClick;
            // The left arrow calls ChangePage(true) and the right arrow calls ChangePage(false).
            UIEventListener.Get(leftBtn).onClick = OnPrePageClick;
            UIEventListener.Get(rightBtn).onClick = OnNextPageClick;

            lblLabourName = PanelTools.Find<UILabel>(Root, "TopXinXi/XinXi/MingCheng");
            lblServerId = PanelTools.Find<UILabel>(Root, "TopXinXi/XinXi/FuWuQi/FuWuQi");
            lblGloryValue = PanelTools.Find<UILabel>(Root, "TopXinXi/XinXi/Panel/Num");

            Root.SetActive(false);
        }

        protected override void onShow()
        {
            base.onShow();
            DataManager.getGuildMiningData().UpdateMineDatas();
        }

        /// <summary>
        /// Slots past the end of the list are hidden, and list entries past the thirteenth are
        /// ignored. Example: 5 entries fill slots 0 to 4 and hide slots 5 to 12.
        /// </summary>
        public void UpdateMiningItem(List<MineItemData> _listDatas)
        {
            for (int i = 0; i < 13; i++)
            {
                if (i < _listDatas.Count)
                {
                    m_GuildItems[i].SetAction(true);
                    m_GuildItems[i].UpdateInfo(_listDatas[i]);

                }
                else
                {
                    m_GuildItems[i].SetAction(false);
                }
            }
        }

        private void UpdateCoinInfo()
        { }

        private void UpdateLabourInfo()
        {
            lblLabourName.text = Singleton<UserData>.me.player.Labour.Name;
        }

        private void UpdateDaliyTimes()
        { }

        private void UpdateSearchTimeCD()
        { }

        private void UpdateSearchNeedDiamond()
        { }

        private void OnNextPageClick(GameObject go)
        {
            DataManager.getGuildMiningData().ChangePage(false);
        }

        private void OnPrePageClick(GameObject go)
        {
            DataManager.getGuildMiningData().ChangePage(true);
        }

        private void OnSearchClick(GameObject go)
        {
            // The confirmation asks whether to search for an invasion target. Only on confirm does
            // SendSearchMsg run on the guild mining data.
            PanelManage.me.ShowCommonTips_3("需要搜索入侵对象吗？", ErrorID.Def, new System.Action(DataManager.getGuildMiningData().SendSearchMsg), null, true);
        }

        private void OnRecordLogClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GuildMineRecord, null, true);
        }

        private void OnSlaveClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GuildMineSlave, null, true);
        }

        private void OnMiningInfo(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GuildMineInfo, null, true);
        }

        private void OnRivalGuildClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GuildMineHostileForces, null, true);       
        }

        private void OnMiningRankClick(GameObject go)
        {
        }

        private void OnMiningShopClick(GameObject go)
        {
            // The panel hides itself before the guild mine shop opens.
            SetVisible(false);
            DataManager.getShopDataManager().OpenShop(NewShopType.GuildMine);
        }

        private void OnHelpClick(GameObject go)
        {
        }

        //切换阵型(当前工会矿区)
        public void OnChangeSquad(GameObject go)
        {
            SetVisible(false);
            // The grid type is set to the guild mine defend layout before the switch, so it is
            // already in place when that panel opens.
            DataManager.getGridData().m_gridType = GridType.GuildMineGridDefend;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GuildMineGridDefend, null, true);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            // When the shown mine is the player's own guild mine, closing is blocked and only a
            // log line is written.
            if (!DataManager.getGuildMiningData().IsMyLabourMine)
            {
                base.OnCloseBtnClick(go);
                return;
            }
            Debuger.Log("回到本公会");
        }
    }
}
