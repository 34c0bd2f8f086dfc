/*
 * Drives one row of the CfDiamondCall reward list. UpdateRewardData stores a ConsumGift, shows its
 * reward icons and condition text, and then runs UpdateState. UpdateState compares
 * CnfDiamondRoll.Count with the gift's target and uses Utils.getBitValue on the gift Id and Bit to
 * detect a claimed reward. Depending on the resulting state, only the claim button or the progress
 * slider stays visible. A click in the claimable state registers the panel's list refresh and
 * sends a claim request carrying the gift Id.
 */
using Client;
using Client.Data;
using DataMgr;
using Net;
using Net.Data;
using UnityEngine;

namespace UI
{
	public class CfCallRewardItem
	{
		//活动名称
		UILabel TiaoJian;

		//进度
		UILabel program;

		//领取按钮
		GameObject btn;
		UIButton btnShow;
		UILabel btnName;

		/// <summary>
		/// Replaced on each UpdateRewardData, since the panel reassigns gifts to rows after
		/// sorting.
		/// </summary>
		public ConsumGift mData;

		//item
		private BagItem[] items = new BagItem[5];

		public CfCallRewardItem()
		{
		}
		
		//按钮状态
		int state;

		UISlider programSlider;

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
			programSlider = PanelTools.Find<UISlider>(obj, "JinDu");
			btn = PanelTools.Find(obj, "Button");
			btnName = PanelTools.Find<UILabel>(btn, "Label");
			btnShow = btn.GetComponent<UIButton>();
			UIEventListener.Get(btn).onClick = OnBtnClick;

			
		}

		//更新数据

		public void UpdateRewardData(ConsumGift data)
		{
			mData = data;
			for (int i = 0; i < 5; i++)
			{
				items[i].gameObject.SetActive(false);
			}
			for (int i = 0; i < data.Reward.Length; i++)
			{
				UpdateShow(i, Utils.RewardItem(data.Reward[i]));
			}
			TiaoJian.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name868), data.Count);

			UpdateState();
		}
		
		public void UpdateState()
		{
			program.text = Singleton<UserData>.me.player.Event.CnfDiamondRoll.Count + "/" + mData.Count;
			// Reaching or passing the target makes the row claimable, unless the bit check reports
			// the gift Id as already claimed.
			if (Singleton<UserData>.me.player.Event.CnfDiamondRoll.Count >= mData.Count)
			{
				state = 1;
				
				if (Utils.getBitValue(mData.Id,((int)Singleton<UserData>.me.player.Event.CnfDiamondRoll.Bit)))
				{
					state = 2;
				}
			}
			else
			{
				state = 3;
			}

			// Both widgets are hidden first, so each state turns on only the one it uses.
			programSlider.gameObject.SetActive(false);
			btn.gameObject.SetActive(false);

			switch (state)
			{
				case 1://可领取
					{
						btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name859);
						btnShow.normalSprite = "Button14";
						btn.gameObject.SetActive(true);
					}
					break;
				case 2://已领取
					{
						btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name858);
						btnShow.normalSprite = "ButtonHui";
						btn.gameObject.SetActive(true);
					}
					break;
				case 3://未达成
					{
						programSlider.gameObject.SetActive(true);
						// Float division gives the fill fraction; for example, Count 2 of target 8
						// fills 0.25.
						programSlider.value = (float)Singleton<UserData>.me.player.Event.CnfDiamondRoll.Count / (float)mData.Count;
					}
					break;
			}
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

		private void OnBtnClick(GameObject go)
		{
			switch(state)
			{
				case 1://领取
					{
						PanelManage.me.GetPanel<UiCfDiamondCallPanel>(PanelID.CfDiamondCall).SetCallBack();
						// seqid tells the server which gift row is being claimed.
						SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("event/cfgdiamondroll", DataMgr.DataManager.getNewActivityData().MsgBack, false, UrlParam.GenParams("seqid", mData.Id));
					}
					break;
				case 2:
					{
					}
					break;
                // Rows that are below target or already claimed do nothing on click.
                case 3:
                    {
                    }
                    break;
			}
		}
	}
}
