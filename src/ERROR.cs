/// <summary>
/// The server's error codes (Net.Data.Error.Id) that ErrorManager.ErrorDistributionHandler
/// answers with a screen of its own; any other Id shows the server's Desc as a plain tip.
/// No file held the list: the names are ErrorManager's, the numbers are this client's own
/// (the server stand-in refuses with Id -1, which matches none of them).
/// </summary>
public enum ERROR
{
    NOTLOGINED = 1,
    ARENA_RIVAL_CHANGED,
    COIN_NOT_ENOUGH,
    GOLD_NOT_ENOUGH,
    LOST_LAND1,
    NOT_ANY_FLEET_AT_LOST_LAND1,
    HasBuy,
    TEAM_INVITE_LEAVED_TEAM,
    IRREPARABLE,
    ARENA_RECORD_FIGHTING,
    SAINTSEIYA_GAME_FAST,
    FAST_SWEEP_OTHER_MODE,
    HERO_CARRY_LIMIT,
    ONLINE_REWARDS_TOO_FAST,
    ARENA_ONLINE_START_TIME_WRONG,
}
