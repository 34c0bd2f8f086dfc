/*
 * Holds client-side state for the Kof mode and drives its request and reply flow with the server.
 * Each public ...ToServer method sends an HTTP message and registers a private handler. That
 * handler picks its expected message id out of the returned list, deserializes it, updates the
 * player's Kof record on the UserData singleton and switches panels. Battle outcomes enter through
 * OnBattleBreak, which feeds the reward messages into OnFightHandle. That handler saves the
 * pre-fight DPos and Bon fields before overwriting Top, so GetPromotionOrStayed and
 * IsPromtionOrStayed can compare before and after. Init must run before either reward getter,
 * since both reuse one list.
 */
#pragma warning disable 1591 
namespace Client.Data {
public class UiKofData
{
	public Net.Data.KofRand mKofRandData;
	public Net.Data.KofReady mKofReadyData;
	public Net.Data.KofFightResult mKofFightResultData;
	public Net.Data.KofTop[] mKofRanks;
	/// <summary>
	/// Shared list returned by both reward getters. Each call clears and refills it, so a list
	/// obtained earlier changes too. It is null until Init runs.
	/// </summary>
	private System.Collections.Generic.List<Item> m_rewardItems;
	public bool IsHaveClicked;
	/// <summary>
	/// Set by OnBattleBreak. OnFightHandle reads its battleResultType to choose the win or fail
	/// panel.
	/// </summary>
	private BattleClient.BattleResultData m_battleResult;
	public string mDposName;
	/// <summary>
	/// DPos from before the latest change, set by OnSelfInfoHandle and OnFightHandle.
	/// GetPromotionOrStayed compares it with the current DPos.
	/// </summary>
	public int mPrevDpos;
	/// <summary>
	/// Array taken from Top.Bon.Result in OnFightHandle before Top.Bon is replaced, holding the
	/// pre-fight entries. An entry of 1 counts as a win and -1 as a loss.
	/// </summary>
	public int[] mBonResult;
	public int mBonType;
	public int mBonIndex;
	/// <summary>
	/// Reward card item id from the self-info reply, set to 1010 when the server sends 0. While it
	/// is 0, GetSelfInfoToServer requests self info again.
	/// </summary>
	private int m_cardId;
	/// <summary>
	/// Set when the fight reply contains an ACK_FRAME_NEW message.
	/// </summary>
	public bool isHaveNewFram;
	public System.Collections.Generic.Dictionary<int, long> ordframdata;
	/// <summary>
	/// Changed value of the last ACK_KOF_COIN message in the fight reply.
	/// </summary>
	public int KofCoin;
	public UiKofData()
	{
	}
	public void Init()
	{
		m_rewardItems = new System.Collections.Generic.List<Item>();
	}
	/// <summary>
	/// DPos values below 8 are used directly as the reward row id. From 8 on, rows 8 through 14 are
	/// scanned for the first whose inclusive PointBottom..PointTop range contains Top.Score. For
	/// example, DPos 9 with Score 1500 returns the first row in 8–14 whose bounds hold 1500. Top
	/// must be non-null.
	/// </summary>
	private int GetRewardGradeId()
	{
		Net.Data.KofTop top = GetKofData.Top;
		if (top.DPos < 8)
		{
			return top.DPos;
		}
		for (int gradeId = 8; gradeId <= 14; gradeId++)
		{
			KofRewardData grade = Singleton<Table<KofRewardData>>.me.GetById(gradeId);
			if (top.Score >= grade.PointBottom && top.Score <= grade.PointTop)
			{
				return gradeId;
			}
		}
		// A score outside every range falls back to id 0, which the callers then look up as a row.
		return 0;
	}
	/// <summary>
	/// Appends a diamond item and a coin item after whatever the caller already added, so each
	/// reward list ends with diamond then coin.
	/// </summary>
	private void AddCurrencyRewards(int diamond, int coin)
	{
		Item diamondItem = Utils.CreateClientItem(diamond, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, false, 1);
		Utils.AddToArrayList(diamondItem, m_rewardItems, false);
		Item coinItem = Utils.CreateClientItem(coin, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, false, 1);
		Utils.AddToArrayList(coinItem, m_rewardItems, false);
	}
	/// <summary>
	/// Builds the daily list for the current grade: the row's DailyItem with its count, then
	/// diamond and coin. It also stores the row's GradeName in mDposName as a side effect.
	/// </summary>
	public System.Collections.Generic.List<Item> GetTodayRewardData()
	{
		KofRewardData reward = Singleton<Table<KofRewardData>>.me.GetById(GetRewardGradeId());
		mDposName = reward.GradeName;
		m_rewardItems.Clear();
		Item dailyItem = new Item();
		dailyItem.item = Singleton<Table<ItemData>>.me.GetById(reward.DailyItem);
		dailyItem.count = reward.DailyItemCount;
		dailyItem.ShowName = false;
		Utils.AddToArrayList(dailyItem, m_rewardItems, false);
		AddCurrencyRewards(reward.DailyDiamond, reward.DailyCoin);
		return m_rewardItems;
	}
	/// <summary>
	/// Uses m_cardId as the item, with the row's SoulStoneCount as its count. It therefore relies
	/// on OnSelfInfoHandle having set m_cardId.
	/// </summary>
	public System.Collections.Generic.List<Item> GetWeekRewardData()
	{
		KofRewardData reward = Singleton<Table<KofRewardData>>.me.GetById(GetRewardGradeId());
		m_rewardItems.Clear();
		Item cardItem = new Item();
		cardItem.item = Singleton<Table<ItemData>>.me.GetById(m_cardId);
		cardItem.count = reward.SoulStoneCount;
		cardItem.ShowName = false;
		Utils.AddToArrayList(cardItem, m_rewardItems, false);
		AddCurrencyRewards(reward.WeekDiamond, reward.WeekCoin);
		return m_rewardItems;
	}
	/// <summary>
	/// Shortcut to the player's Kof record held by the UserData singleton.
	/// </summary>
	public Net.Data.Kof GetKofData
	{
		get
		{
			return Singleton<UserData>.me.player.Kof;
		}
	}
	/// <summary>
	/// Returns true only when no entry of ReadyCards is 0. An empty array returns true.
	/// </summary>
	private bool IsCanStartMatch()
	{
		foreach (int cardId in GetKofData.ReadyCards)
		{
			if (cardId == 0)
			{
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Requests self info only when Top is missing or the reward card is still unset. Otherwise it
	/// redraws the main panel from cached data.
	/// </summary>
	public void GetSelfInfoToServer()
	{
		if (Singleton<UserData>.me.player.Kof.Top == null || m_cardId == 0)
		{
			SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("kof/self", new Net.MsgCallBackHandler(OnSelfInfoHandle), false, new Net.UrlParam[0]);
		}
		else
		{
			updateView();
		}
	}
	/// <summary>
	/// For each ACK_KOF_SELF_TOP message, records the reward card and takes the server's Top when
	/// one is sent. If neither the server nor the cache has a Top, it builds one with DPos 1, Score
	/// 30 and a zero-filled Bon.Result. It then syncs mPrevDpos, so later comparisons start from
	/// the current DPos. The main panel redraws even if no matching message arrived.
	/// </summary>
	private void OnSelfInfoHandle(System.Collections.Generic.List<Net.MsgData> listData)
	{
		ordframdata = Singleton<UserData>.me.player.Achievements.Frames;
		int selfTopId = System.Convert.ToInt32(Net.MsgId.ACK_KOF_SELF_TOP);
		foreach (Net.MsgData msg in listData)
		{
			if (msg.MsgId != selfTopId)
			{
				continue;
			}
			Net.Data.KofTopMsg topMsg = Net.MsgJson.JsonDeserializeObject<Net.Data.KofTopMsg>(msg.Data);
			if (topMsg.RewardCardId == 0)
			{
				topMsg.RewardCardId = 1010;
			}
			m_cardId = topMsg.RewardCardId;
			Net.Data.Kof kof = Singleton<UserData>.me.player.Kof;
			if (topMsg.Top != null)
			{
				kof.Top = topMsg.Top;
			}
			else if (kof.Top == null)
			{
				kof.Top = new Net.Data.KofTop();
				if (kof.Top.DPos == 0)
				{
					kof.Top.DPos = 1;
					kof.Top.Score = 30;
				}
				if (kof.Top.Bon == null)
				{
					kof.Top.Bon = new Net.Data.Bon();
					// Three slots match the indexes 0 to 2 that MarkNextBonResult writes.
					kof.Top.Bon.Result = new int[3];
				}
			}
			mPrevDpos = kof.Top.DPos;
		}
		updateView();
	}
	private void updateView()
	{
		UI.UIKOFMain mainPanel = UI.PanelManage.me.GetPanel<UI.UIKOFMain>(UI.PanelID.KOFMainPanel);
		mainPanel.UpdateViewByData();
	}
	/// <summary>
	/// If any ready slot holds 0, it opens the card grid panel instead of matching. Otherwise it
	/// sends the first three ReadyCards as id1 to id3, so that array needs at least three entries.
	/// </summary>
	public void MatchStartToServer()
	{
		if (!IsCanStartMatch())
		{
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.GridKofGrid, null, true);
			return;
		}
		int[] readyCards = GetKofData.ReadyCards;
		Net.UrlParam[] urlParams = new Net.UrlParam[]
		{
			Net.UrlParam.GenParams("id1", readyCards[0]),
			Net.UrlParam.GenParams("id2", readyCards[1]),
			Net.UrlParam.GenParams("id3", readyCards[2])
		};
		SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("kof/rand", new Net.MsgCallBackHandler(OnMatchPlayerHandle), false, urlParams);
	}
	/// <summary>
	/// Stores the opponent data from each ACK_KOF_RAND message and opens the matching panel.
	/// </summary>
	private void OnMatchPlayerHandle(System.Collections.Generic.List<Net.MsgData> listData)
	{
		int randId = System.Convert.ToInt32(Net.MsgId.ACK_KOF_RAND);
		foreach (Net.MsgData msg in listData)
		{
			if (msg.MsgId == randId)
			{
				mKofRandData = Net.MsgJson.JsonDeserializeObject<Net.Data.KofRand>(msg.Data);
				Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.KOFMatchingPanel, null, true);
			}
		}
	}
	public void ReadToServer()
	{
		SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("kof/ready", new Net.MsgCallBackHandler(OnReadHandle), false, new Net.UrlParam[0]);
	}
	/// <summary>
	/// Picks the single ACK_KOF_READY message through the Tools helper. If the message is missing,
	/// state and panels stay unchanged. On success the server's TodayTimes overwrites the cached
	/// count before the ready panel opens.
	/// </summary>
	private void OnReadHandle(System.Collections.Generic.List<Net.MsgData> listData)
	{
		Debuger.Log("OnReadHandle:" + listData.Count);
		Net.MsgData readyMsg = Singleton<Net.Data.Tools>.me.GetSingleData(Net.Convert.MsgId2Int(Net.MsgId.ACK_KOF_READY), listData);
		if (readyMsg == null)
		{
			return;
		}
		mKofReadyData = Net.MsgJson.JsonDeserializeObject<Net.Data.KofReady>(readyMsg.Data);
		Singleton<UserData>.me.player.Kof.TodayTimes = mKofReadyData.TodayTimes;
		Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.KOFReadyPanel, null, true);
	}
	public void FightToServer()
	{
		// Starts a KOFGrid battle directly; no request is sent from here.
		Singleton<BattleClient.BattleStartEndData>.me.StartBattle(GridType.KOFGrid);
	}
	/// <summary>
	/// Writes the latest mark (1 or -1) into the next slot of mBonResult, chosen from the counts
	/// already present. For example, [0,0,0] puts it in slot 0, [1,0,0] in slot 1, [1,-1,0] in slot
	/// 2 and [-1,0,0] in slot 1. Two wins, two losses or any other mix writes nothing.
	/// </summary>
	private void MarkNextBonResult(int mark)
	{
		int winCount = 0;
		int loseCount = 0;
		foreach (int result in mBonResult)
		{
			if (result == 1)
			{
				winCount++;
			}
			else if (result == -1)
			{
				loseCount++;
			}
		}
		if (winCount == 0 && loseCount == 0)
		{
			mBonResult[0] = mark;
		}
		else if (winCount == 1 && loseCount == 0)
		{
			mBonResult[1] = mark;
		}
		else if (winCount == 1 && loseCount == 1)
		{
			mBonResult[2] = mark;
		}
		else if (winCount == 0 && loseCount == 1)
		{
			mBonResult[1] = mark;
		}
	}
	/// <summary>
	/// Reads the reply in two passes: first the coin change, then the new-frame flag and the fight
	/// result. For each result it saves the pre-fight DPos and Bon fields and copies the server's
	/// values onto the shared Top. It then hides all panels, marks the saved array and opens the
	/// win or fail panel.
	/// </summary>
	private void OnFightHandle(System.Collections.Generic.List<Net.MsgData> listData)
	{
		int coinId = System.Convert.ToInt32(Net.MsgId.ACK_KOF_COIN);
		foreach (Net.MsgData msg in listData)
		{
			if (msg.MsgId == coinId)
			{
				Net.Data.Coin coin = Net.MsgJson.JsonDeserializeObject<Net.Data.Coin>(msg.Data);
				KofCoin = coin.Changed;
			}
		}
		int frameNewId = System.Convert.ToInt32(Net.MsgId.ACK_FRAME_NEW);
		int resultId = System.Convert.ToInt32(Net.MsgId.ACK_KOF_RESULT);
		foreach (Net.MsgData msg in listData)
		{
			if (msg.MsgId == frameNewId)
			{
				isHaveNewFram = true;
			}
			if (msg.MsgId != resultId)
			{
				continue;
			}
			mKofFightResultData = Net.MsgJson.JsonDeserializeObject<Net.Data.KofFightResult>(msg.Data);
			// These reads must come before the writes below, because Top.DPos and Top.Bon are
			// replaced from the result. GetPromotionOrStayed and IsPromtionOrStayed compare
			// against these saved values.
			mPrevDpos = GetKofData.Top.DPos;
			mBonResult = GetKofData.Top.Bon.Result;
			mBonType = GetKofData.Top.Bon.Type;
			mBonIndex = GetKofData.Top.Bon.Index;
			Net.Data.KofTop top = Singleton<UserData>.me.player.Kof.Top;
			top.Bon = mKofFightResultData.Bon;
			top.DPos = mKofFightResultData.DPos;
			top.Pos = mKofFightResultData.Pos;
			top.CurScore = mKofFightResultData.Changed;
			top.Score = mKofFightResultData.Score;
			top.ComboWinTimes = mKofFightResultData.ComboWinTimes;
			top.ComboLoseTimes = mKofFightResultData.ComboLoseTimes;
			top.PlayTimes = mKofFightResultData.PlayTimes;
			top.WinTimes = mKofFightResultData.WinTimes;
			top.HistoryTopDPos = mKofFightResultData.HistoryTopDPos;
			UI.PanelManage.me.HideAll();
			// Any result type other than succeed or failed leaves every panel hidden with nothing
			// opened.
			switch (m_battleResult.battleResultType)
			{
			case BattleClient.BattleResultType.BattleSucceed:
				MarkNextBonResult(1);
				Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.KOFWinPanel, null, true);
				break;
			case BattleClient.BattleResultType.BattleFailed:
				MarkNextBonResult(-1);
				Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.KOFFailPanel, null, true);
				break;
			}
		}
	}
	/// <summary>
	/// Replaces result's type with the win flag from the server-side PVP result and keeps result in
	/// m_battleResult. It then runs OnFightHandle on the controller's reward messages.
	/// </summary>
	public void OnBattleBreak(BattleClient.BattleResultData result)
	{
		// Runs before the assignment below, so it logs the previous battle's result.
		Debuger.Log("OnBattleBreak:" + m_battleResult);
		BattleClient.PVPBattleResultData serverResult = BattleClient.BattleManageController.Instance.GetPVPServerResultData();
		m_battleResult = result;
		result.battleResultType = serverResult.WinBattle ? BattleClient.BattleResultType.BattleSucceed : BattleClient.BattleResultType.BattleFailed;
		OnFightHandle(BattleClient.BattleManageController.Instance.GetRewardNetData());
	}
	/// <summary>
	/// Shows a refusal tip once BuyTimes reaches the KOF limit for the player's VIP level.
	/// Otherwise it shows a confirm dialog whose text embeds the first NeedMoney entry of the Kof
	/// refresh-cost row. Only the OK callback sends the purchase.
	/// </summary>
	public void BuyCountToServer()
	{
		int maxBuyTimes = DataMgr.DataManager.getVipData().GetByLevel(Singleton<UserData>.me.player.Vip).KOF;
		if (GetKofData.BuyTimes >= maxBuyTimes)
		{
			UI.PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name804), UI.ErrorID.Def);
			return;
		}
		string tip = string.Concat(
			Singleton<StringManager>.me.GetById(StringIndex.Name722),
			Singleton<Table<SystemRefreshCostData>>.me.GetById((int)RefreshCostType.Kof).NeedMoney[0],
			Singleton<StringManager>.me.GetById(StringIndex.Name803));
		UI.PanelManage.me.ShowCommonTips_3(tip, UI.ErrorID.Def, new System.Action(OnOkCallBack), null, true);
	}
	private void OnOkCallBack()
	{
		SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("kof/buy", new Net.MsgCallBackHandler(OnBuyHandle), false, new Net.UrlParam[0]);
	}
	/// <summary>
	/// Clears IsHaveClicked on any reply, even one without a matching message. The server's
	/// TodayTimes then replaces the cached count, and ShowChallageTimes is called on the main
	/// panel.
	/// </summary>
	private void OnBuyHandle(System.Collections.Generic.List<Net.MsgData> listData)
	{
		IsHaveClicked = false;
		int buyTimesId = System.Convert.ToInt32(Net.MsgId.ACK_KOF_BUY_TIMES);
		foreach (Net.MsgData msg in listData)
		{
			if (msg.MsgId == buyTimesId)
			{
				Net.Data.KofBuyTimesmsg buyMsg = Net.MsgJson.JsonDeserializeObject<Net.Data.KofBuyTimesmsg>(msg.Data);
				Singleton<UserData>.me.player.Kof.TodayTimes = buyMsg.TodayTimes;
				UI.UIKOFMain mainPanel = UI.PanelManage.me.GetPanel<UI.UIKOFMain>(UI.PanelID.KOFMainPanel);
				mainPanel.ShowChallageTimes();
			}
		}
	}
	public void GetTopToServer()
	{
		SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("kof/top", new Net.MsgCallBackHandler(OnRankHandle), false, new Net.UrlParam[0]);
	}
	/// <summary>
	/// Clears IsHaveClicked the same way, stores the reply's Top array as the rank list and opens
	/// the rank panel.
	/// </summary>
	private void OnRankHandle(System.Collections.Generic.List<Net.MsgData> listData)
	{
		IsHaveClicked = false;
		int topId = System.Convert.ToInt32(Net.MsgId.ACK_KOF_TOP);
		foreach (Net.MsgData msg in listData)
		{
			if (msg.MsgId == topId)
			{
				mKofRanks = Net.MsgJson.JsonDeserializeObject<Net.Data.KofRankmsg>(msg.Data).Top;
				Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.KOFRankPanel, null, true);
			}
		}
	}
	/// <summary>
	/// If the current DPos is higher than mPrevDpos, it opens the promotion panel with title type
	/// 1; if lower, with type 2; if equal, nothing opens. For example, prev 3 and current 4 gives
	/// type 1. mPrevDpos is then reset, so a repeated call shows nothing.
	/// </summary>
	public void GetPromotionOrStayed()
	{
		int currentDpos = GetKofData.Top.DPos;
		if (mPrevDpos < currentDpos)
		{
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.KOFPromotionPanel, null, true);
			UI.PanelManage.me.GetPanel<UI.UIKOFPromotion>(UI.PanelID.KOFPromotionPanel).InitTitleContent(1);
		}
		if (mPrevDpos > currentDpos)
		{
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.KOFPromotionPanel, null, true);
			UI.PanelManage.me.GetPanel<UI.UIKOFPromotion>(UI.PanelID.KOFPromotionPanel).InitTitleContent(2);
		}
		mPrevDpos = GetKofData.Top.DPos;
	}
	/// <summary>
	/// Acts only when Bon.Index is 0. A Bon.Type of 1 gives tip title 1, -1 gives title 2, and any
	/// other type shows no tip.
	/// </summary>
	public void ShowPromotionOrStayedBeforeTip()
	{
		Net.Data.Bon bon = GetKofData.Top.Bon;
		if (bon.Index != 0)
		{
			return;
		}
		int titleType = 0;
		if (bon.Type == 1)
		{
			titleType = 1;
		}
		else if (bon.Type == -1)
		{
			titleType = 2;
		}
		if (titleType != 0)
		{
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.KOFPromotionBeforePanel, null, true);
			UI.PanelManage.me.GetPanel<UI.UIKOFTips>(UI.PanelID.KOFPromotionBeforePanel).InitTitleContent(titleType);
		}
	}
	/// <summary>
	/// Evaluates the pre-fight values and returns 0 unless mBonType is 1 or -1. With sign 1 for
	/// type 1 and -1 for type -1, two wins return sign and two losses return 2*sign. For example,
	/// type -1 with [1,-1,-1] has one win and two losses, so it returns -2.
	/// </summary>
	public int IsPromtionOrStayed()
	{
		if (mBonType != 1 && mBonType != -1)
		{
			return 0;
		}
		int winCount = 0;
		int loseCount = 0;
		foreach (int result in mBonResult)
		{
			if (result == 1)
			{
				winCount++;
			}
			else if (result == -1)
			{
				loseCount++;
			}
		}
		int sign = mBonType == 1 ? 1 : -1;
		if (winCount == 2)
		{
			return sign;
		}
		if (loseCount == 2)
		{
			return 2 * sign;
		}
		return 0;
	}
}
}
