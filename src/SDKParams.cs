/*
 * Holds client configuration constants: storage tag names, hosts and endpoint addresses, channel
 * identifiers, package names and SDK keys grouped by the prefixes CN, ML, THAI and TW, plus login
 * path segments. It also builds a package version string from the application version. Flypath,
 * also declared here, sends its GameObject along a transform path with iTween on Start while
 * shrinking it.
 */
using UnityEngine;
using System.Collections;

public class SDKParams {

    /// <summary>
    /// Declared static rather than const, so unlike every other value in this class it can be
    /// reassigned at runtime.
    /// </summary>
    public static string CN_CHANNEL_ID = "160550";
    public const string APPLE_LOADING_SHOW_URL = "http://entry1.gameportal.example/apple/list1-1.txt";

    public const string PLAYER_INSTALL_TAG = "cnDataStatistics";
    public const string PUSH_TAG = "pushTag";

    //这里添加标签 
    public const string PLAYER_LOGIN_PHONE_TAG = "cnloginPhone";  //手机登陆记录标签
    public const string PLAYER_LOGIN_PASS_TAG = "cnloginUPass";  //记录密码
    public const string PLAYER_GUEST_LOGIN_TAG = "cnguestLoginTag"; //记录游客登陆状态
    public const string PLAYER_LOGIN_GUID_TAG = "cnguidLoginTag";     //记录UUID
    public const string PLAYER_LOGIN_KEY_TAG = "cnkeyLoginTag";
    public const string PLAYER_LOGIN_TIMESTAMP_TAG = "cntimestampLoginTag";

    /// 域名信息

    public const int version = 1;
    public const string CN_HOST = "https://dev.gameportal.example:10080/";
    public const string CN_CHANNEL_SERVERLIST_ID = "apple/";


    public const string PostURL = "notify";

    public const string CN_FROME_ID = "312312312";

    /// <summary>
    /// Appends the constant sub-version to the app's version string: an application version of
    /// "1.2" gives "1.2.109".
    /// </summary>
    public static string GetPakVersion()
    {
        return Application.version + "." + PAK_SUB_VERSION;
    }

    //-------------------------------------------------------------------------------
    public const string ML_Login_URL = "https://203.0.113.10/api/";
    public const string ML_PayBack_URL = "http://203.0.113.10:10083/google";
    /// <summary>
    /// Same address as ML_PayBack_URL.
    /// </summary>
    public const string ML_GooglePayBack_URL = "http://203.0.113.10:10083/google";
    public const string ML_ServerList_URL = "http://203.0.113.10:10080/server1.lst";
    public const string ML_LoginBack_URL = "http://203.0.113.10:10080/fb";
    public const string ML_Notify_URL = "http://203.0.113.10:10080/notify";

    public const string ML_Facebook_Appid = "YOUR_FACEBOOK_APP_ID";

    public const string ML_GooglePay_Channel = "google";

    public const string ML_PackageName = "com.example.qmxdld.ma0";

    /// SDK SET 马来的信息

    public const string ML_GoogleKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    public const string ML_MolPay_Channel = "mol";
    public const string ML_AppsFlyerKey = "YOUR_APPSFLYER_DEV_KEY";

    /// SDK SET END


    //-------------------------------------------------------------------------------

    public const string THAI_Login_URL = "https://203.0.113.20/api/";
    public const string THAI_PayBack_URL = "http://203.0.113.20:10083/google";

    public const string THAI_Notify_URL = "http://203.0.113.20:10080/notify";
    public const string THAI_LoginBack_URL = "http://203.0.113.20:10080/fb";

    public const string THAI_GooglePay_Channel = "google";
    public const string THAI_MolPay_Channel = "mol";
    public const string THAI_MoldPay_Channel = "mold";

    public const string THAI_PackageName = "com.example.kdqmx.th0";

    /// SDK SET 泰國的信息

    public const string THAI_GoogleKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    public const string THAI_AppsFlyerKey = "YOUR_APPSFLYER_DEV_KEY";

    public const string THAI_ServerList_URL = "http://203.0.113.20:10080/server.lst";
    public const string THAI_ServerList_IOS_URL = "http://203.0.113.21:10080/server.lst";

    //-------------------------------------------------------------------------------

    public const string TW_ServerList_URL = "http://203.0.113.30:10080/server10.lst";
    public const string TW_ServerList_IOS_URL = "http://203.0.113.30:10080/server_ios_4.lst";

    //-------------------------------------------------------------------------------

    //通用路径
    public const string CN_LOGIN_COMMON_URL = "login";
    //游客登陆
    public const string CN_LOGIN_GUEST_URL = "guest";
    //用户注册
    public const string CN_LOGIN_REGISTER_URL = "reg";
    //绑定用户名
    public const string CN_LOGIN_BINDING_URL = "bindReg";
    //热点验证码
    public const string CN_LOGIN_CHECK_CODE_URL = "check";
    //热点重置密码
    public const string CN_LOGIN_RESET_CODE_URL = "reset";
    public const string CN_LOGIN_GUEST_CODE_URL = "bindGen";

    /// <summary>
    /// Last component of the GetPakVersion result. Raising it changes that string without touching
    /// the application version.
    /// </summary>
    public const int PAK_SUB_VERSION = 109;
}


public class Flypath : MonoBehaviour
{
    public Transform[] paths;
    void Start()
    {
        // iTween reads its options from this table. The object follows the paths transforms over
        // 10 seconds at constant speed. movetopath first brings it onto the path from where it is,
        // and orienttopath turns it to face along the path.
        Hashtable table = new Hashtable();
        table.Add("path", paths);
        table.Add("easeType", iTween.EaseType.linear);
        table.Add("time", 10.0F);
        table.Add("movetopath", true);
        table.Add("orienttopath", true);
        iTween.MoveTo(gameObject, table);
        // Runs alongside the move with the same 10-second length, ending at a uniform scale of
        // 0.05.
        iTween.ScaleTo(gameObject, new Vector3(0.05f, 0.05f, 0.05f), 10f);
    }

}
