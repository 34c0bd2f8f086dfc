/*
 * Shows the arena ranking reward popup from the arena data's historical top record: current
 * position, change, diamonds, and the sum of position and change.
 */
using Common;
using DataMgr;
using Net;
using System.Collections.Generic;
using UI;
using UnityEngine;

namespace UI
{
	public class UiArenaReward : PanelBase
	{

		private UILabel mMaxScore;
		private UILabel mCurScore;
		private UILabel mAddScore;
		private UILabel mDiamond;
		private const PanelID id = PanelID.ArenaRewardPanel;

		// override
		public override string GetResPath()
		{
			return "UiArenaReward.prefab";
		}

		public override PanelID GetPanelID()
		{
			return PanelID.ArenaRewardPanel;
		}


		// override
		protected override void Initimp(List<GameObject> prefabs)
		{
			mMaxScore = PanelTools.FindChild<UILabel> (Root, "ZuiGaoPaiMing");
			mCurScore = PanelTools.FindChild<UILabel> (Root, "LiShiPaiMing");
			mAddScore = PanelTools.Find <UILabel>(Root, "ShangShengMingCi/ShangShengMingCi");
			mDiamond = PanelTools.FindChild<UILabel>(Root, "ZuanShiShu");
			m_clostBtn = PanelTools.FindChild(Root, "Button");

			m_IsCanSetDepth = true;
			SetVisible(false);
		}

		// override
		protected override void onShow()
		{
			// Nothing is filled before Initimp has run. The depth counter is reset and the panel
			// is put on top before the labels are set.
			if (isInit)
			{
				mDepthCount = 0;
                Singleton<GameUIManager>.me.SetTopPanelDepth (Root, 0);
				var hisTop = DataManager.getArenaData().mHisTopData;
				Debuger.Log ("CurPos(" + hisTop.CurPos + "),Diff(" + hisTop.Diff + "),Diamond(" + hisTop.Diamond + ")");
				UpdateUi (hisTop.CurPos, hisTop.Diff, hisTop.Diamond);
			}
		}
        void UpdateUi(int _cur,int _change,int _diamond)
        {
            // The first label shows position plus change, so position 120 with change 30 shows
            // 150; the change label gets a leading space.
            mMaxScore.text = (_cur + _change) + "";
            mCurScore.text = _cur + "";
            mAddScore.text = " " + _change;
            mDiamond.text = _diamond + "";
        }
        // override
		protected override void OnCloseBtnClick(GameObject go)
		{
			SetVisible(false);
		}
		
	}

}
