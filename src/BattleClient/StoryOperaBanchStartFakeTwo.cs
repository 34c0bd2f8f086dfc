/*
 * Scripts a staged battle opening in which roles[1] runs to its player station over ROLE_MOVE_TIME
 * seconds while the monster appears near the end. The constructor starts the run and arms the end,
 * effect and monster points. RoleMoveEnd then arms the UI and leave points. OnUpdate fires these
 * to refresh the role icons, show the battle UI and leave the state.
 */
using BattleInterface;
using UI;
using UnityEngine;

namespace BattleClient
{
    public class StoryOperaBanchStartFakeTwo : StoryOperaCtrl
    {
        #region  Fields

        private const float ROLE_MOVE_TIME = 4f;

        private readonly ClientRole       roleSel;
        private readonly TimePoint        timeToRoleMoveEnd       = new TimePoint();
        private readonly Vector3          vec3StartRolePos;
        private readonly TimePoint        timeToMonsterEffectOccur= new TimePoint();
        private readonly TimePoint        timeToMosterOccur       = new TimePoint();
        private readonly TimePoint        timeToShowUi            = new TimePoint();
        private readonly TimePoint        timeToLeaveState        = new TimePoint();

        #endregion

        #region  Constructors

        public StoryOperaBanchStartFakeTwo(StoryOperaType eType) : base(eType)
        {
            roleSel = Singleton<BattleClient>.me.roles[1];
            // The position is read before ResetBattlePos, and SelRoleMove puts the model back
            // there, so the run starts from where the role stood.
            vec3StartRolePos = roleSel.model.transform.position;

            HideUi();

            BattleClientScene.GetInstance().ResetBattlePos();
            SelRoleMove();

            Singleton<BattleClient>.me.SetAccelerate(BattleAccelerate.BattleAccelerate_Normal);
            timeToRoleMoveEnd.Reset(ROLE_MOVE_TIME);

            timeToMonsterEffectOccur.Reset(ROLE_MOVE_TIME - 2.0f);
            // With ROLE_MOVE_TIME at 4, the effect is armed at 2 and the monster at 2.5, both
            // inside the run.
            timeToMosterOccur.Reset(ROLE_MOVE_TIME - 1.5f);//最后1.5秒 怪物跳下
            
            // Only the UI and leave points are disabled, so the three points armed above stay
            // armed.
            ReSetAllTimePoint();
        }

        #endregion

        #region  Operations

        public override void OnUpdate()
        {
            if (timeToRoleMoveEnd.Try()) {
                RoleMoveEnd();
            }

            if (timeToMonsterEffectOccur.Try()) {
                MonsterEffectOccur();
            }

            if (timeToMosterOccur.Try()) {
                MosterOccur();
            }

            if (timeToShowUi.Try()) {
                // The role icons on the battle panel are refreshed from the current battle data
                // before the battle UI is shown.
                PanelManage.me.GetPanel<UIBelvaVexClient>(PanelID.BattlePanelClient).UpdateBelvaVexRolesIcon(Singleton<BattleClient>.me.currentBattleData);
                ShowUIBattle();
            }

            if (timeToLeaveState.Try()) {
                LeaveState();
            }
        }

        private void ReSetAllTimePoint()
        {
            timeToShowUi.Disable();
            timeToLeaveState.Disable();
        }

        private void SelRoleMove()
        {
            roleSel.AddPlayAnim("run", ROLE_MOVE_TIME, 0);
            RoleReset.Begin(roleSel, 0, false);

            roleSel.model.transform.position = vec3StartRolePos;

            Transform trEndPos = BattleClientScene.GetInstance().GetRoleTransform(Stations.PlayerIndex1);

            TweenPosition twpos = roleSel.model.AddComponent<TweenPosition>();
            twpos.from = vec3StartRolePos;
            twpos.to = trEndPos.position;
            twpos.duration = ROLE_MOVE_TIME;
            twpos.worldSpace = true;
            twpos.ignoreTimeScale = false;

            BattleClientScene.GetInstance().ResetCameraPosMove();
            BattleClientScene.GetInstance().ChangeFakeStationsTranform();
        }

        private void RoleMoveEnd()
        {
            float fTimeDelta = ROLE_MOVE_TIME - 1.5f;
            // fTimeDelta is 2.5, so the UI point gets 2.6 and the leave point 3.0.
            timeToShowUi.Reset(0.1f + fTimeDelta);
            timeToLeaveState.Reset(0.5f + fTimeDelta);
        }

        #endregion
    }
}
