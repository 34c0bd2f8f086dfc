/*
 * Resolves one hit of a skill. SkillSettlement fills a SettlementResult through CalculateDamage
 * (immunities, dodge, flyStatus, base damage, multi-hit split, critical, damage immunity), through
 * CalculateRealDamage when another role takes the damage, and through CalculateCure. It then
 * copies the result into an OutReleaseSkill pushed to the ResultQueue before calling the roles'
 * BeHit, BeDamage and BeCure hooks. Factors are fixed point, with 10000 meaning one. Random rolls
 * and the battle type come from the per-thread RandomHelper and Battle singletons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleInterface;

namespace BattleHost
{
    using RoleProperty = BattleInterface.RoleProperty;
    /// <summary>
    /// Mutable two-value holder; GetRolesOccAblity uses it for (ability type, value) entries.
    /// </summary>
    class Pair<TKey, TValue>
    {
        TKey k;
        TValue v;

        public Pair(TKey key, TValue value)
        {
            k = key;
            v = value;
        }

        public TKey first
        {
            get { return k; }
            set { k = value; }
        }

        public TValue second
        {
            get { return v; }
            set { v = value; }
        }

    }

    /// <summary>
    /// Working record of one settlement. The Calculate methods fill it, and SkillSettlement copies
    /// it field by field into OutReleaseSkill, so a new field needs both steps.
    /// </summary>
    class SettlementResult
    {
        public Role attacker;
        public Role definder;
        public Skill skill;

        public bool isHit;
        public bool isCure;
        public bool isFirstHit;
        public bool isLastHit;

        public bool isDodge;
        public bool isInvincibleImmune;
        public bool isPhysicImmune;
        public bool isMagicImmune;
        public bool isSkillImmune;

        public bool isCritical;
        public bool isAddDamage;
        public bool isSubDamage;
        public long damage;
        /// <summary>
        /// Damage after the split, spread and critical, but before JiSi tripling and damage
        /// immunity.
        /// </summary>
        public long baseDamage;
        public long damageAdd;
        public FlyStatus flyStatus;

        public bool isJinLiao;
        public long cure;

        public bool isJiSi;

        /// <summary>
        /// How much of the hit was absorbed by damage immunity or by an all-immune state.
        /// </summary>
        public long lDamageImmune;


        public SettlementResult(Skill skill, Role attacker, Role definder)
        {
            this.skill = skill;
            this.attacker = attacker;
            this.definder = definder;
        }
    }

    class GameUtility
    {

        public GameUtility() { }


        /// <summary>
        /// Floors a value at 1, e.g. 0 or -20 becomes 1. Attack and defence stats pass through it
        /// before the damage and dodge formulas use them.
        /// </summary>
        public static long SettlementFactorChanger(long inputValue)
        {
            return (inputValue < 1) ? 1 : inputValue;
        }

        /// <summary>
        /// Floors a value at 0, e.g. -5 becomes 0; used for the defender's Dtp in the dodge roll.
        /// </summary>
        public static long SettlementFactorChangerZero(long inputValue)
        {
            return (inputValue < 0) ? 0 : inputValue;
        }

    }

    class Settlement
    {
        public Settlement() { }


        /// <summary>
        /// damage is the role that takes the damage and the BeDamage call. It may differ from
        /// target, which is judged, gets BeHit and BeCure, and is recorded as definder. The order
        /// is fixed: calculations first, then the queued record, then the hooks, so the hooks see
        /// final numbers and the record is queued before anything they trigger.
        /// </summary>
        public static void SkillSettlement(Skill casterSkill, Role caster, Role target, Role damage, bool isFirstHit, bool isLastHit)
        {
            SettlementResult sr = new SettlementResult(casterSkill, caster, target);

            sr.isHit = casterSkill.IsHitSkill();
            sr.isCure = casterSkill.IsCureSkill();
            sr.isFirstHit = isFirstHit;
            sr.isLastHit = isLastHit;
            if (target != null)
            {
                target.bIsLastHit = isLastHit;
            }
            if (sr.isHit)
            {
                // 计算伤害数
                CalculateDamage(sr, casterSkill, caster, target);
                // When another role takes the damage, its own immunities and damage immunity are
                // applied again to the value computed against target.
                if (target != damage)
                {
                    CalculateRealDamage(sr, casterSkill, caster, damage);
                }
            }
            if (sr.isCure)
            {
                // 计算治疗数
                CalculateCure(sr, casterSkill, caster, target);
            }

            //记录结算结果
            OutReleaseSkill outRelease = new OutReleaseSkill();
            // The record keeps role and skill indexes rather than objects and is stamped with the
            // battle timer; roleIndex repeats the definder.
            outRelease.attackerIndex = sr.attacker.roleIndex;
            outRelease.definderIndex = sr.definder.roleIndex;
            outRelease.damagerIndex = damage.roleIndex;
            outRelease.skillIndex = sr.skill.index;

            outRelease.isHit = sr.isHit;
            outRelease.isCure = sr.isCure;

            outRelease.isDodge = sr.isDodge;
            outRelease.isFirstHit = sr.isFirstHit;
            outRelease.isLastHit = sr.isLastHit;
            outRelease.isInvincibleImmune = sr.isInvincibleImmune;
            outRelease.isPhysicImmune = sr.isPhysicImmune;
            outRelease.isMagicImmune = sr.isMagicImmune;
            outRelease.isSkillImmune = sr.isSkillImmune;

            outRelease.isCritical = sr.isCritical;
            outRelease.isAddDamage = sr.isAddDamage;
            outRelease.isSubDamage = sr.isSubDamage;
            outRelease.flyStatus = sr.flyStatus;
            outRelease.damage = sr.damage;

            outRelease.baseDamage = sr.baseDamage;
            outRelease.damageAdd = sr.damageAdd;

            outRelease.isJinLiao = sr.isJinLiao;
            outRelease.cure = sr.cure;

            outRelease.isJiSi = sr.isJiSi;

            outRelease.lDamageImmune = sr.lDamageImmune;

            outRelease.time = Singleton<Battle>.me.timer;
            outRelease.roleIndex = sr.definder.roleIndex;
            Singleton<ResultQueue>.me.PushOutBase(outRelease);

            // BeHit fires even when the hit was dodged or immune, because isHit comes from the
            // skill alone; BeDamage below also needs a non-zero damage.
            if (sr.isHit)
            {
                //命中回调
                BeHitData beHitData = new BeHitData();
                beHitData.attacker = caster;
                beHitData.skill = casterSkill;
                beHitData.isFirstHit = isFirstHit;
                target.BeHit(beHitData);

                sr.isHit = true;
                sr.isFirstHit = isFirstHit;
                sr.isLastHit = isLastHit;
            }

            if (sr.isHit && sr.damage != 0)
            {
                //造成伤害回调
                BeDamageData beDamageData = new BeDamageData();
                beDamageData.attacker = caster;
                beDamageData.skill = casterSkill;
                beDamageData.isFirstHit = isFirstHit;
                beDamageData.isLastHit = isLastHit;
                beDamageData.damage = sr.damage;
                beDamageData.isCritical = sr.isCritical;
                beDamageData.flyStatus = sr.flyStatus;
                damage.BeDamage(beDamageData);
            }

            // A cure of zero calls no BeCure and sets isJinLiao instead.
            if (sr.isCure)
            {
                if (sr.cure != 0)
                {
                    BeCureData beCureData = new BeCureData();
                    beCureData.attacker = caster;
                    beCureData.skill = casterSkill;
                    beCureData.cure = sr.cure;
                    target.BeCure(beCureData);
                }
                else
                {
                    sr.isJinLiao = true;
                }
            }

        }


        /// <summary>
        /// The steps run in order, and each early return leaves damage at 0 with only the matching
        /// flag set: invincible, physical, magic and skill immunity, then dodge. Only a hit that
        /// passes all of them gets a flyStatus, a damage value and the defender's Mp gain.
        /// </summary>
        public static SettlementResult CalculateDamage(SettlementResult sr, Skill skill, Role attacker, Role defender)
        {
            sr.damage = 0;
            //免疫判断
            if (InvincibleImmuneJudgement(skill, attacker, defender))
            {
                sr.isInvincibleImmune = true;
                return sr;
            }
            if (PhysicImmuneJudgement(skill, attacker, defender))
            {
                sr.isPhysicImmune = true;
                return sr;
            }
            if (MagicImmuneJudgement(skill, attacker, defender))
            {
                sr.isMagicImmune = true;
                return sr;
            }
            if (SkillImmuneJudgement(skill, attacker, defender))
            {
                sr.isSkillImmune = true;
                return sr;
            }


            //闪避判定
            if (defender.CanDodge() && DodgeJudgement(skill, attacker, defender))
            {
                defender.Dodge(skill);
                sr.isDodge = true;
                return sr; //闪避,直接返回,不再进行后续的判定
            }

            //格挡判定
            sr.flyStatus = PursuitController.FlyStatusSettlement(skill, attacker, defender, sr.isLastHit);

            long baseValue = DamageSettlement(skill, attacker, defender);

            //格挡修正
            PursuitController.AdjustDamage(ref baseValue, skill, attacker, defender);

            // Multi-hit skills split the damage evenly, e.g. 900 over 3 hits gives 300 per hit.
            // Outside fake battles each hit is then scaled by a percentage from randomArray picked
            // with Range(0, 8), so an entry of 90 turns 300 into 270.
            baseValue = baseValue / skill.expParserGroup.mMultiSkillCount;

            if (skill.expParserGroup.mMultiSkillCount > 1 && Singleton<Battle>.me.battleType != BattleType.BattleType_FakeBattle)
            {

                int randomIndex = Singleton<RandomHelper>.me.Range(0, 8);
                baseValue = baseValue * randomArray[randomIndex] / 100;
            }

            bool isCritical = CriticalJudgement(skill, attacker, defender);
            if (isCritical)
            {
                sr.isCritical = isCritical;
                // CriticalCalculate gives 15000 minus the defender's Dcp, and the floor at 10000
                // keeps a crit from lowering damage. Dcp 2000 makes 1000 into 1300, while Dcp 6000
                // gives 9000, raised to 10000, so 1000 stays 1000.
                long cR = CriticalCalculate(skill, attacker, defender);

                if (cR < 10000)
                {
                    //保证伤害系数不低于1
                    cR = 10000;
                }

                baseValue = (baseValue * cR) / 10000;
            }

            sr.baseDamage = baseValue;

            sr.damageAdd = baseValue - sr.baseDamage;

            // In these two battle types, a camp-0 attacker whose skill carries a JiSi buff triples
            // the hit when a roll on BuffComeProb succeeds, and isJiSi is set. baseDamage was
            // recorded before this step.
            if (Singleton<Battle>.me.battleType == BattleType.BattleType_LabourIns || Singleton<Battle>.me.battleType == BattleType.BattleType_WorldBoss)
            {
                if (attacker.camp.campIndex == 0)
                {
                    BuffData buffData = Table.GetBuffData(skill.data.BuffId);
                    if (buffData != null && buffData.Type == BuffStatusType.JiSi)
                    {


                        int precent = (int)skill.data.BuffComeProb;

                        bool isRandomTrue = Singleton<RandomHelper>.me.IsRandomHit(precent);

                        if (isRandomTrue)
                        {
                            baseValue *= 3;
                            sr.isJiSi = true;
                        }
                    }

                }
            }

            long damageImmune = defender.GetDamageImmune();

            // Aid protection is cleared on a single-hit skill, or on the last hit of a multi-hit
            // one.
            if (skill.expParserGroup.mMultiSkillCount <= 1 || sr.isLastHit)
            {
                defender.SetAidProtection(false);
            }

            long lDmage = baseValue;
            // The defender's damage immunity is split across hits like the damage. After the clamp
            // below the value is at most -1, so immunity never cancels the last point. From -300,
            // an immunity of 250 leaves -50, while one of 400 gives 100, which becomes -1.
            // lDamageImmune then records 250 or 299.
            baseValue += damageImmune / skill.expParserGroup.mMultiSkillCount;

            if (baseValue >= -1)
            {
                baseValue = -1;
            }

            sr.lDamageImmune = Mathf.Abs(lDmage - baseValue);

            // An all-immune defender takes nothing, and lDamageImmune then holds the whole clamped
            // value.
            if (defender.HashDamageAllImmune())
            {
                sr.lDamageImmune = Mathf.Abs(baseValue);
                baseValue = 0;
            }

            baseValue = Singleton<Battle>.me.CheckBattleTired(RoleProperty.Hp, baseValue);

            // The defender gains Mp in proportion to the Hp it loses, capped at its current Hp,
            // measured in thousandths of MaxHp and at least 1. 200 damage against MaxHp 4000 gives
            // 50 Mp, and a zeroed hit still gives 1.
            long hp = Mathf.Min(defender.data.Hp, Mathf.Abs(baseValue));
            long val = Mathf.Abs(hp * 1000 / defender.data.MaxHp);
            if (val < 1)
            {
                val = 1;
            }
            defender.TryChangePropertity(RoleProperty.Mp, val, null);

            sr.damage = baseValue;

            return sr;
        }


        /// <summary>
        /// Repeats the immunity checks and the damage-immunity, clamp and all-immune steps of
        /// CalculateDamage for a second role, starting from the damage already in sr. Dodge,
        /// spread, critical and the Mp gain are not applied again.
        /// </summary>
        public static SettlementResult CalculateRealDamage(SettlementResult sr, Skill skill, Role attacker, Role defender)
        {
            if (InvincibleImmuneJudgement(skill, attacker, defender))
            {
                sr.isInvincibleImmune = true;
                sr.damage = 0;
                return sr;
            }
            if (PhysicImmuneJudgement(skill, attacker, defender))
            {
                sr.isPhysicImmune = true;
                sr.damage = 0;
                return sr;
            }
            if (MagicImmuneJudgement(skill, attacker, defender))
            {
                sr.isMagicImmune = true;
                sr.damage = 0;
                return sr;
            }
            if (SkillImmuneJudgement(skill, attacker, defender))
            {
                sr.isSkillImmune = true;
                sr.damage = 0;
                return sr;
            }

            long baseValue = sr.damage;

            long damageImmune = defender.GetDamageImmune();

            if (skill.expParserGroup.mMultiSkillCount <= 1 || sr.isLastHit)
            {
                defender.SetAidProtection(false);
            }

            long lDmage = baseValue;
            baseValue += damageImmune / skill.expParserGroup.mMultiSkillCount;

            if (baseValue >= -1)
            {
                baseValue = -1;
            }

            sr.lDamageImmune = Mathf.Abs(lDmage - baseValue);

            if (defender.HashDamageAllImmune())
            {
                sr.lDamageImmune = Mathf.Abs(baseValue);
                baseValue = 0;
            }

            sr.damage = baseValue;

            return sr;
        }


        public static SettlementResult CalculateCure(SettlementResult sr, Skill skill, Role attacker, Role defender)
        {
            bool isCritical = CriticalJudgement(skill, attacker, defender);
            // Cure is the attacker's Ap scaled by EffectValue over 10000, plus AddDamage. Ap 2000
            // with EffectValue 5000 and AddDamage 100 gives 1100.
            sr.cure = (attacker.data.Ap * skill.data.EffectValue / 10000) + skill.data.AddDamage;

            return sr;
        }


        /// <summary>
        /// Each immunity check ties one buff type to the skill: physical and magic immunity apply
        /// only to their damage types, skill immunity only to the listed skill types, and
        /// invincibility to any skill.
        /// </summary>
        public static bool PhysicImmuneJudgement(Skill skill, Role attacker, Role defender)
        {
            if (skill.data.SkillDamageType == DamageType.PhysicDamage)
            {
                return defender.HasBuffOfType(BuffStatusType.PhyImmune);
            }
            return false;
        }


        public static bool MagicImmuneJudgement(Skill skill, Role attacker, Role defender)
        {
            if (skill.data.SkillDamageType == DamageType.MagicDamage)
            {
                return defender.HasBuffOfType(BuffStatusType.MagImmune);
            }
            return false;
        }


        public static bool SkillImmuneJudgement(Skill skill, Role attacker, Role defender)
        {
            if (skill.data.Type == SkillType.Normal || skill.data.Type == SkillType.Small || skill.data.Type == SkillType.Big || skill.data.Type == SkillType.Pursuit3 || skill.data.Type == SkillType.Pursuit4)
            {
                return defender.HasBuffOfType(BuffStatusType.SkillImmune);
            }
            return false;
        }


        public static bool InvincibleImmuneJudgement(Skill skill, Role attacker, Role defender)
        {
            return defender.HasBuffOfType(BuffStatusType.Invincible);
        }

        /// <summary>
        /// Overload for callers that have no skill or attacker at hand.
        /// </summary>
        public static bool InvincibleImmuneJudgement(Role defender)
        {
            return defender.HasBuffOfType(BuffStatusType.Invincible);
        }

        /// <summary>
        /// The attacker's Tp (at least 1) and the defender's Dtp (at least 0) go through
        /// Formula.TpFormula. 10000 minus the result is the value handed to IsRandomHit for the
        /// dodge roll.
        /// </summary>
        public static bool DodgeJudgement(Skill skill, Role attacker, Role defender)
        {
            long atkTp = GameUtility.SettlementFactorChanger(attacker.data.Tp);

            long defTp = GameUtility.SettlementFactorChangerZero(defender.data.Dtp);

            long tp = Formula.TpFormula(atkTp, defTp);

            return Singleton<RandomHelper>.me.IsRandomHit((int)(10000 - tp));
        }


        /// <summary>
        /// Some attacker Ids at level 10 or below never crit. Otherwise the roll uses the
        /// attacker's Cp, a BiBao buff forces success, and each success posts a BattleEvent_Crit
        /// before returning.
        /// </summary>
        public static bool CriticalJudgement(Skill skill, Role attacker, Role defender)
        {
            if (attacker.data.Level <= 10)
            {
                if (attacker.data.Id == 1001 || attacker.data.Id == 1010 || attacker.data.Id == 1031)
                {
                    return false;
                }
            }

            bool isSuccess = Singleton<RandomHelper>.me.IsRandomHit((int)attacker.data.Cp);

            if (attacker.HasBuffOfType(BuffStatusType.BiBao))
            {
                isSuccess = true;
            }

            if (isSuccess)
            {
                new BattleEvent_Crit(attacker, defender).post();
            }
            return isSuccess;
        }

        public static long CriticalCalculate(Skill skill, Role attacker, Role defender)
        {
            return 15000 - defender.data.Dcp;

        }


        /// <summary>
        /// The numeric values match data.CardProf, which CalOccFactor2 casts to this enum.
        /// </summary>
        public enum CardOccupation
        {
            Swordsman = 1, // 剑士
            Magician = 2, // 术士
            Fightingman = 3, // 斗士
            Almighty = 4, // 万能职业
        }

        /// <summary>
        /// Quality unlocks one ability slot at each of 2, 4 and 7, so Quality 5 reads the first two
        /// CardQualityProf entries. Entries with no OccData row are skipped.
        /// </summary>
        public static List<Pair<int, long>> GetRolesOccAblity(Role role)
        {
            List<Pair<int, long>> result = new List<Pair<int, long>>();

            int count = 0;
            if (role.data.Quality >= 2)
            {
                count++;
            }
            if (role.data.Quality >= 4)
            {
                count++;
            }
            if (role.data.Quality >= 7)
            {
                count++;
            }

            for (int i = 0; i < count; i++)
            {
                OccData data = Table.GetClassesData(role.data.CardQualityProf[i]);
                if (data != null)
                {
                    result.Add(new Pair<int, long>(data.Property, data.PrecentValue));
                }
            }
            return result;
        }

        /// <summary>
        /// Starts from the class-matchup factor, then adds or subtracts the PrecentValue of each
        /// unlocked ability. On the attacker's side, abilities count when they match the defender's
        /// class, the use of skill2 or the damage type. On the defender's side, abilities count
        /// when they match the attacker's class.
        /// </summary>
        public static long CalOccFactor2(Role attacker, Role defender, Skill skill)
        {
            bool isUsingRage = attacker.skill2 == skill;
            CardOccupation attackerCardPro = (CardOccupation)attacker.data.CardProf;
            CardOccupation defenderCardPro = (CardOccupation)defender.data.CardProf;

            long result = CalOccFactor((int)attackerCardPro, (int)defenderCardPro);

            List<Pair<int, long>> atkSpecials = GetRolesOccAblity(attacker);

            for (int i = 0; i < atkSpecials.Count; i++)
            {
                int ocpType = atkSpecials[i].first;
                if ((defenderCardPro == CardOccupation.Swordsman && ocpType == (int)RoleClassAbilityType.SwordsMan) ||
                    (defenderCardPro == CardOccupation.Magician && ocpType == (int)RoleClassAbilityType.Magician) ||
                    (defenderCardPro == CardOccupation.Fightingman && ocpType == (int)RoleClassAbilityType.Fightingman) ||
                    (defenderCardPro == CardOccupation.Almighty && ocpType == (int)RoleClassAbilityType.Allmighty)
                    )
                {
                    result += atkSpecials[i].second;
                }

                if (ocpType == (int)RoleClassAbilityType.AttackerRage && isUsingRage)
                {
                    result += atkSpecials[i].second;
                }
                else if (ocpType == (int)RoleClassAbilityType.AttackerNoRage && isUsingRage)
                {
                    result -= atkSpecials[i].second;
                }


                if (ocpType == (int)RoleClassAbilityType.AttackerPhy && skill.data.SkillDamageType == DamageType.PhysicDamage)
                {
                    result += atkSpecials[i].second;
                }
                else if (ocpType == (int)RoleClassAbilityType.AttackerMag && skill.data.SkillDamageType == DamageType.MagicDamage)
                {
                    result += atkSpecials[i].second;
                }

            }

            List<Pair<int, long>> defSpecials = GetRolesOccAblity(defender);

            for (int i = 0; i < defSpecials.Count; i++)
            {
                int ocpType = defSpecials[i].first;

                if ((attackerCardPro == CardOccupation.Swordsman && ocpType == (int)RoleClassAbilityType.DenfenSwordsMan) ||
                    (attackerCardPro == CardOccupation.Magician && ocpType == (int)RoleClassAbilityType.DefenMagician) ||
                    (attackerCardPro == CardOccupation.Fightingman && ocpType == (int)RoleClassAbilityType.DenfenFightingman)
                    )
                {
                    result -= defSpecials[i].second;
                }
            }

            return result;
        }


        /// <summary>
        /// Class matchup in fixed point, where 10000 is neutral. Swordsman beats Fightingman,
        /// Fightingman beats Magician and Magician beats Swordsman by 1500, and the reverse pairs
        /// lose 1500, so Magician against Swordsman gives 11500. Almighty gains 1500 only against
        /// Almighty, and any other pair stays at 10000.
        /// </summary>
        public static long CalOccFactor(int attackerCardPro, int defenderCardPro)
        {
            long result = 10000;
            long delta = 1500;
            if (attackerCardPro == (int)CardOccupation.Swordsman)
            {
                if (defenderCardPro == (int)CardOccupation.Fightingman)
                {
                    result += delta;
                }
                else if (defenderCardPro == (int)CardOccupation.Magician)
                {
                    result -= delta;
                }
            }
            else if (attackerCardPro == (int)CardOccupation.Magician)
            {
                if (defenderCardPro == (int)CardOccupation.Swordsman)
                {
                    result += delta;
                }
                else if (defenderCardPro == (int)CardOccupation.Fightingman)
                {
                    result -= delta;
                }
            }
            else if (attackerCardPro == (int)CardOccupation.Fightingman)
            {
                if (defenderCardPro == (int)CardOccupation.Magician)
                {
                    result += delta;
                }
                else if (defenderCardPro == (int)CardOccupation.Swordsman)
                {
                    result -= delta;
                }
            }
            else if (attackerCardPro == (int)CardOccupation.Almighty)
            {
                if (defenderCardPro == (int)CardOccupation.Almighty)
                {
                    result += delta;
                }

            }
            return result;
        }

        /// <summary>
        /// Per-hit spread percentages for multi-hit skills in CalculateDamage.
        /// </summary>
        private static long[] randomArray = { 80L, 85L, 90L, 95L, 100L, 105L, 110L, 115L, 120L };

        /// <summary>
        /// Scales EffectValue by Ap over 10000, then reduces it by Ap / (Ap + 3 × defence), using
        /// Dpp for physical skills and Dmp for the rest, and adds AddDamage. With EffectValue
        /// 20000, Ap 1000 and Dpp 100 the base is 2000, then 2000 × 1000 / 1300 = 1538, plus
        /// AddDamage.
        /// </summary>
        public static long DamageSettlement(Skill skill, Role attacker, Role defender)
        {
            if (skill.data.SkillDamageType == DamageType.PhysicDamage)
            {
                long attackerPhyAp = GameUtility.SettlementFactorChanger(attacker.data.Ap);

                long defenderPhyDpp = GameUtility.SettlementFactorChanger(defender.data.Dpp);

                long baseValue = skill.data.EffectValue * attackerPhyAp / 10000;

                long attackerPhyAp2 = attackerPhyAp;

                long defenderPhyDp2 = defenderPhyDpp;

                long addValue = skill.data.AddDamage;

                // For this attacker Id on a Big skill, AddDamage is multiplied by the defender's
                // BingheFlag buff count, so having no such buffs removes it.
                if (attacker.data.Id == 1058 && skill.data.Type == SkillType.Big)
                {
                    int bingheBuffCount = defender.FindBuffCountByType(BuffStatusType.BingheFlag);
                    addValue *= bingheBuffCount;
                }

                long sub = attackerPhyAp2 + 3 * defenderPhyDp2;

                if (sub < attackerPhyAp2)
                {
                    sub = attackerPhyAp2;
                }

                long damage = baseValue * attackerPhyAp2 / sub;
                damage = damage + addValue;

                return damage;
            }
            else
            {


                long attackerMagAp = GameUtility.SettlementFactorChanger(attacker.data.Ap);

                long defenderMagDmp = GameUtility.SettlementFactorChanger(defender.data.Dmp);


                long baseValue = skill.data.EffectValue * attackerMagAp / 10000;

                long attackerMagAp2 = attackerMagAp;

                long defenderMagDmp2 = defenderMagDmp;


                long addValue = skill.data.AddDamage;

                if (attacker.data.Id == 1058 && skill.data.Type == SkillType.Big)
                {
                    int bingheBuffCount = defender.FindBuffCountByType(BuffStatusType.BingheFlag);

                    addValue *= bingheBuffCount;
                }

                else if (attacker.data.Id == 1060 && skill.data.Type == SkillType.Big)
                {
                    //先计算剩余的生命比例
                    long lHP = defender.data.Hp * 100 / defender.data.MaxHp;
                    // The Hp percentage becomes tenths, capped at 10, and the base gains 1% per
                    // tenth. Hp 750 of 1000 gives 75, then 7, so a base of 2000 gains 140.
                    lHP = lHP / 10;
                    if (lHP > 10)
                    {
                        lHP = 10;
                    }
                    long lFoctor = (long)(baseValue * 0.01) * lHP;
                    baseValue = baseValue + lFoctor;
                }

                long sub = attackerMagAp2 + 3 * defenderMagDmp2;

                if (sub < attackerMagAp2)
                {
                    sub = attackerMagAp2;
                }

                long damage = baseValue * attackerMagAp2 / sub;
                damage = damage + addValue;
                return damage;
            }
        }
    }


}
