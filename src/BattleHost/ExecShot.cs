/*
 * Execution unit for one role's turn. It looks up the role in the shot's slot, chooses a skill,
 * posts the shot event and queues an ExecFireSkill at the current battle timer. Manual shots pick
 * skill1 or skill2 by index, but only when the role may use that skill; automatic shots ask the
 * role for its next skill.
 */
using BattleInterface;

namespace BattleHost
{
    /// <summary>
    /// 出手执行类
    /// </summary>
    class ExecShot : ExecUnit
    {
        /// <summary>
        /// 战场出手数据
        /// </summary>
        private ShotData shotData;

        /// <summary>
        /// 出手执行类构造函数
        /// </summary>
        /// <param name="timer">执行时间</param>
        /// <param name="shotData">战场出手数据</param>
        public ExecShot(long timer, ShotData shotData) : base(timer)
        {
            this.shotData = shotData;
        }

        /// <summary>
        /// 实际执行逻辑
        /// </summary>
        public override void RealDo()
        {
            ProessShot(shotData);
        }

        /// <summary>
        /// 处理出手
        /// </summary>
        /// <param name="shotData">战场出手数据</param>
        private void ProessShot(ShotData shotData)
        {
            //获取此出手片位置的武将
            Role role = Singleton<Battle>.me.roles[shotData.roleidx];
            // An empty slot means the shot does nothing.
            if (role == null)
                return;

            Skill skill = null;
            //如果此出手为手动操作
            if (shotData.isManual)
            {
                // A manual index other than 1 or 2, or a skill the role cannot use now, leaves
                // skill null, and the turn then does nothing.
                if (shotData.skillidx == 2 && role.CanUseBigSkill())
                {
                    skill = role.skill2;
                }
                else if (shotData.skillidx == 1 && role.CanUseSmallSkill())
                {
                    skill = role.skill1;
                }
            }
            else
            {
                skill = role.SelectNextSkill();
            }
            //如果技能不为空
            if (skill != null)
            {
                //负面BUFF(如沉默)激活时，也要触发战斗事件机制（如：激活怒气）
                //流程为战斗事件机制==>战报 
                new BattleEvent_RoleShot(role, skill).post();
                //将任务推入执行队列,此时创建发动技能执行单元
                Singleton<ExecQueue>.me.Push(new ExecFireSkill(Singleton<Battle>.me.timer, skill));
            }
        }
    }
}
