/*
 * Shows the daily recharge activity, which has two fixed reward sections, Task1 and Task2, each
 * driven by a DailyPayItem. On show the panel picks the table rows for the player's current round
 * and binds Type 1 rows to the first section and every other type to the second. It then starts
 * the end-of-activity countdown and asks the server for fresh progress; the reply refreshes both
 * sections. From the player's DailyReward counters and bit mask, DailyPayItem works out whether
 * its reward is not yet reached, claimable or already claimed. Its button either claims the reward
 * or jumps to the VIP panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using Common;
using Net;

namespace UI
{
		
	public class UiDailyPayPanel : PanelBase
	{
		private const PanelID id = PanelID.DailyPayPanel;
		private UILabel cdTime ;
		
		private UILabel daoJiShi ;
		
		private int eventId ;
		
		private int rewardLunCount ;
		
		
		/// <summary>
		/// Both sections are created once with the panel and reused; CreatItemREwardList rebinds
		/// them on every show.
		/// </summary>
		private DailyPayItem oneDayPay = new DailyPayItem();
		private DailyPayItem fiveDayPay = new DailyPayItem();
		
		private UiItemTips tips;
		private UiHeadTips tipscard;
		
		/// <summary>
		/// Rows of the current round only; refilled on each show.
		/// </summary>
		private List<DailyPayRewardData> rechageDataList = new List<DailyPayRewardData>() ;
		
		public override PanelID GetPanelID( )
		{
			return PanelID.DailyPayPanel;
		}
		
		public override string GetResPath( )
		{
			return "";
		}

		protected override void Initimp( List < GameObject > prefabs )
		{			
			//活动描述
			PanelTools.Find<UILabel>(Root,"MiaoShu").text = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.DailyPay].mData.Desc;
			//活动名字
			PanelTools.Find<UILabel>(Root,"Bg /Label").text = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.DailyPay].mData.Name;
			m_clostBtn = PanelTools.Find(Root,"CloseButton");	
			
			cdTime = PanelTools.Find<UILabel>(Root,"Time");

			// The countdown label inside the Task1 section, hidden until UpdateActivityTime first
			// has a positive time to show.
			daoJiShi = PanelTools.Find<UILabel>(PanelTools.Find(Root,"Task1"),"DaoJiShi");				
		
			
			
			this.SetVisible( false );
			daoJiShi.gameObject.SetActive(false);
		}
		protected override void onShow()
		{
			base.onShow();
			
			Singleton<UserData>.me.player.Event.EventIds.TryGetValue((int)ActivityType.DailyPay,out eventId);			
			EventData data =	Singleton<Table<EventData>>.me.GetById(eventId);
			rewardLunCount = data.RewardParam;
			
			CreatItemREwardList();
			Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
			Game.Ins.UpdateCDTimeDo += UpdateActivityTime;
			Game.Ins.InvokeRepet();
						
			// The reply goes to the List<MsgData> overload of UpdateUi, which refreshes both
			// sections and the red point on the action panel.
			HttpMgr.me.SendMsg("event/dailychargeupdate",UpdateUi, false) ;
			
			
		}
		private void UpdateUi( List < MsgData > data ){				
				oneDayPay.UpdateState();
				fiveDayPay.UpdateState();
				PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).UpdateSingleRedPoint(ActivityType.DailyPay);
		}		
		//set确认领取时，更新ui
		public void SetCallBack() {			
			// DailyPayItem calls this just before it sends a claim, so the shared activity data
			// holds the parameterless UpdateUi as its callback when that request goes out.
			DataMgr.DataManager.getNewActivityData().SetCallBack(UpdateUi);
		}	
		/// <summary>
		/// Does the same work as the overload above. That one matches the HTTP reply signature;
		/// this one matches the activity data callback.
		/// </summary>
		private void UpdateUi(){				
				oneDayPay.UpdateState();
				fiveDayPay.UpdateState();
				PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).UpdateSingleRedPoint(ActivityType.DailyPay);
		}
		private void UpdateActivityTime() {
			//活动结束时间
			long endTime = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.DailyPay].mData.EndTime[0]*3600 + Singleton<UserData>.me.player.OpenTime - Singleton<ServerTime>.me.serverTime ;	
			if(endTime > 0 )			
				cdTime.text = Utils.GetTimeActivity(endTime);			
			else {
				cdTime.text = Utils.GetTimeActivity(endTime);
				// Once time is up, the handler unsubscribes itself and the label keeps its last
				// value.
				Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
			}
			//下个充值周期开始时间
			if(!oneDayPay.IsChongZhi)
			{
				daoJiShi.text=string.Empty;				
			}else{
				long timeCha = (DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.DailyPay].mData.EndTime[0])*3600 +Singleton<UserData>.me.player.OpenTime - Singleton<ServerTime>.me.serverTime;//相差的时间
				Debuger.Log(Singleton<UserData>.me.player.Event.DailyReward.RetTime);
				// Keeps only the part below a full 24*3600 cycle; e.g. 90000 remaining gives 3600.
				// When the remainder is 0 or negative, which C# % yields for a negative left side,
				// the else branch formats 0.
				timeCha = timeCha % (3600*24);
				if(timeCha>0)
				{
					if(!daoJiShi.gameObject.activeSelf)
					{
						daoJiShi.gameObject.SetActive(true);
					}
				    
				    daoJiShi.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name879),Utils.GetTimeDiffFormatString(timeCha));
					
				}else{
					daoJiShi.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name879),Utils.GetTimeDiffFormatString(0));
				}
			}
			
		}
		protected override void OnCloseBtnClick( GameObject go ) {			
			base.OnCloseBtnClick(go);
			PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).Close();
		}
		/// <summary>
		/// Used by DailyPayItem before it switches to the VIP panel: resets through
		/// Game.Ins.RestPanel, hides this panel and closes the action panel.
		/// </summary>
		public void ClosePanel(){
			Game.Ins.RestPanel();
			this.SetVisible(false);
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
		private void CreatItemREwardList()
		{
			ClearGameobjects();
			ArrayList arr = Singleton<Table<DailyPayRewardData>>.me.GetAllData();
			
			for(int i=0;i<arr.Count;i++)
			{
				if((arr[i] as DailyPayRewardData).RewardParam == rewardLunCount )
				{
					rechageDataList.Add(arr[i] as DailyPayRewardData)  ;
				}
			}
			
			for(int i=0;i<rechageDataList.Count;i++)
			{
				DailyPayRewardData data = rechageDataList[i];
				// A Type 1 row fills Task1 and any other type fills Task2. With several rows of
				// one type, the last in table order wins, since each call rebinds the same
				// section.
				if(data.Type==1)
				{
					// Init runs on every show, but it assigns onPress and onClick rather than
					// adding to them, so handlers do not stack.
					oneDayPay.Init(PanelTools.Find(Root,"Task1"),OnItemPress);
					oneDayPay.UpdateRewardData(data);
				}else{
					fiveDayPay.Init(PanelTools.Find(Root,"Task2"),OnItemPress);
					fiveDayPay.UpdateRewardData(data);
				}
					
			}
		}
		/// <summary>
		/// Only the data list is cleared; the two sections are fixed parts of the panel and are not
		/// destroyed.
		/// </summary>
		public void ClearGameobjects() {
			
			rechageDataList.Clear();
		}
		/// <summary>
		/// Same tip logic as the other reward panels: a press shows the card tip for a single card
		/// or the item tip with the held count, and a release hides both.
		/// </summary>
		private void OnItemPress(GameObject go, bool boolen)
		{
			Item data = go.GetComponent<BagItem>().ItemData;
			tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
			tipscard = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
			if(boolen) {
				if( data.IsCard && data.count == 1 ){	
					CardTableData cardData = Singleton < Table<CardTableData> >.me.GetById( data.item.Id );
					tipscard.Display (cardData, cardData.Level, go, 120);
				}else{
					int num =  Singleton<UserData>.me.player.Bag.Item.ContainsKey(data.item.Id)?Singleton<UserData>.me.player.Bag.Item[data.item.Id]:0;
					tips.Display(num, data.item, go, 0, 40, false);
				}				
			}
			
			else{
				tips.Hide();
				tipscard.Hide();
			}
		}
	}
	
	
	
	/// <summary>
	/// One reward section: five reward slots, a condition label, a progress label and a button
	/// whose look and action follow state.
	/// </summary>
	public class DailyPayItem
	{
		
		private UILabel TiaoJian ;
		private UILabel program ;
		private GameObject btn;
		/// <summary>
		/// 1 means target reached and not claimed, 2 means claimed, 3 means target not reached.
		/// </summary>
		private int state;
		private DailyPayRewardData m_data ;
		private BagItem[] items = new BagItem[5];
		
		private UILabel btnName ;
		private UIButton btnState ;
		/// <summary>
		/// UpdateState sets this for Type 1 once the count reaches the target; the panel reads it
		/// to decide whether to show the next-cycle countdown.
		/// </summary>
		public bool IsChongZhi = false ;
		
		public DailyPayItem()
		{
							
		}
		public void Init( GameObject obj ,UIEventListener.BoolDelegate c )
		{
			for(int i=0; i<5; i++)
			{
				items[i] =  PanelTools.Find<BagItem>(obj,"ScrollViewBody/Scroll View/Grid/UiBagItem"+(i+1));
				UIEventListener.Get(items[i].gameObject).onPress = c;
			}
			TiaoJian = PanelTools.Find<UILabel>(obj,"MingCheng");
			program = PanelTools.Find<UILabel>(obj,"JinDu");
			btn = PanelTools.Find( obj , "Button");
			btnName = PanelTools.Find<UILabel>(btn,"Label") ;
			UIEventListener.Get (btn).onClick = OnBtnClick;
			btnState = btn.GetComponent<UIButton>() ;
	
		}
		/// <summary>
		/// Must run after UpdateRewardData, since it reads m_data. Type 1 compares
		/// DailyReward.Count with Value and checks bit 1 of Bit; Type 2 compares Num with Value and
		/// checks bit 2. E.g. Count 60, Value 50 and Bit 3 give state 2; with Bit 2 instead, the
		/// result is state 1.
		/// </summary>
		public void UpdateState(){
			 IsChongZhi = false ;			
			if(m_data.Type==1)
			{
				program.text = Singleton<UserData>.me.player.Event.DailyReward.Count + "/"+ m_data.Value;
				if(Singleton<UserData>.me.player.Event.DailyReward.Count >= m_data.Value)
				{
					IsChongZhi = true ;
					state = 1;
					if((1 & Singleton<UserData>.me.player.Event.DailyReward.Bit)==1)
					{
						state = 2;
					}
						
				}else{
					state = 3;
				}
				
			}			
			if(m_data.Type==2)
			{
				program.text = Singleton<UserData>.me.player.Event.DailyReward.Num+"/5";
				if(Singleton<UserData>.me.player.Event.DailyReward.Num >= m_data.Value)
				{
					state = 1;
					Debuger.Log(Singleton<UserData>.me.player.Event.DailyReward.Bit);
					if((2 & Singleton<UserData>.me.player.Event.DailyReward.Bit)==2)
					{
						state = 2;
					}
						
				}else{
					state = 3;
				}
				
			}
			// If m_data.Type is neither 1 nor 2, state keeps its previous value and the button is
			// drawn from that.
			switch(state)
			{
				case 1:
					btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name859);
					btnState.normalSprite = "Button14";		
					break;
				case 2:
					btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name858);
					btnState.normalSprite = "ButtonHui";			
					break;
				case 3:				
					btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name271);
					btnState.normalSprite = "Button14";
				break;
			}
		}	
		/// <summary>
		/// Each of the five reward fields fills one slot, and a slot whose Utils.RewardItem result
		/// is null is hidden. Type 1 and other types use different condition strings, each
		/// formatted with Value.
		/// </summary>
		public void UpdateRewardData(DailyPayRewardData data) {
			
			m_data = data ;
			UpdateShow(0, Utils.RewardItem(data.Reward1));
			UpdateShow(1,  Utils.RewardItem(data.Reward2));
			UpdateShow(2,  Utils.RewardItem(data.Reward3));
			UpdateShow(3,  Utils.RewardItem(data.Reward4));
			UpdateShow(4,  Utils.RewardItem(data.Reward5));
			
			if(data.Type == 1)
			//累计充值金额
			{
				TiaoJian.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name869),data.Value);			
			}
			else
			{
				TiaoJian.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name870),data.Value);				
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
			// Only state 1 sends a claim, carrying the section's Type and RewardParam. State 2
			// does nothing; state 3 closes the activity panels and opens the VIP panel.
			switch(state)
			{
				case 1:						
					PanelManage.me.GetPanel<UiDailyPayPanel>(PanelID.DailyPayPanel).SetCallBack();
					HttpMgr.me.SendMsg ("event/dailycharge", DataMgr.DataManager.getNewActivityData().MsgBack, false,
							UrlParam.GenParams("daytype",m_data.Type),UrlParam.GenParams("rewardParam",m_data.RewardParam)
							);
					break;
				case 2:
					break;
				case 3:
					PanelManage.me.GetPanel<UiDailyPayPanel>(PanelID.DailyPayPanel).ClosePanel();
					// Passes false only when the clicked object's name contains Vip.
					PanelManage.me.GetPanel<UiVip>(PanelID.VipPanel).SetisInDetails(go.name.Contains("Vip")?false:true);	
					Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel,PanelID.VipPanel);	
					break;
			}
		}
	}
}
