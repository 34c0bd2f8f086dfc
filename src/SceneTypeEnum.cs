/// <summary>
/// Seventeen Battle_Result_To_ members carry explicit codes 1 to 17, and NULL at zero is the
/// default value of the enum. Because each code is written out, reordering members leaves every
/// numeric value unchanged.
/// </summary>
public enum SceneTypeEnum
{
	NULL = 0,
	Battle_Result_To_Default = 1,
	Battle_Result_To_Crusade = 2,
	Battle_Result_To_Arena = 3,
	Battle_Result_To_Fortress = 4,
	Battle_Result_To_Trial = 5,
	Battle_Result_To_Trian = 6,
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
	Battle_Result_To_StormArena = 17,
}
