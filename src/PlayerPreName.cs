/*
 * Names the keys for player settings kept on the device, such as the last formation used per mode,
 * the sound toggles and the battle speed and auto flags.
 */
using UnityEngine;


/// <summary>
/// 存储本地信息的key
/// </summary>

public enum PlayerPreName
{
    GridTrainLast1,
    GridTrainLast2,
    GridTrailLast1,
    GridTrailLast2,
    GridTrailLast3,
    GridInstancePutongLast,
    GridGodAnimalLast,
    GridArenaLast,
    GridArenaOnlineLast,
    SoundMusicBool,
    SoundEffectBool,
    BattleSpeed,
    BattleAuto,
    GridEscortLand,
    GridEscortShip,
    GridFightKing,
    GridLabourInstance,
    GridHeroTrainInstance,
    GridWorldBossAttack,
    GridWorldBossDefend,

    /// <summary>
    /// A second key set that mirrors the first with a 1 suffix. Members take implicit values in
    /// order, so inserting one shifts the value of every member after it.
    /// </summary>
    GridTrainLast11,
    GridTrainLast21,
    GridTrailLast11,
    GridTrailLast21,
    GridTrailLast31,
    GridInstancePutongLast1,
    GridGodAnimalLast1,
    GridArenaLast1,
    GridArenaOnlineGridLast1,
    SoundMusicBool1,
    SoundEffectBool1,
    BattleSpeed1,
    BattleAuto1,
    GridEscortLand1,
    GridEscortShip1,
    GridFightKing1,
    GridLabourInstance1,
    GridHeroTrainInstance1,
    GridWorldBossAttack1,
    GridWorldBossDefend1,
    GridMineAttack,
    GridMineAttack11,
    GridMineDefend,
}
