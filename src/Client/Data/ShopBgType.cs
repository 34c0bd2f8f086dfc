/*
 * Shop backgrounds numbered 0 to 5 in order, with Null last at 5.
 */
using UnityEngine;

namespace Client.Data
{
    public enum ShopBgType
    {
        MainShop,
        ArenaShop,
        CrusadeShop,
        SeawayShop,
        LabourShop,
        Null
    }
}
