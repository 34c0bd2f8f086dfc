/*
 * Two small helpers. Table gives static lookups into the battle's loaded init data. Counter is a
 * countdown that reports true only on the step that reaches zero. Neither keeps any state beyond
 * the Counter's single integer.
 */
using BattleInterface;


namespace BattleHost
{
    // 配置表数据访问
    class Table
    {
        public Table() { }
        /// <summary>
        /// Each lookup forwards to Singleton&lt;BattleHostImpl&gt;.me.initData, so these only work
        /// once that singleton holds its init data.
        /// </summary>
        public static RoleData GetRoleData(int roleid)
        {
            return Singleton<BattleHostImpl>.me.initData.GetRoleData(roleid);
        }

        public static SkillData GetSkillData(int skillid)
        {
            return Singleton<BattleHostImpl>.me.initData.GetSkillData(skillid);
        }

        public static SkillData GetPassiveSkillData(int skillid)
        {
            return Singleton<BattleHostImpl>.me.initData.GetPassiveSkillData(skillid);
        }

        public static SkillData GetGodPassiveSkillData(int skillid)
        {
            return Singleton<BattleHostImpl>.me.initData.GetGodPassiveSkillData(skillid);
        }

        public static BattleInterface.PursuitSkillData GetPursuitSkillData(int skillid)
        {
            return Singleton<BattleHostImpl>.me.initData.GetPursuitSkillData(skillid);
        }

        public static BuffData GetBuffData(int buffid)
        {
            return Singleton<BattleHostImpl>.me.initData.GetBuffData(buffid);
        }

        public static OccData GetClassesData(int roleid)
        {
            // The role id is passed straight through to GetOccData.
            return Singleton<BattleHostImpl>.me.initData.GetOccData(roleid);
        }

        public static MonsterGroupData GetMonsterGroupData(int monstergroupid)
        {
            return Singleton<BattleHostImpl>.me.initData.GetMonsterGroupData(monstergroupid);
        }
    }


    /// <summary>
    /// 计数器
    /// </summary>
    public class Counter
    {
        // 计数器,达到0时返回true,非0时自减1
        public int counter;

        public Counter() { }

        public void Reset(int counter)
        {
            this.counter = counter;
        }

        // 计数大于0时自减，减到0时返回true
        public bool Try()
        {
            // Worked example: after Reset(3), calls return false (2 left), false (1 left), true (0
            // left), then false on every later call until the next Reset, because a zero or
            // negative counter is left as it is.
            if (counter > 0)
            {
                counter--;
                if (counter == 0)
                {
                    return true;
                }
            }
            return false;
        }

        // 设置计数器不触发事件
        public void Disable()
        {
            counter = 0;
        }
    }
}
