/*
 * Shows the coin-spending reward activity as a scrolling list. On show it reads the player's
 * current round for the CoinRewards event, builds one CoinCallRewardItem row per table entry of
 * that round, and starts a countdown to the activity's end. Rows and their data sit in two
 * parallel lists, itemList and listdata, which CreateList fills together and UpdateList pairs by
 * index after sorting. SetCallBack hands UpdateList to the shared activity data so the rows can be
 * refreshed from outside this panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using Common ;
using System.Collections;
namespace UI
{
	public class UiCoinCallReward : PanelBase
	{
		private const PanelID id = PanelID.CoinCallReward ;
		
		private GameObject rewardItem ;
		private UIGrid mGrid ;

		private GameObject mScrollView ;
	
		private UILabel cdTime ;
		private int eventId ;
		private int rewardLunCount ; 		//內幣充值活动,第几轮
		/// <summary>
		/// Row views in creation order; UpdateList pairs index i here with listdata[i].
		/// </summary>
		private List<CoinCallRewardItem> itemList = new List<CoinCallRewardItem>() ;		
		private UiItemTips tips ;
		private UiHeadTips tipscard ;
		
		/// <summary>
		/// Holds the same entries as rechageDataList, but UpdateList re-sorts it each time it runs.
		/// </summary>
		private List<UseCoinRewardData> listdata = new List<UseCoinRewardData>();

		private List<UseCoinRewardData> rechageDataList = new List<UseCoinRewardData>() ;
		
		public override PanelID GetPanelID( )
		{
			return PanelID.CoinCallReward;
		}
		
		
		public override string GetResPath( )
		{
			return ("UiDiamondCallReward.prefab");
		}

		protected override void Initimp( List < GameObject > prefabs )
		{
			
			//活动名字
			PanelTools.Find<UILabel>(Root,"Bg /Label").text = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.CoinRewards].mData.Name;
			//活动描述
			PanelTools.Find<UILabel>(Root,"MiaoShu").text = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.CoinRewards].mData.Desc;					
			cdTime = PanelTools.Find<UILabel>(Root,"Time");
			m_clostBtn = PanelTools.Find(Root,"CloseButton");			

			// prefabs[1] is the row template that CreateList clones once per reward entry.
			rewardItem = prefabs[1];			
			mGrid = PanelTools.Find<UIGrid>(Root,"ScrollViewBody/ScrollView/Grid");
			mScrollView = PanelTools.Find(Root , "ScrollViewBody/ScrollView");		
			this.SetVisible( false );
		}
		//设置确认回调
		public void SetCallBack() {		
			DataMgr.DataManager.getNewActivityData().SetCallBack(UpdateList);
		}
				
		protected override void onShow()
		{
			base.onShow();
			// If the player has no CoinRewards entry, TryGetValue leaves eventId at 0 and that id
			// is looked up as is.
			Singleton<UserData>.me.player.Event.EventIds.TryGetValue((int)ActivityType.CoinRewards,out eventId);			
			EventData data =	Singleton<Table<EventData>>.me.GetById(eventId);
			rewardLunCount = data.RewardParam;
			CreateList();
			// Removing before adding keeps the tick handler registered only once, even when the
			// panel is shown repeatedly.
			Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
			Game.Ins.UpdateCDTimeDo += UpdateActivityTime;
			Game.Ins.InvokeRepet();
			Singleton<GameUIManager>.me.SetUIPanelDepth( mScrollView );
			UpdateList();
		}
		private void UpdateActivityTime() {
			//活动结束时间
			long endTime = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.CoinRewards].mData.EndTime[0]*3600 + Singleton<UserData>.me.player.OpenTime - Singleton<ServerTime>.me.serverTime ;	
			if(endTime > 0)			
				cdTime.text = Utils.GetTimeActivity(endTime);			
			else {
				cdTime.text = Utils.GetTimeActivity(endTime);
				Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
			}
		}
		
		
		private void CreateList()
		{
			// Destroys the rows from a previous showing first, so rows do not pile up across
			// shows.
			ClearGameobjects();
			ArrayList arr = Singleton<Table<UseCoinRewardData>>.me.GetAllData();
			for(int i=0;i<arr.Count;i++)
			{
				// Only entries whose RewardParam equals the current round are kept.
				if((arr[i] as UseCoinRewardData).RewardParam == rewardLunCount )
				{
					rechageDataList.Add(arr[i] as UseCoinRewardData)  ;
				}
			}
			
			for(int i=0;i<rechageDataList.Count;i++)
			{
				GameObject ob = PanelTools.AddChild(mGrid.gameObject,rewardItem);					
				CoinCallRewardItem item = new CoinCallRewardItem();				
				_ObjList.Add(ob);
				item.Init(ob,OnItemPress);				
				itemList.Add(item) ;	
				listdata.Add(rechageDataList[i]);	
			}
			
			mScrollView.GetComponent<UIScrollView>().ResetPosition();
			mGrid.Reposition();
		}
		private List<GameObject> _ObjList = new List<GameObject>() ;
		public void ClearGameobjects() {
			for(int i =0; i < _ObjList.Count; i++ ) {
				UnityEngine.GameObject.DestroyImmediate(_ObjList[i]);
			}
			itemList.Clear() ;
			_ObjList.Clear();
			listdata.Clear();
			rechageDataList.Clear();
		}
		
		private void UpdateList()
		{			
			// Sorting with Utils.CompareByUseCoin reorders only the data. Row views keep their
			// place, so row i simply receives whichever entry sorts to position i.
			listdata.Sort(Utils.CompareByUseCoin);			
			for(int i = 0; i< listdata.Count; i++)
			{
				itemList[i].UpdateRewardData(listdata[i]);
			}
			PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).UpdateSingleRedPoint(ActivityType.CoinRewards);
		}
		protected override void OnCloseBtnClick( GameObject go ) {
			base.OnCloseBtnClick(go);
			PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).Close();
		}
		protected override void onHide()
		{
			base.onHide();
			Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
			
			if(tips != null)
			{
				tips.Hide();
			}
			if(tipscard != null)
			{
				tipscard.Hide();
			}
		}
		
		/// <summary>
		/// A press shows a tip for the pressed reward and a release hides both tip panels. A card
		/// with count 1 gets the card tip; anything else gets the item tip with the quantity the
		/// player holds, or 0 when the bag has no entry for that id. Both tip panels are kept in
		/// fields so onHide can close them.
		/// </summary>
		void OnItemPress(GameObject go, bool boolen)
		{
			Item data = go.GetComponent<BagItem>().ItemData;
			tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
			tipscard = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
			if(boolen)
			{
				if( data.IsCard && data.count == 1 ){	
					CardTableData cardData = Singleton < Table<CardTableData> >.me.GetById( data.item.Id );
					tipscard.Display (cardData, cardData.Level, go, 120);
				}else{
					int num =  Singleton<UserData>.me.player.Bag.Item.ContainsKey(data.item.Id)?Singleton<UserData>.me.player.Bag.Item[data.item.Id]:0;
					tips.Display(num, data.item, go, 0, 40,false);
				}				
			}
			else
			{
				tips.Hide();
				tipscard.Hide();
			}
		}
	}
}
