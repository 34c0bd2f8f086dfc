// Stand-in for the game server's battles: start and finish of each kind of fight.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static partial class Routes
    {
        static void RegisterBattles(Dictionary<string, Action<Ctx>> r)
        {
        }
    }
}
