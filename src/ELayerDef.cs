public enum ELayerDef
{
    /// <summary>
    /// These values are Unity layer indices, 0-31, and must match the project's layer settings.
    /// </summary>
    UILayer = 5,                // UI

    RenderTex = 9,              // 3D渲染合成贴片
    RenderTexEffect = 12,       // 3D渲染合成贴片特效

    BattleRole = 16,            // 战斗人物
    BattleMap = 17,             // 战斗地图
    Effect = 20,                // 特效

    SkillPrepare = 25,          // 技能释放
    SkillShow = 26,             // 技能表演
}
