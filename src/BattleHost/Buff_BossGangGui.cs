/*
 * Boss behavior driven by round starts. stepCounter periodically replaces every other station from
 * 9 to 14 with a freshly entered minion, and reattaches buffWudi, built from buff 110, when the
 * boss lacks it. fireBigCounter fires skill2 directly, and showDanger sends warnings. On any role
 * death, once camp 1 has exactly one living role, buffWudi is removed until the next minion
 * refresh. onStep is empty, so the buff never ticks or expires.
 */
namespace BattleHost
{
    using BattleInterface;
    using System.Collections.Generic;
    class Buff_BossGangGui : Buff
    {
        Buff buffWudi;
        Counter showDanger = new Counter();
        Counter stepCounter = new Counter();
        Counter fireBigCounter = new Counter();
        private int dangerFirst = 3;
        private int dangerInterval = 4;
        List<Role> callMonsters = new List<Role>();
        public Buff_BossGangGui(BuffData data, Role caster, Buff casterBuff = null) : base(data, caster, casterBuff)
        {
            caster.isSpecialBoss = true;
            caster.TryAddBuffById(103, 1);
            showDanger.Reset(dangerFirst);
            stepCounter.Reset(1);
            fireBigCounter.Reset(2);
            var casterBuffData = Table.GetBuffData(110);
            // Built once and reused: the same instance is removed and reattached, never recreated.
            buffWudi = BuffFactory.New(casterBuffData, caster);
        }

        public override void onEvent(BattleEvent evt)
        {
            if (evt.eventType == BattleEventType.RoundStart)
            {
                if (stepCounter.Try())
                {
                    Apply_BalckSaber1();
                    stepCounter.Reset(4);
                }

                if (showDanger.Try())
                {
                    OutShowDanger message = new OutShowDanger();
                    message.roleIndex = suffer.roleIndex;
                    message.time = Singleton<Battle>.me.timer;
                    Singleton<ResultQueue>.me.PushOutBase(message);

                    showDanger.Reset(dangerInterval);
                }
                if (fireBigCounter.Try())
                {
                    ReleaseBalckSaberSkill();
                    fireBigCounter.Reset(2);
                }
            }
            if (evt.eventType == BattleEventType.RoleDeath)
            {
                // camps[1] is taken as the boss's side; the check runs on every RoleDeath event.
                if (Singleton<Battle>.me.camps[1].AliveCount() == 1)//战斗场上只剩下钢刀的时候
                {
                    //2019-5-8 增加无敌buff解除判定
                    suffer.RemoveBuff(buffWudi);
                }
            }
        }

        /// <summary>
        /// Empty override: no Mp drain, no ticking and no expiry.
        /// </summary>
        public override void onStep()
        {
        }

        private void ReleaseBalckSaberSkill()
        {
            // Fires skill2 directly, instead of queuing manual input as the other boss buffs do.
            suffer.skill2.fire(null, true);
        }
        private void Apply_BalckSaber1()
        {
            callMonsters.Clear();
            var curCaster = suffer.roleIndex;//当前施放者的站台：主控方
            for (int i = 0; i < 6; i++)
            {
                if (curCaster != 9 + i)
                {
                    var callMonsterOld = Singleton<Battle>.me.roles[9 + i];
                    if(callMonsterOld !=null)
                    {
                        callMonsterOld.LeaveBattle();
                    }
                    Singleton<Battle>.me.RemoveRole((Stations)(9 + i));
                    var callrole = Singleton<FlowCtrlSelector>.me.controller.inputData.callRole;
                    var stationRole = new Role(callrole, (Stations)(9 + i));//新生成的随从角色对象                    
                    Singleton<Battle>.me.AddRole((Stations)(9 + i), stationRole);
                    stationRole.EnterBattle();
                }
            }
            // FindBuffIndex returns -1 when the instance is absent, so buffWudi is attached at
            // most once at a time.
            if (suffer.FindBuffIndex(buffWudi) == -1)
            {
                buffWudi.TryAttach(suffer);
            }
            Singleton<Battle>.me.ResetShotQueue();
        }
    }
}
