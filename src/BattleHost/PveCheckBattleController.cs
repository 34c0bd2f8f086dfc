/*
 * Controls a PVE battle that either records or replays the player's manual input. In a client
 * local run, the player's manual shots are stored in manuals together with their step, and the
 * step at which camp 0's animal enters is stored in callAnimalStep. On the server or in a local
 * check, those recorded values are taken from the input data and fed back at the same steps.
 * InitBattle chooses the mode and installs the matching GodAnimalController callback, and
 * ProcessShot then auto-plays or replays each step and queues the resulting units. Subclasses
 * reuse this flow and change how the battle ends.
 */
using BattleInterface;
using System.Collections.Generic;

namespace BattleHost
{
    /// <summary>
    /// Pve战场检测控制器类[PVE本地预运行检测]
    /// </summary>
    class PveCheckBattleController : PveBattleController
    {
        /// <summary>
        /// 当前手动操作数据
        /// </summary>
        private ManualInputData curManual;

        /// <summary>
        /// 召唤动物的步数值
        /// </summary>
        public int callAnimalStep = 0;

        /// <summary>
        /// 手动操作列表
        /// </summary>
        public Queue<ManualInputData> manuals = new Queue<ManualInputData>();


        /// <summary>
        /// Pve战场检测控制器类构造函数
        /// </summary>
        public PveCheckBattleController()
        {
        }

        /// <summary>
        /// 战场初始化
        /// </summary>
        /// <param name="inputData">战场初始化所需数据</param> 
        public override void InitBattle(InputData inputData)
        {
            // Stored first, because IsSeverORClientCheck and IsClientLocal both read
            // inputData.bIsPVELocalCheck.
            this.inputData = inputData;

            // Reset so the previous battle's step does not carry over; replay mode overwrites it
            // below.
            callAnimalStep = 0;
            //如果战场运行在服务器端/客户端检查战报     
            if (IsSeverORClientCheck())
            {
                // Replay mode replaces the queue with the recorded inputs, dropping whatever the
                // field held before.
                manuals = inputData.manuals;
                callAnimalStep = inputData.callAnimalStep;
                // In replay mode the animal may enter only through CanAnimal0Enter, which ties the
                // entry to the recorded step.
                Singleton<GodAnimalController>.me.delegateCanAnimal0Enter = new GodAnimalController.DelegateCanAnimal0Enter(CanAnimal0Enter);
            }
            else if (IsClientLocal())
            {
                // In a local run the entry is handled by ProcessAnimalEnter, which records the
                // step for later replay.
                Singleton<GodAnimalController>.me.delegateProcessAnimalEnter = new GodAnimalController.DelegateProcessAnimalEnter(ProcessAnimalEnter);
            }
            // Base initialization runs only after the mode is set up and the callbacks are
            // installed.
            base.InitBattle(inputData);
        }

        /// <summary>
        /// 是否可召唤战场类型动物
        /// </summary>
        /// <returns>是否可召唤</returns>
        public bool CanAnimal0Enter()
        {
            //获取阵营0
            Camp camp = Singleton<Battle>.me.camps[0];

            Role role = camp.GetCampAnimal();
            // Every condition must hold: a camp 0 animal exists with Efb of at least 6000, it is
            // alive with Hp above 0, no camp 0 animal is already in battle, and the current step
            // equals the recorded one. With callAnimalStep 4, the animal can enter only at step 4.
            if (role != null && role.data.Efb >= 6000 && role.isAlive
                && role.data.Hp > 0
                && Singleton<GodAnimalController>.me.hasInBattleAnimal0 == null
                && Singleton<Battle>.me.step == callAnimalStep)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 召唤战场类型动物进场
        /// </summary>
        public void ProcessAnimalEnter()
        {
            Role role = Singleton<GodAnimalController>.me.RealProcessAnimalEnter();

            // Only camp 0 entries are recorded; an animal from another camp leaves callAnimalStep
            // unchanged.
            if (role.camp == Singleton<Battle>.me.camps[0])
            {
                callAnimalStep = Singleton<Battle>.me.step;
            }
        }

        /// <summary>
        /// 处理武将出手
        /// </summary>
        public override void ProcessShot()
        {
            // In a local run, roles and the animal pick their skills automatically. In any other
            // mode, at most one recorded input is replayed per call.
            if (IsClientLocal())
            {
                AutoReleaseSkill();
                Singleton<GodAnimalController>.me.AutoAnimalSkills();
            }
            else
            {
                bool isReleased = ReleaseCardSkillByInputQueue();
            }
            //获取沉默状态下的攻击数据
            ShotData shotData = Singleton<Battle>.me.GetShot();
            //如果沉默状态下的攻击数据不为空
            if (shotData != null)
            {
                // An automatic shot gets an ExecBuffStep first. Both units carry the current
                // timer, and equal times run in push order, so buff processing happens before the
                // shot.
                if (!shotData.isManual)
                {
                    Singleton<ExecQueue>.me.Push(new ExecBuffStep(Singleton<Battle>.me.timer));
                }
                //如果是客户端本地运行
                else if (IsClientLocal())
                {
                    //创建手动输入数据
                    ManualInputData manualInputData = new ManualInputData();
                    // In a local run, manual shots are recorded with the current step so that a
                    // replay can enqueue them at the same step. In replay mode they come from the
                    // queue and are not recorded again.
                    manualInputData.Roleidx = shotData.roleidx;
                    manualInputData.Skillidx = shotData.skillidx;
                    manualInputData.Step = Singleton<Battle>.me.step;
                    //将手动输入数据添加到列表
                    manuals.Enqueue(manualInputData);
                }
                //将任务推入执行队列
                Singleton<ExecQueue>.me.Push(new ExecShot(Singleton<Battle>.me.timer, shotData));
            }
            else
            {
                // With no shot this step, only the buff step is queued.
                Singleton<ExecQueue>.me.Push(new ExecBuffStep(Singleton<Battle>.me.timer));
            }
        }

        /// <summary>
        /// BOSS武将手动释放自己的战士技能
        /// </summary>
        /// <returns>是否释放武将技能</returns>
        public bool ReleaseCardSkillByInputQueue()
        {
            // Without a queue there is nothing to replay.
            if (manuals == null)
            {
                return false;
            }
            // curManual holds one pending input across calls. Example: with recorded steps 3 and
            // 7, the step-3 input is taken at step 1 and waits, it is enqueued at step 3, and the
            // step-7 input is taken at step 4 and waits.
            if (curManual == null && manuals.Count > 0)
            {
                curManual = manuals.Dequeue();
            }
            if (curManual != null && Singleton<Battle>.me.step == curManual.Step)
            {
                Singleton<Battle>.me.EnqueueInputData(curManual);
                curManual = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 重写检测阵营客户端是否已经本地运行
        /// </summary>
        /// <returns>阵营客户端是否已经本地运行</returns>
        private bool IsClientLocal()
        {
            if (Singleton<BattleHostImpl>.me.initData.hostType == HostType.Client && inputData.bIsPVELocalCheck == false)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检测阵营是服务器端/客户端检查战报
        /// </summary>
        /// <returns>报务器端/客户端检查战报</returns>
        private bool IsSeverORClientCheck()
        {
            // True for a server host or for any host in local check mode. This method and
            // IsClientLocal are never both true.
            if (Singleton<BattleHostImpl>.me.initData.hostType == HostType.Server || inputData.bIsPVELocalCheck == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取战场结果
        /// </summary>
        /// <returns>战场结果</returns>
        public override BattleResult GetBattleResult()
        {
            BattleResult result = base.GetBattleResult();
            // Reaching round 20 or later with camp 1 still alive gives a loss with 0 stars,
            // whatever the base result says.
            if (Singleton<Battle>.me.round >= 20 && Singleton<Battle>.me.camps[1].HasAlived())
            {
                result.winlose = false;
                result.star = 0;
            }
            return result;
        }

        /// <summary>
        /// 处理战场结束
        /// </summary>
        public override void ProcessBattleOver()
        {
            // EndBattle runs before the result is built. The result record goes into the current
            // output step, so a step must already have been started.
            Singleton<Battle>.me.EndBattle();
            OutBattleResult resultData = new OutBattleResult();
            resultData.result = GetBattleResult();
            Singleton<ResultQueue>.me.PushOutBase(resultData);
        }
    }
}
