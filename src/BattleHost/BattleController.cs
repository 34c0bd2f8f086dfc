/*
 * Host controller contract: takes BattleEvents via EventReceiver and adds ResetStep.
 */
namespace BattleHost
{
    internal interface BattleController : EventReceiver
    {
        void ResetStep();
    }
}
