/*
 * Sets up an arena battle on top of the PvP controller. Each non-null input entry becomes a Role
 * at the station given by its key, and then the non-animal roles enter battle.
 */
using BattleInterface;
using System.Collections.Generic;

namespace BattleHost
{
    internal class ArenaBattleController : PvpBattleController
    {
        public ArenaBattleController() : base()
        {
        }

        public override void InitRoles(BattleInterface.InputData inputData)
        {
            //初始化战斗数据
            foreach (KeyValuePair<int, RoleData> pair in inputData.roles)
            {
                if (pair.Value != null)
                {
                    Singleton<Battle>.me.AddRole((BattleInterface.Stations)pair.Key, new Role(pair.Value, (BattleInterface.Stations)pair.Key));
                }
            }

            //入场
            foreach (Role role in Singleton<Battle>.me.roles)
            {
                // Animals are added to the battle, but this loop never calls EnterBattle on them.
                if (role != null && !role.isAnimal)
                    role.EnterBattle();
            }
        }
    }
}
