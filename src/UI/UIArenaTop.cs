/*
 * Shows the arena leaderboard. UpdateGridList rebuilds the list from the arena data's Top entries,
 * giving the first three ranks their own prefabs and the rest a shared one. Each row is wrapped in
 * a RankItem that fills in name, head, frame, rank digits, level and power. Clicking a row passes
 * its TopData back to the panel, which asks the arena data for that player's info.
 */
using Client.Data;
using Common;
using DataMgr;
using Net.Data;
using System;
using System.Collections.Generic;
using UI;
using UnityEngine;

namespace UI
{
	public class UIArenaTop : PanelBase
	{

		private GameObject mGridParent;
		private GameObject mGridItem;

		private GameObject mGridFirstItem;
		private GameObject mGridSecondItem;
		private GameObject mGridThirdItem;

		private UILabel mRankLabel;
		private UILabel mPowerLabel;
		private UILabel mRivalTimesLabel;

		private List<GameObject> mGameObjectList;
		private GameObject mNumberItem;
		private UIScrollView mScrollView;

		private const PanelID id = PanelID.ArenaTopPanel;

		public override string GetResPath()
		{
			return "UiArenaRanking.prefab";
		}

		public override PanelID GetPanelID()
		{
			return PanelID.ArenaTopPanel;
		}


		/// <summary>
		/// prefabs must hold at least six entries, since indices 1 to 5 are read here.
		/// </summary>
		protected override void Initimp(List<GameObject> prefabs)
		{
			mGridItem = prefabs[1];
			mNumberItem = prefabs[2];
			mGridFirstItem = prefabs[3];
			mGridSecondItem = prefabs[4];
			mGridThirdItem = prefabs[5];

			mGameObjectList = new List<GameObject>();

			mGridParent = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");
			mScrollView = PanelTools.Find<UIScrollView>(Root, "ScrollViewBody/ScrollView");
			m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
			SetVisible(false);
		}

		// override
		protected override void onShow()
		{
			base.onShow();
			mScrollView.ResetPosition();
			mDepthCount += 1;
			Singleton<GameUIManager>.me.SetUIPanelDepth(PanelTools.Find(Root, "ScrollViewBody/ScrollView"));

		}

		public void UpdateGridList()
		{
			// Rows from the previous call are destroyed first, so calling this again replaces the
			// list instead of appending to it.
			PanelTools.DestroyGameObject(mGameObjectList);
			mGameObjectList.Clear();

			for (int i = 0; i < DataManager.getArenaData().mArenaTopData.Top.Length; i++)
			{
				GameObject item;
				switch (i)
				{
					case 0:
						item = PanelTools.AddChild(mGridParent, mGridFirstItem);
						break;
					case 1:
						item = PanelTools.AddChild(mGridParent, mGridSecondItem);
						break;
					case 2:
						item = PanelTools.AddChild(mGridParent, mGridThirdItem);
						break;
					default:
						item = PanelTools.AddChild(mGridParent, mGridItem);
						break;
				}

				// The name must be set before RankItem is built, because it parses the rank from
				// the characters after the nine-letter prefix otherItem. Row i = 11 becomes
				// otherItem12 and rank 12.
				item.name = "otherItem" + (i + 1);

				mGameObjectList.Add(item);


				item.transform.localPosition = new Vector3(0, -i * 110, 0);
				// FPs is read in step with Top, so it must be at least as long. The RankItem is
				// not stored; the click listener it registers keeps it reachable.
				RankItem itemCondition = new RankItem(item, DataManager.getArenaData().mArenaTopData.Top[i], mNumberItem, DataManager.getArenaData().mArenaTopData.FPs[i]);
				itemCondition.OnClickEventHandle = OnClickHandle;
			}

		}

		private void OnClickHandle(TopData data)
		{
			DataManager.getArenaData().SendPlayerInfoMsg(data.Pid);

		}


	}

	/// <summary>
	/// Fills one leaderboard row from a TopData entry and forwards clicks on the row to
	/// OnClickEventHandle, which must be set before the row is clicked.
	/// </summary>
	internal class RankItem
	{
		public OnClick OnClickEventHandle;

		private GameObject mBaseGo;

		private TopData mTopData;

		public RankItem(GameObject go, TopData topData, GameObject mNumberItem, int fp)
		{
			mBaseGo = go;

			mTopData = topData;


			UIEventListener.Get(mBaseGo).onClick = OnClickHandle;

            // Names are cut at the first '[', so Abc[x] shows Abc; a name without '[' shows in
            // full.
            int dedLen = mTopData.Nick.IndexOf('[');
            if (dedLen != -1)
			    PanelTools.Find<UILabel>(mBaseGo, "MingZi").text = mTopData.Nick.Substring(0, dedLen);
            else
                PanelTools.Find<UILabel>(mBaseGo, "MingZi").text = mTopData.Nick;

            //伙伴头像
            if (mTopData.Head == 1000 && mTopData.Sex == 0) //若是探女
            {
                PanelTools.Find<UISprite>(mBaseGo, "TouXiangXinXi/TouXiang").spriteName = "C0000_nv";
            }
            else
            {
                ParameterDef.SetHeadAtlasAndIcon(PanelTools.Find<UISprite>(mBaseGo, "TouXiangXinXi/TouXiang"), Singleton<UserData>.me.GetHeadPort(mTopData.Head));
            }

			PanelTools.Find<UISprite>(mBaseGo, "TouXiangXinXi/TouXiangKuang").spriteName = Singleton<UserData>.me.GetFrameHead(mTopData.Frame);

            int index = int.Parse(go.name.Substring(9));
            GameObject mantissa = PanelTools.FindChild(go, "MingCi");

            // Ranks 1 to 3 keep the look of their own prefabs. From rank 4, two digit sprites are
            // set: rank 47 gives tens 4 and units 7, rank 5 hides the tens digit, and rank 123
            // shows only 2 and 3.
            if (index > 3)
            {
                int gewei = index % 10;
                int shiwei = (index % 100) / 10;
                Transform gewei_obj = mantissa.transform.GetChild(1);
                Transform shiwei_obj = mantissa.transform.GetChild(0);
                gewei_obj.GetComponent<UISprite>().spriteName = "num/num_" + gewei;
                shiwei_obj.GetComponent<UISprite>().spriteName = "num/num_" + shiwei;
                gewei_obj.gameObject.SetActive(true);
                if (shiwei == 0)
                {

                    shiwei_obj.gameObject.SetActive(false);

                }
                else
                {
                    shiwei_obj.gameObject.SetActive(true);
                }

            }

			PanelTools.Find<UILabel>(mBaseGo, "DengJi/DengJi").text = mTopData.Level.ToString();
			PanelTools.Find<UILabel>(mBaseGo, "ZhanLi").text = UserData.getPowerStr(fp);
		}

		private void OnClickHandle(GameObject go)
		{
			OnClickEventHandle(mTopData);
		}

		public delegate void OnClick(TopData data);
	}

}
