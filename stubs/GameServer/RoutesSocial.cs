// Stand-in for the game server's chat, friends, legion, arena lists and the other shared parts.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static partial class Routes
    {
        static void RegisterSocial(Dictionary<string, Action<Ctx>> r)
        {
        }
    }
}
