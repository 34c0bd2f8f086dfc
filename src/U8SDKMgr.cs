/*
 * Connects game events to a platform SDK for login, payment and statistics. Init turns it on only
 * when the game's login type is UseU8SDK; while it is off, most SDK-facing methods return at once.
 * When it is on, calls go either to IosSDKSelfMgr (when m_bIsUsingSelfIosSDK is set) or to
 * U8SDKInterface, which receives the shared m_UserInfo and m_GameData objects. StartLogin fills
 * those objects with role and server fields. Later payment, level, error and video calls overwrite
 * only a few fields before sending the same objects again. Login results are kept in
 * m_LoginResultData, and they refresh the SDK login panel when it is the current panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Client;
using Net.Data;
using UI;
using Client.Data;
using Common;
using DataMgr;

/// <summary>
/// SDK管理接口
/// </summary>
public class U8SDKMgr : Singleton<U8SDKMgr>
{
	//SDK管理启用?
	private bool m_bIsCanUsing;
	//自己写的Ios SDK
	private bool m_bIsUsingSelfIosSDK;

	//登陆返回数据
	private LoginResultData m_LoginResultData;
	//参数用到的数据
	private U8SDK.U8PayParams m_UserInfo;
	/// <summary>
	/// Role snapshot sent through SubmitGameData. InitSDKData creates it together with m_UserInfo,
	/// and only on the U8 path, so both stay null when the SDK is disabled or routed to
	/// IosSDKSelfMgr.
	/// </summary>
	private U8SDK.U8ExtraGameData m_GameData;

	//渠道名
	private string m_strChannelName;

	//调用退出时,
	private float m_fSelExitTime;

	//是否游客
	private bool m_bIsVisitor;

	//测试用
	//给登录验证随机数字
	private bool m_bIsTestRand = false;
	/// <summary>
	/// 初始化
	/// </summary>
	public void Init()
	{
		m_bIsCanUsing = false;
		m_bIsUsingSelfIosSDK = false;

		m_fSelExitTime = 0f;
		m_LoginResultData = new LoginResultData();
		m_strChannelName = string.Empty;
		m_bIsVisitor = false;

		// Only the UseU8SDK login type turns the SDK on. Any other type skips SDK setup and leaves
		// the channel name empty.
		if (Game.Ins.m_eLoginType == ELoginType.UseU8SDK)
		{
			m_bIsCanUsing = true;
		}

		if (m_bIsCanUsing)
		{
			InitSDKData();
		}
		else
		{
			SetChannelName(string.Empty);
		}
	}

	/// <summary>
	/// 初始化数据
	/// </summary>
	public void InitSDKData()
	{
		//初始化数据
		if (m_bIsUsingSelfIosSDK)
		{
			IosSDKSelfMgr.me.InitSDKData();
			return;
		}

		// These two objects are reused by every later request rather than rebuilt, so fields set
		// by one call carry over into the next one.
		m_UserInfo = new U8SDK.U8PayParams();
		m_GameData = new U8SDK.U8ExtraGameData();

		U8SDKInterface.Instance.Init();
	}

	#region 系统事件
	/// <summary>
	/// sdk初始化成功回调
	/// </summary>
	/// <param name="result">result</param>
	public void OnInitSucBack(string strChannel, string strServerUrl, string strChannelSub1)
	{
		Debug.Log("OnInitSucBack:strChannel(" + strChannel + "),strServerUrl(" + strServerUrl + "),strChannelSub1(" + strChannelSub1 + ")");
		//设置渠道名
		SetChannelName(strChannel);

		//用SDK里的服务器地址
		GameData.m_HostServerURL = strServerUrl;

		// The channel and server URL are stored before this branch, so the self iOS path still
		// gets them. The U8 login callback is attached only after init has succeeded.
		if (m_bIsUsingSelfIosSDK)
		{
			return;
		}

		//登录回调数据处理
		U8SDKInterface.Instance.OnLoginSuc = OnLoginSDKCallBack;
	}

	/// <summary>
	/// 退出sdk
	/// </summary>
	public void OnQuit()
	{
		if (!m_bIsCanUsing)
		{
			return;
		}

        ExitSDkStatist();
	}
	#endregion

	#region 登录相关
	/// <summary>
	/// 登录SDK
	/// </summary>
	public void OnLoginSdk(int iChannelSub = 0)
	{
		if (!m_bIsCanUsing)
		{
			return;
		}

        if (m_bIsUsingSelfIosSDK)
		{
			IosSDKSelfMgr.me.OnLoginSdk(iChannelSub);
			return;
		}

		U8SDKInterface.Instance.Login();
	}

	/// <summary>
	/// 登录sdk回调
	/// </summary>
	/// <param name="result"></param>
	private void OnLoginSDKCallBack(U8SDK.U8LoginResult result)
	{
		// Each login result starts from a cleared record and a non-visitor state, so an earlier
		// login's data cannot mix into this one.
		m_LoginResultData.Reset();
		m_bIsVisitor = false;
		
		// A null result is only logged, and the record stays as Reset left it before the refresh
		// below.
		if (result == null)
		{
			Debug.LogError("OnLoginSDKCallBack:result = null!");
		}
		else
		{
			SetLoginSDKFinish(result.isSuc, result.sdkUserID, result.username);
		}

		OnLoginSDKCallBackProcess();

        // Visitor detection runs only for the English release, after the panel refresh. The
        // account counts as a visitor when either its username or its SDK username contains the
        // quick-visitor mark.
        if (result != null && Game.Ins.eReleaseVersion == EReleaseVersion.ENGLISH)
        {
            //是否游客
            string strMark = "LoginType_Quick_Visitor";
            if (result.username.Contains(strMark)
                || result.sdkUsername.Contains(strMark))
            {
                m_bIsVisitor = true;
            }
        }
    }

	/// <summary>
	/// 登录sdk回调
	/// </summary>
	/// <param name="bIsSuc"></param>
	/// <param name="strSDKUserID"></param>
	/// <param name="strSDKUserName"></param>
	public void OnLoginSDKCallBack(bool bIsSuc, string strSDKUserID, string strSDKUserName)
	{
		// Overload for callers that pass the login fields directly. Unlike the U8 result overload,
		// it leaves m_bIsVisitor untouched.
		m_LoginResultData.Reset();
		SetLoginSDKFinish(bIsSuc, strSDKUserID, strSDKUserName);

		OnLoginSDKCallBackProcess();
	}

	/// <summary>
	/// 设置登陆成功返回的数据
	/// </summary>
	/// <param name="result"></param>
	public void SetLoginSDKFinish(bool bIsSuc, string strSDKUserID, string strSDKUserName)
	{
		loginResultData.bIsSuc = bIsSuc;
		loginResultData.strSDKUserID = strSDKUserID;
		loginResultData.strSDKUserName = strSDKUserName;
	}

	/// <summary>
	/// sdk登录数据回调后处理
	/// </summary>
	private void OnLoginSDKCallBackProcess()
	{
		//提示
		string strCallBackInfoTips = "bIsSuc(" + loginResultData.bIsSuc + ")";
		// The user ID and name are added to the log only on success.
		if (loginResultData.bIsSuc)
		{
			strCallBackInfoTips += ",strSDKUserID(" + loginResultData.strSDKUserID + "),strSDKUserName(" + loginResultData.strSDKUserName + ")";
		}
		Debug.Log("OnLoginSDKCallBackProcess:" + strCallBackInfoTips);

		// The login panel is refreshed only when it is the current panel. Otherwise the result
		// just waits in m_LoginResultData, where IsLoginSDKSuc reads it.
		if (GameData.m_curPanelId == PanelID.LoginSDKPanel)
		{
			//刷新界面
			UILoginSdk uiLoginSdk = PanelManage.me.GetPanel<UILoginSdk>(PanelID.LoginSDKPanel);
			uiLoginSdk.OnLoginSDKRefresh(IsLoginSDKSuc());
		}
	}


	public LoginResultData loginResultData
	{
		get
		{
			return m_LoginResultData;
		}
	}

	public string GetLoginResultUserID()
	{
		return m_LoginResultData.strSDKUserID;
	}

	#endregion

	/// <summary>
	/// 设置渠道名
	/// </summary>
	/// <param name="strName"></param>
	private void SetChannelName(string strName)
	{
		m_strChannelName = strName;
		Debug.Log("SetChannelName:m_strChannelName(" + m_strChannelName + ")");
	}

	#region 统计
	/// <summary>
	/// 统计开服提交数据
	/// </summary>
	/// <param name="player">玩家数据</param>
	public void StartLogin(Player player)
	{
		if (!m_bIsCanUsing)
		{
			return;
		}

		if (m_bIsUsingSelfIosSDK)
		{
			IosSDKSelfMgr.me.StartLogin(player);
			return;
		}

		// This is where m_UserInfo is reset and refilled with role and server fields.
		// StartFirstLogin, EndLevel and the payment calls send this same object later, so this
		// call is the one that supplies their role data.
		m_UserInfo.Reset();

		m_UserInfo.roleId = player.User.Uid;
		m_UserInfo.roleLevel = player.TeamLevel;
		m_UserInfo.serverId = GameData.m_serverId;
		m_UserInfo.serverName = GameData.m_serverName;
		m_UserInfo.payNotifyUrl = GameData.Ins.hostURL;
		m_UserInfo.roleName = player.User.Nick;

		U8SDKInterface.Instance.Startlogin(m_UserInfo);

		m_GameData.roleID = player.User.Uid;
		m_GameData.roleLevel = player.TeamLevel.ToString();
		m_GameData.roleName = player.User.Nick;
		m_GameData.serverID = GameData.m_serverId;
		m_GameData.serverName = GameData.m_serverName;
		m_GameData.roleCreateTime = GetPlayerCreateTime(player);
		// dataType tags the kind of submission: this method sends 3, StartFirstLogin sends 2 and
		// SetTeamLevel sends 4.
		m_GameData.dataType = 3;
		// moneyNum carries the player's current diamond count from GetDiamondNum.
		m_GameData.moneyNum = GetDiamondNum();

		U8SDKInterface.Instance.SubmitGameData(m_GameData);
	}

	/// <summary>
	/// 统计第一次登陆
	/// </summary>
	/// <param name="iServerID"></param>
	public void StartFirstLogin(Player player)
	{
		if (!m_bIsCanUsing)
		{
			return;
		}

		if (m_bIsUsingSelfIosSDK)
		{
			return;
		}

		// Only the role name is refreshed here; every other field still holds what StartLogin
		// wrote.
		string strUserName = player.User.Nick;
		m_UserInfo.roleName = strUserName;

		m_GameData.roleName = strUserName;

		U8SDKInterface.Instance.Startserver(m_UserInfo);

		m_GameData.dataType = 2;
		U8SDKInterface.Instance.SubmitGameData(m_GameData);
	}

	/// <summary>
	/// 开始支付
	/// </summary>
	/// <param name="productData"></param>
	public void StartZhi(ProductData productData)
	{
		// The price is computed and logged before the enabled check, so the log line appears even
		// when the SDK is off.
		int iPrice = GetProductPrice(productData.Price);
		Debug.Log("StartZhi:Price(" + iPrice + "),Id(" + productData.Id + ")");

		if (!m_bIsCanUsing)
		{
			return;
		}

		//是月卡,购买过不让买
		if (IsMonthCardByBuyProduct(productData))
		{
			// productId holds the product of the last started payment, and OnPayFaild clears it. A
			// month card is therefore refused only when it matches that last attempt.
			if (m_UserInfo.productId == productData.Id.ToString())
			{
				Debug.LogWarning("StartPay:Month only buy once!");
				return;
			}
		}

		// The month card check runs before the routing split, so it also applies on the self iOS
		// path.
		if (m_bIsUsingSelfIosSDK)
		{
			IosSDKSelfMgr.me.StartZhi(productData, iPrice);
			return;
		}

		Player player = UserData.me.player;
		m_UserInfo.productId = productData.Id.ToString();
		m_UserInfo.productName = productData.ProductName;
		m_UserInfo.price = iPrice;
		m_UserInfo.buyNum = 1;
		m_UserInfo.coinNum = GetDiamondNum();
		m_UserInfo.gameprice = productData.Diamond;
		m_UserInfo.vip = player.Vip.ToString();

		U8SDKInterface.Instance.StartZhi(m_UserInfo);
	}

    public void StartZhi(CashProductData productData)
    {
        int iPrice = GetProductPrice(productData.Price);
        Debug.Log("StartZhi:Price(" + iPrice + "),Id(" + productData.Id + ")");

        if (!m_bIsCanUsing)
        {
            return;
        }

        // Cash products skip the month card check and do not set gameprice, so the shared object
        // keeps the gameprice from an earlier ProductData payment.
        if (m_bIsUsingSelfIosSDK)
        {
            IosSDKSelfMgr.me.StartZhi(productData, iPrice);
            return;
        }

        Player player = UserData.me.player;
        // Cash products use ProductId and TitleID where ProductData uses Id and ProductName.
        m_UserInfo.productId = productData.ProductId.ToString();
        m_UserInfo.productName = productData.TitleID;
        m_UserInfo.price = iPrice;
        m_UserInfo.buyNum = 1;
        m_UserInfo.coinNum = GetDiamondNum();
        m_UserInfo.vip = player.Vip.ToString();

        U8SDKInterface.Instance.StartZhi(m_UserInfo);
    }

    /// <summary>
    /// 支付成功统计
    /// </summary>
    /// <param name="strOrder">订单号</param>
    /// <param name="strPrice">价格</param>
    public void StatistZhiInfo(String strOrder, string strPrice)
	{
		if (!m_bIsCanUsing)
		{
			return;
		}

		int iPrice = 0;
		// A price that fails to parse stays 0. For example, "499" gives 499, while "4.99" or an
		// empty string gives 0 and is logged and dropped.
		int.TryParse(strPrice, out iPrice);
		if (iPrice <= 0)
		{
			Debug.LogError("Error! StatistZhiInfo:strOrder(" + strOrder + "),strPrice(" + strPrice + ")");
			return;
		}

		// The purchase tip is shown before the routing split, so both paths show it.
		ShowBuyProductInfo(iPrice);

		if (m_bIsUsingSelfIosSDK)
		{
			IosSDKSelfMgr.me.StatistZhiInfo(strOrder, strPrice);
			return;
		}

		m_UserInfo.orderID = strOrder;
		m_UserInfo.price = iPrice;

		U8SDKInterface.Instance.StatistZhi(m_UserInfo);
	}

	/// <summary>
	/// 获取单位价格（如美元）
	/// </summary>
	/// <param name="fPrice"></param>
	/// <returns></returns>
	private int GetProductPrice(float fPrice)
	{
		int iPrice = 0;
		// English releases send the price in hundredths, rounded half up: 4.99 * 100 + 0.5 is
		// about 499.5, which floors to 499. Other releases just truncate, so 6.8 becomes 6.
		if (Game.Ins.eReleaseVersion == EReleaseVersion.ENGLISH)
		{
			iPrice = Mathf.FloorToInt(fPrice * 100 + 0.5f);
		}
		else
		{
			iPrice = (int)fPrice;
		}

		return iPrice;
	}

	/// <summary>
	/// 显示购买商品信息
	/// </summary>
	/// <param name="iPrice"></param>
	private void ShowBuyProductInfo(int iPrice)
	{
        //获得商品价格
        string strPrice = string.Empty;
        if (iPrice > 0)
        {
            // Converts hundredths back to units for display, so 499 becomes 4.99. A price of zero
            // or less leaves the text empty.
            float fPrice = iPrice * 1.0f / 100;
            strPrice = System.Math.Round(fPrice, 2).ToString();
        }

        //提示商品信息[获得XXX]
        string strBaseTip = StringManager.me.GetById(StringIndex.Name861);
		string strProductName = strPrice;
		// The tip uses the product name from the last started payment and falls back to the price
		// text when that name is empty.
		if (m_UserInfo != null)
		{
			strProductName = m_UserInfo.productName;
			if (string.IsNullOrEmpty(strProductName))
			{
				strProductName = strPrice;
			}
        }

		PanelManage.me.ShowCommonTips(strBaseTip + strProductName, ErrorID.Def);
	}

	/// <summary>
	/// 活动关卡统计[主角信息]
	/// </summary>
	/// <param name="iInstance">关卡ID</param>
	/// <param name="iStar">0代表失败，其他都是成功</param>
	public void EndLevel(string strInstance, int iStar)
	{
		if (!m_bIsCanUsing)
		{
			return;
		}

		if (m_bIsUsingSelfIosSDK)
		{
			return;
		}

		//副本
		m_UserInfo.questId = strInstance;

		//0失败1成功
		string strStatus = "c";
		// Any star count of zero or less counts as failure and sends "f"; every positive count
		// sends "c".
		if (iStar <= 0)
		{
			strStatus = "f";
		}

		m_UserInfo.status = strStatus;
		U8SDKInterface.Instance.renwu(m_UserInfo);
	}

	/// <summary>
	/// 退出游戏统计
	/// </summary>
	public void ExitSDkStatist()
	{
		if (!m_bIsCanUsing)
		{
			return;
		}

		if (m_bIsUsingSelfIosSDK)
		{
			IosSDKSelfMgr.me.ExitSDkStatist();
			return;
		}

		U8SDKInterface.Instance.exitSdk(m_UserInfo);
	}

	/// <summary>
	/// 统计错误
	/// </summary>
	/// <param name="strError">标题</param>
	/// <param name="strError">内容</param>
	public void OnErrorReport(string strTitle, string strError)
	{
		if (!m_bIsCanUsing)
		{
			return;
		}

		if (m_bIsUsingSelfIosSDK)
		{
			return;
		}

		m_UserInfo.eventname = strTitle;
		m_UserInfo.eventBUG = strError;
		U8SDKInterface.Instance.Tpdebug(m_UserInfo);
	}

	/// <summary>
	/// 购买商品[废弃-商城道具]
	/// </summary>
	/// <param name="item"></param>
	public void BuyItem(UiShopItem3 item)
	{
		if (!m_bIsCanUsing)
		{
			return;
		}
	}

	/// <summary>
	/// 设置团长等级
	/// </summary>
	/// <param name="iLevel"></param>
	public void SetTeamLevel(int iLevel)
	{
		if (!m_bIsCanUsing)
		{
			return;
		}

		if (m_bIsUsingSelfIosSDK)
		{
			IosSDKSelfMgr.me.SetTeamLevel(iLevel);
			return;
		}

		// The level is written to both shared objects, so later payment and statistic requests
		// carry it too.
		m_UserInfo.roleLevel = iLevel;

		m_GameData.roleLevel = iLevel.ToString();
		m_GameData.dataType = 4;
		U8SDKInterface.Instance.SubmitGameData(m_GameData);
	}

	#endregion

	/// <summary>
	/// 检查支持SDK退出[1.5新增，退出游戏时弹出嵌入平台的退出UI界面（可选）]
	/// </summary>
	/// <returns></returns>
	public bool IsSupportExit()
	{
		if (!m_bIsCanUsing)
		{
			return false;
		}

		if (m_bIsUsingSelfIosSDK)
		{
			// On the self iOS path, the result of IsSupportExit is ignored and false is returned.
			IosSDKSelfMgr.me.IsSupportExit();
			return false;
		}

		return U8SDKInterface.Instance.IsSupportExit();
	}

	/// <summary>
	/// 退出SDK
	/// </summary>
	public void SendSDKExit()
	{
		if (!m_bIsCanUsing)
		{
			return;
		}

		//真实时间判断
		if (Time.realtimeSinceStartup < m_fSelExitTime + 1.0f)
		{
			return;
		}
		// Calls less than one second after the last accepted exit are dropped, using unscaled real
		// time. For example, if a call is accepted at 10.0, a call at 10.6 is ignored and one at
		// 11.0 goes through.
		m_fSelExitTime = Time.realtimeSinceStartup;

		if (m_bIsUsingSelfIosSDK)
		{
			IosSDKSelfMgr.me.SendSDKExit();
			return;
		}

		U8SDKInterface.Instance.SDKExit();
	}

	/// <summary>
	/// 注销sdk[注销,退出登录，清除SDK，退回到登录界面]
	/// </summary>
	public void OnLogoutSDK()
	{
		if (!m_bIsCanUsing)
		{
			return;
		}

		if (m_bIsUsingSelfIosSDK)
		{
			IosSDKSelfMgr.me.OnLogoutSDK();
			return;
		}

		//退出SDK
		bool bResult = U8SDKInterface.Instance.Logout();
		// The logout result is only logged. OnLogoutToLogin does the return to the login screen.
		Debug.Log("OnLogoutSDK:bResult(" + bResult + ")");
	}

	/// <summary>
	/// 退出sdk并清SDK数据后(OnLogoutSDK成功后;setup_success接口回调里,错误码+统计功能)调足entry_login.cs;[的StartNormal][更新]
	/// </summary>
	public void OnLogoutToLogin()
	{
		// Clears the stored login first, so IsLoginSDKSuc reports false from here on.
		loginResultData.Reset();

		//调转到登陆处理
		Game.Ins.SwitchPanel(SwitchPanelType.SwitchPanelAndClearScene, PanelID.Null, GameData.DefSceneName, true);

		//清理界面
		PanelManage.me.HideAll();
		// Hides every panel and empties the open-panel list, so nothing from the previous session
		// comes back when the login panel opens.
		PanelManage.me.ClearOpenPanels();

		//恢复到最初始位置/
		Game.Ins.BackJumpInitNull();

		// The SDK login panel is opened last, once the previous scene and panels have been cleared
		// and the jump state reset.
		Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LoginSDKPanel, null, true);
	}

	/// <summary>
	/// 用户账户管理[UserInfo]
	/// </summary>
	public void OnUserCenter()
	{
		if (!m_bIsCanUsing)
		{
			return;
		}

		if (m_bIsUsingSelfIosSDK)
		{
			IosSDKSelfMgr.me.OnUserCenter();
			return;
		}
	}
    /// <summary>
    /// 是否登录成功过
    /// </summary>
    /// <returns></returns>
    public bool IsLoginSDKSuc()
    {
        return loginResultData.bIsSuc;
    }

    //测试[处理登录成功后]
    private void TestCreateResult()
    {
        //主机ID
        int iTestValue = 108;
        // Test account IDs start at 108. With m_bIsTestRand set, a random 0 to 9999 is added,
        // giving for example test108 or test5210.
        if (m_bIsTestRand)
        {
            iTestValue += UnityEngine.Random.Range(0, 10000);
        }

        //SDK的账号ID
        string strTestId = "test" + iTestValue.ToString();
        //设置账号信息
        SetLoginSDKFinish(true, strTestId, strTestId);
    }
    //测试[登陆]
    public void SimulateLoginSDK()
    {
        //处理结果
        TestCreateResult();
        //统一处理结果
        OnLoginSDKCallBackProcess();
    }

    /// <summary>
    /// 角色创建时间
    /// </summary>
    /// <param name="player"></param>
    /// <returns></returns>
    public string GetPlayerCreateTime(Player player)
    {
        return player.User.CreateTime.ToString();
    }

    /// <summary>
    /// 获取钻石
    /// </summary>
    /// <returns></returns>
    public int GetDiamondNum()
    {
        int iValue = UserData.me.player.Diamond;
        return iValue;
    }

	/// <summary>
	/// 设置Vip等级
	/// </summary>
	/// <param name="iLevel"></param>
	public void SetVipLevel(int iLevel)
	{
		if (!m_bIsCanUsing)
		{
			return;
		}

		if (m_bIsUsingSelfIosSDK)
		{
			IosSDKSelfMgr.me.SetVipLevel(iLevel);
			return;
		}

	}

    //充值成功
    public void OnPaySuccess()
    {
        // Counts a purchase of GameData.m_productId in the player's per-product map. An existing
        // entry goes up by one, and a new product starts at 1.
        Dictionary<int, int> mapProduct = Singleton<Client.Data.UserData>.me.player.Product;
        int iProductId = GameData.m_productId;
        if (mapProduct != null)
        {
            if (mapProduct.ContainsKey(iProductId))
            {
                mapProduct[iProductId]++;
            }
            else
            {
                mapProduct[iProductId] = 1;
            }
        }
        else
        {
            Debug.LogError("OnPaySuc: mapProduct is null!");
        }

        //刷新界面
        OnPaySuccessRefreshUI();
    }

	//充值失败
	public void OnPayFaild(string strInfo)
	{
		Debug.Log("OnPayFaild:");
		// Clearing productId lets StartZhi's month card check accept the same card again after a
		// failed payment.
		m_UserInfo.productId = string.Empty;
        m_UserInfo.productName = string.Empty;
	}

	//充值成功刷新界面
	private void OnPaySuccessRefreshUI()
	{
		//vip界面
		UiVip uiVip = PanelManage.me.GetPanel<UiVip>(PanelID.VipPanel);
		// Each payment-related panel is refreshed only while it is visible; hidden panels are left
		// alone.
		if (uiVip.IsVisible())
		{
			uiVip.RefreshProductUi();
		}

		//月卡界面
		UiMouthCardPanel uiMouthCard = PanelManage.me.GetPanel<UiMouthCardPanel>(PanelID.MonthCardPanel);
		if (uiMouthCard.IsVisible())
		{
			uiMouthCard.UpdateShow(null);
		}

		//传奇召唤界面
		UiLegendSummon uiLegendSummon = PanelManage.me.GetPanel<UiLegendSummon>(PanelID.LegendSummon);
		if (uiLegendSummon.IsVisible())
		{
			uiLegendSummon.checkSuperCastItemNum();
		}
		//限时返利
		UiTimeLimitedRebate uiTmLimitedRebate = PanelManage.me.GetPanel<UiTimeLimitedRebate>(PanelID.TimeLimitedRebate);
		if (uiTmLimitedRebate.IsVisible())
		{
			uiTmLimitedRebate.OnCheckRebate();
		}
		//常规充值
		UIRoutineRechargeEvents uiTmRoutineRecharge = PanelManage.me.GetPanel<UIRoutineRechargeEvents>(PanelID.RoutineRechargeEvent);
		if (uiTmRoutineRecharge.IsVisible())
		{
			// Fetches the currently selected activity again, with the panel's UpdateUI passed as
			// the callback.
			DataMgr.DataManager.getAllActivityData().GetSingleActivityById(DataMgr.DataManager.getAllActivityData().GetSelectID(), new Action(uiTmRoutineRecharge.UpdateUI));
		}
		//充值界面刷新信息
		Net.HttpMgr.me.SendMsg("idle", OnPaySucBack);
	}

	//充值成功返回
	private void OnPaySucBack(List<Net.MsgData> allData)
	{
	}

	private bool IsMonthCardByBuyProduct(ProductData productData)
	{
		if (ParameterDef.IsMonthCardByBuyProduct(productData))
		{
			return true;
		}

		return false;
	}

    public void OnBindAccount()
    {
        Debug.Log("OnBindAccount:");

        if (!m_bIsCanUsing)
        {
            return;
        }

        if (m_bIsUsingSelfIosSDK)
        {
            IosSDKSelfMgr.me.BindAccount();
            return;
        }

        // questType marks which kind of request U8SDKInterface receives in the shared object.
        m_UserInfo.questType = "bindaccount";
        U8SDKInterface.Instance.BindAccount(m_UserInfo);
    }

	/// <summary>
	/// 是否游客
	/// </summary>
	/// <returns></returns>
	public bool IsVisitor()
	{
		return m_bIsVisitor;
	}

    public void OnBindAccountBack(bool bIsSuc)
    {
        Debug.Log("OnBindAccountBack:bIsSuc(" + bIsSuc + ")");
        if (bIsSuc)
        {
			// A successful bind clears the visitor flag; a failed bind leaves it as it was.
			m_bIsVisitor = false;
            UiTeamInfo uiTeamInfo = PanelManage.me.GetPanel<UiTeamInfo>(PanelID.TeamInfoPanel);
            if (uiTeamInfo.IsVisible())
            {
                uiTeamInfo.RefreshBindAccount();
            }
        }
    }

    //观看视频
    public void OnWatchVideo(EPlayVideoType ePlayType)
    {
        int iPlayValue = GetWatchVideoTypeChange(ePlayType);

        // Logged before the enabled check, so the converted value shows up even when the SDK is
        // off.
        Debug.Log("OnWatchVideo:ePlayType(" + ePlayType + "),iPlayValue(" + iPlayValue + ")");
        if (!m_bIsCanUsing)
        {
            return;
        }

        if (m_bIsUsingSelfIosSDK)
        {
            IosSDKSelfMgr.me.WatchVideo(iPlayValue);
            return;
        }

        m_UserInfo.questType = "watchvideo";
        // The converted play value travels in the TotalPrice field of the shared object.
        m_UserInfo.TotalPrice = iPlayValue;
        U8SDKInterface.Instance.WatchVideo(m_UserInfo);
    }

    //观看视频返回
    public void OnWatchVideoBack(bool bIsSuc)
    {
        // The result goes to the watch-video data without checking whether the SDK is enabled.
        UiWatchVideoData uiWatchVideoData = DataManager.getWatchVideoData();
        uiWatchVideoData.ProcessPlayVideoEnd(bIsSuc);
    }

    private int GetWatchVideoTypeChange(EPlayVideoType ePlayType)
    {
        // Enum values are offset by 1000, so a type with value 1003 is sent as 3.
        return (int)ePlayType - 1000;
    }
}
