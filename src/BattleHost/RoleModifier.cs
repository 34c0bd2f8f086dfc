/*
 * Role-attached reactions to battle events. Each RoleModifier keeps the role it works for and
 * overrides onEvent, filtering the events it is given by eventType. The kill reward grants the
 * owner Mp when it kills. The damage reward moves Mp from a struck target to the owner. The Banch
 * reward restores Hp and Mp when a BanchOver event arrives.
 */
using BattleInterface;

namespace BattleHost
{
    using RoleProperty = BattleInterface.RoleProperty;
    /// <summary>
    /// The default handlers do nothing, so a subclass overrides only the hooks it needs. role is
    /// the owner that the rewards below are applied to.
    /// </summary>
    class RoleModifier : EventReceiver
    {
        public Role role;

        public RoleModifier(Role role)
        {
            this.role = role;
        }

        public virtual void onEvent(BattleEvent evt)
        {

        }

        public virtual void Ticker()
        {

        }
    }

    class RoleModifier_KillReward : RoleModifier
    {
        public RoleModifier_KillReward(Role role)
            : base(role)
        {

        }

        public override void onEvent(BattleEvent evt)
        {

            if (evt.eventType == BattleEventType.RoleDeath)
            {
                BattleEvent_RoleDeath roleDeath = evt as BattleEvent_RoleDeath;
                if (roleDeath != null && roleDeath.killer == this.role)
                {

                    // No Mp is granted in fake battles or when the victim is an animal, and the
                    // gain of 300 is tagged ChangeByKill.
                    if (Singleton<Battle>.me.battleType != BattleType.BattleType_FakeBattle && !roleDeath.role.isAnimal)
                    {
                        this.role.TryChangePropertity(RoleProperty.Mp, 300L, new ReasonForRolePropertityChange(ChangePropertyByWayType.ChangeByKill));
                    }
                }
            }

        }

    }


    class RoleModifier_DamageReward : RoleModifier
    {
        public RoleModifier_DamageReward(Role role)
            : base(role)
        {

        }

        public override void onEvent(BattleEvent evt)
        {

            if (evt.eventType == BattleEventType.RoleBeHit)
            {
                BattleEvent_RoleBeHit beHitEvt = evt as BattleEvent_RoleBeHit;
                if (beHitEvt != null)
                {
                    // A target already dead by either death flag gives no drain, even when this
                    // role struck it.
                    if (beHitEvt.role.isDeath || beHitEvt.role.isDeath1)
                    {
                        return;
                    }

                    if (beHitEvt.GetAttacker() == this.role)
                    {
                        Skill skill = beHitEvt.GetSkill();
                        if (skill == null || skill.data == null)
                        {
                            return;
                        }

                        // The drain is the target's current Mp capped at the skill's AbsorbMP. Mp
                        // 120 with AbsorbMP 50 moves 50 from target to owner, while Mp 30 moves
                        // all 30, and zero moves nothing.
                        long laftMp = beHitEvt.role.data.Mp;

                        if (laftMp > skill.data.AbsorbMP)
                        {

                            laftMp = skill.data.AbsorbMP;
                        }

                        if (laftMp != 0)
                        {
                            role.TryChangePropertity(RoleProperty.Mp, laftMp, null);
                            beHitEvt.role.TryChangePropertity(RoleProperty.Mp, -laftMp, null);
                        }
                    }

                }
            }
        }

    }



    class RoleModifier_BanchReward : RoleModifier
    {

        public RoleModifier_BanchReward(Role role)
            : base(role)
        {

        }

        public override void onEvent(BattleEvent evt)
        {

            if (evt.eventType == BattleEventType.BanchOver)
            {
                // The owner regains Rhp Hp and Rep Mp on every BanchOver, without checking which
                // role the event names.
                role.TryChangePropertity(RoleProperty.Hp, role.data.Rhp, new ReasonForRolePropertityChange(ChangePropertyByWayType.ChangeBySelfPro));
                role.TryChangePropertity(RoleProperty.Mp, role.data.Rep, new ReasonForRolePropertityChange(ChangePropertyByWayType.ChangeBySelfPro));
            }

        }

    }
}
