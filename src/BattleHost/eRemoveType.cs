namespace BattleHost
{
    /// <summary>
    /// ExecRemoveBuff 的BUFF移除类型
    /// </summary>
    internal enum eRemoveType
    {
        RemoveSelfNegativeBuff = 0,     //自身清除BUFF
        RemoveOtherPositiveBuff = 1,    //他人清除BUFF
    }
}
