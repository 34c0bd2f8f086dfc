// Stand-in for the U8SDK channel SDK (its U8SDKInterface and the answers it sends back to the game).
// Sign-in answers with the account typed into it (SignIn); payment always answers unpaid unless a
// test sets SetPayAnswer(true); a video ad answers not shown; the analytics calls do nothing.
// Like the native SDK's messages, the answers reach the game's U8SDKMgr by method name.
using System;
using System.Reflection;
using U8SDK;

public class U8SDKInterface
{
    static U8SDKInterface s_instance;
    public static U8SDKInterface Instance
    {
        get { return s_instance ?? (s_instance = new U8SDKInterface()); }
    }

    /// <summary>Set by U8SDKMgr once the SDK is up; answers Login.</summary>
    public Action<U8LoginResult> OnLoginSuc;

    string m_account;
    bool m_loginOpen;
    bool m_paid;

    /// <summary>The account typed into the sign-in (null before one is typed).</summary>
    public string Account { get { return m_account; } }

    /// <summary>The SDK is up: it answers with its channel and the server address the game was given.</summary>
    public void Init()
    {
        object gameData = GameMember("GameData", "Ins");
        object hostUrl = gameData.GetType().GetField("hostURL").GetValue(gameData);
        SendToGame("OnInitSucBack", string.Empty, hostUrl as string, string.Empty);
    }

    /// <summary>Opens the SDK's sign-in; it answers once an account is typed (at once if one was).</summary>
    public void Login()
    {
        m_loginOpen = true;
        if (!string.IsNullOrEmpty(m_account))
            AnswerLogin();
    }

    /// <summary>Types an account into the SDK's sign-in.</summary>
    public void SignIn(string account)
    {
        m_account = account;
        if (m_loginOpen && !string.IsNullOrEmpty(m_account))
            AnswerLogin();
    }

    void AnswerLogin()
    {
        m_loginOpen = false;
        U8LoginResult result = new U8LoginResult();
        result.isSuc = true;
        result.userID = result.sdkUserID = m_account;
        result.username = result.sdkUsername = m_account;
        if (OnLoginSuc != null)
            OnLoginSuc(result);
    }

    public bool Logout()
    {
        m_account = null;
        SendToGame("OnLogoutToLogin");
        return true;
    }

    /// <summary>Payment: unpaid, unless a test's own call set it otherwise.</summary>
    public void StartZhi(U8PayParams data)
    {
        if (m_paid)
            SendToGame("OnPaySuccess");
        else
            SendToGame("OnPayFaild", "unpaid");
    }

    /// <summary>For tests only: how the next payments answer.</summary>
    public void SetPayAnswer(bool paid)
    {
        m_paid = paid;
    }

    public void BindAccount(U8PayParams data)
    {
        SendToGame("OnBindAccountBack", !string.IsNullOrEmpty(m_account));
    }

    public void WatchVideo(U8PayParams data)
    {
        SendToGame("OnWatchVideoBack", false);
    }

    public bool IsSupportExit()
    {
        return false;
    }

    public void SDKExit() { }
    public void Startlogin(U8PayParams data) { }
    public void Startserver(U8PayParams data) { }
    public void SubmitGameData(U8ExtraGameData data) { }
    public void StatistZhi(U8PayParams data) { }
    public void renwu(U8PayParams data) { }
    public void exitSdk(U8PayParams data) { }
    public void Tpdebug(U8PayParams data) { }

    /// <summary>Calls the U8SDKMgr method of that name with these values.</summary>
    internal static void SendToGame(string method, params object[] args)
    {
        object mgr = GameMember("U8SDKMgr", "me");
        Type[] types = Array.ConvertAll(args, a => a == null ? typeof(string) : a.GetType());
        mgr.GetType().GetMethod(method, types).Invoke(mgr, args);
    }

    static object GameMember(string typeName, string staticProperty)
    {
        Type type = typeof(U8SDKInterface).Assembly.GetType(typeName);
        return type.GetProperty(staticProperty, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null);
    }
}
