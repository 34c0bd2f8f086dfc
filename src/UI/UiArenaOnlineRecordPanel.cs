/*
 * Lists the cross-arena battle logs and starts replays from them. The data class stores and sorts
 * mArenaLog before it switches to this panel, and onShow then builds one row per log. Between
 * onShow and onHide the arena data's isCanMove is false. Clicking a row hides every panel and
 * starts a replay battle, and the result callback decides which panel comes next.
 */
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using UnityEngine.UI;
using DataMgr;
using BattleInterface;
using BattleClient;
using EnumType;
using BattleServerCard = BattleClient.BattleServerCard;

namespace UI
{
    public class UiArenaOnlineRecordPanel:PanelBase
    {
        private GameObject mGridParent;
        private GameObject mRecordItem;
        private GameObject mNumberItem;
        private UILabel mRankLabel;
        private UILabel mPowerLabel;
        private UILabel mRivalTimesLabel;

        List<GameObject> mGameObjectList;

        UIScrollView mScrollView;

        private const PanelID id = PanelID.ArenaOnlineRecordPanel;

        #region 虚函数
        public override string GetResPath()
        {
            return "UiArenaRecord.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ArenaOnlineRecordPanel;
        }

        /// <summary>
        /// Prefab slots 1 and 2 are the templates for a log row and for the number item each row
        /// receives. The panel starts hidden until it is switched to.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            mRecordItem = prefabs[1];
            mNumberItem = prefabs[2];

            mGameObjectList = new List<GameObject>();

            mGridParent = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");
            mScrollView = PanelTools.Find<UIScrollView>(Root, "ScrollViewBody/ScrollView");
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
            SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            Game.Ins.BackJumpInitNull();
            SetVisible(false);
        }
        protected override void onShow()
        {
            base.onShow();
            DataManager.getArenaOnlineData().isCanMove = false;
            mDepthCount++;
            // The depth counter is raised before the scroll view's depth is set, and the list is
            // rebuilt on every show.
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(mScrollView.gameObject);

            UpdateGridList();
        }

        /// <summary>
        /// Destroys the rows from the previous build first, so showing the panel again does not
        /// stack duplicates. Each row is placed 100 units below the one before: row 0 at y 0 and
        /// row 3 at y -300. The scroll view is reset after all rows exist.
        /// </summary>
        public void UpdateGridList()
        {
            PanelTools.DestroyGameObject(mGameObjectList);
            mGameObjectList.Clear();

            if (DataManager.getArenaOnlineData().mArenaLog.Logs != null)
            {
                for (int i = 0; i < DataManager.getArenaOnlineData().mArenaLog.Logs.Count; i++)
                {
                    var reocrdGo = PanelTools.AddChild(mGridParent, mRecordItem);
                    mGameObjectList.Add(reocrdGo);
                    reocrdGo.transform.localPosition = new Vector3(0, -i * 100, 0);
                    var item = new ArenaLogItem(reocrdGo,OnClickHandle, DataManager.getArenaOnlineData().mArenaLog.Logs[i], mNumberItem);
                }
            }

            mScrollView.ResetPosition();
        }

        private void OnClickHandle(BattleClient.PVPServerBattleData pvpData)
        {
            PanelManage.me.HideAll();
            // The replay's target cards are saved in the arena data before the battle starts.
            DataManager.getArenaOnlineData().ReplayTarget = pvpData.Target;
            GameData.Ins.mBattleReplay = true;
            BattleClient.BattleStartData battleStartData = new BattleClient.BattleStartData();
            battleStartData.replay = true;
            battleStartData.battleType = BattleType.BattleType_ArenaOnLine;
            battleStartData.pvpData = pvpData;       
            // BattleType is set to 14 on the same pvpData that is passed to StartBattle.
            battleStartData.pvpData.BattleType = 14;
            BattleClient.BattleManageController.Instance.StartBattle(battleStartData, BattleReplayOver);
        }

        /// <summary>
        /// The scene type is set first for every outcome. An interrupted battle closes this panel
        /// through the base handler, and a skipped battle opens nothing. A win shows ArenaWinPanel,
        /// and any other result shows BattleFailPanel.
        /// </summary>
        private void BattleReplayOver(BattleResultData battleResult)
        {
            GameData.Ins.SceneTypeEnum = SceneTypeEnum.Battle_Result_To_ArenaOnlineReplay;
            if (battleResult.battleResultType == BattleResultType.BattleBreak)
            {
                base.OnCloseBtnClick(null);
            }
            else if (battleResult.battleResultType != BattleResultType.BattleSkip)
            {
                if (battleResult.battleResultType == BattleResultType.BattleSucceed)
                {
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaWinPanel, null, true);
                }
                else
                {
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.BattleFailPanel, null, true);
                }
            }
        }
        protected override void onHide()
        {
            base.onHide();
            // Turns isCanMove back on, which onShow had switched off.
            DataManager.getArenaOnlineData().isCanMove = true;
        }

        #endregion
    }
}
