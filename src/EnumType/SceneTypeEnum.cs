/*
 * Scene kinds carry explicit values from 0 to 19, so each number stays the same even if members
 * are reordered. NULL is 0 and therefore the default value. Every other member pairs a battle
 * result with a destination, such as Crusade, Arena, KOF, WorldBoss or Mine, and several of them
 * name a replay.
 */
namespace EnumType
{
    /// <summary>
    /// 场景类型
    /// </summary>
    public enum SceneTypeEnum
    {
        NULL = 0,
        Battle_Result_To_Default = 1,
        Battle_Result_To_Crusade = 2,
        Battle_Result_To_Arena = 3,
        Battle_Result_To_Trial = 4,
        Battle_Result_To_Trian = 5,
        Battle_Result_To_GodAnimal = 6,
        Battle_Result_To_SeawayLand = 7,
        Battle_Result_To_RobSeawayLand = 8,
        Battle_Result_To_SeawayShip = 9,
        Battle_Result_To_KOF = 10,
        Battle_Result_To_ArenaReplay = 11,
        Battle_Result_To_SeaWayMainReplay = 12,
        Battle_Result_To_SeaWayIslandReplay = 13,
        Battle_Result_To_LabourIns = 14,
        Battle_Result_To_WorldBoss = 15,
        Battle_Result_To_ThousandLayersTower = 16,
        Battle_Result_To_ArenaOnline = 17,
        Battle_Result_To_ArenaOnlineReplay = 18,
        /// <summary>
        /// Mine is the highest value at 19, so a member added after it without a value takes 20.
        /// </summary>
        Battle_Result_To_Mine =19,

    }
}
