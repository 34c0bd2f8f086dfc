/*
 * Parameterless unit of work: callers run it through Do and get nothing back.
 */
namespace BattleHost
{
    //事件处理子，每个事件由多个子组合
    internal interface Operation
    {
        void Do();
    }
}
