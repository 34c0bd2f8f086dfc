/// <summary>
/// Event codes 1 to 8 for data sent to the SDK.
/// </summary>
public enum ESDKSendDataType
{
    SelectServer = 1,
    CreateRole = 2,
    EnterGame = 3,
    LevelUp = 4,
    ExitGame = 5,
    VipUp = 6,
    StartZhi = 7,
    StatistZhi = 8,

}
