/*
 * Lists the players of the last ranking answer held in UiArenaOnlineData.mArenaTopData, with the
 * player's own rank. This class never calls UpdateGridList itself, so the rows are rebuilt only
 * when it is called from outside. A row click sends a profile request for that player.
 */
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
    public class UiArenaOnlineRankingPanel : UIListPopup
    {
        private UILabel m_myRank;

        public UiArenaOnlineRankingPanel()
            : base(PanelID.ArenaOnlineRanking, "UiGloryPeakRanking.prefab")
        {
        }

        protected override void InitParts(List<GameObject> prefabs)
        {
            m_myRank = PanelTools.Find<UILabel>(Root, "MyRank/Label");
        }

        /// <summary>Shows the players of the last ranking answer.</summary>
        public void UpdateGridList()
        {
            ClearRows();
            UiArenaOnlineData data = DataManager.getArenaOnlineData();
            // With no answer held, the rows stay cleared and the own-rank label keeps its old
            // text.
            if (data.mArenaTopData == null || data.mArenaTopData.Players == null)
            {
                return;
            }
            m_myRank.text = data.mArenaTopData.MyRank.ToString();
            for (int i = 0; i < data.mArenaTopData.Players.Length; i++)
            {
                TopData player = data.mArenaTopData.Players[i];
                // Rank comes from the list index: the first row is 1, whatever Position the player
                // holds.
                int rank = i + 1;
                GameObject go = AddRow(m_itemPrefab);
                PanelTools.FindChild<UILabel>(go, "PaiMing").text = rank.ToString();
                PanelTools.FindChild<UILabel>(go, "Name").text = player.Nick;
                PanelTools.FindChild<UILabel>(go, "DengJi").text = player.Level.ToString();
                PanelTools.FindChild<UILabel>(go, "ZhanDouLi").text = UserData.getPowerStr(player.Fp);
                PanelTools.FindChild<UILabel>(go, "Server").text = data.GetServerName(player.ServerId);
                // Sends the clicked row's pid and list rank; player and rank are declared inside
                // the loop, so each row keeps its own.
                UIEventListener.Get(go).onClick = delegate (GameObject row) { data.SendPlayerInfoMsg(player.Pid, rank); };
            }
            Reposition();
        }
    }
}
