// Stand-in for the game server's events and quests: rewards taken from the tables and given plainly.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static partial class Routes
    {
        static void RegisterEvents(Dictionary<string, Action<Ctx>> r)
        {
        }
    }
}
