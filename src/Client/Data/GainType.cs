using UnityEngine;

namespace Client.Data
{
    /*获取东西的方式*/
    public enum GainType
    {
        /// <summary>
        /// Members take implicit values counting up from 0 in declaration order, so adding new
        /// entries at the end keeps every existing value unchanged.
        /// </summary>
        InstanceNormal,//副本普通
        InstanceHard,//副本困难
        InstanceLabour,//劳动练功
        Arena,//竞技场
        Trial,//试炼
        Trian,//橙卡培养
        GodAnimal,//神兽
        ShopNormal,//商店普通
        ShopArena,//商店竞技场
        ShopExped,//商店远征
        ShopSeaway,//商店
        CallCoin,//抽卡，金币
        CallDiamond,//抽卡，魔石
        WorldBoss,
        ThousandTower, //千层塔
    }
}
