/*
 * Runs the sign-in panel, which has two tabs: a monthly daily check-in grid and a high sign-in
 * list. It also holds a cumulative reward strip with three rewards and a claim button. Initimp
 * finds the widgets once; onShow asks the server for the month's day list when it is missing or
 * belongs to another month, and UpdateSignView builds the cells from it. RefreshSignItemUi then
 * marks signed days and gives the next day its effect and claim click. Daily and cumulative claims
 * both end in OnRewardFinish, which collects the granted rewards into shared mail data and opens
 * the mail reward panel, while every SetUIPanelDepth call here is preceded by a bump of the
 * inherited mDepthCount.
 */
using System;
using System.Collections.Generic;
using Client.Data;
using Common;
using DataMgr;
using Net;
using Net.Data;
using UnityEngine;

namespace UI
{
	public class UISign : PanelBase
	{
		private const PanelID id = PanelID.SignPanel;
		/// <summary>
		/// Day cell prefab; each instance carries a SignItem component that UpdateSignView fills
		/// from one SignDayData.
		/// </summary>
		private GameObject pSignChild;

		private GameObject pGridParent;

		private GameObject pScrollView;

		private GameObject m_gHaveSign;

		private GameObject m_gSignBtn;

		/// <summary>
		/// Day entries for one month; the first entry's Mon is what onShow compares with the
		/// current month to decide whether to refetch.
		/// </summary>
		public List<SignDayData> m_SignList;

		/// <summary>
		/// Rows for the high sign tab; an empty list makes the tab request it again, and a null
		/// click on the tab handler resets it to empty.
		/// </summary>
		public List<BestSignInfo> m_BestSignInfoList;

		private UILabel ciShu;

		private GameObject objClose;

		/// <summary>
		/// Pooled effect object shown on the claimable day; it exists only while today is unsigned,
		/// and onHide or a signed refresh returns it to the pool.
		/// </summary>
		private GameObject texiao;

		/// <summary>
		/// Texture that RefreshSignItemUi parents under the claimable cell, so it moves between
		/// cells as days are signed.
		/// </summary>
		private UITexture texture;

		private GameObject dailySignBtn;

		private GameObject HighSignBtn;

		private GameObject HighSignPanel;

		private GameObject DailySignPanel;

		private GameObject highSignGrid;

		private GameObject signHighObject;

		private UIScrollView totalRewardView;

		private UIScrollView highRewardView;

		private UILabel totalSignTime;

		private GameObject _bagItem;

		/// <summary>
		/// Parallel to _topList: entry i of each describes the same cumulative reward slot.
		/// </summary>
		private List<TotalItem> _totalitemList = new List<TotalItem>();

		public List<GameObject> _topList = new List<GameObject>();

		/// <summary>
		/// One data object per high sign row, in the same order as _gameList and
		/// m_BestSignInfoList.
		/// </summary>
		public List<HighSignItem> _highSignItemList = new List<HighSignItem>();

		public List<HighSignItem> _highSighData = new List<HighSignItem>();

		public List<GameObject> _gameList = new List<GameObject>();

		public GameObject toatlRewardPanel;

		private GameObject dailySelect;

		private GameObject highSelect;

		private GameObject dailyRedPoint;

		private GameObject highRedPoint;

		/// <summary>
		/// Day cells in grid order; cell i stands for day i + 1.
		/// </summary>
		private List<SignItem> pSignItemList = new List<SignItem>();

		/// <summary>
		/// One-based position of the current day cell, also sent as the day parameter of the
		/// check-in request.
		/// </summary>
		private int currentindex;

		public override string GetResPath()
		{
			return "UISign.prefab";
		}

		public override PanelID GetPanelID()
		{
			return PanelID.SignPanel;
		}

		protected override void Initimp(List<GameObject> prefabs)
		{
			// Index 0 of prefabs is not read here: 1 is the day cell, 2 the high sign row and 3
			// the bag item handed to each row.
			pSignChild = prefabs[1];
			signHighObject = prefabs[2];
			_bagItem = prefabs[3];
			objClose = PanelTools.FindChild(base.Root, "CloseButton");
			m_clostBtn = PanelTools.Find(base.Root, "CloseButton/CloseButton");
			pGridParent = PanelTools.Find(base.Root, "ScrollViewBody/ScrollView/Grid");
			pScrollView = PanelTools.Find(base.Root, "ScrollViewBody/ScrollView");
			m_gHaveSign = PanelTools.FindChild(base.Root, "YiLingQu");
			m_gSignBtn = PanelTools.FindChild(base.Root, "Button");
			ciShu = PanelTools.Find<UILabel>(base.Root, "CiShu");
			texture = PanelTools.Find<UITexture>(base.Root, "Texture");
			dailySignBtn = PanelTools.Find(base.Root, "Class/QianDao");
			HighSignBtn = PanelTools.Find(base.Root, "Class/HaoHuanQianDao");
			DailySignPanel = PanelTools.Find(base.Root, "ScrollViewBody");
			HighSignPanel = PanelTools.Find(base.Root, "HaoHuanQianDao");
			totalRewardView = PanelTools.Find<UIScrollView>(base.Root, "LeiJiQianDao/Scroll View");
			highRewardView = PanelTools.Find<UIScrollView>(HighSignPanel, "Scroll View");
			highSignGrid = PanelTools.Find(highRewardView.gameObject, "Grid");
			// Both tabs share one handler, which tells them apart by the clicked object's name.
			UIEventListener.Get(dailySignBtn).onClick = OnSlecetSignHandle;
			UIEventListener.Get(HighSignBtn).onClick = OnSlecetSignHandle;
			toatlRewardPanel = PanelTools.Find(base.Root, "LeiJiQianDao/TotalRewardPanel");
			dailySelect = PanelTools.Find(base.Root, "Class/QianDao/Select");
			highSelect = PanelTools.Find(base.Root, "Class/HaoHuanQianDao/Select");
			UIEventListener.Get(toatlRewardPanel).onClick = OnGetTotalReward;
			// The claim button stays hidden until UpdateCanGetState finds enough sign-ins.
			toatlRewardPanel.SetActive(false);
			totalSignTime = PanelTools.Find<UILabel>(base.Root, "LeiJiQianDao/BiaoTi/CiShu");
			dailyRedPoint = PanelTools.Find(dailySignBtn, "RedPoint");
			highRedPoint = PanelTools.Find(HighSignBtn, "RedPoint");
			SetVisible(false);
		}

		protected override void OnCloseBtnClick(GameObject go)
		{
			base.OnCloseBtnClick(go);
			PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).Close();
		}

		protected override void onShow()
		{
			base.onShow();
			mDepthCount++;
			Singleton<GameUIManager>.me.SetUIPanelDepth(totalRewardView.gameObject);
			mDepthCount++;
			Singleton<GameUIManager>.me.SetUIPanelDepth(pScrollView.gameObject);
			dailySelect.SetActive(true);
			highSelect.SetActive(false);
			// Server time is moved back 10800 seconds (three hours) before the month is read, so a
			// moment in a month's first three hours still counts as the previous month.
			DateTime t = Utils.GetTime((Singleton<ServerTime>.me.serverTime - 10800).ToString());
			int month = t.Month;
			// Refetches when no list was ever loaded or its month is stale; otherwise the existing
			// cells are kept and only their states refreshed.
			if (m_SignList == null || m_SignList[0].Mon != month)
			{
				SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("event/opencheckin", OnSignDetailsHandle);
			}
			else if (pSignItemList == null)
			{
				UpdateSignView();
			}
			else
			{
				RefreshSignItemUi();
			}
			// The three cumulative slots are built on the first show only; later shows refresh
			// their data.
			if (_topList == null || _topList.Count == 0)
			{
				CreatTotalList();
			}
			else
			{
				UpdateTopListData();
			}
			UpdateUi();
		}

		public void UpdateRedPoint()
		{
			// A clear bit 0 in MonthCheckIn means today is unsigned, the same test
			// RefreshSignItemUi uses to make a cell claimable.
			dailyRedPoint.SetActive((1u & Singleton<UserData>.me.player.Event.MonthCheckIn) == 0);
			highRedPoint.SetActive(DataManager.getNewActivityData().CheckHighSign());
			PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).UpdateSingleRedPoint(ActivityType.DailyCheck);
		}

		private void CreatTotalList()
		{
			for (int i = 0; i < 3; i++)
			{
				// Slots are found by the fixed names Item1, Item2 and Item3 inside the scroll
				// view's grid.
				GameObject gameObject = PanelTools.Find(totalRewardView.gameObject, "Grid/Item" + (i + 1));
				TotalItem totalItem = new TotalItem();
				totalItem.InitData(gameObject);
				_topList.Add(gameObject);
				_totalitemList.Add(totalItem);
			}
			UpdateTopListData();
		}

		public void UpdateTopListData()
		{
			int totalId = Singleton<UserData>.me.player.Event.TotalCheckIn.TotalId;
			TotalSignData totalSignData = Singleton<Table<TotalSignData>>.me.GetById(totalId);
			// Label reads "(TotalCount/DrawCount)", for example "(5/7)" after five sign-ins toward
			// a seven-sign-in reward.
			totalSignTime.text = "(" + Singleton<UserData>.me.player.Event.TotalCheckIn.TotalCount + "/" + Singleton<UserData>.me.player.Event.TotalCheckIn.DrawCount + ")";
			Client.Data.Item[] rewardItems = new Client.Data.Item[3]
			{
				Utils.RewardItem(totalSignData.Reward1),
				Utils.RewardItem(totalSignData.Reward2),
				Utils.RewardItem(totalSignData.Reward3)
			};
			// _totalitemList holds the three entries made by CreatTotalList, one for each slot of
			// rewardItems.
			for (int i = 0; i < _totalitemList.Count; i++)
			{
				_totalitemList[i].UpdateUI(rewardItems[i], 0);
			}
			UpdateCanGetState();
			UpdateRedPoint();
		}

		public void UpdateCanGetState()
		{
			mDepthCount++;
			Singleton<GameUIManager>.me.SetUIPanelDepth(toatlRewardPanel);
			// The button shows once the count reaches the target: 7/7 shows it, 6/7 hides it.
			if (Singleton<UserData>.me.player.Event.TotalCheckIn.TotalCount >= Singleton<UserData>.me.player.Event.TotalCheckIn.DrawCount)
			{
				toatlRewardPanel.SetActive(true);
			}
			else
			{
				toatlRewardPanel.SetActive(false);
			}
		}

		private void OnGetTotalReward(GameObject go)
		{
			// The request is asynchronous, so the refresh below uses the player data already held;
			// OnRewardFinish runs when the reply arrives.
			SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("event/getTotalCheckin", OnRewardFinish);
			UpdateTopListData();
		}

		public void OnSlecetSignHandle(GameObject go)
		{
			// A null argument forces a reload: the cached rows are dropped and OnOpenHighSignInfo
			// rebuilds them from the reply.
			if (go == null)
			{
				m_BestSignInfoList = new List<BestSignInfo>();
				SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("event/getBestCheckinInfo", OnOpenHighSignInfo);
				return;
			}
			// Only the object named QianDao selects the daily tab; any other name selects the high
			// sign tab.
			if (go.name == "QianDao")
			{
				DailySignPanel.SetActive(true);
				HighSignPanel.SetActive(false);
				dailySelect.SetActive(true);
				highSelect.SetActive(false);
				RefreshSignItemUi();
				mDepthCount++;
				Singleton<GameUIManager>.me.SetUIPanelDepth(pScrollView.gameObject);
				DataManager.getNewActivityData().signType = SignType.dailySign;
			}
			else
			{
				DailySignPanel.SetActive(false);
				HighSignPanel.SetActive(true);
				dailySelect.SetActive(false);
				highSelect.SetActive(true);
				mDepthCount++;
				Singleton<GameUIManager>.me.SetUIPanelDepth(highRewardView.gameObject);
				DataManager.getNewActivityData().signType = SignType.highSign;
				// Info is fetched on the first visit only; later visits redraw the rows already
				// built.
				if (m_BestSignInfoList == null || m_BestSignInfoList.Count < 1)
				{
					SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("event/getBestCheckinInfo", OnOpenHighSignInfo);
				}
				else
				{
					UpdateHighSignList();
				}
			}
		}

		private void OnOpenHighSignInfo(List<MsgData> jsonList)
		{
			for (int i = 0; i < jsonList.Count; i++)
			{
				// Only the high sign info ack is read, and a null CheckInfo leaves the list and
				// rows as they were.
				if (jsonList[i].MsgId == Convert.ToInt32(MsgId.ACK_EVENT_BEST_CHECKIN_INFO))
				{
					BestSignMsg bestSignMsg = MsgJson.JsonDeserializeObject<BestSignMsg>(jsonList[i].Data);
					if (bestSignMsg.CheckInfo != null)
					{
						m_BestSignInfoList = new List<BestSignInfo>(bestSignMsg.CheckInfo);
						CreatBestSignView();
					}
				}
			}
		}

		public void ClearGobjs()
		{
			for (int i = 0; i < _gameList.Count; i++)
			{
				// DestroyImmediate removes old rows at once, so the grid repositions only the rows
				// built next.
				UnityEngine.Object.DestroyImmediate(_gameList[i]);
			}
			_gameList.Clear();
			// Both lists are cleared together so row i and data i keep matching.
			_highSighData.Clear();
		}

		private void CreatBestSignView()
		{
			ClearGobjs();
			if (m_BestSignInfoList != null && m_BestSignInfoList.Count > 0)
			{
				for (int i = 0; i < m_BestSignInfoList.Count; i++)
				{
					GameObject gameObject = PanelTools.AddChild(highSignGrid, signHighObject);
					HighSignItem highSignItem = new HighSignItem();
					_gameList.Add(gameObject);
					_highSighData.Add(highSignItem);
					// Each row gets the press handler for tips plus callbacks to redraw the list
					// and to set the depth counter.
					highSignItem.Init(gameObject, _bagItem, i + 3, OnSignItemPressHandle, UpdateHighSignList, UpdateIndex);
				}
				UpdateHighSignList();
				highSignGrid.GetComponent<UIGrid>().repositionNow = true;
			}
		}

		public void UpdateIndex(int index)
		{
			// Overwrites the shared depth counter instead of incrementing it, so the next bump
			// continues from the row's value.
			mDepthCount = index;
		}

		public void UpdateHighSignList()
		{
			if (m_BestSignInfoList != null && m_BestSignInfoList.Count > 0)
			{
				Debuger.Log(Singleton<UserData>.me.player.Event.BestCheckIn.Count);
				for (int i = 0; i < m_BestSignInfoList.Count; i++)
				{
					// Row i pairs with info i and with BestCheckIn entry i + 1, so the first row
					// reads entry 1; CreatBestSignView made one data object per info.
					_highSighData[i].UpdateUI(m_BestSignInfoList[i], Singleton<UserData>.me.player.Event.BestCheckIn[i + 1], highRewardView.GetComponent<UIPanel>().depth, i);
				}
				UpdateRedPoint();
			}
		}

		private void OnSignDetailsHandle(List<MsgData> jsonList)
		{
			for (int i = 0; i < jsonList.Count; i++)
			{
				if (jsonList[i].MsgId == Convert.ToInt32(MsgId.ACK_EVENT_CHECKIN_INFO))
				{
					SignDayMsg signDayMsg = MsgJson.JsonDeserializeObject<SignDayMsg>(jsonList[i].Data);
					if (signDayMsg.CheckInfo != null)
					{
						m_SignList = new List<SignDayData>(signDayMsg.CheckInfo);
						UpdateSignView();
					}
				}
			}
		}

		private void updateSignHignView()
		{
		}

		private void UpdateUi()
		{
		}

		private void UpdateSignView()
		{
			// RefreshSignItemUi may have parented the texture under a day cell, and moving it out
			// first keeps it from being destroyed with the cells.
			texture.transform.parent = pScrollView.transform;
			for (int j = 0; j < pSignItemList.Count; j++)
			{
				UnityEngine.Object.DestroyImmediate(pSignItemList[j].gameObject);
			}
			pSignItemList.Clear();
			// Building stops at the first entry whose Mon is 0: with 31 entries of which the first
			// 30 have a month, 30 cells are built.
			for (int i = 0; i < m_SignList.Count && m_SignList[i].Mon != 0; i++)
			{
				GameObject gameObject = PanelTools.AddChild(pGridParent, pSignChild);
				SignItem component = gameObject.GetComponent<SignItem>();
				component.UpdateItemUi(m_SignList[i]);
				pSignItemList.Add(component);
				// Pressing a cell shows a tip for its reward; releasing it hides the tip.
				UIEventListener.Get(gameObject).onPress = OnSignItemPressHandle;
			}
			pGridParent.GetComponent<UIGrid>().repositionNow = true;
			RefreshSignItemUi();
		}

		protected override void onHide()
		{
			base.onHide();
			if (texiao != null)
			{
				// The effect goes back to the pool, and the null below makes the next refresh
				// create a new one.
				Singleton<ResourcesPoolMgr>.me.SeawayProcessInstantiateObjectDead(texiao, "UIPrefab/UiEquip2/");
			}
			// Resets to the daily tab so the next opening starts there.
			DailySignPanel.SetActive(true);
			HighSignPanel.SetActive(false);
			texiao = null;
		}

		private void RefreshSignItemUi()
		{
			// currentindex starts at 1 when today is unsigned and gains 1 per signed day; with 5
			// days signed and today unsigned it reaches 6, making the sixth cell claimable.
			currentindex = 0;
			if ((1u & Singleton<UserData>.me.player.Event.MonthCheckIn) == 0)
			{
				currentindex++;
			}
			for (int i = 0; i < pSignItemList.Count; i++)
			{
				// getDaysForSign is called with the one-based day number; a nonzero result counts
				// the day as signed.
				if (DataManager.getMainActivityData().getDaysForSign(i + 1) != 0)
				{
					currentindex++;
					pSignItemList[i].RefreshUi(true);
				}
				else
				{
					pSignItemList[i].RefreshUi(false);
				}
			}
			// An index of 0 or above the item count is logged and the rest of the refresh is
			// skipped, since the list access that follows would fail.
			if (currentindex < 1 || currentindex > pSignItemList.Count)
			{
				Debug.LogError("Error UISign.RefreshSignItemUi:currentindex(" + currentindex + "),pSignItemList(" + pSignItemList.Count + ")");
				return;
			}
			if ((1u & Singleton<UserData>.me.player.Event.MonthCheckIn) == 0)
			{
				if (texiao == null)
				{
					texiao = Singleton<ResourcesPoolMgr>.me.InstantiateSeaObjectFromPathName("UIPrefab/UiEquip2/", "3DModel");
				}
				texture.gameObject.SetActive(true);
				// The texture is placed on the claimable cell at a fixed local offset, and the
				// effect object draws into it.
				texture.transform.parent = pSignItemList[currentindex - 1].gameObject.transform;
				texture.transform.localPosition = new Vector3(-1.6f, 10f, 0f);
				texiao.GetComponent<UiCapacityModel>().SetTexture(texture);
				// Only this cell gets a click handler, and clicking it sends the check-in for day
				// currentindex.
				UIEventListener.Get(pSignItemList[currentindex - 1].gameObject).onClick = OnRewardHandle;
				// The label shows currentindex - 1, the number of signed days, because the
				// unsigned day was counted in.
				ciShu.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name901), currentindex - 1);
			}
			else
			{
				if (texiao != null)
				{
					Singleton<ResourcesPoolMgr>.me.SeawayProcessInstantiateObjectDead(texiao, "UIPrefab/UiEquip2/");
				}
				texiao = null;
				texture.gameObject.SetActive(false);
				// After a claim the index does not move: 6 signed days with today's bit set still
				// give 6, so the same cell loses its handler.
				UIEventListener.Get(pSignItemList[currentindex - 1].gameObject).onClick = null;
				ciShu.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name901), currentindex);
			}
			// Scroll position is reset after the cells change state.
			pScrollView.GetComponent<UIScrollView>().ResetPosition();
		}

		private void OnSignItemPressHandle(GameObject go, bool state)
		{
			UiItemTips panel = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
			UiHeadTips panel2 = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
			if (state)
			{
				SignDayData signDayData = go.GetComponent<SignItem>().m_data;
				Client.Data.Item itemDataById = Singleton<UiBagData>.me.GetItemDataById(signDayData.ItemId);
				// Bag count is 0 when the item is not held; only type 1 uses it.
				int num = ((itemDataById == null) ? 0 : itemDataById.count);
				switch (signDayData.Type)
				{
				// Types 1 and 3 read a table row by ItemId, types 2 and 4 show Count, and any
				// other type shows no tip.
				case 1:
				{
					ItemData tableItemData = Singleton<Table<ItemData>>.me.GetById(signDayData.ItemId);
					panel.Display(num, tableItemData, go, -60);
					break;
				}
				case 2:
				{
					// No table row is used here, so an ItemData is filled in place with a
					// localized name and a fixed icon.
					ItemData itemData = new ItemData();
					itemData.Name = Singleton<StringManager>.me.GetById(StringIndex.Name173);
					itemData.NeedLevel = 0;
					itemData.Desc = string.Empty;
					itemData.SellCoin = 0;
					itemData.Icon = "ZuanShi01";
					itemData.ItemType = 10000;
					itemData.Quality = 1;
					panel.Display(signDayData.Count, itemData, go, -60);
					break;
				}
				case 3:
				{
					CardTableData cardData = Singleton<Table<CardTableData>>.me.GetById(signDayData.ItemId);
					// Cards use the head tips panel with the card's level and a positive offset,
					// unlike the item tips.
					panel2.Display(cardData, cardData.Level, go, 120);
					break;
				}
				case 4:
				{
					ItemData itemData2 = new ItemData();
					itemData2.Name = Singleton<StringManager>.me.GetById(StringIndex.Name174);
					itemData2.NeedLevel = 0;
					itemData2.Desc = string.Empty;
					itemData2.SellCoin = 0;
					itemData2.Icon = "JinBi01";
					itemData2.ItemType = 10000;
					itemData2.Quality = 1;
					panel.Display(signDayData.Count, itemData2, go, -60);
					break;
				}
				}
			}
			else
			{
				panel.Hide();
				panel2.Hide();
			}
		}

		private void OnRewardHandle(GameObject go)
		{
			// Sends the one-based day that RefreshSignItemUi last made claimable.
			SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("event/checkin", OnRewardFinish, false, UrlParam.GenParams("day", currentindex));
		}

		public void OnRewardFinish(List<MsgData> allData)
		{
			// Shared reply handler for the daily check-in and the cumulative claim, both of which
			// refresh the day cells first.
			RefreshSignItemUi();
			PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).UpdateSingleRedPoint(ActivityType.DailyCheck);
			// The shared mail item and card lists are emptied so the reward panel lists only what
			// this reply grants.
			DataManager.getMailData().mItemList.Clear();
			DataManager.getCallRewardData().mCardList.Clear();
			for (int i = 0; i < allData.Count; i++)
			{
				int msgId = allData[i].MsgId;
				if (msgId == Convert.ToInt32(MsgId.ACK_CARNIVAL))
				{
					Net.Data.CarnivalMsg carnivalMsg = MsgJson.JsonDeserializeObject<Net.Data.CarnivalMsg>(allData[i].Data);
					// Carnival and star prize acks update player state without adding a displayed
					// reward.
					Singleton<UserData>.me.player.Event.Carnivals = carnivalMsg.Carnivals;
				}
				else if (msgId == Convert.ToInt32(MsgId.ACK_ITEM))
				{
					Net.Data.Item item = MsgJson.JsonDeserializeObject<Net.Data.Item>(allData[i].Data);
					Utils.AddToArrayList(new Client.Data.Item
					{
						count = item.Changed,
						ShowName = true,
						item = Singleton<Table<ItemData>>.me.GetById(item.Id)
					}, DataManager.getMailData().mItemList);
				}
				else if (msgId == Convert.ToInt32(MsgId.ACK_COIN))
				{
					Net.Data.BaseNetData coinData = MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(allData[i].Data);
					Client.Data.Item coinItem = Utils.CreateClientItem(coinData.Changed, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, true);
					Utils.AddToArrayList(coinItem, DataManager.getMailData().mItemList);
				}
				else if (msgId == Convert.ToInt32(MsgId.ACK_DIAMOND))
				{
					Net.Data.BaseNetData diamondData = MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(allData[i].Data);
					// Diamond, gem coin and gem token gains are listed only when Changed is above
					// 0, while coin, vigour and experience are listed whatever their value.
					if (diamondData.Changed > 0)
					{
						Client.Data.Item diamondItem = Utils.CreateClientItem(diamondData.Changed, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true);
						Utils.AddToArrayList(diamondItem, DataManager.getMailData().mItemList);
					}
				}
				else if (msgId == Convert.ToInt32(MsgId.ACK_VIGOUR))
				{
					Net.Data.VigourChange vigourChange = MsgJson.JsonDeserializeObject<Net.Data.VigourChange>(allData[i].Data);
					Client.Data.Item vigourItem = Utils.CreateClientItem(vigourChange.Changed, 100010, Singleton<StringManager>.me.GetById(StringIndex.Name582), "TiLi01", 10000, true);
					Utils.AddToArrayList(vigourItem, DataManager.getMailData().mItemList);
				}
				else if (msgId == Convert.ToInt32(MsgId.ACK_LEVEL_AND_EXP))
				{
					Net.Data.CardLevelAndExp cardLevelAndExp = MsgJson.JsonDeserializeObject<Net.Data.CardLevelAndExp>(allData[i].Data);
					Client.Data.Item expItem = Utils.CreateClientItem(cardLevelAndExp.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001", 10000, true);
					Utils.AddToArrayList(expItem, DataManager.getMailData().mItemList);
				}
				else if (msgId == Convert.ToInt32(MsgId.ACK_TEAM_LEVEL))
				{
					Net.Data.CardLevelAndExp teamLevelAndExp = MsgJson.JsonDeserializeObject<Net.Data.CardLevelAndExp>(allData[i].Data);
					Client.Data.Item teamExpItem = Utils.CreateClientItem(teamLevelAndExp.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001", 10000, true);
					Utils.AddToArrayList(teamExpItem, DataManager.getMailData().mItemList);
				}
				else if (msgId == Convert.ToInt32(MsgId.ACK_GEMCOIN))
				{
					Net.Data.BaseNetData gemCoinData = MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(allData[i].Data);
					if (gemCoinData.Changed > 0)
					{
						Client.Data.Item gemCoinItem = Utils.CreateClientItem(gemCoinData.Changed, 100101, Singleton<StringManager>.me.GetById(StringIndex.Name1506), "ZhanBu20", 10101, true);
						Utils.AddToArrayList(gemCoinItem, DataManager.getMailData().mItemList);
					}
				}
				else if (msgId == Convert.ToInt32(MsgId.ACK_GEMTOKEN))
				{
					Net.Data.BaseNetData gemTokenData = MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(allData[i].Data);
					if (gemTokenData.Changed > 0)
					{
						Client.Data.Item gemTokenItem = Utils.CreateClientItem(gemTokenData.Changed, 100102, Singleton<StringManager>.me.GetById(StringIndex.Name1551), "21", 10101, true);
						Utils.AddToArrayList(gemTokenItem, DataManager.getMailData().mItemList);
					}
				}
				else if (msgId == Convert.ToInt32(MsgId.ACK_NEW_CARD))
				{
					NewCard newCard = MsgJson.JsonDeserializeObject<NewCard>(allData[i].Data);
					// A new card is added to the crusade data and also listed for the reward
					// panel.
					DataManager.getCrusadeData().AddCarditem(newCard, true);
					DataManager.getCallRewardData().mCardList.Add(newCard);
				}
				else if (msgId == Convert.ToInt32(MsgId.ACK_STAR_PRIZE))
				{
					InstanceStarMsg instanceStarMsg = MsgJson.JsonDeserializeObject<InstanceStarMsg>(allData[i].Data);
					Singleton<UserData>.me.player.Instance.StarPrize[instanceStarMsg.Id] = instanceStarMsg.Value;
				}
				else if (msgId == Convert.ToInt32(MsgId.ACK_NEW_EQUIP))
				{
					NewEquip newEquip = MsgJson.JsonDeserializeObject<NewEquip>(allData[i].Data);
					// Equipment is listed with count 1 and its item row looked up by EquipId.
					Utils.AddToArrayList(new Client.Data.Equip
					{
						equip = newEquip.Equip,
						item = Singleton<Table<ItemData>>.me.GetById(newEquip.Equip.EquipId),
						count = 1,
						ShowName = true
					}, DataManager.getMailData().mItemList);
				}
			}
			SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound);
			// The reward panel is cleared and refilled from the lists built above before it is
			// switched in.
			UIMailReward panel = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
			UpdateRedPoint();
			panel.ClearUI();
			panel.UpdateUIList();
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel);
		}

		private void onBackFun(ActionObject aobj)
		{
			// Clears the back callback on the acquire-talk panel; the ActionObject argument is not
			// read.
			PanelManage.me.GetPanel<UiAccquireTalk>(PanelID.AccquireTalkPanel).m_actionBackFun = null;
		}
	}
}
