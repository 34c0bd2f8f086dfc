/*
 * Drives one reward row of the daily recharge activity. UpdateRewardData stores a ConsumGift and a
 * day type, then shows up to five reward icons and the condition text. UpdateState compares the
 * player's CnfDailyRecharge progress with the gift's target and picks a button state. OnBtnClick
 * acts on that stored state, either sending a claim request or leaving for the VIP panel.
 * UpdateRewardData does not call UpdateState, so the caller must call it afterwards, since
 * UpdateState reads m_data and type.
 */
using Client;
using Client.Data;
using DataMgr;
using Net;
using Net.Data;
using UnityEngine;

namespace UI
{
	public class CFDailyPayItem
	{
		//活动名称
		UILabel TiaoJian;

		//进度
		UILabel program;

		//领取按钮
		GameObject btn;

		//item

		BagItem[] items = new BagItem[5];

		//按钮状态
		int state;

		ConsumGift m_data;

		UILabel btnName;

		UIButton btnState;

		/// <summary>
		/// Only UpdateState sets this to true, and only for day type 1 when the recharge count
		/// reaches the target. Type 2 leaves it false.
		/// </summary>
		public bool IsChongZhi = false;

		/// <summary>
		/// Day type 1 reads CnfDailyRecharge.Count and bit value 1 of Bit; type 2 reads Num and bit
		/// value 2. The claim request also sends it as daytype.
		/// </summary>
		private int type = 1;

		private UILabel m_label;

		//初始化
		public void Init(GameObject obj, UIEventListener.BoolDelegate c)
		{
			for (int i = 0; i < items.Length; i++)
			{
				items[i] = PanelTools.Find<BagItem>(obj, "ScrollViewBody/Scroll View/Grid/UiBagItem" + (i + 1));
				// Every reward icon forwards press and release to the owning panel's handler c.
				UIEventListener.Get(items[i].gameObject).onPress = c;
			}

			TiaoJian = PanelTools.Find<UILabel>(obj, "MingCheng");
			program = PanelTools.Find<UILabel>(obj, "JinDu");
			btn = PanelTools.Find(obj, "Button");

			btnName = PanelTools.Find<UILabel>(btn, "Label");
			UIEventListener.Get(btn).onClick = OnBtnClick;
			btnState = btn.GetComponent<UIButton>();
			m_label = PanelTools.Find<UILabel>(obj,"Bg/Label");
	
		}
		//更新状态

		public void UpdateState()
		{

			// Reset on each call so that a row now below target, or switched to type 2, does not
			// keep an old true.
			IsChongZhi = false;
			if (type == 1)
			{
				program.text = Singleton<UserData>.me.player.Event.CnfDailyRecharge.Count + "/" + m_data.Count;
				// Example: Count 3 with target 5 shows "3/5" and gives state 3. Count 5 gives
				// state 1, or state 2 if Bit has its lowest bit set, as Bit 3 does.
				if (Singleton<UserData>.me.player.Event.CnfDailyRecharge.Count >= m_data.Count)
				{
					IsChongZhi = true;
					state = 1;
					if((Singleton<UserData>.me.player.Event.CnfDailyRecharge.Bit & 1)==1)
					{
						state = 2;
					}
				}
				else
				{
					state = 3;
				}

			}
			if (type ==2)
			{
				program.text = Singleton<UserData>.me.player.Event.CnfDailyRecharge.Num + "/" + m_data.Count;
				if (Singleton<UserData>.me.player.Event.CnfDailyRecharge.Num >= m_data.Count)
				{
					
					state = 1;
					Debuger.Log(Singleton<UserData>.me.player.Event.CnfDailyRecharge.Bit);
					// Type 2 tests the second bit: Bit 2 or 3 marks the reward claimed, Bit 1 does
					// not.
					if ((Singleton<UserData>.me.player.Event.CnfDailyRecharge.Bit & 2) == 2)
					{
						state = 2;
						
					}
				}
				else
				{
					state = 3;
				}
			}
			
			// State 1 is claimable, 2 is already claimed (grey sprite) and 3 is target not
			// reached. A type other than 1 or 2 leaves both state and button as they were.
			switch (state)
			{
				case 1://可领取
					{
						btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name859);
						btnState.normalSprite = "Button14";
					}
					break;
				case 2://已领取
					{
						btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name858);
						btnState.normalSprite = "ButtonHui";
						
					}
					break;
				case 3://未达成
					{
						btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name271);
						btnState.normalSprite = "Button14";
					}
					break;
			}
		
		}

		//更新数据

		public void UpdateRewardData(ConsumGift data,int type)
		{
			this.type = type;
			m_data = data;
			for (int i = 0; i < 5; i++)
			{
				items[i].gameObject.SetActive(false);
			}
			// Every slot was hidden above, so only the first Reward.Length slots are shown again,
			// and only those for which RewardItem gives an item.
			for (int i = 0; i < data.Reward.Length; i++)
			{
				UpdateShow(i, Utils.RewardItem(data.Reward[i]));
			}

			// Only type 2 also fills the Bg/Label text; type 1 leaves whatever it held.
			if (type == 1)
			{
				TiaoJian.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name869), data.Count);
			}
			else
			{
				TiaoJian.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name870), data.Count);
				m_label.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name992),data.Count);
			}
		}

		/// <summary>
		/// Shows slot i with the item, or hides it when RewardItem returned null.
		/// </summary>
		private void UpdateShow(int i, Client.Data.Item itemData)
		{
			if (itemData != null)
			{
				items[i].gameObject.SetActive(true);
				items[i].InitShow(itemData, true, BagItem.BagItemPanelType.Default);
			}
			else
			{
				items[i].gameObject.SetActive(false);
			}
		}

		private void OnBtnClick(GameObject go)
		{
			switch(state)
			{
				case 1://领取
					{

						// The panel's refresh callback is registered before the request goes out,
						// so the reply to this claim can refresh the list.
						PanelManage.me.GetPanel<UiCfDailyPayPanel>(PanelID.CfDailyPayPanel).SetCallBack();
						SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("event/cfgdailyrecharge", DataMgr.DataManager.getNewActivityData().MsgBack, false, UrlParam.GenParams("daytype", type));
					}
					break;
				// Clicks on an already claimed row are ignored.
				case 2:
					{
					}
					break;
                case 3:
                    {
						PanelManage.me.GetPanel<UiCfDailyPayPanel>(PanelID.CfDailyPayPanel).ClosePanel();
						// Passes true unless the clicked object's name contains "Vip", then
						// switches to the VIP panel alone.
						PanelManage.me.GetPanel<UiVip>(PanelID.VipPanel).SetisInDetails(!go.name.Contains("Vip"));
						Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VipPanel, null, true);
                    }
					break;
			}
		}
	}
}
