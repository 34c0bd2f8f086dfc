/*
 * Boss behavior that summons minions into stations 9 to 14 and later sacrifices them. Round starts
 * drive the summon through stepCounter, reset to 1 and then to 3. onStep replaces the base step
 * handling and drives the danger warning and the sacrifice, counting in steps. LitleMonsters is
 * shared state: Apply_BianFu fills it and ReaseBigSkill consumes and clears it, so a sacrifice
 * with no summon since the previous one does nothing.
 */
namespace BattleHost
{
    using RoleProperty = BattleInterface.RoleProperty;
    using BattleInterface;
    using System.Collections.Generic;
    class Buff_BossDeGuLa : Buff
    {
        private int xianjiMonsterCount;
        private int dangerFirst = 1;
        private int dangerInterval = 2;

        Counter showDanger = new Counter();
        Counter stepCounter = new Counter();
        Counter skillCounter = new Counter();
        List<Role> LitleMonsters = new List<Role>();

        public Buff_BossDeGuLa(BuffData data, Role caster, Buff casterBuff = null) : base(data, caster, casterBuff)
        {
            caster.isSpecialBoss = true;
            caster.TryAddBuffById(103, 1);
            // Counted in steps, so the round-based settings are multiplied by 18, the same
            // per-tick step count Buff.onStep uses.
            showDanger.Reset(dangerFirst * 18);
            stepCounter.Reset(1);
            skillCounter.Reset(36);
        }

        public override void onEvent(BattleEvent evt)
        {
            if (evt.eventType == BattleEventType.RoundStart)
            {
                if (stepCounter.Try())
                {
                    Apply_BianFu();
                    stepCounter.Reset(3);
                }
            }
        }

        public override void onStep()
        {
            if (showDanger.Try())
            {
                OutShowDanger message = new OutShowDanger();
                message.roleIndex = suffer.roleIndex;
                message.time = Singleton<Battle>.me.timer;
                Singleton<ResultQueue>.me.PushOutBase(message);

                showDanger.Reset(dangerInterval * 18);
            }
            if (skillCounter.Try())
            {
                ReaseBigSkill();
                skillCounter.Reset(36);
            }
        }

        private void ReaseBigSkill()
        {
            // Example: five tracked minions with two dead give three sacrifices, with three
            // CallMonster events and three OutSacrifice messages. All five leave and are removed,
            // and the boss casts once.
            for (int i = 0; i < LitleMonsters.Count; i++)
            {
                var litleMonster = LitleMonsters[i];
                if (litleMonster.isAlive)
                {
                    xianjiMonsterCount++;
                    new BattleEvent_CallMonster(suffer).post();
                    OutSacrifice message = new OutSacrifice();
                    message.roleIndex = litleMonster.roleIndex;
                    message.time = Singleton<Battle>.me.timer;
                    Singleton<ResultQueue>.me.PushOutBase(message);

                    litleMonster.ChangePropertity(RoleProperty.Hp, -litleMonster.data.Hp);
                    litleMonster.Death();
                }
                litleMonster.LeaveBattle();
                // Dead minions are removed too, freeing their stations.
                Singleton<Battle>.me.RemoveRole((Stations)LitleMonsters[i].roleIndex);
            }
            // The big skill fires only if at least one minion was alive; the count is reset
            // afterwards.
            if (xianjiMonsterCount != 0)
            {
                suffer.ChangePropertity(RoleProperty.Mp, 100000);
                Singleton<Battle>.me.EnqueueInputData(new ManualInputData(suffer.roleIndex, 2, true));
                xianjiMonsterCount = 0;
            }
            LitleMonsters.Clear();
        }
        private void Apply_BianFu()
        {
            // The list is rebuilt from scratch on each summon.
            LitleMonsters.Clear();
            var curCaster = suffer.roleIndex;//当前施放者的站台：主控方
            for (int i = 0; i < 6; i++)
            {
                if (curCaster != 9 + i)
                {
                    var callrole = Singleton<FlowCtrlSelector>.me.controller.inputData.callRole;
                    var stationRole = new Role(callrole, (Stations)(9 + i));//新生成的随从角色对象
                    // The new role is built before the station's old occupant leaves and is
                    // removed. It then enters at once, unlike the delayed entry in
                    // Buff_BossDaHuoQiu.
                    var litleMonster = Singleton<Battle>.me.roles[9 + i];
                    if (litleMonster != null)
                    {
                        litleMonster.LeaveBattle();
                    }
                    Singleton<Battle>.me.RemoveRole((Stations)(9 + i));
                    Singleton<Battle>.me.AddRole((Stations)(9 + i), stationRole);
                    stationRole.EnterBattle();
                    LitleMonsters.Add(stationRole);
                }
            }
            Singleton<Battle>.me.ResetShotQueue();
        }
    }
}
