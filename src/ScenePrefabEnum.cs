/// <summary>
/// Three scene prefabs follow Null, which at zero is the default value.
/// </summary>
public enum ScenePrefabEnum
{
	Null = 0,
	HY03 = 1,
	Arena = 2,
	ThousandTower = 3
}
