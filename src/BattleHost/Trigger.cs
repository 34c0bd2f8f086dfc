/*
 * Turns a buff's trigger type into an object that decides, event by event, whether that buff
 * should fire. New rejects TriggerType.None, asks CreateTrigger for the subclass that matches the
 * type, and stores the owning buff on the result; a type with no case in the switch yields null.
 * Each subclass overrides Try. It first matches the event's eventType, then casts the event with
 * as, so an event of the wrong class simply fails, and then compares a role carried by the event
 * against buff.suffer. Some subclasses remember the battle step in which they last fired, one
 * relies on a random roll, and one reads the bearer's HP after a loss.
 */
using System;
using BattleInterface;

namespace BattleHost
{
    using RoleProperty = BattleInterface.RoleProperty;
    /// <summary>
    /// 激发的基类
    /// </summary>
    class Trigger
    {
        /// <summary>
        /// Set once, through the base constructor, to the value each subclass passes in.
        /// </summary>
        public TriggerType type;                                  // 激发类型
        /// <summary>
        /// The owning buff, assigned by New after creation; calling CreateTrigger on its own leaves
        /// this null. The Try overrides compare against the buff passed in as an argument, not
        /// against this field.
        /// </summary>
        public Buff buff;                                         // 激发的buff


        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="type"></param>
        public Trigger(TriggerType type)
        {
            this.type = type;
        }

        /// <summary>
        /// 判断是否触发
        /// </summary>
        /// <param name="evt"></param>
        /// <param name="buff"></param>
        /// <returns></returns>
        virtual public bool Try(BattleEvent evt, Buff buff)
        {
            // The base version never fires, so a plain Trigger is inert; every class that
            // CreateTrigger can return overrides this method.
            return false;
        }

        /// <summary>
        /// 创建一个激发对象
        /// </summary>
        /// <param name="type"></param>
        /// <param name="buff"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        static public Trigger New(TriggerType type, Buff buff, string param)
        {
            // None means the buff has no trigger, so nothing is created and the caller gets null.
            if (type == TriggerType.None) return null;
            Trigger trigger = CreateTrigger(type);
            // A type without a case in CreateTrigger also yields null, so callers must handle null
            // both for None and for unmapped types.
            if (trigger == null) return null;

            // Every call builds a fresh instance, so per-instance state such as a remembered step
            // is never shared between buffs created through New.
            trigger.buff = buff;
            return trigger;
        }

        /// <summary>
        /// 创建激发对象
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        static public Trigger CreateTrigger(TriggerType type)
        {
            // Stays null for any TriggerType not listed below, None included, and New passes that
            // null back to its caller.
            Trigger t = null;
            switch (type)
            {
                case TriggerType.BeDamage:      // 被伤害
                    t = new Trigger_BeDamage(); break;
                case TriggerType.BeHit:      // 被击中
                    t = new Trigger_BeHit(); break;
                case TriggerType.Dead:          // 死亡
                    t = new Trigger_Dead(); break;
                case TriggerType.BuffAttached: // buff挂载
                    t = new Trigger_BuffAttached(); break;
                case TriggerType.BuffDetached: // buff卸载
                    t = new Trigger_BuffDetached(); break;
                case TriggerType.OnDodged:  // 闪避
                    t = new Trigger_OnDodged(); break;
                case TriggerType.OnStaggered://眩晕
                    t = new Trigger_OnStaggered(); break;
                case TriggerType.OnSelfStepStart:
                    t = new Trigger_OnSelfStepStart(); break;       // 本角色下一次出手
                case TriggerType.CallRoleDeath:
                    t = new Trigger_CallRoleDeath(); break;         // 召唤怪死亡
                case TriggerType.NvDiShiHua:
                    t = new Trigger_NvDiShiHua(); break;
                case TriggerType.Crit:
                    t = new Trigger_Crit(); break;
                case TriggerType.BeCrit:
                    t = new Trigger_BeCrit(); break;
                case TriggerType.SelfCampDeath:
                    t = new Trigger_SelfCampDeath(); break;
                case TriggerType.SelfNormalSkill:
                    t = new Trigger_SelfNormalSkill(); break;
                case TriggerType.SelfNormalSkillEnd:
                    t = new Trigger_SelfNormalSkillEnd(); break;
                case TriggerType.SelfSmallSkill:
                    t = new Trigger_SelfSmallSkill(); break;
                case TriggerType.SelfBigSkill:
                    t = new Trigger_SelfBigSkill(); break;
                // The enum value HpUnder40Per maps to a class whose name adds Self; the check
                // reads the bearer's own HP.
                case TriggerType.HpUnder40Per:
                    t = new Trigger_SelfHpUnder40Per(); break;
            }
            return t;
        }
    }

    #region 激发

    /// <summary>
    /// 被攻击
    /// </summary>
    class Trigger_BeDamage : Trigger
    {
        /// <summary>
        /// The battle step in which this trigger last fired. It starts at 0 and is compared with
        /// Singleton&lt;Battle&gt;.me.step so the trigger fires at most once per step.
        /// </summary>
        private int trigger_step;

        public Trigger_BeDamage() : base(TriggerType.BeDamage)
        {

        }

        override public bool Try(BattleEvent evt, Buff buff)
        {
            // Only damage events aimed at the buff's own bearer count. The as cast gives null if
            // the object is not a BattleEvent_RoleBeDamage despite its type tag, and that also
            // returns false.
            if (evt.eventType == BattleEventType.RoleBeDamage)
            {
                BattleEvent_RoleBeDamage temp = evt as BattleEvent_RoleBeDamage;
                if (temp != null
                    && temp.role == buff.suffer)
                {
                    // Several damage events within one step fire the buff only once. With three
                    // hits in step 5, the first returns true and records 5, the other two return
                    // false, and the first hit in step 6 fires again.
                    if (trigger_step == Singleton<Battle>.me.step)
                        return false;

                    // The step is recorded before returning true, so the rest of this step is
                    // suppressed even if the buff's effect raises more damage events.
                    trigger_step = Singleton<Battle>.me.step;
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 被击中
    /// </summary>
    class Trigger_BeHit : Trigger
    {

        public Trigger_BeHit() : base(TriggerType.BeHit)
        {
        }

        override public bool Try(BattleEvent evt, Buff buff)
        {
            if (evt.eventType == BattleEventType.RoleBeHit)
            {
                BattleEvent_RoleBeHit temp = evt as BattleEvent_RoleBeHit;
                // Requires isFirstReleaseSkillHit, so hits reported with that flag false never
                // fire this trigger. Unlike BeDamage, no step is remembered here.
                if (temp != null
                    && temp.role == buff.suffer
                    && temp.isFirstReleaseSkillHit
                    )
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 死亡
    /// </summary>
    class Trigger_Dead : Trigger
    {

        public Trigger_Dead() : base(TriggerType.Dead)
        {
        }

        override public bool Try(BattleEvent evt, Buff buff)
        {
            // Fires only when the bearer itself is reported dead; Trigger_SelfCampDeath instead
            // matches any non-animal role of the same camp.
            if (evt.eventType == BattleEventType.RoleDeath)
            {
                BattleEvent_RoleDeath temp = evt as BattleEvent_RoleDeath;
                if (temp != null
                    && temp.role == buff.suffer)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// buff添加时
    /// </summary>
    class Trigger_BuffAttached : Trigger
    {

        public Trigger_BuffAttached() : base(TriggerType.BuffAttached)
        {
        }

        override public bool Try(BattleEvent evt, Buff buff)
        {
            if (evt.eventType == BattleEventType.RoleBuffAttached)
            {
                BattleEvent_RoleBuffAttached temp = evt as BattleEvent_RoleBuffAttached;
                // Both the role and the buff identity must match, so attaching some other buff to
                // the same role does not fire this one.
                if (temp != null
                    && temp.role == buff.suffer
                    && temp.buff == buff)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// buff被去除时
    /// </summary>
    class Trigger_BuffDetached : Trigger
    {

        public Trigger_BuffDetached() : base(TriggerType.BuffDetached)
        {
        }

        override public bool Try(BattleEvent evt, Buff buff)
        {
            if (evt.eventType == BattleEventType.RoleBuffRemoved)
            {
                BattleEvent_RoleBuffRemoved temp = evt as BattleEvent_RoleBuffRemoved;
                // Besides a matching role and buff, the removal event must carry isCanTriggerBuff;
                // removals flagged false never fire.
                if (temp != null
                    && temp.role == buff.suffer
                    && temp.buff == buff
                    && temp.isCanTriggerBuff
                    )
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 闪避
    /// </summary>
    class Trigger_OnDodged : Trigger
    {
        public Trigger_OnDodged() : base(TriggerType.OnDodged)
        {
        }

        override public bool Try(BattleEvent evt, Buff buff)
        {
            if (evt.eventType == BattleEventType.RoleDodge)
            {
                // The event is cast to the general BattleEvent_Role because only its role is read.
                BattleEvent_Role temp = evt as BattleEvent_Role;
                if (temp != null && temp.role == buff.suffer)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 眩晕触发
    /// </summary>
    class Trigger_OnStaggered : Trigger
    {

        public Trigger_OnStaggered() : base(TriggerType.OnStaggered)
        {
        }

        override public bool Try(BattleEvent evt, Buff buff)
        {
            if (evt.eventType == BattleEventType.RoleStateChanged)
            {
                BattleEvent_RoleStateChanged temp = evt as BattleEvent_RoleStateChanged;
                // Only adding the Stagger status to the bearer fires; removing Stagger, or any
                // change to another status, is ignored.
                if (temp != null
                    && temp.role == buff.suffer
                    && temp.changeType == RoleStatusChangeType.Add
                    && temp.status == BuffStatusType.Stagger)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 自己的回合开始时
    /// </summary>
    class Trigger_OnSelfStepStart : Trigger
    {
        public Trigger_OnSelfStepStart() : base(TriggerType.OnSelfStepStart)
        {
        }

        override public bool Try(BattleEvent evt, Buff buff)
        {
            // Listens for RoleShot on the bearer with no skill-type filter. SelfSmallSkill and
            // SelfBigSkill read the same event but also check the skill's Type.
            if (evt.eventType == BattleEventType.RoleShot)
            {
                BattleEvent_RoleShot temp = evt as BattleEvent_RoleShot;
                if (temp != null && temp.role == buff.suffer)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 召唤怪死亡
    /// </summary>
    class Trigger_CallRoleDeath : Trigger
    {
        public Trigger_CallRoleDeath() : base(TriggerType.CallRoleDeath)
        {
        }

        override public bool Try(BattleEvent evt, Buff buff)
        {
            if (evt.eventType == BattleEventType.CallMonsterDeath)
            {
                BattleEvent_CallMonster temp = evt as BattleEvent_CallMonster;
                // Matches on bossRole rather than role, so the bearer's buff fires when a
                // CallMonsterDeath event names the bearer as its bossRole.
                if (temp != null && temp.bossRole == buff.suffer)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 女娲石化
    /// </summary>
    class Trigger_NvDiShiHua : Trigger
    {
        public Trigger_NvDiShiHua() : base(TriggerType.NvDiShiHua)
        {
        }

        override public bool Try(BattleEvent evt, Buff buff)
        {
            if (evt.eventType == BattleEventType.RoleBuffAttached)
            {
                BattleEvent_RoleBuffAttached temp = evt as BattleEvent_RoleBuffAttached;
                if (temp != null
                    && temp.role == buff.suffer
                    && temp.buff == buff)
                {
                    // Runs only after the attach check passes: a bearer whose CardSex is Male
                    // always fires.
                    if (buff.suffer.data.CardSex == BattleInterface.Sex.Male)
                        return true;
                    else
                    {
                        // Any other sex fires only when IsRandomHit(3500) passes, so the result
                        // depends on RandomHelper's state at that moment.
                        if(Singleton<RandomHelper>.me.IsRandomHit(3500))
                            return true;
                    }
                    
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 暴击时
    /// </summary>
    class Trigger_Crit : Trigger
    {
        private int trigger_step;

        public Trigger_Crit() : base(TriggerType.Crit)
        {
        }

        override public bool Try(BattleEvent evt, Buff buff)
        {
            if (evt.eventType == BattleEventType.RoleCrit)
            {
                BattleEvent_Crit temp = evt as BattleEvent_Crit;
                // Fires when the bearer is the attacker of a crit, with the same once-per-step
                // rule as Trigger_BeDamage kept in this instance's own trigger_step.
                if (temp != null
                    && temp.attacker == buff.suffer
                    )
                {
                    if (trigger_step == Singleton<Battle>.me.step)
                        return false;

                    trigger_step = Singleton<Battle>.me.step;
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 被暴击
    /// </summary>
    class Trigger_BeCrit : Trigger
    {
        private int trigger_step;

        public Trigger_BeCrit() : base(TriggerType.BeCrit)
        {
        }

        override public bool Try(BattleEvent evt, Buff buff)
        {
            if (evt.eventType == BattleEventType.RoleCrit)
            {
                BattleEvent_Crit temp = evt as BattleEvent_Crit;
                // Reads the same RoleCrit event as Trigger_Crit but matches the defender, so one
                // crit can fire the attacker's Crit buff and the defender's BeCrit buff together.
                if (temp != null
                    && temp.defender == buff.suffer
                    )
                {
                    if (trigger_step == Singleton<Battle>.me.step)
                        return false;

                    trigger_step = Singleton<Battle>.me.step;
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 己方角色死亡
    /// </summary>
    class Trigger_SelfCampDeath : Trigger
    {
        public Trigger_SelfCampDeath() : base(TriggerType.SelfCampDeath)
        {
        }

        override public bool Try(BattleEvent evt, Buff buff)
        {
            if (evt.eventType == BattleEventType.RoleDeath)
            {
                BattleEvent_RoleDeath temp = evt as BattleEvent_RoleDeath;
                // Matches any role in the bearer's camp, the bearer included, but skips roles with
                // isAnimal set. Both temp.role and buff.suffer are dereferenced here, so both must
                // be non-null.
                if (temp != null && temp.role.camp == buff.suffer.camp && !temp.role.isAnimal)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 自己释放普通技能
    /// </summary>
    class Trigger_SelfNormalSkill : Trigger
    {
        public Trigger_SelfNormalSkill() : base(TriggerType.SelfNormalSkill)
        {
        }

        override public bool Try(BattleEvent evt, Buff buff)
        {
            if (evt.eventType == BattleEventType.PostFireSkill)
            {
                BattleEvent_RoleShot temp = evt as BattleEvent_RoleShot;
                // The PostFireSkill event is cast to BattleEvent_RoleShot; an event of another
                // class gives null and returns false. Only skills whose data Type is Normal count,
                // and temp.skill must be non-null.
                if (temp != null && temp.role == buff.suffer && temp.skill.data.Type == SkillType.Normal)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Uses the same role and Normal-skill filter as Trigger_SelfNormalSkill, but is checked on the
    /// StepOver event, so it fires when the step ends.
    /// </summary>
    class Trigger_SelfNormalSkillEnd : Trigger
    {
        public Trigger_SelfNormalSkillEnd() : base(TriggerType.SelfNormalSkillEnd)
        {
        }

        override public bool Try(BattleEvent evt, Buff buff)
        {
            if (evt.eventType == BattleEventType.StepOver)
            {
                BattleEvent_RoleShot temp = evt as BattleEvent_RoleShot;
                if (temp != null && temp.role == buff.suffer && temp.skill.data.Type == SkillType.Normal)
                {
                    return true;
                }
            }

            return false;
        }
    }

    class Trigger_SelfSmallSkill : Trigger
    {
        public Trigger_SelfSmallSkill() : base(TriggerType.SelfSmallSkill)
        {
        }

        override public bool Try(BattleEvent evt, Buff buff)
        {
            if (evt.eventType == BattleEventType.RoleShot)
            {
                BattleEvent_RoleShot temp = evt as BattleEvent_RoleShot;
                // Fires on RoleShot for the bearer only when the skill's Type is Small.
                if (temp != null && temp.role == buff.suffer && temp.skill.data.Type == SkillType.Small)
                {
                    return true;
                }
            }

            return false;
        }
    }

    class Trigger_SelfBigSkill : Trigger
    {
        public Trigger_SelfBigSkill() : base(TriggerType.SelfBigSkill)
        {
        }

        override public bool Try(BattleEvent evt, Buff buff)
        {
            if (evt.eventType == BattleEventType.RoleShot)
            {
                BattleEvent_RoleShot temp = evt as BattleEvent_RoleShot;
                // Fires on RoleShot for the bearer only when the skill's Type is Big.
                if (temp != null && temp.role == buff.suffer && temp.skill.data.Type == SkillType.Big)
                {
                    return true;
                }
            }

            return false;
        }
    }

    class Trigger_SelfHpUnder40Per : Trigger
    {
        public Trigger_SelfHpUnder40Per() : base(TriggerType.HpUnder40Per)
        {
        }

        override public bool Try(BattleEvent evt, Buff buff)
        {
            // There is no eventType check: any event that passes this cast is matched by the
            // property, direction and role filters below.
            var data = evt as BattleEvent_RolePropertyChanged;
            if (data != null
                && data.property == RoleProperty.Hp
                && data.gainlose == GainLose.Lose
                && data.role == buff.suffer)
            {
                long hp = data.role.data.Hp;
                // The limit is 40% of MaxHp, truncated to long. MaxHp 1000 gives 400, so HP 399
                // fires and 400 does not; MaxHp 1001 gives 400.4, which also becomes 400.
                long hpLimit = (long)(data.role.data.MaxHp * 0.4);
                // HP of 0 or below never fires, so a killing blow does not trigger it. No state is
                // kept, so every further HP loss that leaves the bearer between 0 and the limit
                // fires again.
                return hp > 0 && hp < hpLimit;
            }
            return false;
        }
    }
    #endregion
}
