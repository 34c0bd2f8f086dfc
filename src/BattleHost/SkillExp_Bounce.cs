/*
 * A bounce line hits the first skill target, then the rest one duation later. It narrows the
 * shared SkillProcessData to the first target and queues that hit. It then queues a second hit
 * with a copy that carries the remaining targets. Because the shared object is narrowed, the Skill
 * that fired sees only the first target afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace BattleHost
{
    class SkillExp_Bounce : SkillExp_FireBullet
    {
        public SkillExp_Bounce()
            : base()
        { }

        public override void Parse(string[] words)
        {
            base.Parse(words);
        }

        public override void Do(SkillProcessData skillProcessData)
        {
            Role[] skillTargets = skillProcessData.skillTargets;
            List<Role> skillTargetsList = new List<Role>();
            List<Role> skillTargetsBackList = new List<Role>();
            // Null or empty targets leave both lists empty, so processData is left untouched and a
            // single release is queued.
            if (skillTargets != null && skillTargets.Length > 0)
            {
                skillTargetsList.Add(skillTargets[0]);
                for (int i = 1; i < skillTargets.Length; i++)
                {
                    skillTargetsBackList.Add(skillTargets[i]);
                }
            }
            if (skillTargetsList.Count > 0)
            {
                skillProcessData.skillTargets = skillTargetsList.ToArray();
                skillProcessData.damageTargets = skillProcessData.skillTargets;
            }
            // Example: timer T, delay 1000, duation 2000 and targets A, B, C put A at T+3000 and B
            // and C at T+5000. This hit carries the last flag only when no targets remain.
            var execObj = new ExecReleaseSkill(Battle.me.timer + delay + duation, skillProcessData, isFirstReleaseSkill, isLastReleaseSkill && skillTargetsBackList.Count == 0);
            ExecQueue.me.Push(execObj);
            if (skillTargetsBackList.Count > 0)
            {
                // A separate object, so the first hit's narrowed targets do not reach the second;
                // buffTargets is copied into a new array.
                SkillProcessData skillProcessData1 = new SkillProcessData();
                skillProcessData1.attacker = skillProcessData.attacker;
                skillProcessData1.skill = skillProcessData.skill;
                skillProcessData1.skillTargets = skillProcessData.skillTargets;
                skillProcessData1.buffTargets = skillProcessData.buffTargets;
                skillProcessData1.isPassiveSkillAttack = skillProcessData.isPassiveSkillAttack;
                skillProcessData1.isNeedToChangeMp = skillProcessData.isNeedToChangeMp;
                if (skillProcessData.buffTargets != null)
                {
                    skillProcessData1.buffTargets = new Role[skillProcessData.buffTargets.Length];
                    for (int i = 0; i < skillProcessData.buffTargets.Length; i++)
                    {
                        skillProcessData1.buffTargets[i] = skillProcessData.buffTargets[i];
                    }
                }
                skillProcessData1.skillTargets = skillTargetsBackList.ToArray();
                skillProcessData1.damageTargets = skillProcessData1.skillTargets;
                // Both queued hits carry the same first flag; only the later hit carries the last flag.
                var execObj1 = new ExecReleaseSkill(Battle.me.timer + delay + duation + duation, skillProcessData1, isFirstReleaseSkill, isLastReleaseSkill);
                ExecQueue.me.Push(execObj1);
            }
        }

        Role[] SelectSkillTargets(BattleInterface.SkillData data)
        {
            return Camp.SelectTargets(role, data.SkillTargetCamp, data.SkillTarget, data.Type, false);
        }
    }
}
