/*
 * Shows the player's arena battle logs as a scrolling list and replays a battle when a row is
 * clicked. Initimp caches the row and digit templates and the scroll view, then hides the panel.
 * Each show raises the scroll view's depth and rebuilds the rows from
 * DataManager.getArenaData().mArenaLog. Each row is an ArenaLogItem that calls OnClickHandle with
 * its battle data. That method hides all panels and starts a replay with BattleReplayOver as its
 * callback, which picks the panel to return to from the result.
 */
using System.Collections.Generic;
using BattleClient;
using Client.Data;
using Common;
using DataMgr;
using UnityEngine;
using UI;
using EnumType;

namespace UI
{
	/// <summary>
	/// List of arena battle logs; clicking one replays that battle.
	/// </summary>
	public class UIArenaRecord : PanelBase
	{
		/// <summary>
		/// UiGridArenaList
		/// </summary>
		private GameObject mGridParent;

		/// <summary>
		/// ArenaLog pre
		/// </summary>
		private GameObject mRecordItem;

		/// <summary>
		/// 数字 Spirit pre
		/// </summary>
		private GameObject mNumberItem;

		/// <summary>
		/// 前3显示排名
		/// </summary>
		private UILabel mRankLabel;

		/// <summary>
		/// 前3显示战力
		/// </summary>
		private UILabel mPowerLabel;

		/// <summary>
		/// 前3显示挑战次数
		/// </summary>
		private UILabel mRivalTimesLabel;

		/// <summary>
		/// Rows built by the last UpdateGridList, kept so the next call can destroy them.
		/// </summary>
		private List<GameObject> mGameObjectList;
        private UIScrollView mScrollView;

        private const PanelID id = PanelID.ArenaRecordPanel;
        public UIArenaRecord()
        {
           
        }
        public override string GetResPath()
        {
            return "UiArenaRecord.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.ArenaRecordPanel;
        }
        protected override void Initimp(List<UnityEngine.GameObject> prefabs)
        {
            mRecordItem = prefabs[1];
            // The digit template is only handed on to each ArenaLogItem.
            mNumberItem = prefabs[2];

            mGameObjectList = new List<GameObject>();

            mGridParent = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");
            mScrollView = PanelTools.Find<UIScrollView>(Root, "ScrollViewBody/ScrollView");
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");

            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            mDepthCount++;
            GameUIManager.me.SetUIPanelDepth(mScrollView.gameObject);
            // Rebuilt on every show, so the list reflects the log data held at that moment.
            UpdateGridList();
        }

        /// <summary>
        /// 更新面板信息
        /// </summary>
        public void UpdateGridList()
        {
            // Old rows are destroyed first, so refreshing never duplicates them.
            PanelTools.DestroyGameObject(mGameObjectList);
            mGameObjectList.Clear();

            if (DataManager.getArenaData().mArenaLog.Logs != null)
            {
                for (int i = 0; i < DataManager.getArenaData().mArenaLog.Logs.Count; i++)
                {
                    GameObject go = PanelTools.AddChild(mGridParent, mRecordItem);
                    mGameObjectList.Add(go);
                    // Rows are laid out 100 pixels apart going down; a null Logs list leaves the
                    // list empty.
                    go.transform.localPosition = new Vector3(0, -i * 100);
                    // Only the row object is kept in mGameObjectList; the row gets OnClickHandle
                    // as its click callback and mNumberItem for its digits.
                    new ArenaLogItem(go, OnClickHandle, DataManager.getArenaData().mArenaLog.Logs[i], mNumberItem);
                }
            }
            // Runs after the rows are added so the scroll view measures the new content, and also
            // runs when the list is empty.
            mScrollView.ResetPosition();
            
        }

        /// <summary>
        /// 竞技场PVP战报播放
        /// </summary>
        private void OnClickHandle(PVPServerBattleData pvpData)
        {
            // All panels are hidden before the battle starts, this one included.
            PanelManage.me.HideAll();

            // ReplayTarget is taken from the clicked log's Target before the battle starts.
            DataManager.getArenaData().ReplayTarget = pvpData.Target;

            GameData.Ins.mBattleReplay = true;

            BattleStartData battleStartData = new BattleStartData();
            battleStartData.replay = true;
            battleStartData.battleType = BattleInterface.BattleType.BattleType_Arena;
            battleStartData.pvpData = pvpData;
            //玩家与玩家PVP战斗模式
            battleStartData.pvpData.BattleType = 2;
            BattleManageController.Instance.StartBattle(battleStartData, BattleReplayOver);
            // Sent right after StartBattle returns, not when the replay ends.
            DataManager.getArenaData().SendReadlog();
        }
        /// <summary>
        /// 回放完成处理
        /// </summary>
        private void BattleReplayOver(BattleResultData battleResult)
        {
            // Set before any branch so the scene knows it is returning from a replay.
            GameData.Ins.SceneTypeEnum = EnumType.SceneTypeEnum.Battle_Result_To_ArenaReplay;
            // BattleBreak closes this panel and switches back to the record panel. BattleSkip does
            // nothing beyond setting the scene type. A win opens ArenaWinPanel, and any other
            // result opens BattleFailPanel.
            if (battleResult.battleResultType == BattleResultType.BattleBreak)
			{
                base.OnCloseBtnClick(null);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaRecordPanel, null, true);
			} 
			else if(battleResult.battleResultType == BattleResultType.BattleSkip)
			{
			} 
			else if (battleResult.battleResultType == BattleResultType.BattleSucceed) 
			{
				Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaWinPanel, null, true);
			} 
			else 
			{
				Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.BattleFailPanel, null, true);
			}
        }
    }
}
