/*
 * Runs battles through shared singletons: Init stores the host settings and CreateSingleton builds
 * every singleton the host uses. StartBattle checks the input, resets the shared singletons, picks
 * a flow controller for the battle type and runs its first step. Callers then either pull one step
 * at a time with GetNextOutStep, which drains ResultQueue, or run the whole battle with
 * GetBattleResult. Manual skills, the summon call and the auto switch act on the Battle and the
 * controller that StartBattle set up, so StartBattle must run before any of them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleHost
{
    class BattleHostImpl: Singleton<BattleHostImpl>, BattleInterface.IBattleHost
    {
        /// <summary>
        /// GetBattleHostDebuger and GetBattleHostHelper return null while this is unset.
        /// </summary>
        public BattleInterface.InitData initData;

        /// <summary>
        /// Must be called before the getters: GetManualQueue, GetCallAnimalStep and GetBattleResult
        /// read initData without a null check.
        /// </summary>
        public void Init(BattleInterface.InitData initData)
        {
            this.initData = initData;
        }
        
        //启动时创建所有单例
        public void CreateSingleton()
        {
            // These are the nine types StartBattle resets, plus the debugger and the helper that
            // the getters below return.
            Singleton<Battle>.Construct();
            Singleton<BattleEventSystem>.Construct();
            Singleton<BattleHostDebugerImpl>.Construct();
            Singleton<BattleHostHelperImpl>.Construct();
            Singleton<BigSkillQueue>.Construct();
            Singleton<BuffFactory>.Construct();
            Singleton<FlowCtrlSelector>.Construct();
            Singleton<GodAnimalController>.Construct();
            Singleton<ExecQueue>.Construct();
            Singleton<RandomHelper>.Construct();
            Singleton<ResultQueue>.Construct();
        }

        /// <summary>
        /// Returns null on non-client hosts and for any controller type other than the two shown.
        /// </summary>
        public Queue<BattleInterface.ManualInputData> GetManualQueue()
        {
            // Only the two controller types that hold a manuals queue are checked,
            // LabourInsBattleController first.
            if (initData.hostType == BattleInterface.HostType.Client)
            {
                if (Singleton<FlowCtrlSelector>.me.controller is LabourInsBattleController)
                {
                    LabourInsBattleController controller = Singleton<FlowCtrlSelector>.me.controller as LabourInsBattleController;;
                    if (controller!=null)
                    {
                        return controller.manuals;
                    }
                }
                else if (Singleton<FlowCtrlSelector>.me.controller is PveCheckBattleController)
                {
                    var controller = Singleton<FlowCtrlSelector>.me.controller as PveCheckBattleController;
                    if (controller!=null)
                    {
                        return controller.manuals;
                    }
                }

            } 
            return null;
        }
        /// <summary>
        /// Returns 0 where GetManualQueue would return null.
        /// </summary>
        public int GetCallAnimalStep()
        {
            // The step is read from the same controller that GetManualQueue would use.
            if (initData.hostType == BattleInterface.HostType.Client)
            {
                if (Singleton<FlowCtrlSelector>.me.controller is LabourInsBattleController)
                {
                    LabourInsBattleController controller = Singleton<FlowCtrlSelector>.me.controller as LabourInsBattleController; ;
                    if (controller != null)
                    {
                        return controller.callAnimalStep;
                    }
                }
                else if (Singleton<FlowCtrlSelector>.me.controller is PveCheckBattleController)
                {
                    var controller = Singleton<FlowCtrlSelector>.me.controller as PveCheckBattleController;
                    if (controller != null)
                    {
                        return controller.callAnimalStep;
                    }
                }
            }

            return 0;
        }
        /// <summary>
        /// The debugger is only given on non-client hosts with debug on.
        /// </summary>
        public BattleInterface.BattleHostDebuger GetBattleHostDebuger()
        {
            // The null check comes first, so the host type and debug flag are read only once Init
            // has run.
            if(initData == null)
            {
                return null;
            }
            if(initData.hostType == BattleInterface.HostType.Client)
            {
				return null;
            }
            if(!initData.debug)
            {
                return null;
            }
            return Singleton<BattleHostDebugerImpl>.me;
        }

        public BattleInterface.BattleHostHelper GetBattleHostHelper()
        {
            if (initData == null)
            {
                return null;
            }
            return Singleton<BattleHostHelperImpl>.me;
        }

        /// <summary>
        /// 启动战斗
        /// </summary>
        /// <param name="inputData"></param>
        /// <returns></returns>
        public BattleInterface.BattleStartInfo StartBattle(BattleInterface.InputData inputData)
        {
            // The info starts with defaults; on a rejected input only canStart is set to false.
            BattleInterface.BattleStartInfo info = new BattleInterface.BattleStartInfo();
            
            //判断战斗类型
            if (!CheckIfSupportBattleType(inputData.battleType))
            {
                info.canStart = false;
                return info;
            }
            
            //输入数据检查
            if (!CheckInputParameter(inputData))
            {
                info.canStart = false;
                return info;
            }

            //重置单例
            Singleton<FlowCtrlSelector>.me.Reset();
            // All shared singletons are reset before the controller is chosen, so InitBattle
            // starts on fresh state. The random helper takes its seed from the input.
            Singleton<RandomHelper>.me.Reset(inputData.seed);
            Singleton<BattleEventSystem>.me.Reset();
            Singleton<BuffFactory>.me.Reset();
            Singleton<ExecQueue>.me.Reset();
            Singleton<ResultQueue>.me.Reset();
            Singleton<GodAnimalController>.me.Reset();
            Singleton<BigSkillQueue>.me.Reset();
            // Battle is reset last, just before SelectFlowController replaces the controller.
            Singleton<Battle>.me.Reset();

            //选择流程控制器
            Singleton<FlowCtrlSelector>.me.SelectFlowController(inputData.battleType);

            //流程控制器开始
			Singleton<FlowCtrlSelector>.me.controller.InitBattle(inputData);
            // The first step runs only after InitBattle has loaded the input.
            Singleton<FlowCtrlSelector>.me.controller.ProcessFirstStep();
            
            // Role slots 0..17; empty slots keep the default in info.infos.
            for (int i = 0; i < 18; i++)
            {
                // A null role leaves its slot at the default value; a filled slot reports whether
                // that role is in the battle.
                Role role = Singleton<Battle>.me.roles[i];
                if(role != null)
                {
                    info.infos[i] = role.isInBattle;
                }
            }

            return info;
        }

        /// <summary>
        /// 手动发动技能
        /// </summary>
        /// <param name="roleIndex"></param>
        /// <param name="skillIndex"></param>
        public void ManualFireSkill(int roleIndex,int skillIndex=2)
        {
            // Ignored during auto battle, where the AI picks the skill.
            if (!Singleton<Battle>.me.isAutoBattle)
            {
                // The input is only queued on Battle here, not carried out. When no index is
                // passed, skillIndex is 2.
                BattleInterface.ManualInputData inputData = new BattleInterface.ManualInputData(roleIndex, skillIndex, true);
                Singleton<Battle>.me.EnqueueInputData(inputData);
            }
        }

        /// <summary>
        /// 召唤兽出手
        /// </summary>
        public void ManualCallAnimal()
        {
            // This uses the controller chosen by the last StartBattle, so it needs a battle
            // started first.
            Singleton<FlowCtrlSelector>.me.controller.ManualCallAnimal();
        }

        /// <summary>
        /// 自动战斗开关
        /// </summary>
        /// <param name="autoBattle"></param>
        public void SwitchAutoBattle(bool autoBattle)
        {
            // In these battle types the switch is dropped, so auto stays as it started.
            switch (Singleton<FlowCtrlSelector>.me.controller.inputData.battleType)
            {
				// 以下战斗不允许切换手动战斗
				case BattleInterface.BattleType.BattleType_ArenaOnLine:
				case BattleInterface.BattleType.BattleType_GuildMineAttack:
				case BattleInterface.BattleType.BattleType_Jiewel_Capture:
				case BattleInterface.BattleType.BattleType_EscortLand:
				case BattleInterface.BattleType.BattleType_EscortShip:
				case BattleInterface.BattleType.BattleType_Arena:
					// This set is the same six types that CheckInputParameter rejects for manual
					// play, so such a battle starts on auto and stays that way.
					return;
				default:
					break;
			}

			// The queue is rechecked after the flag changes, because OnSwitchAutoBattle reads
			// isAutoBattle.
			Singleton<Battle>.me.isAutoBattle = autoBattle;
			Singleton<BigSkillQueue>.me.OnSwitchAutoBattle();

		}

        private bool CheckIfSupportBattleType(BattleInterface.BattleType battleType)
        {
            switch (battleType)
            {
                case BattleInterface.BattleType.BattleType_None:
                case BattleInterface.BattleType.BattleType_Exped:
                case BattleInterface.BattleType.BattleType_Arena:
                case BattleInterface.BattleType.BattleType_Trial:
                case BattleInterface.BattleType.BattleType_Trian:
                case BattleInterface.BattleType.BattleType_GodAnimal:
                case BattleInterface.BattleType.BattleType_EscortLand:
                case BattleInterface.BattleType.BattleType_EscortShip:
                case BattleInterface.BattleType.BattleType_KOF:
                case BattleInterface.BattleType.BattleType_LabourIns:
                case BattleInterface.BattleType.BattleType_HeroTrain:
                case BattleInterface.BattleType.BattleType_WorldBoss:
                case BattleInterface.BattleType.BattleType_ThousandLayersTower:
                case BattleInterface.BattleType.BattleType_ArenaOnLine:
                case BattleInterface.BattleType.BattleType_GuildMineAttack:
				// Jiewel_Occupy is supported, and unlike Jiewel_Capture it also passes the
				// manual-play check.
				case BattleInterface.BattleType.BattleType_Jiewel_Occupy:
				case BattleInterface.BattleType.BattleType_Jiewel_Capture:
					return true;
                // Any other type makes StartBattle return with canStart false, before any
                // singleton is reset.
                default:
                    return false;
            }
        }

        private bool CheckInputParameter(BattleInterface.InputData inputData)
        {
            // Manual play is rejected for these types; auto battles of any supported type pass.
            if (!inputData.isAutoBattle)
            {
                //221王的殿堂不允许手动战斗
                if (inputData.battleType == BattleInterface.BattleType.BattleType_Arena)
                {
                    // Each rejection here makes StartBattle return with canStart false, before any
                    // reset.
                    return false;
                }

                //边境远征不允许手动战斗
                if (inputData.battleType == BattleInterface.BattleType.BattleType_EscortLand)
                {
                    return false;
                }

                //商业护航不允许手动战斗
                if (inputData.battleType == BattleInterface.BattleType.BattleType_EscortShip)
                {
                    return false;
                }

                //正式竞技场不允许手动战斗
                if (inputData.battleType == BattleInterface.BattleType.BattleType_ArenaOnLine)
                {
                    return false;
                }

                //公会回收战不允许手动战斗
                if (inputData.battleType == BattleInterface.BattleType.BattleType_GuildMineAttack)
                {
                    return false;
                }

                //界域争夺战不允许手动战斗
                if (inputData.battleType == BattleInterface.BattleType.BattleType_Jiewel_Capture)
                {
                    return false;
                }
            }
            // Auto battles skip every check, so any supported type passes.
            return true;

        }

        public BattleInterface.BattleResult GetBattleResult(BattleInterface.InputData inputData)
        {
            // Both branches call RealGetBattleResult, so the debug flag does not change the
            // result. initData must still be set.
            if(!initData.debug)
            {
                return RealGetBattleResult(inputData);
            }
            return RealGetBattleResult(inputData);
        }

        /// <summary>
        /// Runs the whole battle at once. An input that fails the manual-play check also reports
        /// UnSupporttedBattleType.
        /// </summary>
        private BattleInterface.BattleResult RealGetBattleResult(BattleInterface.InputData inputData)
        {
            // StartBattle resets every shared singleton, so this discards any battle that was
            // being stepped through GetNextOutStep.
            var startinfo = StartBattle(inputData);
            if (!startinfo.canStart)
            {
                return new BattleInterface.BattleResult() { errorCode = BattleInterface.ErrorCode.UnSupporttedBattleType};
            }
            //执行直到战斗结束
            while (!Singleton<Battle>.me.hasBattleOver)
            {
                // Steps run until Battle reports the battle is over. Step data pushed to
                // ResultQueue is not popped on this path.
                Singleton<FlowCtrlSelector>.me.controller.ProcessOneStep();
            }
            return Singleton<FlowCtrlSelector>.me.controller.GetBattleResult();
        }

        /// <summary>
        /// This always returns null, unlike GetManualQueue, which can return a controller's queue.
        /// </summary>
        public Queue<BattleInterface.ManualInputData> GetManualQuue()
        {
            return null;
        }

        public BattleInterface.OutData GetBattleData()
        {
            // A new, empty OutData is returned on every call.
            return new BattleInterface.OutData();
        }

        /// <summary>
        /// 获取单步战斗信息
        /// </summary>
        /// <returns></returns>
        public BattleInterface.OutStepData GetNextOutStep()
        {
            //如果队列中已存在步骤信息，先返回
            BattleInterface.OutStepData ret = Singleton<ResultQueue>.me.PopStepData();
            // Steps already queued are handed out before any new step is processed.
            if (ret != null)
            {
                return ret;
            }
            //否则就循环执行步骤信息，直到队列中有战斗信息或已经战斗结束
            do
            {
                // At least one step runs on each call that finds the queue empty. The loop also
                // stops when the battle ends, even with nothing queued.
                Singleton<FlowCtrlSelector>.me.controller.ProcessOneStep();
                ret = Singleton<ResultQueue>.me.PopStepData();
            }
            while (ret == null && !Singleton<Battle>.me.hasBattleOver);
            // Null here means the battle has ended and no step data is left.
            return ret;
        }
    }
}
