/*
 * Calls Construct on the BattleHostImpl singleton, then returns its me instance typed as
 * IBattleHost.
 */
namespace BattleInterface
{
    public class GetHost
    {
        public static IBattleHost Get()
        {
            BattleHost.Singleton<BattleHost.BattleHostImpl>.Construct();
            return BattleHost.Singleton<BattleHost.BattleHostImpl>.me;
        }
    }
}
