/*
 * Serializable card star row, with no methods. It holds the integer arrays Star, NeedLevel and
 * NeedCoin, plus an item id, a talent value and descriptive strings.
 */
using System;
using Client.Data;
using BattleInterface;
using BattleClient;
using UI;


[Serializable]
public class CardStarData {
    /// <summary>
    /// 自增长，无意义
    /// </summary>
    public int Id { get; set; }

    public string Desc { get; set; }

    public int NeedItemId { get; set; }
   
    public int[] Star { get; set; }

    /// <summary>
    /// 灵魂的来源字符串
    /// </summary>
    public string GainSoul { get; set; }

    public int Talent { get; set; }

    /// <summary>
    /// 所需的等级
    /// </summary>
    public int[] NeedLevel { get; set; }

    public int[] NeedCoin { get; set; }



}
