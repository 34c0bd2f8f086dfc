/*
 * Keeps a settlement damage value from ever dropping below 1.
 */
using System;
using UnityEngine;

public class GameUtility
{

    #region // 集錦結算公用DPS倍率

    /***************************************************************
    * Name:SettlementFactorChanger(float inputValue)
    * Func:極速結算傷害倍率(最速結算):確認是1倍倍率
    * Value:inputValue-輸入傷害值
    *       return-回傳傷害值(最低1倍)
    * Describe: 這個FUNC 是專門用來集錦結算傷害用。
    * 因為受到倍率影響會有個情況是 造成0傷害
    * 因此這個FUNC主要是確保結算數值會是大於一0傷害不會發生。
    ***************************************************************/

    public static float SettlementFactorChanger(float inputValue)
    {
        // Any input under 1, such as 0, -3 or 0.4, returns 1, and 1 or more returns unchanged, so
        // 2.5 stays 2.5.
        if (inputValue < 1)
            return 1;
        else
            return inputValue;
    }
    #endregion
}
