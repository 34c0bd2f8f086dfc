/*
 * Drives one row of the CfDiamondUse reward list, reading progress and claimed bits from
 * CnfUseDiamond. UpdateRewardData binds a ConsumGift, shows the reward icons and condition text,
 * and calls UpdateState. UpdateState sets the state field that OnBtnClick later reads. Claimable
 * rows send a claim carrying the gift Id. Rows below target close the panel and call OnShowCall on
 * the main panel.
 */
using Client;
using Client.Data;
using DataMgr;
using Net;
using Net.Data;
using UnityEngine;

namespace UI
{
	public class CfDiamondRewardItem
	{
		//活动名称
		UILabel TiaoJian;

		//进度
		UILabel program;

		//领取按钮
		GameObject btn;
		UIButton btnState;
		UILabel btnName;
		UISlider programSlider;
		//按钮状态
		int state;

		/// <summary>
		/// Set by UpdateRewardData and read by UpdateState and the claim request. A row can be
		/// given a different gift after each sort.
		/// </summary>
		ConsumGift mData;

		private BagItem[] items = new BagItem[5];

		public CfDiamondRewardItem()
		{
		}

		//初始化
		public void Init(GameObject obj,UIEventListener.BoolDelegate c)
		{
			for (int i = 0; i < items.Length; i++)
			{
				items[i] = PanelTools.Find<BagItem>(obj, "Reward/UiBagItem" + (i + 1));
				UIEventListener.Get(items[i].gameObject).onPress = c;
			}

			TiaoJian = PanelTools.Find<UILabel>(obj, "MingCheng");
			program = PanelTools.Find<UILabel>(obj, "JinDu/Shu");
			btn = PanelTools.Find(obj, "Button");
			btnName = PanelTools.Find<UILabel>(btn, "Label");
			btnState = btn.GetComponent<UIButton>();
			programSlider = PanelTools.Find<UISlider>(obj, "JinDu");
			UIEventListener.Get(btn).onClick = OnBtnClick;

			
		}

		//更新数据

		public void UpdateRewardData(ConsumGift data)
		{
			mData = data;
			// All five slots are hidden before the reward slots are shown, so a gift with fewer
			// rewards leaves no stale icons from the previous gift.
			for (int i = 0; i < 5; i++)
			{
				items[i].gameObject.SetActive(false);
			}
			for (int i = 0; i < data.Reward.Length; i++)
			{
				UpdateShow(i, Utils.RewardItem(data.Reward[i]));
			}
			TiaoJian.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name865), data.Count);

			UpdateState();
		}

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
		
		public void UpdateState()
		{
			// Shows progress as count/target, for example "120/300".
			program.text = Singleton<UserData>.me.player.Event.CnfUseDiamond.Count + "/" + mData.Count;
			if (Singleton<UserData>.me.player.Event.CnfUseDiamond.Count >= mData.Count)
			{
				state = 1;
				// A claimed reward is detected from Bit by the gift Id, not by the row's position.
				if (Utils.getBitValue(mData.Id,((int)Singleton<UserData>.me.player.Event.CnfUseDiamond.Bit)))
				{
					state = 2;
				}
			}
			else
			{
				state = 3;
			}

			programSlider.gameObject.SetActive(false);
			btn.gameObject.SetActive(false);

			// The claimable and claimed states show the button; the not-reached state shows the
			// slider instead.
			switch (state)
			{
				case 1://可领取
					{
						btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name859);
						btnState.normalSprite = "Button14";
						btn.gameObject.SetActive(true);
					}
					break;
				case 2://已领取
					{
						btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name858);
						btnState.normalSprite = "ButtonHui";
						btn.gameObject.SetActive(true);
					}
					break;
				case 3://未达成
					{
						programSlider.gameObject.SetActive(true);
						// Example: 120 of 300 fills 0.4.
						programSlider.value = (float)Singleton<UserData>.me.player.Event.CnfUseDiamond.Count / (float)mData.Count;
					}
					break;
			}
		}

		private void OnBtnClick(GameObject go)
		{
			switch(state)
			{
				case 1://领取
					{
						// Registering UpdateList before sending lets the reply refresh every row
						// in the panel.
						PanelManage.me.GetPanel<UiCfDiamondPanel>(PanelID.CfDiamondRewardPanel).SetCallBack();
						SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("event/cfgusediamond", DataMgr.DataManager.getNewActivityData().MsgBack, false, UrlParam.GenParams("seqid", mData.Id));
					}
					break;
				case 2:
					{
					}
					break;
                case 3:
                    {
                    	// Closes this panel, which also closes the action panel, before calling
                    	// OnShowCall on the main panel.
                    	PanelManage.me.GetPanel<UiCfDiamondPanel>(PanelID.CfDiamondRewardPanel).ClosePanel();
                        PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).OnShowCall(null);
                    }
                    break;
			}
		}
	}
}
