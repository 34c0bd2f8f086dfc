// Stand-in for the SDK sign-in result that U8SDKMgr keeps (LoginResultData): whether the channel SDK
// signed in and with which account.
public class LoginResultData
{
    public bool bIsSuc;
    public string strSDKUserID;
    public string strSDKUserName;

    public void Reset()
    {
        bIsSuc = false;
        strSDKUserID = string.Empty;
        strSDKUserName = string.Empty;
    }
}
