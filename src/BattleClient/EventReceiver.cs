/*
 * Listener contract: a receiver is handed a BattleEvent through onEvent.
 */
namespace BattleClient
{
    public interface EventReceiver
    {
        void onEvent(BattleEvent evt);
    }
}
