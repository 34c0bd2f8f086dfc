/*
 * Builds and drives one row of a sign-in reward list. Init finds the row's widgets under a given
 * root, clones three copies of an item prefab into its Grid, and hooks a press handler on each
 * copy and a click handler on the button. UpdateUI fills the row from a BestSignInfo: it sets the
 * price text, the three reward icons and the button look for the given state. The stored state
 * then decides what the button click does, so Init must run before UpdateUI, and UpdateUI before
 * any click.
 */
using System;
using Net;
using Net.Data;
using DataMgr;
using UnityEngine;

namespace UI
{
	public class HighSignItem
	{

		public GameObject changeBtn;
		public UISprite btnSprite;
		public UILabel btnLable;
		public UILabel singleChargeDes;
		public BoxCollider btnCollider;
		private BestSignInfo _Data;
		public GameObject _grid;
		/// <summary>
		/// Three slots; UpdateUI writes Reward1, Reward2 and Reward3 into indices 0, 1 and 2.
		/// </summary>
		public BagItem[] items = new BagItem[3];
		/// <summary>
		/// ac is kept as CallBack and runs after the state-1 request is sent; payIndex is kept for
		/// the state-0 click.
		/// </summary>
		public void Init(GameObject go,GameObject item,int payIndex,UIEventListener.BoolDelegate c,Action ac,Action<int> ac2)
		{
			_grid = PanelTools.Find(go,"Grid");
			for(int i = 0;i<3;i++)
			{
				GameObject tempGo = PanelTools.AddChild(_grid,item);
				// x = 100 * i, so the slots sit at 0, 100 and 200 along the grid.
				tempGo.transform.localPosition = new Vector3((float)100*i,0,0);
				items[i] = tempGo.GetComponent<BagItem>();
			 	// The handler receives the pressed object and reads its BagItem, so one method
			 	// serves all three slots.
			 	UIEventListener.Get(items[i].gameObject).onPress = onTipsPressHandle;
			}
			changeBtn = PanelTools.Find(go,"Button");
			btnSprite = PanelTools.Find<UISprite>(changeBtn,"Background");
			btnLable = PanelTools.Find<UILabel>(changeBtn,"Reward");
			singleChargeDes = PanelTools.Find<UILabel>(go,"MingCheng");
			btnCollider = changeBtn.GetComponent<BoxCollider>(); 
			this.payIndex = payIndex;
			this.CallBack = ac;
			this.callback2 = ac2;
			UIEventListener.Get(changeBtn).onClick = OnChangeHadle;
		}

		public void UpdateUI(BestSignInfo mData,int state ,int depth,int index)
		{
			this._Data = mData;
			this.state = state;
			float price = 0;
			// The index picks the price shown: 0 gives 0.99, 1 gives 4.99, 2 gives 9.99, and any
			// other index leaves 0, which is formatted into string Name1405.
			switch(index)
			{
			case 0:
				price =0.99f;
				break;
			case 1:
				price =4.99f;
				break;
			case 2:
				price =9.99f;
				break;
			}
			singleChargeDes.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1405),price);

			items[0].InitShow(Utils.RewardItem(mData.Reward1),true,BagItem.BagItemPanelType.Default);
			items[1].InitShow(Utils.RewardItem(mData.Reward2),true,BagItem.BagItemPanelType.Default);
			items[2].InitShow(Utils.RewardItem(mData.Reward3),true,BagItem.BagItemPanelType.Default);
			// UpdateState only changes the button's look. The click handler reads the state field
			// assigned above.
			UpdateState(state);
		}

		private void onTipsPressHandle(GameObject go , bool b)
			
		{
			BagItem bagitem = go.GetComponent<BagItem>();
			// Only a card with a count of exactly 1 gets the card head tip; non-cards and stacks
			// of cards get the item tip.
			if(bagitem.ItemData.IsCard && bagitem.ItemData.count == 1)
			{
				UiHeadTips uiHeadTips = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
				if(b)
				{

					// Level is set to 1 on the returned row before it is passed, so the tip shows
					// the card at level 1.
					CardTableData cardTable = Singleton<Table<CardTableData>>.me.GetById(bagitem.ItemData.item.Id);
					cardTable.Level = 1;
					uiHeadTips.Display(cardTable,cardTable.Level,go,120);
				}
				else
				{
					uiHeadTips.Hide();
				}
			}
			else
			{
				UiItemTips uiItemTips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
				if(b)
				{
					// This is how many the player already holds in the bag, 0 when the id is
					// absent, not the reward amount.
					int count = Client.Data.UserData.me.player.Bag.Item.ContainsKey(bagitem.ItemData.item.Id)? Client.Data.UserData.me.player.Bag.Item[bagitem.ItemData.item.Id] : 0;
					uiItemTips.Display(count, bagitem.ItemData.item.Name, bagitem.ItemData.item.NeedLevel, bagitem.ItemData.item.Desc,bagitem.ItemData.item.SellCoin,bagitem.ItemData.item.Icon,bagitem.ItemData.item.ItemType, go,bagitem.ItemData.item.Quality,0,40);
					uiItemTips.Display(count,bagitem.ItemData.item,go,0,40,false);
				}
				else
				{
					uiItemTips.Hide();
				}
			}
		}

		/// <summary>
		/// States 0 and 1 keep the button clickable with different labels; state 2 greys the sprite
		/// and disables the collider so clicks stop reaching OnChangeHadle. Other values leave the
		/// button as it was.
		/// </summary>
		private void UpdateState(int state)
		{
			switch(state)
			{
			case 0:
				btnSprite.spriteName = "Button14";
                btnLable.text = Singleton<StringManager>.me.GetById(StringIndex.Name1403);
				btnCollider.enabled = true;
				break;
			case 1:
				btnSprite.spriteName = "Button14";
                btnLable.text = Singleton<StringManager>.me.GetById(StringIndex.Name859);
				btnCollider.enabled = true;
				break;
			case 2:
				btnSprite.spriteName = "ButtonHui";
                btnLable.text = Singleton<StringManager>.me.GetById(StringIndex.Name858);
				btnCollider.enabled = false;
				break;

			}
		}

		private Action CallBack;
		private Action<int> callback2;
		private int payIndex;
		private int state;
		private void OnChangeHadle(GameObject go)
		{

			if(state == 0)
			{
				// The payment origin and payIndex are written into the VIP data before the sign
				// list refresh and the panel switch.
				DataManager.getVipData().payFrom = PayFropPanel.SignPanel;
				DataManager.getVipData().payTypeFromSign = payIndex;
				PanelManage.me.GetPanel<UISign>(PanelID.SignPanel).UpdateHighSignList();
				DataManager.getVipData().isFromSign = true;
				PanelManage.me.GetPanel<UiVip>(PanelID.VipPanel).SetisInDetails(true);
				Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel,PanelID.VipPanel,null,true);

			}
			else if(state == 1)
			{
				// CallBack runs right after SendMsg returns; the response itself goes to the
				// activity data's MsgBack.
				HttpMgr.me.SendMsg("event/openBestCheckin",DataManager.getNewActivityData().MsgBack,false,UrlParam.GenParams("rewardGroup",_Data.RewardGroup));
				CallBack();
			}

		}
	}
}
