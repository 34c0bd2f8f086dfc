/*
 * Battle run phases. None is 0, the default before BattleStart.
 */
namespace BattleHost
{
    /// <summary>
    /// 战斗运行状态
    /// </summary>
    internal enum BattleState
    {
        None,

        BattleStart,

        StepStart,

        StepOver,

        BattleOver
    }
}
