/*
 * Shows the arena rank-reward panel: total coin and diamond rewards, the best historical rank, and
 * a horizontally scrolled row of RankRewardItem entries, one per ArenaPosRewardData row. Initimp
 * builds every entry once. Each show refreshes the labels and calls UpdatePos, which sorts the
 * entries by reward type and places them in that order. The left and right buttons spring the
 * scroll view two entries at a time.
 */
using Client.Data;
using Common;
using DataMgr;
using System.Collections.Generic;
using UnityEngine;


namespace UI
{
    public class UIArenaRankReward : PanelBase
    {
        private const PanelID id = PanelID.ArenaRewardPanel;
        /// <summary>
        /// 列表项预设
        /// </summary>
        private GameObject prefab1;

        private GameObject m_listPanelObj;


        private UIScrollView scrollview;
        /// <summary>
        /// 列表父级
        /// </summary>
        private GameObject listParent;

        private UILabel labelCoin;
        private UILabel labelDiamond;
        private UILabel labelTopRank;

        private List<RankRewardItem> pItemList;

        /// <summary>
        /// Width of one entry in scroll units, matching the 280 spacing that
        /// RankRewardItem.SetZhuangTaiAndPos uses.
        /// </summary>
        private int scrollIndex = 280;
        private int countIndex;
        private UITexture m_tex;
        public UIArenaRankReward()
        {
            
        }
        public override string GetResPath()
        {
            return "UiArenaRankAward.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.ArenaRankRewardPanel;
        }
        protected override void Initimp(List<UnityEngine.GameObject> prefabs)
        {
            prefab1 = prefabs[1];
            m_tex = PanelTools.Find<UITexture>(Root, "Bg/BgPic");
            Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Mission/BgMission", "BgMission");
            m_clostBtn = PanelTools.FindChild(Root, "CloseButton");
            listParent = PanelTools.Find(Root, "ScrollViewList/Grid");


            m_listPanelObj = PanelTools.FindChild(Root, "ScrollViewList");
            scrollview = m_listPanelObj.GetComponent<UIScrollView>();
            labelCoin = PanelTools.Find<UILabel>(Root, "ZongShouYi/Coin/Label");
            labelDiamond = PanelTools.Find<UILabel>(Root, "ZongShouYi/Diamond/Label");
            labelTopRank = PanelTools.FindChild<UILabel>(Root, "ZuiGaoPaiMing");

            pItemList = new List<RankRewardItem>();
            UIEventListener.Get(PanelTools.Find(Root, "AnchorRight/ButtonYou")).onClick = OnRightCick;
            UIEventListener.Get(PanelTools.Find(Root, "AnchorLeft/ButtonZuo")).onClick = OnLeftCick;
            // Largest entry index MoveScroll may scroll to, the table count minus 3; for example,
            // 10 rows give 7.
            countIndex = Table<ArenaPosRewardData>.me.count - 3;
            InitTaskItems();
            SetVisible(false);
        }
        private void OnRightCick(GameObject go)
        {
            MoveScroll(2);
        }
        private void OnLeftCick(GameObject go)
        {
            MoveScroll(-2);
        }
        private void InitTaskItems()
        {
            List<ArenaPosRewardData> m_TaskList = Table<ArenaPosRewardData>.me.GetAllDataList();
            pItemList.Clear();
            for (int i = 0; i < m_TaskList.Count; i++)
            {
                GameObject go = PanelTools.AddChild(listParent, prefab1);
                // The RankRewardItem is added at runtime, and _data is set before InitItemUI
                // because InitItemUI reads it.
                RankRewardItem dailyTaskItem = go.AddComponent<RankRewardItem>();
                dailyTaskItem._data = m_TaskList[i];
                dailyTaskItem.InitItemUI();
                pItemList.Add(dailyTaskItem);
            }
        }
        protected override void onShow()
        {
            base.onShow();
            mDepthCount++;
            GameUIManager.me.SetUIPanelDepth(m_listPanelObj);
            UpdateUI();
            // UpdateUI places the entries before ResetPosition, so the scroll view resets against
            // the new layout.
            scrollview.ResetPosition();
        }
        private void MoveScroll(int moveIndex)
        {
            // Turns the scroll offset into an entry index, adding 140, half a step, before
            // dividing so it rounds to the nearest entry, then moves by moveIndex and clamps.
            // Example: x -540 gives 560, (560+140)/280 = 2, plus 2 is 4, and the target x is 20 -
            // 4*280 = -1100.
            float localposX = scrollview.transform.localPosition.x * -1 + 20;
            int index = (((int)localposX) + 140) / scrollIndex + moveIndex;
            int posIndex = Mathf.Clamp(index, 0, countIndex);
            SpringPanel.Begin(scrollview.gameObject, new Vector3(20 - posIndex * scrollIndex, scrollview.transform.localPosition.y, 0), 8);
        }

        private void UpdateUI()
        {
            // HistoryTop is zero-based, hence the +1.
            labelTopRank.text = (UserData.me.player.Arena.TopData.HistoryTop + 1).ToString();
            UpdatePos();
        }
        public void UpdatePos()
        {
            labelCoin.text = UserData.me.player.Arena.Reward.CoinCount.ToString();
            labelDiamond.text = UserData.me.player.Arena.Reward.DiamondCount.ToString();
            // The sort runs before placement, so each entry's position follows its sorted index
            // rather than its table order.
            pItemList.Sort(CompareForRankReward);
            for (int i = 0; i < pItemList.Count; i++)
            {
                pItemList[i].SetZhuangTaiAndPos(i);
            }
        }
        public static int CompareForRankReward(RankRewardItem x, RankRewardItem y)
        {
            // Orders by reward type ascending, so type 0 entries with the claim button come first
            // and type 2 claimed entries last; equal types put the higher Id first.
            int i = DataManager.getArenaData().GetArenaPosRewardType(x._data).CompareTo(DataManager.getArenaData().GetArenaPosRewardType(y._data));
            if (i != 0)
                return i;
            i = (y._data.Id.CompareTo(x._data.Id));
            return i;
        }
    }
}
