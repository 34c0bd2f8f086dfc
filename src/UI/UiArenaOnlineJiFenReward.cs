/*
 * Lists every GloryPointData row with its claimed or claimable state, and also writes the number
 * of claimable rows into UiArenaOnlineData.JiFenNum. UpdateList is run on each show. The row
 * buttons and the claim-all button only send requests through UiArenaOnlineData, so the rows
 * change only when UpdateList runs again.
 */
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
    public class UiArenaOnlineJiFenReward : UIListPopup
    {
        private UILabel m_pointLabel;

        public UiArenaOnlineJiFenReward()
            : base(PanelID.ArenaOnlineJifen, "UiGloryPeakIntegral.prefab")
        {
        }

        protected override void InitParts(List<GameObject> prefabs)
        {
            m_pointLabel = PanelTools.Find<UILabel>(Root, "JiFen/Label");
            UIEventListener.Get(PanelTools.FindChild(Root, "YiJianLingQu")).onClick = OnGetAllClick;
        }

        protected override void onShow()
        {
            base.onShow();
            UpdateList();
        }

        /// <summary>Shows each reward with its state and counts the claimable ones.</summary>
        public void UpdateList()
        {
            ClearRows();
            Net.Data.CrossArena arena = Singleton<UserData>.me.player.CrossArena;
            // Without CrossArena data the points count as 0 and no bit is read, so nothing shows
            // as claimed.
            int point = arena == null ? 0 : arena.Value;
            m_pointLabel.text = point.ToString();
            UiArenaOnlineData data = DataManager.getArenaOnlineData();
            // Reset before counting, so a repeated UpdateList doesn't add to the last count.
            data.JiFenNum = 0;
            foreach (GloryPointData row in Singleton<Table<GloryPointData>>.me.datas)
            {
                if (row == null)
                {
                    continue;
                }
                bool claimed = arena != null && arena.DailyRewardBitSet != null && arena.DailyRewardBitSet.Get(row.Id);
                // With 120 points, an unclaimed row needing 100 gets its claim button, while one
                // needing 150 shows neither the button nor the claimed mark.
                bool claimable = !claimed && point >= row.NeedPoint;
                if (claimable)
                {
                    data.JiFenNum++;
                }
                GameObject go = AddRow(m_itemPrefab);
                PanelTools.FindChild<UILabel>(go, "Desc").text = row.Desc;
                PanelTools.FindChild(go, "YiLingQu").SetActive(claimed);
                GameObject btn = PanelTools.FindChild(go, "LingQu");
                btn.SetActive(claimable);
                // Copied into a local so each button's delegate sends its own row's id; the
                // handler is set even when the button is hidden.
                int rewardId = row.Id;
                UIEventListener.Get(btn).onClick = delegate (GameObject b) { data.SendMsgGetReward(rewardId); };
            }
            Reposition();
        }

        private void OnGetAllClick(GameObject go)
        {
            DataManager.getArenaOnlineData().SendGetAllReward();
        }
    }
}
