/// <summary>
/// Twelve refresh kinds take implicit values from 1 to 12, leaving zero unnamed.
/// </summary>
public enum RefreshTimeType
{
	SimpleShop = 1,
	VipShop,
	ArenaShop,
	SeawayShop,
	ExpdShop,
	LabourShop,
	FortressShop,
	SoulShop,
	KofShop,
	TowerShop,
	BattleField,
	GemStone,
}
