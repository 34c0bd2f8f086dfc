/*
 * Shows the arena rules panel with the daily diamond, point and coin rewards, the current rank
 * inside a sentence, and the best historical rank drawn as digit sprites. Initimp caches the
 * labels and hides the panel. Each show rereads the reward and rank data and rebuilds the digit
 * sprites, and the close button only hides the panel.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
using Client.Data;
using DataMgr;

namespace UI
{
	public class UIArenaRule : PanelBase
	{
		/// <summary>
		/// 当前显示的数字gameObject
		/// </summary>
		private List<GameObject> mNumberList;

		/// <summary>
		/// 数字 Spirit
		/// </summary>
		private GameObject mNumberParent;

		/// <summary>
		/// 数字 Spirit pre
		/// </summary>
		private GameObject mNumberItem;

		/// <summary>
		/// 奖励描述
		/// </summary>
		private UILabel mRankRewardDesc;

		/// <summary>
		/// 奖励数量
		/// </summary>
		private UILabel mDiamondLbl;
		private UILabel mpointLbl;
		private UILabel mCoinLbl;

		/// <summary>
		/// 增加排名描述
		/// </summary>
		private UILabel mTxt;

		/// <summary>
		/// 减少排名描述
		/// </summary>
		private UILabel mTxt1;
        private const PanelID id = PanelID.ArenaRulePanel;
        public UIArenaRule()
        {
          
        }

        public override string GetResPath()
        {
            return "UiArenaRule.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.ArenaRulePanel;
        }
        protected override void Initimp(List<UnityEngine.GameObject> prefabs)
        {
            mIsCanEase = true;
            mNumberList = new List<GameObject>();
            mNumberItem = prefabs[1];

            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
            mNumberParent = PanelTools.Find(Root, "ScrollViewBody/ScrollView/PaiMingXinXi");
            mRankRewardDesc = PanelTools.Find<UILabel>(Root, "ScrollViewBody/ScrollView/PaiMingJiangLi");
            mDiamondLbl = PanelTools.Find<UILabel>(Root, "ScrollViewBody/ScrollView/ZuanShiShu");
            mpointLbl = PanelTools.Find<UILabel>(Root, "ScrollViewBody/ScrollView/JiFenShu");
            mCoinLbl = PanelTools.Find<UILabel>(Root, "ScrollViewBody/ScrollView/coin");
            SetVisible(false);
        }

        /// <summary>
        /// Replaces the base close handling, so the close button just hides the panel.
        /// </summary>
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            mDepthCount++;
            GameUIManager.me.SetUIPanelDepth(PanelTools.Find(Root, "ScrollViewBody/ScrollView"));

            mDiamondLbl.text = "x" + DataManager.getArenaData().GetPointReward().DailyDiamond;
            mpointLbl.text = "x" + DataManager.getArenaData().GetPointReward().DailyPoint;
            mCoinLbl.text = "x" + DataManager.getArenaData().GetPointReward().DailyCoin;
            // Position is zero-based, so the sentence shows Position + 1 between the Name87 and
            // Name88 strings.
            mRankRewardDesc.text = StringManager.me.GetById(StringIndex.Name87) + (UserData.me.player.Arena.TopData.Position + 1) + StringManager.me.GetById(StringIndex.Name88);

            // The best historical rank is drawn one digit per sprite: HistoryTop 124 gives "125",
            // so sprites num/num_1, num/num_2 and num/num_5 go at x -90, -59 and -28.
            string numStr = (UserData.me.player.Arena.TopData.HistoryTop + 1).ToString();

            char[] chars = numStr.ToCharArray();
            // Digits from the previous show are destroyed first, so a shorter number leaves none
            // behind.
            PanelTools.DestroyGameObject(mNumberList);
            mNumberList.Clear();
            for (int i = 0; i < chars.Length; i++)
            {
                GameObject go = PanelTools.AddChild(mNumberParent, mNumberItem);
                mNumberList.Add(go);
                go.transform.localPosition = new Vector3(-90 + (31 * i), -6);
                PanelTools.Find<UISprite>(go, "ShuZi").spriteName = "num/num_" + chars[i];
            }
        }
    }
}
