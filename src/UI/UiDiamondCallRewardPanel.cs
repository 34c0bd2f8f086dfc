/*
 * Shows the diamond-spending reward activity as a scrolling list of CallRewardItem rows, one per
 * table entry of the player's current DiamondRewards round. onShow builds the rows, starts the end
 * countdown and fills them through UpdateList, which sorts the entries and hands entry i to row i.
 * Each row compares the player's spent-diamond count with its target, plus a claimed bit, to
 * choose between a progress bar, a claim button and a claimed button. A claim first registers
 * UpdateList with the shared activity data and then sends the request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using Common ;
using System.Collections;
using Net;

namespace UI
{
	public class UiDiamondCallRewardPanel : PanelBase
	{
		private const PanelID id = PanelID.DiamondCallReward ;
		
		private GameObject rewardItem ;
		private UIGrid mGrid ;
		/// <summary>
		/// Parallel to listdata: CreateList fills both together, and UpdateList indexes listdata by
		/// the row count, so their lengths must match.
		/// </summary>
		private List<CallRewardItem> itemList = new List<CallRewardItem>() ;
		public List<UseDiamondRewardData> listdata = new List<UseDiamondRewardData>();
		private GameObject mScrollView ;
	
		private UILabel cdTime ;
		private int eventId ;
		private int rewardLunCount ; 		//钻石充值活动,第几轮
		private List<UseDiamondRewardData> rechageDataList = new List<UseDiamondRewardData>() ;
		private UiItemTips tips ;
		private UiHeadTips tipscard ;
		
		public override PanelID GetPanelID( )
		{
			return PanelID.DiamondCallReward;
		}
		
		public override string GetResPath( )
		{
			return ("UiDiamondCallReward.prefab");
		}

		protected override void Initimp( List < GameObject > prefabs )
		{
			
			//活动名字
			PanelTools.Find<UILabel>(Root,"Bg /Label").text = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.DiamondRewards].mData.Name;
			//活动描述
			PanelTools.Find<UILabel>(Root,"MiaoShu").text = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.DiamondRewards].mData.Desc;					
			cdTime = PanelTools.Find<UILabel>(Root,"Time");
			
			m_clostBtn = PanelTools.Find(Root,"CloseButton");			
		
			// prefabs[1] is the row template that CreateList clones once per entry.
			rewardItem = prefabs[1];	
			Debuger.Log(rewardItem.name+"~~~~~~");
			
			mGrid = PanelTools.Find<UIGrid>(Root,"ScrollViewBody/ScrollView/Grid");
			
			mScrollView = PanelTools.Find(  Root , "ScrollViewBody/ScrollView" );
			
			
			this.SetVisible(false);
		}
		//设置确认回调
		public void SetCallBack() {		
			DataMgr.DataManager.getNewActivityData().SetCallBack(UpdateList);
		}
				
		protected override void onShow()
		{
			base.onShow();		
			// If the player has no DiamondRewards entry, eventId stays 0 and that id is looked up
			// as is.
			Singleton<UserData>.me.player.Event.EventIds.TryGetValue((int)ActivityType.DiamondRewards,out eventId);
			
			EventData data =	Singleton<Table<EventData>>.me.GetById(eventId);
			rewardLunCount = data.RewardParam;
			CreateList();
			//活动结束时间
			Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
			Game.Ins.UpdateCDTimeDo += UpdateActivityTime;	
			Game.Ins.InvokeRepet();
			Singleton<GameUIManager>.me.SetUIPanelDepth( mScrollView );
			UpdateList();
		}
		
		private void UpdateActivityTime() {
			//活动结束时间
			long endTime = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.DiamondRewards].mData.EndTime[0]*3600 + Singleton<UserData>.me.player.OpenTime - Singleton<ServerTime>.me.serverTime ;	
			if(endTime > 0)			
				cdTime.text = Utils.GetTimeActivity(endTime);			
			else {
				cdTime.text = Utils.GetTimeActivity(endTime);
				// When time is up, the handler removes itself, so the label freezes until the next
				// onShow.
				Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
			}
		}
		
		
		private void CreateList()
		{
			// Destroys the rows of the previous showing first, so rows do not accumulate.
			ClearGameobjects();
			ArrayList arr = Singleton<Table<UseDiamondRewardData>>.me.GetAllData();
			for(int i=0;i<arr.Count;i++)
			{
				// Only entries of the current round are kept.
				if((arr[i] as UseDiamondRewardData).RewardParam == rewardLunCount )
				{
					rechageDataList.Add(arr[i] as UseDiamondRewardData)  ;
				}
			}
			// One cloned row per kept entry; its data is filled later by UpdateList, not here.
			for(int i=0;i<rechageDataList.Count;i++)
			{
				GameObject ob = PanelTools.AddChild(mGrid.gameObject,rewardItem);
				_ObjList.Add(ob);				
				CallRewardItem item = new CallRewardItem();
				item.Init(ob,OnItemPress);
				itemList.Add(item) ;
				listdata.Add(rechageDataList[i]);	
			}			
			// The scroll view and grid are reset after every row is added, so the layout includes
			// all new rows.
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
			Debuger.Log(Singleton<UserData>.me.player.Event.UseDiam.Bit + "~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~____________________");
			// Only the data is reordered; row i receives whichever entry sorts to position i.
			listdata.Sort(Utils.CompareByUseDiam);
			for(int i = 0; i< itemList.Count; i++)
			{
				itemList[i].UpdateRewardData(listdata[i]);
			}
			PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).UpdateSingleRedPoint(ActivityType.DiamondRewards);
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
		/// A press shows the card tip for a single card or the item tip with the held count (0 if
		/// absent); a release hides both.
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
	
	/// <summary>
	/// One list row: five reward slots, a condition label, a progress label and slider, and a
	/// button.
	/// </summary>
	public class CallRewardItem
	{
		
		private UILabel TiaoJian ;
		private UILabel program ;
		private GameObject btn;
		private UIButton btnShow;
		private UILabel btnName;
		public UseDiamondRewardData mData;
		/// <summary>
		/// 1 means target reached and not claimed, 2 means claimed, 3 means target not reached.
		/// </summary>
		private int state;
		private UISlider programSlider ;
		private BagItem[] items = new BagItem[5];
	
		public CallRewardItem()
		{										
		}
		public void Init( GameObject obj ,UIEventListener.BoolDelegate c )
		{
			for(int i=0; i<5; i++)
			{
				items[i] =  PanelTools.Find<BagItem>(obj,"Reward/UiBagItem"+(i+1));
				UIEventListener.Get(items[i].gameObject).onPress = c;
			}
			TiaoJian = PanelTools.Find<UILabel>(obj,"MingCheng");
			program = PanelTools.Find<UILabel>(obj,"JinDu/Shu");
			programSlider = PanelTools.Find<UISlider>(obj,"JinDu");
			btn =PanelTools.Find( obj , "Button");
			btnName = PanelTools.Find<UILabel>(btn,"Label");
			btnShow = btn.GetComponent<UIButton>();
			UIEventListener.Get (btn).onClick = OnBtnClick;
		}
		/// <summary>
		/// Keeps the entry, fills the slots (hiding any whose reward is null) and recomputes the
		/// state, so the row is correct right after binding.
		/// </summary>
		public void UpdateRewardData(UseDiamondRewardData data) {
			
			mData = data;
			
			UpdateShow(0, Utils.RewardItem(data.Reward1));
			UpdateShow(1,  Utils.RewardItem(data.Reward2));
			UpdateShow(2,  Utils.RewardItem(data.Reward3));
			UpdateShow(3,  Utils.RewardItem(data.Reward4));
			UpdateShow(4,  Utils.RewardItem(data.Reward5));
			TiaoJian.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name865),data.NeedDiamond);			
			UpdateState();
		}
		/// <summary>
		/// Below NeedDiamond gives state 3. Otherwise the state is 1, unless Utils.getBitValue
		/// reports the row's RId as set in UseDiam.Bit, which gives state 2.
		/// </summary>
		public void UpdateState(){
			program.text = Singleton<UserData>.me.player.Event.UseDiam.Count + "/"+mData.NeedDiamond;
			if(Singleton<UserData>.me.player.Event.UseDiam.Count >= mData.NeedDiamond)
			{				
				state = 1;
				if(Utils.getBitValue(mData.RId, (int)Singleton<UserData>.me.player.Event.UseDiam.Bit))
				{
					state = 2;
				}
			}else{
				state = 3;
			}
			// Both widgets are hidden first, so only the one matching the state stays visible: the
			// button for states 1 and 2, the slider for state 3.
			programSlider.gameObject.SetActive(false);
			btn.gameObject.SetActive(false);			
			switch(state)
			{
				case 1:
					btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name859);
					btnShow.normalSprite = "Button14";		
					btn.gameObject.SetActive(true);							
					break;
				case 2:
					btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name858);
					btnShow.normalSprite = "ButtonHui";
					btn.gameObject.SetActive(true);					
					break;
				case 3:				
					programSlider.gameObject.SetActive(true);
					// Float division gives the fill fraction; e.g. 300 spent of 1000 needed sets
					// 0.3. This branch runs only while Count is below NeedDiamond, so the value
					// stays under 1.
					programSlider.value = (float)Singleton<UserData>.me.player.Event.UseDiam.Count / (float)mData.NeedDiamond;
					break;
			}
		}
		void UpdateShow( int i, Item itemData ) {			
			if(itemData != null ) {
				items[i].gameObject.SetActive(true);				
				items[i].InitShow(itemData, true, BagItem.BagItemPanelType.Default);
			}else {
				items[i].gameObject.SetActive(false);
			}
		}		
		//领取
		void OnBtnClick( GameObject go )
		{
			// Only state 1 sends a claim, identified by the row's RId as seqid plus its
			// RewardParam; in state 3 the button is hidden.
			switch(state)
			{
				case 1:						
					// SetCallBack runs first, so the shared activity data already holds this
					// panel's UpdateList as its callback by the time the claim request is sent.
					PanelManage.me.GetPanel<UiDiamondCallRewardPanel>(PanelID.DiamondCallReward).SetCallBack();
					HttpMgr.me.SendMsg ("event/usediamond", DataMgr.DataManager.getNewActivityData().MsgBack, 
					false, UrlParam.GenParams("seqid",mData.RId),UrlParam.GenParams("rewardParam",mData.RewardParam));
					break;
				case 2:
					break;
				case 3:
					break;
			}
		}
	}
	
}
