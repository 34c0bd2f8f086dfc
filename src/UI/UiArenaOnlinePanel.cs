/*
 * Shows the online arena's drawn rivals, today's attempts and glory, and sends the player on to
 * the attack or defence line-up. On show it registers UpdateAttackTimes with UiArenaOnlineData and
 * draws the rivals. It asks the server for a draw only when none is held, and passes Updatelist as
 * the callback. Challenge and defence both hide this panel, set GridData.m_gridType and switch to
 * the matching line-up screen. The record, ranking and buy buttons only send requests through
 * UiArenaOnlineData.
 */
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using Net.Data;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The online arena (prefab UiGloryPeak/UiGloryPeakMain, opened with its ArenaOnlineScreen
    /// scene): the rivals the server drew, one item each, the attempts left today and the
    /// player's glory; a rival's challenge opens the attack line-up. The defence line-up, the
    /// battle log, the ranking, the points rewards and the rules open from its buttons.
    /// </summary>
    public class UiArenaOnlinePanel : PanelBase
    {
        const PanelID id = PanelID.ArenaOnline;

        private GameObject m_itemPrefab;
        private GameObject m_grid;
        private UILabel m_timesLabel;
        private UILabel m_buyLabel;
        private UILabel m_gloryLabel;
        private List<GameObject> m_items = new List<GameObject>();

        private UiArenaOnlineData Data
        {
            get { return DataManager.getArenaOnlineData(); }
        }

        public override string GetResPath()
        {
            return "UiGloryPeakMain.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // The rival item template is the second prefab handed in.
            m_itemPrefab = prefabs[1];
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/Button_Back");
            m_grid = PanelTools.FindChild(Root, "Grid");
            m_timesLabel = PanelTools.Find<UILabel>(Root, "Times/Label");
            m_buyLabel = PanelTools.Find<UILabel>(Root, "BuyTimes/Label");
            m_gloryLabel = PanelTools.Find<UILabel>(Root, "Glory/Label");
            UIEventListener.Get(PanelTools.FindChild(Root, "BuyTimes")).onClick = BuyTimes;
            UIEventListener.Get(PanelTools.FindChild(Root, "ShuaXin")).onClick = OnRefreshClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "FangShou")).onClick = OnDefendClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "ZhanBao")).onClick = OnRecordClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "PaiHang")).onClick = OnRankClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "JiFen")).onClick = OnJiFenClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "GuiZe")).onClick = OnRuleClick;
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            Singleton<GuideManager>.me.ActivityTextTips();
            // a glory or diamond sent while the screen is open (a points reward's claim) redraws the glory
            Data.SetSystemAction(UpdateAttackTimes);
            UpdateAttackTimes();
            // The draw stays in UiArenaOnlineData between shows, so a later show redraws the held
            // rivals without a request; 0 is passed here and 1 from the refresh button.
            if (Data.mArenaRand == null)
            {
                Data.SendChangeRivalMsg(0, Updatelist);
            }
            else
            {
                Updatelist();
            }
        }

        protected override void onHide()
        {
            base.onHide();
            // Paired with SetSystemAction in onShow.
            Data.ResetAction();
        }

        /// <summary>Shows the rivals of the last draw, one item each.</summary>
        public void Updatelist()
        {
            // Old items are destroyed first, so a redraw after a refresh replaces the rivals
            // instead of adding to them.
            ResetItem();
            if (Data.mArenaRand == null || Data.mArenaRand.Players == null)
            {
                return;
            }
            for (int i = 0; i < Data.mArenaRand.Players.Length; i++)
            {
                TopData player = Data.mArenaRand.Players[i];
                GameObject go = PanelTools.AddChild(m_grid, m_itemPrefab);
                PanelTools.FindChild<UILabel>(go, "Name").text = player.Nick;
                // Position is zero-based and shown one-based: 0 is shown as 1.
                PanelTools.FindChild<UILabel>(go, "PaiMing").text = (player.Position + 1).ToString();
                // Power is looked up in the data by pid, not read from the TopData itself.
                PanelTools.FindChild<UILabel>(go, "ZhanDouLi").text = UserData.getPowerStr(Data.GetFb(player.Pid));
                PanelTools.FindChild<UILabel>(go, "Server").text = Data.GetServerName(player.ServerId);
                // player is declared inside the loop, so each item's delegates act on their own
                // rival.
                UIEventListener.Get(PanelTools.FindChild(go, "TiaoZhan")).onClick = delegate (GameObject btn) { OnChallenge(player); };
                UIEventListener.Get(PanelTools.FindChild(go, "TouXiangXinXi")).onClick = delegate (GameObject btn) { Data.LookPlayerInfo(player.Pid, player.Position); };
                m_items.Add(go);
            }
            m_grid.GetComponent<UIGrid>().Reposition();
        }

        /// <summary>Takes the rival items away (the arena scene is left).</summary>
        public void ResetItem()
        {
            PanelTools.DestroyGameObject(m_items);
            m_items.Clear();
        }

        /// <summary>Shows the attempts left today and the glory.</summary>
        public void UpdateAttackTimes()
        {
            CrossArena arena = Singleton<UserData>.me.player.CrossArena;
            int dailyTimes = arena == null ? 0 : arena.DailyTimes;
            // With a maximum of 5 and 2 attempts used this shows "3/5"; without CrossArena data
            // none count as used.
            m_timesLabel.text = (Data.maxAttackTimes - dailyTimes) + "/" + Data.maxAttackTimes;
            m_gloryLabel.text = Data.gloryNum.ToString();
        }

        /// <summary>
        /// The buy button asks the server for another attempt; after a purchase (go null) only
        /// the purchases made today are shown again.
        /// </summary>
        public void BuyTimes(GameObject go)
        {
            // A click passes its button, so only the request is sent; a null go redraws the
            // purchases count and nothing else.
            if (go != null)
            {
                Data.SendBuyTiems();
                return;
            }
            CrossArena arena = Singleton<UserData>.me.player.CrossArena;
            m_buyLabel.text = (arena == null ? 0 : arena.BuyTimes).ToString();
        }

        private void OnChallenge(TopData player)
        {
            // When the data says a defence line-up is needed first, the challenge stops here.
            if (Data.IsNeedSetDefend())
            {
                return;
            }
            CrossArena arena = Singleton<UserData>.me.player.CrossArena;
            // With 5 attempts used out of 5, the prompt opens instead of the line-up.
            if (arena.DailyTimes >= Data.maxAttackTimes)
            {
                // No attempt left: the prompt offers to buy one.
                PanelManage.me.ShowCommonTips_3(Singleton<StringManager>.me.GetById(StringIndex.Name80), ErrorID.Def, Data.SendBuyTiems);
                return;
            }
            // The rival's id, rank and data are stored and the grid type is set before the switch,
            // so they are in place when the attack line-up opens.
            Data.mId = player.Pid;
            Data.mRankPos = player.Position;
            Data.enemyData = player;
            DataManager.getGridData().m_gridType = GridType.ArenaOnlineGridAttack;
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaOnlineGridAttack);
        }

        private void OnRefreshClick(GameObject go)
        {
            // Asks for a new draw with 1, and Updatelist redraws the items when it answers.
            Data.SendChangeRivalMsg(1, Updatelist);
        }

        private void OnDefendClick(GameObject go)
        {
            SetVisible(false);
            DataManager.getGridData().m_gridType = GridType.ArenaOnlineGridDefend;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaOnlineGridDefend);
        }

        private void OnRecordClick(GameObject go)
        {
            // Only a request is sent here; nothing on this panel changes.
            Data.SendBattleLogMsg();
        }

        private void OnRankClick(GameObject go)
        {
            Data.SendAllTopMsg(1);
        }

        private void OnJiFenClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaOnlineJifen, null, true);
        }

        private void OnRuleClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaOnlineRule, null, true);
        }
    }
}
