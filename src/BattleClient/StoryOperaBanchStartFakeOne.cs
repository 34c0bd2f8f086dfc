/*
 * Scripts the opening of a staged battle as a chain of stories and timed steps. The constructor
 * hides the UI, resets positions, turns the roles by 90, shows the fake mask panel and plays story
 * 99. When that story ends, StartBlackScreen arms the turn step, which plays story 100 and hides
 * the mask. The end of story 100 schedules the move, the monster appearance, the UI return and the
 * state exit, all polled by OnUpdate.
 */
using BattleInterface;
using UI;
using UnityEngine;

namespace BattleClient
{
    public class StoryOperaBanchStartFakeOne : StoryOperaCtrl
    {
        #region  Fields

        private readonly TimePoint  timeToRoleTowardLeft        = new TimePoint();

        #endregion

        #region  Constructors

        public StoryOperaBanchStartFakeOne(StoryOperaType eType) : base(eType)
        {
            // All points are disabled first, so nothing fires until a story callback arms it;
            // fields declared after the constructor are already built here, because field
            // initializers run before the constructor body.
            ReSetAllTimePoint();

            HideUi();
            BattleClientScene.GetInstance().ResetBattlePos();
            RolesRotate(90f);
            UIFakeMaskChange uiBase = PanelManage.me.GetPanel<UIFakeMaskChange>(PanelID.FakeMaskChange);
            uiBase.SetVisible(true);
            ClientPlaystory.PlayFakeBattleStory(99, this.StartBlackScreen);
        }

        private readonly TimePoint  timeToRoleMove              = new TimePoint();
        private readonly TimePoint  timeToMonsterEffectOccur    = new TimePoint();
        private readonly TimePoint  timeToMosterOccur           = new TimePoint();
        private readonly TimePoint  timeToShowUi                = new TimePoint();
        private readonly TimePoint  timeToLeaveState            = new TimePoint();

        #endregion

        #region  Operations

        public override void OnUpdate()
        {
            if (this.timeToRoleTowardLeft.Try()) {
                this.RoleTowardLeftEnd();
            }

            if (this.timeToRoleMove.Try()) {
                this.RoleMove();
            }

            if (this.timeToMonsterEffectOccur.Try()) {
                this.MonsterEffectOccur();
            }

            if (this.timeToMosterOccur.Try()) {
                this.MosterOccur();
            }

            if (timeToShowUi.Try()) {
                this.ShowUIBattle();
            }

            if (timeToLeaveState.Try()) {
                this.LeaveState();
            }
        }

        private void ReSetAllTimePoint()
        {
            timeToRoleTowardLeft.Disable();
            timeToRoleMove.Disable();
            timeToMonsterEffectOccur.Disable();
            timeToMosterOccur.Disable();
            timeToShowUi.Disable();
            timeToLeaveState.Disable();
        }

        private void OnPlayStoryOver()
        {
            Singleton<BattleClient>.me.SetAccelerate(BattleAccelerate.BattleAccelerate_Normal);
            // The delays 0.1, 2, 2.5, 3 and 3.1 set the order: move, effect, monster, UI, leave.
            timeToRoleMove.Reset(0.1f);
            timeToMonsterEffectOccur.Reset(2f);
            timeToMosterOccur.Reset(2.5f);
            timeToShowUi.Reset(3f);
            timeToLeaveState.Reset(3.1f);
        }

        private void RoleMove()
        {
            // Roles turn back from 90 to 0 before the 3-second move, and the camera position is
            // reset alongside.
            RolesRotate(0f);
            RoleMove(3.0f, true);
            BattleClientScene.GetInstance().ResetCameraPosMove();
        }

        private void RoleTowardLeftEnd()
        {
            ClientPlaystory.PlayFakeBattleStory(100, OnPlayStoryOver);
            UIFakeMaskChange uiBase = PanelManage.me.GetPanel<UIFakeMaskChange>(PanelID.FakeMaskChange);
            uiBase.SetVisible(false);
        }

        private void StartBlackScreen()
        {
            timeToRoleTowardLeft.Reset(1f);

            UIFakeMaskChange uiBase = PanelManage.me.GetPanel<UIFakeMaskChange>(PanelID.FakeMaskChange);
            // The turn step is armed before the mask panel starts its change move.
            uiBase.ChangeMoveStart();
        }

        #endregion
    }
}
