/*
 * Models one status effect on a role. It is built from a BuffData row and attached to a target
 * through TryAttach, then driven by the role's step and event callbacks. On attach, ApplyFirst
 * applies the fixed and immediate property changes, plus the percentage changes tied to the status
 * type. Each step, onStep counts toward a tick that applies the continuous changes and finally
 * removes the buff. BuffDestroy undoes the fixed additions on detach. Events pass through the
 * Trigger, and a successful roll spawns a follow-up buff on chosen targets, either at once or
 * queued for the step-over phase.
 */
namespace BattleHost
{
    using RoleProperty = BattleInterface.RoleProperty;
    using BattleInterface;
    using System;

    internal class Buff : EventReceiver
    {
        /// <summary>
        /// Unique id taken from the shared BuffFactory counter; it is also sent with OutBuffTrigger
        /// messages.
        /// </summary>
        public int uid;
        public BuffData data;
        /// <summary>
        /// Ticks still remaining; onStep decrements it once per tick and removes the buff when it
        /// is zero or below.
        /// </summary>
        public int step;
        /// <summary>
        /// Steps counted toward the next tick; a tick fires when it reaches 18, and a negative
        /// start value delays the first tick.
        /// </summary>
        public int smallStep;//小步数
        public Role suffer;
        public Role caster;
        /// <summary>
        /// Role credited as the origin in property-change reasons. It falls back to caster and is
        /// passed on to every buff that ReleaseBuff creates, so a chain of released buffs keeps
        /// reporting the first source.
        /// </summary>
        public Role casterroot;
        /// <summary>
        /// Parent buff, set when BuffArna.TryAddBuffTo creates a child; ReleaseBuff passes null
        /// here.
        /// </summary>
        public Buff casterBuff;
        public BuffType buffType;
        public BuffStatusType type;
        public Trigger trigger;
        /// <summary>
        /// Per-property record of the percentage-based deltas written by ApplyEffectOthers, indexed
        /// by the RoleProperty value.
        /// </summary>
        public long[] buffPercentValueChange = new long[17];

        public Buff(BuffData data, Role caster, Buff casterBuff = null,Role casterroot = null)
        {
            // Pre-increment, so the counter itself holds the last id handed out.
            this.uid = ++Singleton<BuffFactory>.me.uidCounter;
            this.data = data;
            this.caster = caster;
            this.casterBuff = casterBuff;
            this.step = data.Step;
            this.type = data.Type;
            this.buffType = data.BuffType;
            this.trigger = Trigger.New(data.Trigger, this, string.Empty);
            // Example: with RoundDelay 2 the counter starts at -2, so onStep must run 20 times
            // before the first tick instead of 18.
            this.smallStep = -data.RoundDelay;
            if(casterroot != null)
            {
                this.casterroot = casterroot;
            }else
            {
                this.casterroot = caster;
            }
            //发动后下一回合开始前
            if (data.Type == BuffStatusType.BiBao)
            {
                // Forced to -1 regardless of RoundDelay, so the first BiBao tick comes after 19
                // steps.
                smallStep = -1;
            }
        }

        /// <summary>
        /// Virtual so subclasses can add limits on top of these checks, as Buff_BingheFlag does
        /// with its stack cap. Returning false leaves the buff unattached and suffer unset.
        /// </summary>
        public virtual bool CanAttach(Role suffer)
        {
            //死亡的角色无法被赋Buff
            if (!suffer.isAlive)
                return false;
            //免控：以上所有的单体Buff不会生效
            if(suffer.HasBuffOfType(BuffStatusType.MianKong))
            {
                // While MianKong is present, any of these control types is refused and a
                // MianKongTrigger message is queued for the suffer; other types fall through to
                // the next check.
                if (type == BuffStatusType.Stagger || type == BuffStatusType.Frozen || type == BuffStatusType.Lifting ||
                    type == BuffStatusType.BianYang || type == BuffStatusType.ShiHua ||
                    type == BuffStatusType.JinGu || type == BuffStatusType.Shufu || type == BuffStatusType.DingShen ||
                    type == BuffStatusType.Silent)
                {
                    OutBattleMessage message = new OutBattleMessage(SpecialMessageType.MianKongTrigger);
                    message.roleIndex = suffer.roleIndex;
                    Singleton<ResultQueue>.me.PushOutBase(message);
                    return false;
                }
            }
            //神气下变羊免疫
            if (suffer.HasBuffOfType(BuffStatusType.BianShenQiShi))
            {
                // BianYang is refused silently, with no message, while the role holds a
                // BianShenQiShi-type buff.
                if(type == BuffStatusType.BianYang)
                {
                    return false;
                }
            }
            return true;
        }

        public bool TryAttach(Role suffer)
        {
            if (!CanAttach(suffer))
                return false;

            // suffer is assigned before AddBuff because ApplyFirst, ApplyEffect and
            // ApplyEffectOthers all read it.
            this.suffer = suffer;
            suffer.AddBuff(this);
            return true;
        }

        /// <summary>
        /// Attach hook; the base applies the attach-time effects, and most overrides call it before
        /// their own work.
        /// </summary>
        public virtual void OnAttached(Role suffer)
        {
            //如果 Buff 在被赋予时，会产生“一开始就立即产生影响”的效果，那么可以将其提取为 Buff 的一个public属性。
            ApplyFirst();
        }

        /// <summary>
        /// Detach hook; the base reverses the fixed additions through BuffDestroy.
        /// </summary>
        public virtual void OnDetached(Role suffer)
        {
            //判断buff是否消失
            BuffDestroy();
        }

        // 如果delay为true，则延迟到step over阶段执行附加BUFF操作
        public void ReleaseBuff(bool delay = false)
        {
            //0.判断是否有可释放的buffid
            if (data.ReleaseBuffId == 0)
                return;
            //1.选出受施放者
            Role[] targets = Camp.SelectTargets(suffer, data.TargetCamp, data.Target, SkillType.Normal, true);
            // Targets are chosen from the suffer's side using the data's camp and target rules. A
            // null result ends the release, and an empty array sends no message and attaches
            // nothing.
            if (targets == null)
                return;
            //2.通知界面被动技能开始
            if(targets.Length>0)
            {
                // One trigger message per release, tagged with this buff's id and uid.
                OutBuffTrigger outBuffTrigger = new OutBuffTrigger();
                outBuffTrigger.roleIndex = suffer.roleIndex;
                outBuffTrigger.time = Singleton<Battle>.me.timer;
                outBuffTrigger.buffid = data.Id;
                outBuffTrigger.uid = uid;
                Singleton<ResultQueue>.me.PushOutBase(outBuffTrigger);
            }
          
            //3.赋以新的Buff
            for (int k = 0; k < targets.Length; k++)
            {
                if (targets[k] == null)
                    continue;
                // Looked up per target; a missing row skips that target rather than ending the
                // loop.
                BuffData otherdata = Table.GetBuffData(data.ReleaseBuffId);
                if (otherdata == null)
                    continue;

              
                // The new buff's caster is this buff's suffer and it has no parent buff;
                // casterroot carries over so the origin is kept.
                Buff buffNew = BuffFactory.New(otherdata, this.suffer, null,this.casterroot);
                if (!delay)
                {
                    buffNew.TryAttach(targets[k]);
                }
                else
                {
                    // Deferred attach: the buff is queued to attach in the StepOver phase instead
                    // of during the current event. onEvent takes this path for every event except
                    // RoleShot.
                    Singleton<ExecQueue>.me.PushTail(new AttachBuffToTarget(MatchingTime.StepOver, buffNew, targets[k]));
                }
            }
        }

        /// <summary>
        /// Applies effect slot 1 scaled by factor. BuffDestroy passes -1 to reverse the attach,
        /// e.g. +500 on attach and -500 on removal.
        /// </summary>
        private void ApplyEffect1(int factor = 1)
        {
            ApplyEffect(data.EffectProperty1, data.EffectValue1 * factor);
        }

        private void ApplyEffect2(int factor = 1)
        {
            ApplyEffect(data.EffectProperty2, data.EffectValue2 * factor);
        }


        //这部分添加特殊Buffstatus类型的效果
        private void ApplyEffectOthers()
        {
            // Each status type changes fixed shares of the suffer's original stats, computed as
            // value * share / 10000 with truncation, and stores the same delta. Example: BianYang
            // with an original Dpp of 1000 gives -300, and with 1005 it gives -301.
            if(type == BuffStatusType.BianYang)
            {
                ApplyEffect(RoleProperty.Dpp, -suffer.originaldata.Dpp * 3000 / 10000);
                buffPercentValueChange[(int)RoleProperty.Dpp] = -suffer.originaldata.Dpp * 3000 / 10000;
                ApplyEffect(RoleProperty.Dmp, -suffer.originaldata.Dmp * 3000 / 10000);
                buffPercentValueChange[(int)RoleProperty.Dmp] = -suffer.originaldata.Dmp * 3000 / 10000;
            }
            // ShiHua lowers Dpp by half and raises Dmp by half; Frozen below is the mirror,
            // raising Dpp and lowering Dmp.
            if (type == BuffStatusType.ShiHua)
            {
                ApplyEffect(RoleProperty.Dpp, -suffer.originaldata.Dpp * 5000 / 10000);
                buffPercentValueChange[(int)RoleProperty.Dpp] = -suffer.originaldata.Dpp * 5000 / 10000;
                ApplyEffect(RoleProperty.Dmp, suffer.originaldata.Dmp * 5000 / 10000);
                buffPercentValueChange[(int)RoleProperty.Dmp] = suffer.originaldata.Dmp * 5000 / 10000;
            }
            if (type == BuffStatusType.BiBao)
            {
                ApplyEffect(RoleProperty.Dpp, -suffer.originaldata.Dpp * 1000 / 10000);
                buffPercentValueChange[(int)RoleProperty.Dpp] = -suffer.originaldata.Dpp * 1000 / 10000;
                ApplyEffect(RoleProperty.Dmp, -suffer.originaldata.Dmp * 1000 / 10000);
                buffPercentValueChange[(int)RoleProperty.Dmp] = -suffer.originaldata.Dmp * 1000 / 10000;
            }
            if(type == BuffStatusType.Shufu)
            {
                ApplyEffect(RoleProperty.Dtp, -suffer.data.Dtp);
                buffPercentValueChange[(int)RoleProperty.Dtp] = -suffer.originaldata.Dtp;
            }
            if (type == BuffStatusType.Frozen)
            {
                ApplyEffect(RoleProperty.Dpp, suffer.originaldata.Dpp * 5000 / 10000);
                buffPercentValueChange[(int)RoleProperty.Dpp] = suffer.originaldata.Dpp * 5000 / 10000;
                ApplyEffect(RoleProperty.Dmp, -suffer.originaldata.Dmp * 5000 / 10000);
                buffPercentValueChange[(int)RoleProperty.Dmp] = -suffer.originaldata.Dmp * 5000 / 10000;
            }
            if (type == BuffStatusType.DingShen)
            {
                ApplyEffect(RoleProperty.Dcp, -suffer.originaldata.Dcp * 5000 / 10000);
                buffPercentValueChange[(int)RoleProperty.Dcp] = -suffer.originaldata.Dcp * 5000 / 10000;
            }
            if (type == BuffStatusType.DefenseUpTwenty)
            {
                ApplyEffect(RoleProperty.Dpp, suffer.originaldata.Dpp * 2000 / 10000);
                buffPercentValueChange[(int)RoleProperty.Dpp] = suffer.originaldata.Dpp * 2000 / 10000;
            }
        }

        /// <summary>
        /// Routes every buff-driven property change through the suffer's TryChangePropertity. Hp
        /// loss is dropped when the suffer is judged invincible, and Mp gain is dropped when the
        /// suffer cannot recover Mp; otherwise the value goes through the adjustments below.
        /// </summary>
        public void ApplyEffect(RoleProperty property, long changeValue)
        {
            bool adding = true;

            if (property == RoleProperty.Hp && changeValue < 0)
            {
                bool immune = Settlement.InvincibleImmuneJudgement(suffer);
                if (immune)
                {
                    adding = false;
                }
            }

            if (property == RoleProperty.Mp && !suffer.CanRecoveryMp() && changeValue > 0)
            {
                adding = false;
            }

            if (adding)
            {
                // BUFF导致的扣血，如果存在嘲讽BUFF，则加倍
                if (property == RoleProperty.Hp && suffer.HasBuffOfType(BuffStatusType.BuffDamageDouble))
                {
                    // Example: a -200 Hp change becomes -400 before the tiredness check.
                    changeValue *= 2;
                }

                //邪神之力后 血量下降两倍
                changeValue = Singleton<Battle>.me.CheckBattleTired(property, changeValue);
                // The tiredness check runs after the doubling, so it receives the doubled value.
                // The reason records ChangeByBuff, the status type and casterroot's role index.
                suffer.TryChangePropertity(property, changeValue, new ReasonForRolePropertityChange(ChangePropertyByWayType.ChangeByBuff, type, casterroot.roleIndex));
            }
        }

        /// <summary>
        /// Only AddFixedValue effects are reversed; ImmediateFixedValue and ContinuesAddFixedValue
        /// changes stay after removal.
        /// </summary>
        public virtual void BuffDestroy()
        {
            if (data.EffectType1 == BufferEffectType.AddFixedValue)
            {
                ApplyEffect1(-1);
            }
            if (data.EffectType2 == BufferEffectType.AddFixedValue)
            {
                ApplyEffect2(-1);
            }
        }

        /// <summary>
        /// Example with Step 2 and RoundDelay 0: ticks fire on the 18th and 36th calls, step drops
        /// to 1 and then 0, and the second tick removes the buff.
        /// </summary>
        public virtual void onStep()
        {
            smallStep++;
            // A buff whose step is already zero or less is removed at the start of the step, which
            // covers data with Step 0.
            if (step <= 0)
            {
                suffer.RemoveBuff(this);
            }
            if (smallStep >= 18)
            {
                ApplyBuffEffect();
                // Reset to 0 rather than to -RoundDelay, so the delay applies only before the
                // first tick.
                smallStep = 0;
                step--;
                if (step <= 0)
                {
                    suffer.RemoveBuff(this);
                }
            }
        }

        /// <summary>
        /// Attach-time effects: the fixed and immediate values of both slots, then the status-type
        /// percentage changes when the type is not None.
        /// </summary>
        public virtual void ApplyFirst()
        {
            if (data.EffectType1 == BufferEffectType.AddFixedValue || data.EffectType1 == BufferEffectType.ImmediateFixedValue)
            {
                ApplyEffect1();
            }
            if (data.EffectType2 == BufferEffectType.AddFixedValue || data.EffectType2 == BufferEffectType.ImmediateFixedValue)
            {
                ApplyEffect2();
            }
            if(type != BuffStatusType.None)
            {
                ApplyEffectOthers();
            }
        }

        /// <summary>
        /// Per-tick effects, called from onStep: only the continuous slots are applied.
        /// </summary>
        public void ApplyBuffEffect() 
        {
            if (data.EffectType1 == BufferEffectType.ContinuesAddFixedValue)
            {
                ApplyEffect1();
            }
            if (data.EffectType2 == BufferEffectType.ContinuesAddFixedValue)
            {
                ApplyEffect2();
            }
        }

        /// <summary>
        /// The trigger must match and the BuffComeProb roll must hit before ReleaseBuff runs.
        /// </summary>
        public virtual void onEvent(BattleEvent evt)
        {
            if (trigger != null && trigger.Try(evt, this))
            {
                if (Singleton<RandomHelper>.me.IsRandomHit((int)data.BuffComeProb))
                {
                    // Only a RoleShot event attaches at once; other events defer to step over.
                    bool delay = evt.eventType != BattleEventType.RoleShot;
                    // 洗魂击杀怪物时不立即执行分裂buff
                    if (trigger.type == TriggerType.NvDiShiHua) delay = false;
                    ReleaseBuff(delay);
                }
            }
        }
    }
}
