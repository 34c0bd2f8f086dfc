/*
 * Drives one row of the DiamRoll reward list from a DiamondRollRewardData record. That record
 * holds five separate reward fields, an RId and a RewardParam rather than a reward array.
 * UpdateRewardData fills the five icon slots from those fields, sets the condition text and calls
 * UpdateState. UpdateState compares DiamRoll.Count with the target and checks Bit by RId to choose
 * between claimable, claimed and not reached. OnBtnClick then either sends the claim with RId and
 * RewardParam, or closes the reward panel and calls OnShowCall on the main panel.
 */
using Client;
using Client.Data;
using DataMgr;
using Net;
using Net.Data;
using UnityEngine;

namespace UI
{
	public class DiamondRewardItem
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
		/// Bound by UpdateRewardData; UpdateState and OnBtnClick read its Count, RId and
		/// RewardParam.
		/// </summary>
		DiamondRollRewardData mData;

		private BagItem[] items = new BagItem[5];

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

		public void UpdateRewardData(DiamondRollRewardData data)
		{
			mData = data;
			// Each of the five slots is set explicitly, shown when its reward field maps to an
			// item and hidden otherwise, so no separate hide pass is needed.
			UpdateShow(0, Utils.RewardItem(data.Reward1));
			UpdateShow(1, Utils.RewardItem(data.Reward2));
			UpdateShow(2, Utils.RewardItem(data.Reward3));
			UpdateShow(3, Utils.RewardItem(data.Reward4));
			UpdateShow(4, Utils.RewardItem(data.Reward5));

			TiaoJian.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name868), data.Count);

			UpdateState();
			// Logs the claimed check, the raw Bit value and the RId as one slash-separated line.
			Debuger.LogWarning(Utils.getBitValue(data.RId, ((int) Singleton<UserData>.me.player.Event.DiamRoll.Bit)) + "/" +
			                   Singleton<UserData>.me.player.Event.DiamRoll.Bit + "/" + data.RId );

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
			program.text = Singleton<UserData>.me.player.Event.DiamRoll.Count + "/" + mData.Count;
			if (Singleton<UserData>.me.player.Event.DiamRoll.Count >= mData.Count)
			{
				state = 1;
				// Example: Count 10 with target 10 is claimable, and becomes claimed if the bit
				// check for RId is true.
				if (Utils.getBitValue(mData.RId, ((int) Singleton<UserData>.me.player.Event.DiamRoll.Bit)))
				{
					state = 2;
				}
			}
			else
			{
				state = 3;
			}

			// Hidden first, so that only the widget matching the new state ends up visible.
			programSlider.gameObject.SetActive(false);
			btn.gameObject.SetActive(false);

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
						// This branch runs only when Count is under the target, so the fraction
						// stays below one.
						programSlider.value = (float)Singleton<UserData>.me.player.Event.DiamRoll.Count / (float)mData.Count;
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
						PanelManage.me.GetPanel<UiDiamondReward>(PanelID.DiamondReward).SetCallBack();
						// Sends both the row id and its RewardParam as request parameters.
						SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("event/diamondroll", DataManager.getNewActivityData().MsgBack, false, UrlParam.GenParams("seqid", mData.RId),
						UrlParam.GenParams("rewardParam", mData.RewardParam));
					}
					break;
				// Clicks on a claimed row are ignored.
				case 2:
					{
					}
					break;
                case 3:
                    {
                    	PanelManage.me.GetPanel<UiDiamondReward>(PanelID.DiamondReward).ClosePanel();
                        PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).OnShowCall(null);
                    }
                    break;
			}
		}
	}
}
