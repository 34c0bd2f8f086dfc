// Stand-in for the game server, run alone: dotnet run --project stubs/GameServer -- --port N [--tables DIR] [--boss-seconds N] [--guide]
using System;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// Reads flag-value pairs, starts the server, prints its url and public key, then blocks
    /// forever.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = 0;
            string tables = null;
            long bossSeconds = 3600;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                if (args[i] == "--tables") tables = args[i + 1];
                if (args[i] == "--boss-seconds") bossSeconds = long.Parse(args[i + 1]);
            }
            Server s = new Server(port, tables);
            s.Store.WorldBossSeconds = bossSeconds;
            s.Store.GuideAccounts = Array.IndexOf(args, "--guide") >= 0;
            s.Start();
            Console.WriteLine("GameServer listening on " + s.Url);
            Console.WriteLine(s.PublicKeyPem);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
