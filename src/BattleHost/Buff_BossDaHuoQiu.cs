/*
 * Boss behavior for a role placed among stations 9 to 14. It marks the caster as a special boss
 * and gives it buff 103. At round starts, stepCounter periodically clears the other stations,
 * builds a random number of minions, fires the boss's skill index 2 and schedules the minions'
 * entry after timeToBirth on the battle timer. showDanger separately sends warning messages, first
 * after dangerFirst and then every dangerInterval. Its onStep replaces the base one with a flat Mp
 * drain, so the buff never expires by step count.
 */
namespace BattleHost
{
    using RoleProperty = BattleInterface.RoleProperty;
    using BattleInterface;
    using System.Collections.Generic;
    class Buff_BossDaHuoQiu : Buff
    {
        Counter showDanger = new Counter();
        Counter stepCounter = new Counter();

        private int dangerFirst = 2;
        private int dangerInterval = 3;
        private long timeToBirth = 8000;

        public Buff_BossDaHuoQiu(BuffData data, Role caster, Buff casterBuff = null) : base(data, caster, casterBuff)
        {
            // Marked here so BuffJiSi will not kill the caster.
            caster.isSpecialBoss = true;
            caster.TryAddBuffById(103, 1);
            showDanger.Reset(dangerFirst);
            stepCounter.Reset(3);
        }

        public override void onEvent(BattleEvent evt)
        {
            if (evt.eventType == BattleEventType.RoundStart)
            {
                if (stepCounter.Try())
                {
                    ReleaseLittleBall();
                    ReleaseDaHuoQiuSkill();
                    //历时8s
                    Singleton<ExecQueue>.me.Push(new ExecCustomOper(Singleton<Battle>.me.timer + timeToBirth, MakeLittleBallEnterScene));
                    stepCounter.Reset(3);
                }

                if (showDanger.Try())
                {
                    OutShowDanger message = new OutShowDanger();
                    message.roleIndex = suffer.roleIndex;
                    message.time = Singleton<Battle>.me.timer;
                    Singleton<ResultQueue>.me.PushOutBase(message);

                    showDanger.Reset(dangerInterval);
                }
            }
        }

        public override void onStep()
        {
            // Drains 1000 Mp every step; base ticking, continuous effects and expiry do not run.
            suffer.TryChangePropertity(RoleProperty.Mp, -1000);
        }

        protected void ReleaseLittleBall()
        {
            int curCaster = suffer.roleIndex;//当前大火球的站台：主控方

            // Candidate offsets from station 9. The boss's own offset is dropped next, e.g.
            // roleIndex 11 drops 2; an index outside 9 to 14 drops nothing.
            List<int> littleBallIndex = new List<int>() { 0, 1, 2, 3, 4, 5 };
            //1.小火球站台信息
            littleBallIndex.Remove(curCaster - 9);

            List<int> LittleBallStation = new List<int>();//小火球出战站台
            int count = 1 + Singleton<RandomHelper>.me.GetRandomNum(4);
            for (int i = 0; i < count; i++)//最多4个小火球
            {
                // Picks without replacement: each chosen offset is removed from the candidates, so
                // no two minions share a station.
                int stationIndex = Singleton<RandomHelper>.me.GetRandomNum((ulong)littleBallIndex.Count);
                LittleBallStation.Add(littleBallIndex[stationIndex]);
                littleBallIndex.RemoveAt(stationIndex);
            }
            // Every station from 9 to 14 other than the boss's is cleared, including ones not
            // chosen this time, so only the new minions remain.
            for (int i = 0; i < 6; i++)//移除战场永久存在的火球
            {
                if (curCaster != 9 + i)
                {
                    Role littleBall = Singleton<Battle>.me.roles[9 + i];
                    if (littleBall != null)
                    {
                        littleBall.LeaveBattle();
                    }
                    Singleton<Battle>.me.RemoveRole((Stations)9 + i);
                }
            }
            for (int i = 0; i < LittleBallStation.Count; i++)//创建小火球
            {
                var callrole = Singleton<FlowCtrlSelector>.me.controller.inputData.callRole;
                // Each minion is a new Role built from the flow controller's callRole input; it is
                // placed now but enters only in MakeLittleBallEnterScene.
                var stationRole = new Role(callrole, (Stations)(9 + LittleBallStation[i]));
                Singleton<Battle>.me.AddRole((Stations)(9 + LittleBallStation[i]), stationRole);
            }

            // The shot queue is rebuilt after the change of roster.
            Singleton<Battle>.me.ResetShotQueue();
        }
        public void MakeLittleBallEnterScene()
        {
            for (int i = 0; i < 6; i++)
            {
                var role = Singleton<Battle>.me.roles[9 + i];
                // Any role in stations 9 to 14 other than the boss enters and gets buff 106.
                if (role != null && role != suffer)
                {
                    role.EnterBattle();//小火球全员出场
                    role.TryAddBuffById(106, 1);//小火球获得爆炸状态
                }
            }
        }

        private void ReleaseDaHuoQiuSkill()
        {
            // Mp is raised by 100000, then a manual cast of skill index 2 is queued for the boss's
            // role index.
            suffer.ChangePropertity(RoleProperty.Mp, 100000);
            Singleton<Battle>.me.EnqueueInputData(new ManualInputData(suffer.roleIndex, 2, true));//释放技能
        }
    }
}
