/// <summary>
/// 战场场景ID
/// </summary>
public enum EBattleSceneID
{
    /// <summary> 角斗场battle </summary>
    Scene_Arena = 310101,
    /// <summary> 竞技场battle </summary>
    Scene_KOF  = 320101,
    /// <summary> 护送马车战斗 </summary>
    Scene_EscortLand = 330101,
    /// <summary> 护送航船战斗 </summary>
    Scene_EscortShip = 340101,
    /// <summary> 千层塔战斗 </summary>
    Scene_ThousandLayersTower = 410101,
    /// <summary> 堡垒远征战斗 </summary>
    Scene_Exped = 450101,
    /// <summary> 边境要塞战斗 </summary>
    Scene_Fortification = 460101,
    /// <summary> 风暴挑战战斗 </summary>
    Scene_Storm = 480101,
    /// <summary> 严冬挑战战斗 </summary>
    Scene_Fake = 510101,

}
