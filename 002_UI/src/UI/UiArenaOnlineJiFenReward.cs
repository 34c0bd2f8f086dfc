using System.Collections.Generic;
using Client.Data;
using DataMgr;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The points rewards of the online arena (prefab UiGloryPeak/UiGloryPeakIntegral): a row
    /// for each GloryPointData, claimable once the day's points reach it and not yet claimed
    /// (the claimed ones are the bits of CrossArena.DailyRewardBitSet).
    /// </summary>
    public class UiArenaOnlineJiFenReward : PanelBase
    {
        const PanelID id = PanelID.ArenaOnlineJifen;

        private GameObject m_itemPrefab;
        private GameObject m_grid;
        private UILabel m_pointLabel;
        private List<GameObject> m_items = new List<GameObject>();

        public override string GetResPath()
        {
            return "UiGloryPeakIntegral.prefab";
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
            m_pointLabel = PanelTools.Find<UILabel>(Root, "JiFen/Label");
            UIEventListener.Get(PanelTools.FindChild(Root, "YiJianLingQu")).onClick = OnGetAllClick;
            m_IsCanSetDepth = true;
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            UpdateList();
        }

        /// <summary>Shows each reward with its state and counts the claimable ones.</summary>
        public void UpdateList()
        {
            PanelTools.DestroyGameObject(m_items);
            m_items.Clear();
            Net.Data.CrossArena arena = Singleton<UserData>.me.player.CrossArena;
            int point = arena == null ? 0 : arena.Value;
            m_pointLabel.text = point.ToString();
            UiArenaOnlineData data = DataManager.getArenaOnlineData();
            data.JiFenNum = 0;
            foreach (GloryPointData row in Singleton<Table<GloryPointData>>.me.datas)
            {
                if (row == null)
                {
                    continue;
                }
                bool claimed = arena != null && arena.DailyRewardBitSet != null && arena.DailyRewardBitSet.Get(row.Id);
                bool claimable = !claimed && point >= row.NeedPoint;
                if (claimable)
                {
                    data.JiFenNum++;
                }
                GameObject go = PanelTools.AddChild(m_grid, m_itemPrefab);
                PanelTools.FindChild<UILabel>(go, "Desc").text = row.Desc;
                PanelTools.FindChild(go, "YiLingQu").SetActive(claimed);
                GameObject btn = PanelTools.FindChild(go, "LingQu");
                btn.SetActive(claimable);
                int rewardId = row.Id;
                UIEventListener.Get(btn).onClick = delegate (GameObject b) { data.SendMsgGetReward(rewardId); };
                m_items.Add(go);
            }
            m_grid.GetComponent<UIGrid>().Reposition();
        }

        private void OnGetAllClick(GameObject go)
        {
            DataManager.getArenaOnlineData().SendGetAllReward();
        }
    }
}
