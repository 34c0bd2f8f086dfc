/*
 * World boss controller that records or replays manual input like the PVE check controller, but
 * chooses the mode from the host type and the auto-battle flag. On the client, and in a server
 * auto battle, skills are released automatically and manual shots and the animal entry step are
 * recorded. In a server manual battle, the recorded inputs and animal step from the input data are
 * replayed. InitBattle sets up the battle through Battle.InitBattle directly instead of through
 * the base controller. At the end, reaching round 10 or later kills the living roles in the first
 * six slots, and the result is a loss with 0 stars when camp 1 still has someone alive.
 */
using BattleInterface;

namespace BattleHost
{
    /// <summary>
    /// 世界Boss战场流程控制器类
    /// </summary>
    class WorldBossBattleController : PveCheckBattleController
    {

        /// <summary>
        /// 世界Boss战场流程控制器类构造函数
        /// </summary>
        public WorldBossBattleController()
        {
        }

        /// <summary>
        /// 战场初始化
        /// </summary>
        /// <param name="inputData">战场初始化所需数据</param> 
        public override void InitBattle(InputData inputData)
        {
            //战场初始化所需数据
            this.inputData = inputData;
            //初始化战场
            Singleton<Battle>.me.InitBattle(inputData);
            //召唤动物的步数值
            callAnimalStep = 0;
            //如果战场运行在服务器
            if (Singleton<BattleHostImpl>.me.initData.hostType == HostType.Server)
            {
                //如果战场自动战斗
                if (Singleton<Battle>.me.isAutoBattle)
                {
                    //设置可召唤战场类型动物代理
                    Singleton<GodAnimalController>.me.delegateProcessAnimalEnter = ProcessAnimalEnter;
                }
                //否则
                else
                {
                    //手动操作列表
                    manuals = inputData.manuals;
                    //召唤动物的步数值
                    callAnimalStep = inputData.callAnimalStep;
                    //设置可召唤战场类型动物代理
                    Singleton<GodAnimalController>.me.delegateCanAnimal0Enter = CanAnimal0Enter;
                }
            }
            else if (Singleton<BattleHostImpl>.me.initData.hostType == HostType.Client)
            {
                // Clients use the recording callback, as server auto battles do; only server
                // manual battles replay through CanAnimal0Enter.
                Singleton<GodAnimalController>.me.delegateProcessAnimalEnter = ProcessAnimalEnter;
            }
        }

        /// <summary>
        /// 是否可以结束战场
        /// </summary>
        /// <returns>是否可以结束战场</returns>
        public override bool CanBattleOver()
        {
            //统计执行队列长度，执行过多才去推出以防死循环
            if (Singleton<ExecQueue>.me.counter > 10000)
            {
                // counter grows by one per executed unit, so this bounds a battle that keeps
                // producing units.
                return true;
            }
            //回合数大于1000
            if (Singleton<Battle>.me.step > 1000)
            {
                // The conditions are checked in order, and the first one that holds ends the
                // battle.
                return true;
            }
            //我方阵营所有武将死亡
            if (!Singleton<Battle>.me.camps[0].HasAlived())
            {
                return true;
            }
            //当前是最后一批并且怪物全灭
            if (IsLastBanch() && !Singleton<Battle>.me.camps[1].HasAlived())
            {
                return true;
            }
            //当前是最后一批并且回合数10，并且我方阵营还有武将存活
            if (IsLastBanch() && Singleton<Battle>.me.round > 10
                && Singleton<Battle>.me.camps[0].HasAlived())
            {
                // On the last batch, passing round 10 with camp 0 still alive ends the battle, and
                // GetBattleResult then decides the outcome.
                return true;
            }
            return false;
        }

        /// <summary>
        /// 处理武将出手
        /// </summary>
        public override void ProcessShot()
        {
            //如果战场运行在客户端
            if (Singleton<BattleHostImpl>.me.initData.hostType == HostType.Client)
            {
                //武将自动释放自己的技能和动物技能
                AutoReleaseSkill();
                // Animal skills are chosen after the roles' own skills.
                Singleton<GodAnimalController>.me.AutoAnimalSkills();
            }
            else if (Singleton<BattleHostImpl>.me.initData.hostType == HostType.Server)
            {
                // A server host picks between automatic play and replaying at most one recorded
                // input per call.
                if (Singleton<Battle>.me.isAutoBattle)
                {
                    //服务器自动战斗 
                    //武将自动释放自己的技能和动物技能
                    AutoReleaseSkill();
                    Singleton<GodAnimalController>.me.AutoAnimalSkills();
                }
                else
                {
                    //服务器手动战斗 
                    ReleaseCardSkillByInputQueue();
                }
            }
            //获取沉默状态下的攻击数据
            ShotData shotData = Singleton<Battle>.me.GetShot();
            //如果沉默状态下的攻击数据不为空
            if (shotData != null)
            {
                // An automatic shot gets a buff step queued first with the same timer, so buffs
                // are processed before the shot.
                if (!shotData.isManual)
                {
                    Singleton<ExecQueue>.me.Push(new ExecBuffStep(Singleton<Battle>.me.timer));
                }
                //如果战场运行在客户端，或是服务器自动战斗
                else if (Singleton<BattleHostImpl>.me.initData.hostType == HostType.Client
                    || (Singleton<BattleHostImpl>.me.initData.hostType == HostType.Server
                    && Singleton<Battle>.me.isAutoBattle))
                {
                    //创建手动输入数据
                    ManualInputData manualInputData = new ManualInputData();
                    // Manual shots are recorded with the current step on the client and in server
                    // auto battles. In server manual battles they come from the replay and are not
                    // recorded.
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
                // With no shot, only the buff step is queued.
                Singleton<ExecQueue>.me.Push(new ExecBuffStep(Singleton<Battle>.me.timer));
            }
        }

        /// <summary>
        /// 处理战场结束
        /// </summary>
        public override void ProcessBattleOver()
        {
            // EndBattle runs before any roles are killed and before the result is built.
            Singleton<Battle>.me.EndBattle();
            //所有战场阵营的结果            
            if (Singleton<Battle>.me.round >= 10)
            {
                // Living roles in slots 0 to 5 are killed before GetBattleResult, so the result
                // sees them as dead.
                for (int i = 0; i < 6; i++)
                {
                    Role role = Singleton<Battle>.me.roles[i];
                    if (role != null && role.isAlive)
                    {
                        role.Death();
                    }
                }
            }
            OutBattleResult resultData = new OutBattleResult();
            // The result record goes into the current output step.
            resultData.result = GetBattleResult();
            //用于提取战场结果
            Singleton<ResultQueue>.me.PushOutBase(resultData);

        }

        /// <summary>
        /// 获取战场结果
        /// </summary>
        /// <returns>战场结果</returns>
        public override BattleResult GetBattleResult()
        {
            // Uses the battle's own result, not the base controller's, so the PVE check's round-20
            // rule does not apply here.
            BattleResult result = Singleton<Battle>.me.GetBattleResult();
            // Round 10 or later with camp 1 alive gives a loss with 0 stars.
            if (Singleton<Battle>.me.round >= 10 && Singleton<Battle>.me.camps[1].HasAlived())
            {
                result.winlose = false;
                result.star = 0;
            }
            return result;
        }
    }
}
