/*
 * Aura buff. On attach it gives the buff named by ReleaseBuffId to every role picked by the data's
 * camp and target rules, as child buffs whose parent is this instance. On detach it asks each such
 * role to drop buffs from this caster and parent. Roles that enter the battle later on the aura's
 * camp also get the child, unless they already carry one with that id. Its onEvent replaces the
 * base one, so trigger-driven ReleaseBuff never runs here.
 */
namespace BattleHost
{
    using BattleInterface;
    class BuffArna : Buff
    {
        public BuffArna(BuffData data, Role caster, Buff casterBuff = null, Role casterroot = null) : base(data, caster, casterBuff, casterroot)
        {
        }
        //绑定到角色身上的回调
        public override void OnAttached(Role suffer)
        {
            base.OnAttached(suffer);
            BuffAttachedReleaseBuffToTargets();
        }
        //从角色移除绑定的回调
        public override void OnDetached(Role suffer)
        {
            base.OnDetached(suffer);
            RemoveBuffWhenRoleDeath();
        }
        #region  被动技能增益buff
        /// <summary>
        /// 光环相关BUFF移除
        /// </summary>
        public bool RemoveBuffWhenRoleDeath()
        {
            // Non-aura data does nothing and returns false; aura data returns true even when no
            // target is found.
            if(data.BuffType == BuffType.Aura)
            {
                var determinCamp = data.TargetCamp;//阵容判定
                var determinTarget = data.Target;//目标判定

                // Targets are picked again at removal, so a role that has left the selection since
                // attach is not visited here.
                var releaseTarget = Camp.SelectTargets(suffer, determinCamp, determinTarget, SkillType.Normal, true);
                if(releaseTarget!= null && releaseTarget.Length>0)
                {
                    foreach (var ele in releaseTarget)
                    {
                        ele.RemoveBuffByCaster(suffer, this);
                    }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// 光环相关BUFF产生
        /// </summary>
        private void BuffAttachedReleaseBuffToTargets()
        {
            if(data.BuffType == BuffType.Aura)
            {
                var determinCamp = data.TargetCamp;//阵容判定
                var determinTarget = data.Target;//目标判定

                var releaseTarget = Camp.SelectTargets(suffer, determinCamp, determinTarget, SkillType.Normal, true);
                if (releaseTarget != null && releaseTarget.Length > 0)
                {
                    foreach (var ele in releaseTarget)
                    {
                        TryAddBuffTo(ele);
                    }
                }
            }
        }

        public Camp GetTargetCamp()
        {
            Camp targetCamp = null;
            // Only Foe and Friend map to a camp; any other value logs an error and returns null.
            if (data.TargetCamp == TargetCamp.Foe)
            {
                targetCamp = suffer.foeCamp;
            }
            else if (data.TargetCamp == TargetCamp.Friend)
            {
                targetCamp = suffer.camp;
            }
            else
            {
                Debuger.LogError("被动技能施加目标错误");
            }
            return targetCamp;
        }
        public void TryAddBuffTo(Role targetRole)
        {
            BuffData otherdata = Table.GetBuffData(data.ReleaseBuffId);
            if (otherdata != null)
            {
                // The child records this aura as casterBuff and suffer as caster; with no
                // casterroot given, its origin becomes the aura's suffer.
                Buff buffNew = BuffFactory.New(otherdata, suffer, this, null);//被动技能产生的BUFF为父buff的子buff
                buffNew.TryAttach(targetRole);
            }
            else
            {
                Debuger.LogError(string.Format("Buff{0} 中找不到对应Buff{1}", data.Id, data.ReleaseBuffId));
            }
        }
        public override void onEvent(BattleEvent evt)
        {
            if(evt.eventType == BattleEventType.RoleEnterBattle)//有角色进入战场
            {
                BattleEvent_RoleEnterBattle ev = evt as BattleEvent_RoleEnterBattle;
                Role comeInRole = ev.role;
                Camp campTarget = GetTargetCamp();
                // The entering role is matched by camp only, without the Target rule used at
                // attach time.
                if (comeInRole.camp == campTarget)//判定是否为光环施加对象
                {
                    // Checking by ReleaseBuffId stops a role that already holds a child from
                    // getting a second one.
                    Buff findbuff = comeInRole.FindBuffById(data.ReleaseBuffId);
                    if (findbuff != null)//目标身上是否有光环赋予buff
                    {
                        return;
                    }
                    else
                    {
                        TryAddBuffTo(comeInRole);//给目标添加新的广华buff
                    }
                }
            }
        }
        #endregion
    }
}
