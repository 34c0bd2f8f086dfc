/*
 * Keeps two visuals in step with one role's state: a one-off lift of the model and a coloured ring
 * under it whose colour tracks the role's Mp, plus the boss effect's visibility. InitPlayLift must
 * run before PlayLiftExpression; until then the play call does nothing. InitCycleMpEffect builds
 * the ring once, and onEvent then refreshes it on each Mp change and hides it on death. Both
 * visuals live on the model object taken in the constructor.
 */
using UnityEngine;
using BattleInterface;

namespace BattleClient
{
    /// <summary>
    /// Lift tween and the Mp ring under one role's feet. The boss effect visibility also follows
    /// the model's visibility.
    /// </summary>
    public class RoleExpressionLogic
    {
        GameObject objModel;
        GameObject objCycleMp;
        GameObject objCycleYellow;
        GameObject objCycleRed;
        ClientRole targetRole;

        public TweenPosition twLiftExpression;
        /// <summary>
        /// Stored by InitPlayLift so that each later PlayLiftExpression rebuilds its endpoints with
        /// the same height.
        /// </summary>
        private float highValue;
        public RoleExpressionLogic(ClientRole role)
        {
            this.targetRole = role;
            // Taken once here; all later tweens and ring parenting use this object, not whatever
            // role.model holds later.
            this.objModel = role.model;
        }

        #region PlayAnimation

        /// <summary>
        /// Endpoints are taken again at play time, so the lift starts from wherever the model
        /// stands now.
        /// </summary>
        public void PlayLiftExpression()
        {
            if (twLiftExpression != null)
            {
                twLiftExpression.from = objModel.transform.position;
                twLiftExpression.to = objModel.transform.position + new Vector3(0, highValue, 0);
                // Rewinding before PlayForward makes a replay start from the bottom of the curve,
                // even if an earlier lift is still running.
                twLiftExpression.ResetToBeginning();
                twLiftExpression.PlayForward();
            }
        }

        /// <summary>
        /// The curve goes 0 to 1 and back to 0, so the model rises by highValue and lands at its
        /// start point. The tween starts disabled until PlayLiftExpression.
        /// </summary>
        public void InitPlayLift(float highValue, float duration)
        {
            twLiftExpression = objModel.AddComponent<TweenPosition>();
            twLiftExpression.animationCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0) });
            twLiftExpression.from = objModel.transform.position;
            twLiftExpression.to = objModel.transform.position + new Vector3(0, highValue, 0);
            twLiftExpression.duration = duration;
            twLiftExpression.style = UITweener.Style.Once;
            twLiftExpression.worldSpace = true;
            twLiftExpression.ResetToBeginning();
            twLiftExpression.enabled = false;

            this.highValue = highValue;
        }
        #endregion


        #region 怒气满状态
        /// <summary>
        /// The ring is built only if the role has a skill at index 2. Without it objCycleMp stays
        /// null, and every later ring update does nothing.
        /// </summary>
        public void InitCycleMpEffect()
        {
            Skill skillCommon = targetRole.GetSkillFromIndex(2);
            //普通攻击处
            if (skillCommon != null)
            {
                objCycleMp =new GameObject();
                objCycleMp.name = "CycleParent";
                objCycleMp.transform.parent = objModel.transform;
                objCycleMp.transform.ResetLocal();

                GameObject _effledRed = Singleton<EffectResMgr>.me.GetEffectResource("Effects/s_buff/", "Buff_NengLiangQuan_Red");
                GameObject _effYelOrange = Singleton<EffectResMgr>.me.GetEffectResource("Effects/s_buff/", "Buff_NengLiangQuan_Orange");

                objCycleRed = GameObject.Instantiate(_effledRed);
                objCycleYellow = GameObject.Instantiate(_effYelOrange);
                objCycleRed.transform.parent = objCycleMp.transform;
                objCycleYellow.transform.parent = objCycleMp.transform;
                objCycleRed.transform.ResetLocal();
                objCycleYellow.transform.ResetLocal();
                // Applies the current Mp at once, so a role that already has 600 Mp or more shows
                // the ring without waiting for an Mp event.
                ChangeBottomCycleMpEffect();
            }

        }

        public void onEvent(BattleEvent evt)
        {
            // The checks read the single eventType, so each event reaches at most one of these
            // branches.
            if (evt.eventType == BattleEventType.RolePropertyChanged)
            {
                BattleEvent_RolePropertyChanged evt_rolePropChange = evt as BattleEvent_RolePropertyChanged;
                if (evt_rolePropChange.property == BattleInterface.RoleProperty.Mp)
                {
                    ChangeBottomCycleMpEffect();
                }
            }

            if (evt.eventType == BattleEventType.RoleDeath)
            {
                if (objCycleMp != null)
                {
                    // Death only hides the ring; a later Mp change can show it again through
                    // ChangeBottomCycleMpEffect.
                    objCycleMp.SetActive(false);
                }
            }

            if (evt.eventType == BattleEventType.RoleMaskChanged)
            {
                BattleEvent_RoleMaskChanged evt_roleMaskChanged = evt as BattleEvent_RoleMaskChanged;

                if (evt_roleMaskChanged.mask == RoleMask.ModelVisible)
                {
                    UpdateBossEffect(this.targetRole);
                }
            }
            else if (evt.eventType == BattleEventType.StepOver)
            {
                // Each StepOver applies the model's current visibility to the boss effect again.
                UpdateBossEffect(this.targetRole);
            }


        }

        public void UpdateBossEffect(ClientRole role)
        {
            // Only boss roles reach the scene call, so for any other role this method does
            // nothing.
            if (role.data.IsBoss)
            {
                bool visible = role.TestMask(RoleMask.ModelVisible);
                BattleClientScene.GetInstance().SetMonsterEffectVisable(role.statioin, visible);
            }
        }

        //更换角色踩的地面环效果
        public void ChangeBottomCycleMpEffect()
        {
            if (objCycleMp == null)
                return;
            // Three bands of Mp: below 600 hides the whole ring, 600 to 799 shows yellow, and 800
            // or more shows red. For example, 750 falls in the yellow band, and 800 shows red with
            // yellow off.
            if (targetRole.data.Mp < 600f)
            {
                objCycleMp.SetActive(false);
            }
            else if (targetRole.data.Mp < 800f)
            {
                SetBottomCycleState(true, false);
            }
            else
            {
                SetBottomCycleState(false, true);
            }
        }

        private void SetBottomCycleState(bool yellow, bool red)
        {
            // The parent is turned back on first, since the below-600 band switches off the parent
            // itself and not its children; each colour child is then set on or off from its flag.
            objCycleMp.SetActive(true);
            objCycleRed.SetActive(red);
            objCycleYellow.SetActive(yellow);
        }
        #endregion
    }
}
