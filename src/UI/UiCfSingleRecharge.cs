/*
 * Shows the single-recharge reward panel. It builds one row per entry of the activity's
 * cfSingleCharge rewards, and each row is a CFSignRechargeItem wrapping a copy of the row prefab.
 * Rows are created on the first show, and later shows only refresh them; UpdateList sorts the
 * reward data and hands it to rows by index. A row's button opens the VIP panel, claims the
 * reward, or does nothing, depending on the status in the player's SingleReward entry for that
 * product. A countdown label tracks the activity's end time.
 */
using System.Collections.Generic;
using Client.Data;
using Common;
using DataMgr;
using Net.Data;
using UI;
using UnityEngine;
using Item = Client.Data.Item;

namespace UI{
	public class UiCfSingleRecharge : PanelBase
	{
	
		private  PanelID Id = PanelID.CFSinglPay;
	
	
		private GameObject rewardItem;
		private UIGrid mGrid;
		private GameObject mScrollView;
		private UILabel cdTime;
	
		private UiItemTips tips;
		private UiHeadTips tipscard;
	
		/// <summary>
		/// itemList and conData run in parallel: after each sort, row i shows conData[i].
		/// </summary>
		private List<CFSignRechargeItem> itemList=new List<CFSignRechargeItem>();
		private List<ConsumGift> conData=new List<ConsumGift>();
		public override string GetResPath()
		{
			return "UiDiamondCallReward";
		}

		public override PanelID GetPanelID()
		{
			return Id;
		}

		protected override void Initimp(List<GameObject> prefabs)
		{
			PanelTools.Find<UILabel>(Root, "Bg /Label").text = DataManager.getNewActivityData().activityIds[(int)ActivityType.CFSingleb].mData.Name;
			PanelTools.Find<UILabel>(Root, "MiaoShu").text = DataManager.getNewActivityData().activityIds[(int)ActivityType.CFSingleb].mData.Desc;
			cdTime = PanelTools.Find<UILabel>(Root, "Time");
			m_clostBtn = PanelTools.Find(Root, "CloseButton");
			// prefabs must hold at least two entries; the second one is the row template.
			Debuger.Log(prefabs.Count + "~~~~" + prefabs[0]);
			rewardItem = prefabs[1];
			mGrid = PanelTools.Find<UIGrid>(Root, "ScrollViewBody/ScrollView/Grid");
			mScrollView = PanelTools.Find(Root, "ScrollViewBody/ScrollView");
			SetVisible(false);
		}

		protected override void onShow()
		{
			base.onShow();
			Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
			Game.Ins.UpdateCDTimeDo += UpdateActivityTime;
			GameUIManager.me.SetUIPanelDepth(mScrollView);
			// Rows are built only while none exist. If cfSingleCharge was null the first time, the
			// next show tries again.
			if (itemList.Count == 0) CreatList();
			else UpdateList();
			Game.Ins.InvokeRepet();
		}

		void CreatList()
		{
			if (DataManager.getNewActivityData().cfSingleCharge!=null)
			{
				foreach (var kv in DataManager.getNewActivityData().cfSingleCharge.Reward)
				{
					GameObject tempObj = PanelTools.AddChild(mGrid.gameObject, rewardItem);
					CFSignRechargeItem _item = new CFSignRechargeItem();
					itemList.Add(_item);
					// Each row binds its five reward slots to OnItemPress for tips.
					_item.Init(tempObj, OnItemPress);
					conData.Add(kv.Value);
				} 
				UpdateList();
				mScrollView.GetComponent<UIScrollView>().ResetPosition();
				mGrid.Reposition();
			}
		}

		void UpdateList()
		{
			// Sorting reorders only the data while rows stay in place, so a row may show a
			// different reward after a refresh.
			conData.Sort(Utils.CompareByCFSinglePay);
			for (int i = 0; i < conData.Count; i++)
			{
                itemList[i].UpdateRewardData(conData[i]);
			}
			mScrollView.GetComponent<UIScrollView>().ResetPosition();
			// Also refreshes the action panel's red point for this activity.
			PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).UpdateSingleRedPoint(ActivityType.CFSingleb);
			mGrid.Reposition();
		}

		private void OnItemPress(GameObject go,bool boolen){
			var itemData = go.GetComponent<BagItem>().ItemData;
			tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
			tipscard = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
			// A press shows a tip, and the release hides both kinds.
			if (boolen){
				// A single card shows the card tip from the card table. Anything else shows the
				// item tip with the amount owned, or 0 when the bag has no entry.
				if (itemData.IsCard && itemData.count==1)
				{
					CardTableData data =Singleton<Table<CardTableData>>.me.GetById(itemData.item.Id);
					tipscard.Display(data, data.Level, go, 120);
					return;
				}
				int count = UserData.me.player.Bag.Item.ContainsKey(itemData.item.Id) ? UserData.me.player.Bag.Item[itemData.item.Id] : 0;
				tips.Display(count, itemData.item, go); 
			}else{
				tips.Hide();
				tipscard.Hide();
			}
		}

		public void SetCallBack()
		{
			// Hands UpdateList to the activity data. OnBtnClick calls this just before sending a
			// claim request whose reply goes to the activity data's MsgBack.
			DataManager.getNewActivityData().SetCallBack(UpdateList);
		}


		private void UpdateActivityTime()
		{
			// Once the end time is reached, this writes the last text and unsubscribes.
			var lastTime = DataManager.getNewActivityData().activityIds[(int)ActivityType.CFSingleb].endTime - ServerTime.me.serverTime;
			if (lastTime > 0)
			{
				cdTime.text = Utils.GetTimeActivity(lastTime);
			}
			else
			{
				cdTime.text = Utils.GetTimeActivity(lastTime);
				Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
			}
		}
	}
	/// <summary>
	/// A plain class, not a component, that holds one row's widgets and the ConsumGift it shows.
	/// </summary>
	public  class CFSignRechargeItem
	{
		private BagItem[] items=new BagItem[5];
		private UILabel TiaoJian;
		private UILabel program;
		private GameObject btn;
		private UIButton btnState;
		private UILabel  btnName;
		public UILabel times;
		private  int state;
		private ConsumGift mData;

		public  void Init(GameObject obj,UIEventListener.BoolDelegate c)
		{
			// Sets up five reward slots, Reward/UiBagItem1 to Reward/UiBagItem5.
			for (int i = 0; i < 5; i++)
			{
				items[i] = PanelTools.Find<BagItem>(obj, "Reward/UiBagItem" + (i + 1));
				UIEventListener.Get(items[i].gameObject).onPress = c;
			}
			TiaoJian =PanelTools.Find<UILabel>(obj, "MingCheng");
			program = PanelTools.Find<UILabel>(obj, "JinDu/Shu");
			btn =PanelTools.Find(obj, "Button");
			btnName = PanelTools.Find<UILabel>(btn, "Label");
			times = PanelTools.Find<UILabel>(obj, "Time");
			btnState = btn.GetComponent<UIButton>();
			times.gameObject.SetActive(true);
			UIEventListener.Get(btn).onClick = OnBtnClick;
		}
        
		public void UpdateRewardData(ConsumGift  data)
		{
			mData = data;
			// All slots are hidden first so a shorter reward list leaves no stale slots.
			// data.Reward can fill at most the five slots.
			for (int i = 0; i < 5; i++)
			{
				items[i].gameObject.SetActive(false);
			}
			for (int i = 0; i < data.Reward.Length; i++)
			{
				// A reward that Utils.RewardItem turns into null leaves its slot hidden.
				UpdateShow(i,Utils.RewardItem(data.Reward[i]));
			}
			var product =Singleton<Table<ProductData>>.me.GetById(mData.Id);
			// The condition text uses the price of the product with the same id.
			TiaoJian.text = string.Format(StringManager.me.GetById(StringIndex.Name1402), product.Price);
			UpdateState();
		}

		private void UpdateShow(int i, Item itemData)
		{
			if (itemData!=null)
			{
				items[i].gameObject.SetActive(true);
				items[i].InitShow(itemData,true);
			}
			else
			{
				items[i].gameObject.SetActive(false);
			}
		}

		public void UpdateState(){
			var singleRewards = UserData.me.player.Event.SingleReward;
			// state falls back to 0 (not yet bought) when there is no entry for this product.
			state = 0;
			if (singleRewards!=null && singleRewards.ContainsKey(mData.Id))
			{
				state = singleRewards[mData.Id].Status;
			}
			// State 0 opens recharge, 1 allows a claim, and 2 shows the grey button. Any other
			// value still sets state but keeps the previous label and sprite.
			switch (state)
			{
				case 0:
					btnName.text = StringManager.me.GetById(StringIndex.Name1403);
					btnState.normalSprite = "Button13";
					break;
				case 1:
					btnName.text = StringManager.me.GetById(StringIndex.Name859);
					btnState.normalSprite = "Button14";
					break;
				case 2:
					btnName.text = StringManager.me.GetById(StringIndex.Name858);
					btnState.normalSprite = "ButtonHui";
					break;
			}
			btn.gameObject.SetActive(true);
			int count = 0;
			if (singleRewards!=null && singleRewards.ContainsKey(mData.Id))
			{
				count = singleRewards[mData.Id].Count;
			}
			// Progress shows the entry's Count over the gift's Count, for example 1/3. With no
			// entry it shows 0.
			times.text = StringManager.me.GetById(StringIndex.Name1404) + count + "/" + mData.Count;
		}
	
		private void OnBtnClick(GameObject go)
		{
			// Acts on the state from the last UpdateState.
			switch (state)
			{
				case 0:
					// This flag marks the VIP panel as opened from this activity.
					DataManager.getNewActivityData().isFromSinglePay = true;
					PanelManage.me.GetPanel<UiVip>(PanelID.VipPanel).SetisInDetails(true);
					Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VipPanel);
					break;
				case 1:
					// Registers UpdateList first, then sends the claim for this row's product id.
					PanelManage.me.GetPanel<UiCfSingleRecharge>(PanelID.CFSinglPay).SetCallBack();
					SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("event/openCnfSingleReCharge",
						DataManager.getNewActivityData().MsgBack, false, new Net.UrlParam[]
                        {
                            Net.UrlParam.GenParams("productId",mData.Id)
                        }
					);
					break;
				case 2:
					break;
			}

		}
	}
}
