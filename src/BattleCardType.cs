/// <summary>
/// The kind of a battle role by its card type: 1 is a hero card (UserData keeps type 1 in the hero
/// list; the other types are beasts and monsters).
/// </summary>
public enum BattleCardType
{
    BattleCardType_Role = 1,
    BattleCardType_Monster = 3,   // the monster type the host checks (BattleHostHelperImpl, Role)
}
