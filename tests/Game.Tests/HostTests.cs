/*
 * Drives the battle host on its own, with no screens: NewHost fills an InitData whose lookups know
 * only the two skills built here, with every passive, buff and occupation lookup null unless a
 * test's setup replaces it. Run starts an auto battle from a seat-to-role map and a seed, then
 * pulls steps until one carries an OutBattleResult. Our side sits at seats 0 and 1 and the foes at
 * 9 and 10, as the win checks show. Each test then sets the balance by attack, health, speed and
 * crit, and checks the final roles or the queued outputs.
 */
using System.Collections.Generic;
using System.Linq;
using BattleInterface;
using Xunit;

namespace Tests
{
    using RoleProperty = BattleInterface.RoleProperty;

    public class HostTests
    {
        // One plain physical attack on a single foe: EffectValue -10000 is 1x Ap as damage.
        const int AttackId = 1;
        const int BigId = 2;
        /// <summary>
        /// GetExpString returns this same text for every name asked, so every role's script
        /// resolves to these two labelled sections, each a single ReleaseSkill line.
        /// </summary>
        const string Script = "#attack//\nReleaseSkill,0,0\n#spell02//\nReleaseSkill,0,0\n";

        static SkillData Attack()
        {
            return new SkillData
            {
                Id = AttackId,
                Type = SkillType.Normal,
                SkillDamageType = DamageType.PhysicDamage,
                SkillTarget = TargetSelect.Single,
                SkillTargetCamp = TargetCamp.Foe,
                EffectProperty = RoleProperty.Hp,
                EffectValue = -10000,
            };
        }

        // A big skill that needs the full 1000 Mp.
        static SkillData Big()
        {
            // Built from Attack, so it still hits one foe for 1x Ap as physical damage; only its
            // id, its type and its Mp cost differ.
            SkillData big = Attack();
            big.Id = BigId;
            big.Type = SkillType.Big;
            big.DeitaMp = -1000;
            return big;
        }

        /// <summary>
        /// Both defences are fixed at 100, Hp starts at MaxHp, and MaxMp is 1000, the full cost of
        /// Big. With cp left at 0 no hit is critical, so damage stays fixed for a given Ap.
        /// </summary>
        static RoleData Fighter(int id, long ap, long hp, long sp, long cp = 0)
        {
            return new RoleData
            {
                Id = id,
                Name = "r" + id,
                Level = 30,
                SkillScript = new[] { "s" },
                Skill0 = AttackId,
                SkillSeq = new[] { 1 },
                Ap = ap,
                Dpp = 100,
                Dmp = 100,
                Sp = sp,
                Cp = cp,
                Tp = 10000,
                Hp = hp,
                MaxHp = hp,
                MaxMp = 1000,
            };
        }

        /// <summary>
        /// Each call takes a host from GetHost.Get and initialises it, so every battle in these
        /// tests starts from its own Init.
        /// </summary>
        static IBattleHost NewHost(System.Action<InitData> setup = null)
        {
            IBattleHost host = GetHost.Get();
            var init = new InitData
            {
                hostType = HostType.Client,
                GetSkillData = id => id == AttackId ? Attack() : id == BigId ? Big() : null,
                GetPassiveSkillData = id => null,
                GetGodPassiveSkillData = id => null,
                GetPursuitSkillData = id => null,
                GetBuffData = id => null,
                GetOccData = id => null,
                GetExpString = name => Script,
            };
            // The setup runs after the defaults are filled and before Init, so the delegates a
            // test swaps in are the ones the host keeps.
            setup?.Invoke(init);
            host.Init(init);
            return host;
        }

        /// <summary>
        /// The optional rounds list gains one entry per output, in the same order as the returned
        /// list, so rounds[i] is the round of outs[i].
        /// </summary>
        static List<OutBase> Run(Dictionary<int, RoleData> roles, ulong seed, out BattleResult result, BattleType type = BattleType.BattleType_Arena, List<int> rounds = null, System.Action<InitData> setup = null)
        {
            IBattleHost host = NewHost(setup);
            var input = new InputData { battleType = type, isAutoBattle = true, roles = roles, seed = seed };
            Assert.True(host.StartBattle(input).canStart);
            var outs = new List<OutBase>();
            result = null;
            // The 5000-step cap, or a null step, ends the loop for a battle that never sends its
            // result; the NotNull check below then fails the test.
            for (int i = 0; i < 5000 && result == null; i++)
            {
                OutStepData step = host.GetNextOutStep();
                if (step == null)
                    break;
                outs.AddRange(step.outqueue);
                rounds?.AddRange(step.outqueue.Select(o => step.round));
                // Only the first OutBattleResult in a step is read; reaching it stops the loop.
                var end = step.outqueue.OfType<OutBattleResult>().FirstOrDefault();
                if (end != null)
                    result = end.result;
            }
            Assert.NotNull(result);
            return outs;
        }

        [Fact]
        public void StrongerCampWinsTheBattle()
        {
            var strongOurs = new Dictionary<int, RoleData>
            {
                { 0, Fighter(1001, 3000, 20000, 200) }, { 1, Fighter(1002, 3000, 20000, 200) },
                { 9, Fighter(2001, 500, 5000, 100) }, { 10, Fighter(2002, 500, 5000, 100) },
            };
            // Seed 7 for both runs, so the two battles differ only in which side holds the strong
            // stats.
            Run(strongOurs, 7, out BattleResult won);
            Assert.Equal(ErrorCode.Succeed, won.errorCode);
            Assert.True(won.winlose);
            Assert.True(won.roles[9].Hp == 0 && won.roles[10].Hp == 0);
            Assert.True(won.roles[0].Hp > 0);

            var strongTheirs = new Dictionary<int, RoleData>
            {
                { 0, Fighter(1001, 500, 5000, 200) }, { 1, Fighter(1002, 500, 5000, 200) },
                { 9, Fighter(2001, 3000, 20000, 100) }, { 10, Fighter(2002, 3000, 20000, 100) },
            };
            Run(strongTheirs, 7, out BattleResult lost);
            Assert.False(lost.winlose);
            Assert.True(lost.roles[0].Hp == 0 && lost.roles[1].Hp == 0);
        }
            [Fact]
        public void HitDealsApScaledByApOverApPlusThreeDefence()
        {
            // The foe's 5000 Hp falls to two hits of 2727 (5454 in all), and the hero loses a
            // single 312 before that, which the Hp check below pins down.
            var roles = new Dictionary<int, RoleData> { { 0, Fighter(1001, 3000, 20000, 200) }, { 9, Fighter(2001, 500, 5000, 100) } };
            var hits = Run(roles, 7, out BattleResult result).OfType<OutReleaseSkill>().ToList();
            // 3000 * 3000 / (3000 + 3 * 100) and 500 * 500 / (500 + 3 * 100), as losses.
            Assert.Equal(-2727, hits.First(h => h.attackerIndex == 0).damage);
            Assert.Equal(-312, hits.First(h => h.attackerIndex == 9).damage);
            Assert.Equal(20000 - 312, result.roles[0].Hp);
        }

        [Fact]
        public void RoleDiesAtZeroHpAndActsNoMore()
        {
            // The fast strong role kills the first foe with its second hit; the slow second foe
            // lives on for a while.
            var roles = new Dictionary<int, RoleData>
            {
                { 0, Fighter(1001, 3000, 20000, 300) },
                { 9, Fighter(2001, 500, 5000, 200) }, { 10, Fighter(2002, 500, 9000, 100) },
            };
            var outs = Run(roles, 7, out BattleResult result);
            // The index into the ordered outputs is taken as the moment of death; everything after
            // it is checked below.
            int death = outs.FindIndex(o => o is OutRoleDeath && o.roleIndex == 9);
            Assert.True(death >= 0);
            Assert.Equal(0, result.roles[9].Hp);
            // Skip(death) starts at the death output itself, which is an OutRoleDeath and not an
            // OutFireSkill, so only later outputs can match.
            Assert.DoesNotContain(outs.Skip(death), o => o is OutFireSkill && o.roleIndex == 9);
            Assert.Contains(outs.Skip(death), o => o is OutFireSkill && o.roleIndex == 10);
        }

        [Fact]
        public void InstanceMonsterGetsItsBigSkillOnTheFirstRound()
        {
            // In an instance battle (BattleType_None) a monster is handed the Mp for its big skill
            // on odd rounds once the players have shot; it could not gather 1000 Mp otherwise.
            RoleData monster = Fighter(2001, 100, 50000, 100);
            // A monster given Big in slot 2 with 1 Ap against a 50000-Hp hero; with 1000 MaxMp and
            // no Mp gain shown here, firing slot 2 in round 1 needs the Mp the instance hands it.
            monster.Skill2 = BigId;
            var roles = new Dictionary<int, RoleData> { { 0, Fighter(1001, 1, 50000, 200) }, { 9, monster } };
            var rounds = new List<int>();
            var outs = Run(roles, 7, out BattleResult result, BattleType.BattleType_None, rounds);
            int big = outs.FindIndex(o => o is OutFireSkill f && f.roleIndex == 9 && f.skillIndex == 2);
            Assert.True(big >= 0);
            // rounds lines up with outs, so this reads the round of the fire output found above.
            Assert.Equal(1, rounds[big]);
        }

        [Fact]
        public void YuanZhengLongSwapsItsBigSkillOnceAtRoundTwenty()
        {
            // The boss's passive carries the YuanZhengLong buff (199); its helper buffs 108 and 109
            // are plain. At the 20th round start the boss takes Skill2 + 4000 as its big skill, once.
            const int PassiveId = 3, BossBuffId = 500;
            RoleData boss = Fighter(2001, 1, 1000000, 100);
            boss.Skill2 = BigId;
            boss.Skill3 = PassiveId;
            var roles = new Dictionary<int, RoleData> { { 0, Fighter(1001, 1, 1000000, 200) }, { 9, boss } };
            var outs = Run(roles, 7, out BattleResult result, setup: init =>
            {
                init.GetSkillData = id =>
                {
                    // The id % 1000 test makes 4002 resolve to Big as well, and the id is put back
                    // on the data, so the swapped skill reports 4002 (2 + 4000) for the check
                    // below.
                    SkillData data = id == AttackId ? Attack() : id % 1000 == BigId ? Big() : null;
                    if (data != null)
                        data.Id = id;
                    return data;
                };
                // The passive at Skill3 is what carries buff 500, the BossYuanZhengLong type, onto
                // the boss.
                init.GetPassiveSkillData = id => id == PassiveId ? new SkillData { Id = PassiveId, BuffId = BossBuffId } : null;
                init.GetBuffData = id => id == BossBuffId ? new BuffData { Id = id, Type = BuffStatusType.BossYuanZhengLong, Step = 1000 }
                    : id == 108 || id == 109 ? new BuffData { Id = id, Step = 1000 } : null;
            });
            // Single fails on zero or on two matching changes, so this proves the swap happens
            // exactly once on slot 2.
            Assert.Single(outs.OfType<OutChangeSkill>(), c => c.roleIndex == 9 && c.skillIndex == 2 && c.skillData.Id == BigId + 4000);
        }

        /// <summary>
        /// Both sides are equal apart from speed, with Cp 5000, so which hits are critical decides
        /// the damage list.
        /// </summary>
        static List<long> Damages(ulong seed)
        {
            var roles = new Dictionary<int, RoleData>
            {
                { 0, Fighter(1001, 1000, 20000, 200, 5000) }, { 9, Fighter(2001, 1000, 20000, 100, 5000) },
            };
            return Run(roles, seed, out BattleResult result).OfType<OutReleaseSkill>().Select(h => h.damage).ToList();
        }

        [Fact]
        public void SameSeedReplaysTheSameBattle()
        {
            // Half the hits are critical (Cp 5000), so the seed decides each hit.
            List<long> first = Damages(11);
            // The same seed must give the same damage list, hit by hit, while seed 12 must give a
            // different list.
            Assert.Equal(first, Damages(11));
            Assert.NotEqual(first, Damages(12));
        }

        [Fact]
        public void RandomEngineIsTheStandardMersenneTwister64()
        {
            // MT19937-64 seeded with 5489 gives 9981545732273789042 as its 10000th number.
            var mt = new MT19937(5489);
            // Only the last of the 10000 draws is kept for the check.
            ulong v = 0;
            for (int i = 0; i < 10000; i++)
                v = mt.IntN(ulong.MaxValue);
            Assert.Equal(9981545732273789042UL, v);
            // Seed 7, drawn below 10000 as RandomHelper.IsRandomHit does.
            var mt7 = new MT19937(7);
            // Five draws in order from a fresh engine, so the expected values depend on the call
            // order as well as the seed.
            Assert.Equal(new ulong[] { 1015, 3250, 4878, 3046, 9421 }, Enumerable.Range(0, 5).Select(i => mt7.IntN(10000)).ToArray());
        }
    }
}
