using System.Collections.Generic;
using Client.Data;
using DataMgr;
using Net.Data;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The ranking of the online arena (prefab UiGloryPeak/UiGloryPeakRanking): the players of
    /// the last "cross/rank" answer and the player's own rank; a row opens that player's profile.
    /// </summary>
    public class UiArenaOnlineRankingPanel : PanelBase
    {
        const PanelID id = PanelID.ArenaOnlineRanking;

        private GameObject m_itemPrefab;
        private GameObject m_grid;
        private UILabel m_myRank;
        private List<GameObject> m_items = new List<GameObject>();

        public override string GetResPath()
        {
            return "UiGloryPeakRanking.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_itemPrefab = prefabs[1];
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
            m_grid = PanelTools.Find(Root, "ScrollView/Grid");
            m_myRank = PanelTools.Find<UILabel>(Root, "MyRank/Label");
            m_IsCanSetDepth = true;
            SetVisible(false);
        }

        /// <summary>Shows the players of the last ranking answer.</summary>
        public void UpdateGridList()
        {
            PanelTools.DestroyGameObject(m_items);
            m_items.Clear();
            UiArenaOnlineData data = DataManager.getArenaOnlineData();
            if (data.mArenaTopData == null || data.mArenaTopData.Players == null)
            {
                return;
            }
            m_myRank.text = data.mArenaTopData.MyRank.ToString();
            for (int i = 0; i < data.mArenaTopData.Players.Length; i++)
            {
                TopData player = data.mArenaTopData.Players[i];
                int rank = i + 1;
                GameObject go = PanelTools.AddChild(m_grid, m_itemPrefab);
                PanelTools.FindChild<UILabel>(go, "PaiMing").text = rank.ToString();
                PanelTools.FindChild<UILabel>(go, "Name").text = player.Nick;
                PanelTools.FindChild<UILabel>(go, "DengJi").text = player.Level.ToString();
                PanelTools.FindChild<UILabel>(go, "ZhanDouLi").text = UserData.getPowerStr(player.Fp);
                PanelTools.FindChild<UILabel>(go, "Server").text = data.GetServerName(player.ServerId);
                UIEventListener.Get(go).onClick = delegate (GameObject row) { data.SendPlayerInfoMsg(player.Pid, rank); };
                m_items.Add(go);
            }
            m_grid.GetComponent<UIGrid>().Reposition();
        }
    }
}
