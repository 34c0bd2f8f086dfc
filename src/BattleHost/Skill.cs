/*
 * Skill binds one role's skill table entry to a script group and runs a cast. fire posts the
 * pre-fire event and spends MP. It then settles the skill targets, with a single-target redirect
 * to an aid-protection ally, and after that the buff and damage targets. Next it pushes an
 * OutFireSkill message, hands the shared SkillProcessData to the script group, and posts the
 * post-fire event. ReleaseBuffs reads that same processData, so it must run after fire. The static
 * Judge/Comp helpers resolve buff combos for ReleaseBuffs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace BattleHost
{
    using RoleProperty = BattleInterface.RoleProperty;
    class Skill
    {
        public BattleInterface.SkillData data;
        public Role role;
        public int index;

        /// <summary>
        /// Filled by RefreshScript from the role's ExpGroupSet using this skill's index. Get
        /// returns null when the script has no section for that index.
        /// </summary>
        public SkillExpParserGroup expParserGroup;

        /// <summary>
        /// Replaced on every fire. It is protected so subclasses can read the targets after
        /// base.fire returns.
        /// </summary>
        protected SkillProcessData processData;

        public Skill(BattleInterface.SkillData data, Role role, int index)
        {
            this.data = data;
            this.role = role;
            this.index = index;
            // The role's expGroupSet must already exist when a Skill is built.
            RefreshScript();
        }

        public void RefreshScript()
        {
            expParserGroup = role.expGroupSet.Get(index);
        }

        public virtual bool isPassiveSkill()
        {
            return false;
        }

        public virtual bool IsDeathSkill()
        {
            // In the base class only slot index 10 counts; DeathSkill overrides this to return
            // true.
            return index == 10;
        }

        public virtual bool IsPursuitSkill()
        {
            return false;
        }

        public bool IsHitSkill()
        {
            // The sign of an Hp EffectValue decides the kind: negative is a hit, positive is a
            // cure, and zero is neither.
            return data.EffectValue < 0 && data.EffectProperty == BattleInterface.RoleProperty.Hp;
        }

        public bool IsCureSkill()
        {
            return data.EffectValue > 0 && data.EffectProperty == BattleInterface.RoleProperty.Hp;
        }

        // 是否单体技能
        public bool IsSingleSkill()
        {
            // True for the target selectors that pick one role. SelectDamageTargets uses this to
            // allow the shield redirect.
            return data.SkillTarget == BattleInterface.TargetSelect.Single
            || data.SkillTarget == BattleInterface.TargetSelect.BackSingle
            || data.SkillTarget == BattleInterface.TargetSelect.FrontSingle
            || data.SkillTarget == BattleInterface.TargetSelect.RandomOne
            || data.SkillTarget == BattleInterface.TargetSelect.RandomOneExceptSelf
            || data.SkillTarget == BattleInterface.TargetSelect.LowHp
            || data.SkillTarget == BattleInterface.TargetSelect.Faster
            || data.SkillTarget == BattleInterface.TargetSelect.LowPhysicsDef
            || data.SkillTarget == BattleInterface.TargetSelect.HighestMp
            || data.SkillTarget == BattleInterface.TargetSelect.HighestAp 
            || data.SkillTarget == BattleInterface.TargetSelect.HighestPhysicsDef
            || data.SkillTarget == BattleInterface.TargetSelect.HighestApAndHp;
        }

        bool CanFireTo(Role[] roles)
        {
            // Returns true on the first non-null live role; an empty array gives false.
            foreach (Role role in roles)
            {
                if (role != null && role.isAlive)
                {
                    return true;
                }
            }

            return false;
        }

        public virtual void fire(Role[] skillTargets = null, bool changeMp = true)
        {
            // The pre-fire event and hasSkilled come before any target check, so both happen even
            // when the fire ends for lack of targets.
            new BattleEvent_PreFireSkill(role, this).post();
            role.hasSkilled = true;
            if (changeMp)
            {
                // GetDeitaMp's value is applied as it is, so its sign from the table decides
                // whether MP falls or rises.
                int deitaMp = GetDeitaMp();
                role.TryChangePropertity(BattleInterface.RoleProperty.Mp, deitaMp, null);
            }

            processData = new SkillProcessData();
            processData.attacker = role;
            processData.skill = this;
            // Targets supplied by the caller skip selection entirely.
            processData.skillTargets = skillTargets != null ? skillTargets : SelectSkillTargets();
            // When the fire ends here, MP has already changed, and no fire message or post-fire
            // event is sent.
            if (processData.skillTargets == null)
            {
                return;
            }
            // -1 tells the client there was no redirect; otherwise it holds the original target's
            // roleIndex.
            int iAidTarget = -1;
            // The redirect applies only to slot 0 aimed at exactly one foe that is not invincible
            // or immune to this damage type. Example: target Hp 300 and aid Hp 500 means the aid
            // takes slot 0 and iAidTarget is the target's index; aid Hp 200 means no change. The
            // swap writes into the array itself, so an array passed in by the caller is changed
            // too.
            if (index == 0 && data.SkillTargetCamp == BattleInterface.TargetCamp.Foe && processData.skillTargets.Length == 1)
            {
                Role roleTarget = processData.skillTargets[0];
                if (!IsInvincibleORImmuneTargetRole(roleTarget))
                {
                    Role roleAid = GetAidRole(roleTarget);
                    if (roleAid != null && roleAid.roleIndex != roleTarget.roleIndex)
                    {
                        if (roleAid.data.Hp >= roleTarget.data.Hp)
                        {
                            processData.skillTargets[0] = roleAid;
                            iAidTarget = roleTarget.roleIndex;
                            roleAid.SetAidProtection(true);
                        }
                    }
                }
            }
            // This check runs after the redirect, so it is the aid's liveness that counts, not the
            // original target's.
            if (!CanFireTo(processData.skillTargets))
            {
                return;
            }
            if (data.BuffId != 0)
            {
                // FollowSkill shares the skill-target array, including any aid swap; other camps
                // run a separate selection with the buff selector.
                if (data.BufferTargetCamp == BattleInterface.TargetCamp.FollowSkill)
                    processData.buffTargets = processData.skillTargets; 
                else
                    processData.buffTargets = SelectBuffTargets();
            }
            processData.damageTargets = SelectDamageTargets();

            // Can replace buffTargets for one role id; see PreOutFireSkill.
            PreOutFireSkill();

            // 下发释放技能消息 由客户端负责播放释放技能动画
            var outFireSkill = new BattleInterface.OutFireSkill();
            outFireSkill.outType = BattleInterface.OutType.OutFireSkill;
            outFireSkill.time = Battle.me.timer;
            outFireSkill.roleIndex = role.roleIndex;
            outFireSkill.skillIndex = index;
            // Null entries are dropped below, so this list can be shorter than skillTargets.
            outFireSkill.targets = new List<int>();
            outFireSkill.iAidTarget = iAidTarget;
            if (processData.skillTargets != null)
            {
                for (int i = 0; i < processData.skillTargets.Length; i++)
                {
                    Role roleTarget = processData.skillTargets[i];
                    if (roleTarget == null)
                    {
                        continue;
                    }
                    outFireSkill.targets.Add(roleTarget.roleIndex);
                }
            }
            ResultQueue.me.PushOutBase(outFireSkill);
            // The script group receives this same processData object, so any target changes its
            // parsers make are visible to this Skill afterwards.
            expParserGroup.Do(processData);

            new BattleEvent_PostFireSkill(role, this).post();
        }

        void PreOutFireSkill()
        {
            // For role data Id 1058 casting a Big skill, the buff targets become only those skill
            // targets carrying at least three BingheFlag buffs, whatever BufferTargetCamp chose.
            // Example: targets with 1, 3 and 4 flags leave the last two. If none qualify the
            // result is an empty array, which ReleaseBuffs skips. This also runs when BuffId is 0.
            if (role != null && role.data.Id == 1058 && data.Type == BattleInterface.SkillType.Big)
            {
                int count = processData.skillTargets.Length;
                List<Role> newbuffTargets = new List<Role>();
                for (int i = 0; i < count; i++)
                {
                    if (processData.skillTargets[i] == null)
                    {
                        continue;
                    }
                    int bTargetNum = processData.skillTargets[i].FindBuffCountByType(BattleInterface.BuffStatusType.BingheFlag);
                    if (bTargetNum >= 3)
                    {
                        newbuffTargets.Add(processData.skillTargets[i]);
                    }
                }
                processData.buffTargets = newbuffTargets.ToArray();
                newbuffTargets = null;
            }
        }

        // 释放BUFF
        public void ReleaseBuffs()
        {
            // Nothing is released without a buff id or without buff targets.
            if (data.BuffId == 0)
            {
                return;
            }
            if (processData.buffTargets == null)
            {
                return;
            }
            if (processData.buffTargets.Length == 0)
            {
                return;
            }
            // The cast truncates the table probability toward zero.
            int val = (int)processData.skill.data.BuffComeProb;
            // For JiSi buffs outside PvP, the chance is zero in LabourIns and WorldBoss battles
            // and doubled for a roleIndex below 9 otherwise. Example: 25 becomes 50.
            if (!Battle.me.IsPVPBattle())
            {
                BattleInterface.BuffData buffdata = Table.GetBuffData(processData.skill.data.BuffId);
                if (buffdata != null)
                {
                    if (buffdata.Type == BattleInterface.BuffStatusType.JiSi)
                    {
                        if (Battle.me.battleType == BattleInterface.BattleType.BattleType_LabourIns || Battle.me.battleType == BattleInterface.BattleType.BattleType_WorldBoss)
                        {
                            val = 0;
                        }
                        else
                        {
                            //我方的积蓄技能概率翻倍
                            if (role.roleIndex < 9)
                            {
                                val = val * 2;
                            }
                        }
                    }
                }
            }
            for (int n = 0; n < processData.buffTargets.Length; n++)
            {
                Role R = processData.buffTargets[n];
                //概率判断
                bool rethit = RandomHelper.me.IsRandomHit(val);
                if (rethit)
                {
                    int count = processData.skill.data.BuffCount;
                    // This local data is the buff entry and hides the Skill's data field inside
                    // the loop; it is fetched again for every target.
                    BattleInterface.BuffData data = Table.GetBuffData(processData.skill.data.BuffId);
                    if(data != null)
                    {
                        // A new Buff is made for each target, cast by the attacker; CanAttach
                        // gates both combos and attachment.
                        Buff A = BuffFactory.New(data, processData.attacker);
                        if (A.CanAttach(R))
                        {
                            bool b1 = false;
                            bool b2 = false;
                            // 组合BUFF
                            bool needAddB = false;
                            int comnum = 0;
                            // b1 and b2 start false here, which JudgeCompBuff relies on, since it
                            // only ever sets them to true.
                            JudgeCompBuff(processData, R, ref b1, ref b2);
                            if (b1)
                            {
                                comnum++;
                                CompBuff(processData, R, processData.skill.data.ComStatus1, A, processData.skill.data.ComBuffId1, processData.skill.data.CompType1, processData.skill.data.ComId1, comnum, ref needAddB);
                            }
                            if (b2)
                            {
                                comnum++;
                                CompBuff(processData, R, processData.skill.data.ComStatus2, A, processData.skill.data.ComBuffId2, processData.skill.data.CompType2, processData.skill.data.ComId2, comnum, ref needAddB);
                            }
                            //生成组合Buff消息
                            if (b1 || b2)
                            {
                                int comid1 = b1 ? processData.skill.data.ComId1 : 0;
                                int comid2 = b2 ? processData.skill.data.ComId2 : 0;
                                ResultQueue.me.PushOutBase(new BattleInterface.OutCombo(Battle.me.timer, processData.attacker.roleIndex, R.roleIndex, comid1, comid2));
                            }
                            // With no combo, the skill's own buff is attached. With a combo, only
                            // APlusBEqualABC or APlusBEqualBC set needAddB. Example: combo 1 is
                            // APlusBEqualC and matches while combo 2 does not, so C is added and
                            // the skill's buff is not.
                            if (!b1 && !b2)
                            {
                                needAddB = true;
                            }
                            if (needAddB)
                            {
                                // The same Buff instance gets BuffCount attach attempts; a count
                                // of 0 or less attaches nothing.
                                for (int ct = 0; ct < count; ct++)
                                {
                                    A.TryAttach(R);
                                }
                            }
                        }
                    }
                }
            }
        }

        //目标可以是自己, 己方, 敌方
        Role[] SelectSkillTargets()
        {
            // Skill targets use the skill's own type with false, while buff targets pass Normal
            // with true.
            return Camp.SelectTargets(role, data.SkillTargetCamp, data.SkillTarget, data.Type, false);
        }

        //目标只能是己方或敌方
        Role[] SelectBuffTargets()
        {
            return Camp.SelectTargets(role, data.BufferTargetCamp, data.BufferTarget, BattleInterface.SkillType.Normal, true);
        }

        Role[] SelectDamageTargets()
        {
            Role[] roles = new Role[processData.skillTargets.Length];
            // For a single-target skill on one role that holds TianlongShield, damage goes to that
            // shield buff's caster in a new one-slot array. Otherwise damageTargets is the very
            // same array as skillTargets.
            if (IsSingleSkill() && processData.skillTargets.Length == 1)
            {
                Role role = processData.skillTargets[0];
                if (role.HasBuffOfType(BattleInterface.BuffStatusType.TianlongShield) == true)
                {
                    Buff buff = role.FindBuffByType(BattleInterface.BuffStatusType.TianlongShield);
                    roles[0] = buff.caster;
                    return roles;
                }
            }
            roles = processData.skillTargets;
            return roles;
        }
        public static void JudgeCompBuff(SkillProcessData data, Role target, ref bool b1, ref bool b2)
        {
            // Flags are only set, never cleared, and a combo whose CompType is None is never
            // checked.
            if (data.skill.data.CompType1 != BattleInterface.BuffCompType.None)
            {
                if (target.HasBuffOfType(data.skill.data.ComStatus1))
                {
                    b1 = true;
                }
            }
            if (data.skill.data.CompType2 != BattleInterface.BuffCompType.None)
            {
                if (target.HasBuffOfType(data.skill.data.ComStatus2))
                {
                    b2 = true;
                }
            }
        }

        public static void CompBuff(SkillProcessData data, Role R, BattleInterface.BuffStatusType A, Buff B, int C, BattleInterface.BuffCompType comtype, int comId, int comnum, ref bool isNeedAddB)
        {
            // isNeedAddB is set only for ABC and BC. Other types leave it as it was, and None or
            // any unlisted type does nothing.
            switch (comtype)
            {
                case BattleInterface.BuffCompType.APlusBEqualC:
                    ComBuff_APlusBEqualC(data.skill, R, A, B, C);
                    break;
                case BattleInterface.BuffCompType.APlusBEqualABC:
                    ComBuff_APlusBEqualABC(data.skill, R, A, B, C);
                    isNeedAddB = true;
                    break;
                case BattleInterface.BuffCompType.APlusBEqualAC:
                    ComBuff_APlusBEqualAC(data.skill, R, A, B, C);
                    break;
                case BattleInterface.BuffCompType.APlusBEqualBC:
                    ComBuff_APlusBEqualBC(data.skill, R, A, B, C);
                    isNeedAddB = true;
                    break;
            }

        }


        //A+B=C   A消失（不论这个A是谁上的）  BUFF施术者变成使用者，加BUFF C
        public static void ComBuff_APlusBEqualC(Skill skill, Role R, BattleInterface.BuffStatusType A, Buff B, int C)
        {
            // Every buff of status A is removed, whoever cast it, and one C cast by the skill's
            // role is attached for each buff removed. Example: two A buffs give two C attach
            // attempts, and none gives nothing. ComBuff_APlusBEqualBC runs the same steps.
            Buff[] bafs = R.FindBuffsByType(A);
            foreach (Buff f in bafs)
            {
                R.RemoveBuff(f);
                BattleInterface.BuffData buffdata = Table.GetBuffData(C);
                Buff buf = BuffFactory.New(buffdata, skill.role);
                buf.TryAttach(R);
            }
        }
        //A+B=ABC 目标身上有A B ，  保留A B  ，加C
        public static void ComBuff_APlusBEqualABC(Skill skill, Role R, BattleInterface.BuffStatusType A, Buff B, int C)
        {
            // Attaches one C and removes nothing; CompBuff sets isNeedAddB for this type, so the
            // skill's buff is attached as well.
            BattleInterface.BuffData buffdata = Table.GetBuffData(C);
            Buff buf = BuffFactory.New(buffdata, skill.role);
            buf.TryAttach(R);
        }
        //A+B=AC  目标身上有A B ， 移除B ，加C
        public static void ComBuff_APlusBEqualAC(Skill skill, Role R, BattleInterface.BuffStatusType A, Buff B, int C)
        {
            // Attaches one C. CompBuff does not set isNeedAddB for this type, so this combo by
            // itself does not attach the skill's buff.
            BattleInterface.BuffData buffdata = Table.GetBuffData(C);
            Buff buf = BuffFactory.New(buffdata, skill.role);
            buf.TryAttach(R);
        }
        //A+B=BC   A移除（不论这个A是谁上的）， B不移除， C增加， C的操作者是B的操作都  用这个为原型
        public static void ComBuff_APlusBEqualBC(Skill skill, Role R, BattleInterface.BuffStatusType A, Buff B, int C)
        {
            Buff[] bafs = R.FindBuffsByType(A);
            foreach (Buff f in bafs)
            {
                R.RemoveBuff(f);
                BattleInterface.BuffData buffdata = Table.GetBuffData(C);
                Buff buf = BuffFactory.New(buffdata, skill.role);
                buf.TryAttach(R);
            }
        }

        public int GetDeitaMp()
        {
            // Slots 7 and 8 ignore the table's DeitaMp: index 7 gives 30, index 8 gives 50, and
            // any other index gives the table value.
            int deitemp = data.DeitaMp;
            if (index == 7)
            {
                deitemp = 30;
            }
            else if (index == 8)
            {
                deitemp = 50;
            }
            return deitemp;
        }

        Role GetAidRole(Role roleTarget)
        {
            // Scans slots 0 to 5 of the target's camp for live, in-battle roles that can attack
            // and hold AidProtection. With two or more, they are sorted by
            // Battle.SortRoleListByType with type 1 and the first is returned; with none, null.
            // The target itself can be returned, and fire filters that case out by roleIndex.
            List<Role> roleAids = new List<Role>();
            if (roleTarget != null)
            {
                for (int i = 0; i < 6; i++)
                {
                    Role roleAid = roleTarget.camp.GetRoleByIndex(i);
                    if (roleAid != null && roleAid.data != null && roleAid.isAlive && roleAid.isInBattle && roleAid.CanAttack() && roleAid.HasBuffOfType(BattleInterface.BuffStatusType.AidProtection))
                    {
                        roleAids.Add(roleAid);
                    }
                }
            }
            if (roleAids.Count >= 2)
            {
                Battle.SortRoleListByType(roleAids, 1);
            }
            Role roleReturn = null;
            if (roleAids.Count > 0)
            {
                roleReturn = roleAids[0];
            }
            return roleReturn;
        }

        private bool IsInvincibleORImmuneTargetRole(Role roleTarget)
        {
            // True when the target is Invincible, or immune to this skill's own damage type; other
            // damage types check only Invincible.
            if (roleTarget.HasBuffOfType(BattleInterface.BuffStatusType.Invincible))
            {
                return true;
            }
            if (data.SkillDamageType == BattleInterface.DamageType.PhysicDamage && roleTarget.HasBuffOfType(BattleInterface.BuffStatusType.PhyImmune))
            {
                return true;
            }
            if (data.SkillDamageType == BattleInterface.DamageType.MagicDamage && roleTarget.HasBuffOfType(BattleInterface.BuffStatusType.MagImmune))
            {
                return true;
            }
            return false;
        }
    }
}
