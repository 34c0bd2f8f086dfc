/*
 * Scripts the normal battle-ending sequence on fixed delays set in the constructor. The steps are:
 * hide the UI, move the role, fade to black, then run RoleLeave and SwitchScene at the same delay.
 * SwitchScene destroys the staging objects and arms switchSceneOver. When that fires, SwitchState
 * shuts the battle down, rebuilds the scene and marks the opera ended.
 */
using System;
using UnityEngine;

namespace BattleClient
{
    public class StoryOperaBanchOverNormal : StoryOperaCtrl
    {
        #region Fields

        private readonly TimePoint  timeToHideUi    = new TimePoint();

        #endregion

        #region  Constructors

        public StoryOperaBanchOverNormal(StoryOperaType eType) : base(eType)
        {
            // The delays are 0, 1, 2, 3 and 3; when RoleLeave and SwitchScene come due in one
            // update, RoleLeave runs first because of the check order in OnUpdate.
            timeToHideUi.Reset(0f);
            timeToRoleMove.Reset(1f);
            timeToFadeBlack.Reset(2f);
            timeToRoleLeave.Reset(3f);
            timeToSwitchScene.Reset(3f);
            switchSceneOver.Disable();
        }

        #endregion

        #region  Operations

        public override void OnUpdate()
        {
            if (timeToHideUi.Try()) {
                HideUi();
            }

            if (timeToRoleMove.Try()) {
                RoleMove();
            }

            if (timeToFadeBlack.Try()) {
                FadeBlack();
            }

            if (timeToRoleLeave.Try()) {
                RoleLeave();
            }

            if (timeToSwitchScene.Try()) {
                SwitchScene();
            }

            if (switchSceneOver.Try()) {
                SwitchState();
            }
        }

        private readonly TimePoint    timeToRoleMove  = new TimePoint();
        private readonly TimePoint    timeToFadeBlack = new TimePoint();
        private readonly TimePoint    timeToRoleLeave = new TimePoint();
        private readonly TimePoint    timeToSwitchScene = new TimePoint();
        private readonly Counter      switchSceneOver = new Counter();

        public void RoleMove()
        {
            float fDistance = Vector3.Distance(BattleClientScene.GetInstance().trsRolePos.position, BattleClientScene.GetInstance().trsEndPos.position);
            // The duration grows with distance at a fixed speed of 7 units per second: a 14-unit
            // gap gives 2 seconds.
            float fTime = fDistance / 7f;
            this.RoleMove(fTime, false);
        }

        public void FadeBlack()
        {
            UIMask.GetInstance().BeginShowMask(1.0f, 0f);
        }

        public void SwitchScene()
        {
            Debuger.Log("StoryOperaBanchOverNormal.SwitchScene:");
            LerpTransform l = BattleClientScene.GetInstance().objRoleDefinePos.GetComponent<LerpTransform>();

            if (l)
            {
                UnityEngine.Object.Destroy(l);
            }

            // The monster staging object is destroyed and its reference cleared before
            // OnSwitchOver arms the final step.
            UnityEngine.Object.Destroy(BattleClientScene.GetInstance().objMonsterDefinePos);
            BattleClientScene.GetInstance().objMonsterDefinePos = null;
            OnSwitchOver();
        }

        #region  规范化写法
        public void OnSwitchOver()
        {
            switchSceneOver.Reset(2);
        }

        public void RoleLeave()
        {}

        public void SwitchState()
        {
            Debuger.Log("StoryOperaBanchOverNormal.SwitchState:");
            Singleton<BattleClient>.me.LeaveBattleShutDown();
            UIMask.GetInstance().HideMask(1.0f, 0f);
            BattleClientScene.GetInstance().InitBattleScene(Singleton<BattleClient>.me.currentBattleData.battleType);
            Singleton<BattleClient>.me.InitForBattleWhenLoadSceneOver();
            BattleClientSystem.GetInstance.InitBattleConfigAndUI(false);
            // EndState sets m_bIsEnd last, after the scene, battle state and UI are rebuilt.
            EndState();
        }

        public void EndState()
        {
            m_bIsEnd = true;
        }

        #endregion

        #endregion
    }
}
