using UnityEngine;

namespace Client.Data
{
    /// <summary>
    /// Null is first, so an unset field of this type reads as Null (0).
    /// </summary>
    public enum NewShopType
    {
        Null,
        HEROSHOP,         //  英雄商店
        PUTONGSHOP,        //大乱斗商店
        GAOJISHOP,          //高级商店
        ARENASHOP,          //竞技场商店
        LABOURSHOP,         //劳动练功
        YIJISHOP,       //圣域(海域)商店
        SEAWAYSHOP,  //  圣域 (远征)
        KOF,//跨服
        QianCengTa,//千层塔
        NGem,//魔石商店
        ArenaOnline,//荣誉竞技场
        GuildMine,//军团
    }
}
