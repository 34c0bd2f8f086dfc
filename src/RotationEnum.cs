/// <summary>
/// Three rotation modes; Def, at zero, is the enum's default value.
/// </summary>
public enum RotationEnum
{
	Def = 0,
	ToSin = 1,
	ToCos = 2,
}
