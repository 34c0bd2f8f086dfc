/*
 * PvE battle kinds with explicit values 0 to 9, so each number stays the same even if members are
 * reordered; DefType at 0 is the default.
 */
using UnityEngine;

namespace Net
{
    public enum BattlePveType
    {
        DefType = 0,
        InstanceType = 1,
        InstanceHighType = 2,
        LoveType = 3,
        ArenaType = 4,
        CrusadeType = 5,
        TrialType = 6,
        CoinAndExpType = 7,
        GodAnimalType = 8,
        Jiewel_OccupyType = 9,
    }
}
