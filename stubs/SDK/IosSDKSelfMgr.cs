// Stand-in for the game's own iOS SDK bridge (IosSDKSelfMgr), which U8SDKMgr calls instead of the U8SDK
// when m_bIsUsingSelfIosSDK is set: sign-in answers with the account typed into the SDK stand-in,
// payment answers as the U8SDK stand-in does (unpaid), a video ad is not shown, the rest does nothing.
public class IosSDKSelfMgr : Singleton<IosSDKSelfMgr>
{
    public void OnLoginSdk(int iChannelSub)
    {
        string account = U8SDKInterface.Instance.Account;
        U8SDKInterface.SendToGame("OnLoginSDKCallBack", !string.IsNullOrEmpty(account), account, account);
    }

    /// <summary>Takes a ProductData or a CashProductData.</summary>
    public void StartZhi(object productData, int iPrice)
    {
        U8SDKInterface.Instance.StartZhi(null);
    }

    public void WatchVideo(int iPlayValue)
    {
        U8SDKInterface.SendToGame("OnWatchVideoBack", false);
    }

    public bool IsSupportExit()
    {
        return false;
    }

    public void InitSDKData() { }
    public void StartLogin(object player) { }
    public void StatistZhiInfo(string strOrder, string strPrice) { }
    public void ExitSDkStatist() { }
    public void SendSDKExit() { }
    public void OnLogoutSDK() { }
    public void OnUserCenter() { }
    public void SetTeamLevel(int iLevel) { }
    public void SetVipLevel(int iLevel) { }
    public void BindAccount() { }
}
