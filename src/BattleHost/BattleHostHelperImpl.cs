/*
 * Builds the monster roster for a battle from monster group table rows. For each group id, every
 * nonzero monster slot is loaded, its skill ids are rewritten to levels derived from the group's
 * level, star and quality, and its combat properties are scaled. Results go into one shared
 * dictionary keyed by group order and slot. When a monster listed in BossMonsterIds appears, its
 * linked summon role is built the same way and cached, so GetPveCallMonster only returns something
 * meaningful after GetBanchesMoster has run. Both the dictionary and the cached summon are reset
 * at the start of every GetBanchesMoster call.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using BattleInterface;

namespace BattleHost
{
    using RoleProperty = BattleInterface.RoleProperty;
    class BattleHostHelperImpl : Singleton<BattleHostHelperImpl>, BattleHostHelper
    {
        /// <summary>
        /// Indexed by star - 1, clamped to 0..14, so star 3 reads 0.5, and star 0 or any star above
        /// 15 reads the nearest end.
        /// </summary>
        static float[] starParaArr = new float[] { 0.0f, 0.25f, 0.5f, 0.75f, 1.0f, 1.3f, 1.6f, 1.9f, 2.2f, 2.5f, 2.9f, 3.3f, 3.7f, 4.1f, 4.5f };
        /// <summary>
        /// Indexed by quality - 1, clamped to 0..13, so quality 2 reads 0.1.
        /// </summary>
        static float[] qualityParaArr = new float[] { 0.0f, 0.1f, 0.14f, 0.24f, 0.29f, 0.34f, 0.44f, 0.5f, 0.56f, 0.62f, 0.72f, 0.79f, 0.86f, 0.93f };

        /// <summary>
        /// This same instance is cleared and returned by every GetBanchesMoster call, so a caller
        /// still holding an earlier result sees it emptied and refilled.
        /// </summary>
        Dictionary<int, RoleData> monsterdic = new Dictionary<int, RoleData>();
        /// <summary>
        /// If several summoning monsters appear, the last one processed overwrites earlier ones.
        /// </summary>
        RoleData callMonsterRole = null;

        // 这些召唤兽必须包含技能，否则无法召出
        List<int> mustOpenSkillMonsterIds = new List<int>(new int[] { 30061, 20211, 20231, 20241 });

        /// <summary>
        /// Keys are monster role ids found in a group; values are the role ids of the summons built
        /// for them.
        /// </summary>
        Dictionary<int, int> BossMonsterIds = new Dictionary<int, int>()
        {
            {30041, 20191},//道士血神召召唤兽
            {30051, 20251},//法师巫灵召召唤兽
            {30061, 20201},//法师须弥召召唤兽
            {30071, 20211},//法师海皇召召唤兽
            {30091, 20231},//法师绝禅召召唤兽
        };

        public RoleData GetPveCallMonster()
        {
            return callMonsterRole;
        }

        /// <summary>
        /// Keys are (group position + 1) * 9 + slot: first group slot 0 is 9, second group slot 5
        /// is 23. With at most six slots per group, keys from different groups never collide.
        /// </summary>
        public Dictionary<int, RoleData> GetBanchesMoster(List<int> groupIds, int TargetFPBuff)
        {
            monsterdic.Clear();
            callMonsterRole = null;
            for (var j = 0; j < groupIds.Count; ++j)
            {
                var i = j;
                MonsterGroupData groupData = Table.GetMonsterGroupData(groupIds[j]);
                if (groupData != null)
                {
                    var monsters = new int[]{
                       groupData.M1,
                       groupData.M2,
                       groupData.M3,
                       groupData.M4,
                       groupData.M5,
                       groupData.M6
                   };

                    // Boss1 is a 1-based slot number, compared with k + 1 below; 0 marks no boss.
                    int bossPos = groupData.Boss1;

                    for (int k = 0; k < monsters.Length; k++)
                    {
                        if (monsters[k] == 0)
                        {
                            continue;
                        }

                        RoleData monsterdata = Table.GetRoleData(monsters[k]);
                        if (monsterdata != null)
                        {
                            ResetSkillIDByRoles(ref monsterdata, groupData);
                            // Must run after ResetSkillIDByRoles, because the passive bonuses are
                            // looked up with the already re-leveled Skill3 and Skill4 ids.
                            DealMonsterProperty(ref monsterdata, groupData, TargetFPBuff);
                            monsterdata.IsBoss = bossPos == k + 1 ? true : false;

                            monsterdic[(i + 1) * 9 + k] = monsterdata;
                        }

                        // 如果怪物是召唤兽，那么下列召唤兽都需要在关卡召唤出来
                        if (monsterdata != null && BossMonsterIds.ContainsKey(monsterdata.Id))
                        {
                            // The summon is scaled with the same group's level, star, quality and
                            // buff as the monster that calls it.
                            callMonsterRole = GetCallRole(BossMonsterIds[monsterdata.Id], groupData, TargetFPBuff);
                        }
                    }
                }
            }

            return monsterdic;
        }

        private RoleData GetCallRole(int callMonsterId, MonsterGroupData monsterGroupData, int fbBuff)
        {
            RoleData data = Table.GetRoleData(callMonsterId);
            if (data != null)
            {
                ResetSkillIDByRoles(ref data, monsterGroupData);
                DealMonsterProperty(ref data, monsterGroupData, fbBuff);
            }
            return data;
        }
        /// <summary>
        /// Only roles of Type 3 are changed. Unless listed in mustOpenSkillMonsterIds, skills are
        /// stripped by group quality: Skill1 below 2, Skill3 below 4, Skill4 below 7, Skill0 and
        /// Skill2 only below 0. Listed monsters keep every skill but still get their levels
        /// rewritten.
        /// </summary>
        private void ResetSkillIDByRoles(ref RoleData roledata, MonsterGroupData groupData)
        {
            // 如果不是boss，就要根据等级来配技能
            if (roledata.Type == 3)
            {
                // 对于光灵、绝禅、远古他们格挡开局，主动技已经在预览的时候释放，所以不清掉
                if (!mustOpenSkillMonsterIds.Contains(roledata.Id))
                {
                    if (groupData.Quality < 0)
                    {
                        roledata.Skill0 *= 0;
                        roledata.Skill2 *= 0;
                    }

                    if (groupData.Quality < 2)
                    {
                        roledata.Skill1 *= 0;
                    }

                    if (groupData.Quality < 4)
                    {
                        roledata.Skill3 *= 0;
                    }

                    if (groupData.Quality < 7)
                    {
                        roledata.Skill4 *= 0;
                    }
                }

                //Skill2(大技能) 配比 (90%等级 + 120%星级 + 80%品质) 基准10 上限80
                roledata.Skill2 = DealSkillID(roledata.Skill2, groupData, 0.9f, 1.2f, 0.8f, 10f, 80);
                //Skill3（被动1） 配比 (80%等级 + 200%星级 + 150%品质) 基准15 上限60
                roledata.Skill3 = DealSkillID(roledata.Skill3, groupData, 0.8f, 2.0f, 1.5f, 15f, 60);
                //Skill1(小技能) 配比 (90%等级 + 150%星级 + 100%品质) 基准15 上限80
                roledata.Skill1 = DealSkillID(roledata.Skill1, groupData, 0.9f, 1.5f, 1.0f, 15f, 80);
                // Skill4(被动2) 配比 (50%等级 + 400%星级 + 200%品质) 基准50 上限40
                roledata.Skill4 = DealSkillID(roledata.Skill4, groupData, 0.5f, 4.0f, 2f, 50f, 40);
            }
        }

        /// <summary>
        /// Replaces the last three digits of a skill id with a computed level. Example for Skill2
        /// weights at level 50, star 5, quality 4: 45 + 6 + 3.2 - 10 = 44.2, truncated to 44,
        /// giving 1234001 -&gt; 1234044. A zero id stays zero, so stripped skills stay stripped.
        /// </summary>
        private int DealSkillID(int skillId, MonsterGroupData groupData, float levelWeight, float starWeight, float qualityWeight, float baseOffset, int maxLevel)
        {
            if (skillId == 0)
            {
                return skillId;
            }
            // The int cast truncates toward zero; any negative result is then raised to 1 by the
            // clamp.
            int tempVal = (int)(groupData.Level * levelWeight + groupData.Star * starWeight + groupData.Quality * qualityWeight - baseOffset);
            tempVal = Mathf.Clamp(tempVal, 1, maxLevel);
            string strID = skillId.ToString();
            // Ids shorter than three digits are parsed back unchanged.
            if (strID.Length >= 3)
            {
                strID = strID.Remove(strID.Length - 3);
                strID += tempVal.ToString("D3"); ;
            }
            skillId = int.Parse(strID);
            return skillId;
        }

        /// <summary>
        /// Each scaled stat is the growth formula plus passive bonuses from Skill3, Skill4 and both
        /// god skills, multiplied by base^(Threshold - 1.25). A Threshold of 1.25 leaves stats as
        /// they are. Speed, crit and anti-crit only receive the passive bonuses.
        /// </summary>
        private void DealMonsterProperty(ref RoleData monsterData, MonsterGroupData groupData, int fbBuff)
        {
            //生命

            float volume = PropertyFormula(RoleProperty.Hp, monsterData.HealthGrowth, monsterData.Hp, groupData.Level, groupData.Star, groupData.Quality);
            volume = volume + GetSkillProperty(RoleProperty.Hp, monsterData.Skill3, monsterData.Skill4, monsterData.GodSkill0, monsterData.GodSkill1);
            // Threshold 2.25 gives 1.2^1 = 1.2, so Hp grows 20%.
            volume *= Mathf.Pow(1.2f, (groupData.Threshold - 1.25f));
            // fbBuff is in ten-thousandths: 500 gives 1.05. Only Hp and Ap receive it.
            volume *= (10000 + fbBuff) / 10000.0f;
            // Unlike the other scaled stats, Hp has no lower bound here.
            monsterData.Hp = (long)volume;
            monsterData.MaxHp = (long)volume;

            //物防
            float propValue = PropertyFormula(RoleProperty.Dpp, monsterData.DppGrowth, monsterData.Dpp, groupData.Level, groupData.Star, groupData.Quality);
            propValue = propValue + GetSkillProperty(RoleProperty.Dpp, monsterData.Skill3, monsterData.Skill4, monsterData.GodSkill0, monsterData.GodSkill1);
            propValue *= Mathf.Pow(1.1f, groupData.Threshold - 1.25f);
            // Defences, attack and physical penetration are floored at 1.
            monsterData.Dpp = (long)Mathf.ClampMin(propValue, 1);

            //魔防
            propValue = PropertyFormula(RoleProperty.Dmp, monsterData.DmpGrowth, monsterData.Dmp, groupData.Level, groupData.Star, groupData.Quality);
            propValue = propValue + GetSkillProperty(RoleProperty.Dmp, monsterData.Skill3, monsterData.Skill4, monsterData.GodSkill0, monsterData.GodSkill1);
            propValue *= Mathf.Pow(1.1f, groupData.Threshold - 1.25f);
            monsterData.Dmp = (long)Mathf.ClampMin(propValue, 1);

            //攻击
            propValue = PropertyFormula(RoleProperty.Ap, monsterData.ApGrowth, monsterData.Ap, groupData.Level, groupData.Star, groupData.Quality);
            propValue = propValue + GetSkillProperty(RoleProperty.Ap, monsterData.Skill3, monsterData.Skill4, monsterData.GodSkill0, monsterData.GodSkill1);
            propValue *= Mathf.Pow(1.25f, groupData.Threshold - 1.25f);
            propValue *= ((10000 + fbBuff) / 10000.0f);
            monsterData.Ap = (long)Mathf.ClampMin(propValue,1);

            //物穿
            propValue = PropertyFormula(RoleProperty.Tp, monsterData.TpGrowth, monsterData.Tp, groupData.Level, groupData.Star, groupData.Quality);
            propValue = propValue + GetSkillProperty(RoleProperty.Tp, monsterData.Skill3, monsterData.Skill4, monsterData.GodSkill0, monsterData.GodSkill1);
            propValue *= Mathf.Pow(1.1f, groupData.Threshold - 1.25f);
            monsterData.Tp = (long)Mathf.ClampMin(propValue, 1);

            //魔穿
            propValue = PropertyFormula(RoleProperty.Dtp, monsterData.DtpGrowth, monsterData.Dtp, groupData.Level, groupData.Star, groupData.Quality);
            propValue = propValue + GetSkillProperty(RoleProperty.Dtp, monsterData.Skill3, monsterData.Skill4, monsterData.GodSkill0, monsterData.GodSkill1);
            propValue *= Mathf.Pow(1.1f, groupData.Threshold - 1.25f);
            // Magic penetration alone may end at 0.
            monsterData.Dtp = (long)Mathf.ClampMin(propValue, 0);

            //速度
            monsterData.Sp = monsterData.Sp + GetSkillProperty(RoleProperty.Sp, monsterData.Skill3, monsterData.Skill4, monsterData.GodSkill0, monsterData.GodSkill1);

            //暴击率
            monsterData.Cp = monsterData.Cp + GetSkillProperty(RoleProperty.Cp, monsterData.Skill3, monsterData.Skill4, monsterData.GodSkill0, monsterData.GodSkill1);

            //抗暴率
            monsterData.Dcp = monsterData.Dcp + GetSkillProperty(RoleProperty.Dcp, monsterData.Skill3, monsterData.Skill4, monsterData.GodSkill0, monsterData.GodSkill1);
        }

        /// <summary>
        /// Only the six scaled stat types get a value; any other type returns 0. Example: base 100,
        /// growth 10, level 11, star 3 (0.5), quality 2 (0.1) gives 100 + 10 * 10 * (0.4 + 0.5 +
        /// 0.1) = 200. Level 1 returns the base unchanged.
        /// </summary>
        public float PropertyFormula(RoleProperty propertyType, float healthGrowth, float proStart, int level, int star, int quality)
        {
            float volume = 0;
            if (propertyType == RoleProperty.Hp ||
                propertyType == RoleProperty.Dpp ||
                propertyType == RoleProperty.Dmp ||
                propertyType == RoleProperty.Ap ||
                propertyType == RoleProperty.Tp ||
                propertyType == RoleProperty.Dtp)
            {
                int starLevel = Mathf.Clamp(star - 1, 0, starParaArr.Length - 1);
                int qualityLevel = Mathf.Clamp(quality - 1, 0, qualityParaArr.Length - 1);

                volume = proStart + healthGrowth * (level - 1) * (0.4f + starParaArr[starLevel] + qualityParaArr[qualityLevel]);
            }

            return volume;
        }

        /// <summary>
        /// Sums the values of whichever of each skill's two property slots match the requested
        /// type. The first two ids are read from the passive skill table and the last two from the
        /// god passive table. Zero ids and missing records add nothing, and the float total is
        /// truncated toward zero on return.
        /// </summary>
        private int GetSkillProperty(RoleProperty type, int paSkill1, int paSkill2, int godSkill1, int godSkill2)
        {
            float num = 0.0f;

            if (paSkill1 != 0)
            {
                BattleInterface.SkillData skillData = Table.GetPassiveSkillData(paSkill1);
                if (skillData != null)
                {
                    if (skillData.PassivePropertyType1 == type)
                    {
                        num += skillData.PassivePropertyValue1;
                    }
                    if (skillData.PassivePropertyType2 == type)
                    {
                        num += skillData.PassivePropertyValue2;
                    }
                }
            }

            if (paSkill2 != 0)
            {
                BattleInterface.SkillData skillData = Table.GetPassiveSkillData(paSkill2);
                if (skillData != null)
                {
                    if (skillData.PassivePropertyType1 == type)
                    {
                        num += skillData.PassivePropertyValue1;
                    }
                    if (skillData.PassivePropertyType2 == type)
                    {
                        num += skillData.PassivePropertyValue2;
                    }
                }
            }

            if (godSkill1 != 0)
            {
                BattleInterface.SkillData skillData = Table.GetGodPassiveSkillData(godSkill1);
                if (skillData != null)
                {
                    if (skillData.PassivePropertyType1 == type)
                    {
                        num += skillData.PassivePropertyValue1;
                    }
                    if (skillData.PassivePropertyType2 == type)
                    {
                        num += skillData.PassivePropertyValue2;
                    }
                }
            }

            if (godSkill2 != 0)
            {
                BattleInterface.SkillData skillData = Table.GetGodPassiveSkillData(godSkill2);
                if (skillData != null)
                {
                    if (skillData.PassivePropertyType1 == type)
                    {
                        num += skillData.PassivePropertyValue1;
                    }
                    if (skillData.PassivePropertyType2 == type)
                    {
                        num += skillData.PassivePropertyValue2;
                    }
                }
            }

            return (int)num;
        }

    }
}
