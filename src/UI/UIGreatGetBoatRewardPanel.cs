/*
 * Shows the end-of-voyage summary for the player's own boat from seaway data: a text log of events
 * and one cell per cargo slot with the amount left. Closing hides the panel at once and requests
 * the reward. When the response triggers MsgBack, it clears the arrival flag, shows either the
 * mail reward panel or a tip, and sends the open-boat request for the player's own Pid.
 */
using Client.Data;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{


	public class UIGreatGetBoatRewardPanel : PanelBase
	{

		private const PanelID id = PanelID.GreatGetBoatReward;

		private UILabel xinXi;
		private UILabel wenZi;
		private GameObject reward;

		private GameObject Item;

		public override PanelID GetPanelID()
		{
			return PanelID.GreatGetBoatReward;
		}

		public override string GetResPath()
		{
			return "UiSeawayFinish.prefab";
		}


		protected override void Initimp(System.Collections.Generic.List<GameObject> prefabs)
		{
			m_clostBtn = PanelTools.Find(Root, "Button");

			xinXi = PanelTools.Find<UILabel>(Root, "XinXi/XinXi1");
			wenZi = PanelTools.Find<UILabel>(Root, "WenZi");

			reward = PanelTools.Find(Root, "Reward");

			// prefabs[1] is the cell template for the reward row.
			Item = prefabs[1];
			Root.SetActive(false);

		}

		void MsgBack()
		{
			Singleton<UserData>.me.player.Ext.SeawayArrived = false;
			ShowReward();
			// The flag is cleared before the reward is shown and before the refresh request is
			// sent.
			DataMgr.DataManager.getSeawayData().SendOpenBoatMsg(Singleton<UserData>.me.player.User.Pid);
		}

		protected override void OnCloseBtnClick(GameObject go)
		{
			// MsgBack is attached before sending so the response reaches it; the panel hides
			// without waiting.
			DataMgr.DataManager.getSeawayData().MsgBackDo += MsgBack;
			DataMgr.DataManager.getSeawayData().SendGetBoatRewardMsg();
			SetVisible(false);
		}

		void ShowReward()
		{
			// Any items in the mail data mean the reward panel is cleared and rebuilt before it
			// opens; otherwise only a tip appears.
			if (DataMgr.DataManager.getMailData().mItemList.Count > 0)
			{
				UI.UIMailReward mailReward = PanelManage.me.GetPanel<UI.UIMailReward>(PanelID.MailRewardPanel);
				mailReward.ClearUI();
				mailReward.UpdateUIList();
				Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel);
			}
			else
			{
				PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name504));
			}
		}

		protected override void onShow()
		{
			base.onShow();
			UpdateUI();
		}


		void UpdateUI()
		{
			// Previous cells are removed first, so each show rebuilds the row.
			PanelTools.DestroyGameObject(reward);
			int[] content = DataMgr.DataManager.getSeawayData().myBoat.boat.Content;
			int[] left = DataMgr.DataManager.getSeawayData().myBoat.boat.Left;
			Net.Data.BoatLog[] log = DataMgr.DataManager.getSeawayData().myBoat.boat.Log;
			string str = string.Empty;
			string str2 = string.Empty;
			// Null entries and unknown log types are skipped. Types 3 to 6 put the target's level
			// and nick between two strings.
			for (int i = 0; i < log.Length; i++)
			{
				if (log[i] == null)
				{
					continue;
				}
				int logType = log[i].LogType;
				switch (logType)
				{
					case 1:
						str += Singleton<StringManager>.me.GetById(StringIndex.Name507) + "\n";
						break;
					case 2:
						str += Singleton<StringManager>.me.GetById(StringIndex.Name508) + "\n";
						break;
					case 3:
						str += Singleton<StringManager>.me.GetById(StringIndex.Name509) + log[i].TargetLevel + log[i].TargetNick + Singleton<StringManager>.me.GetById(StringIndex.Name511) + "\n";
						break;
					case 4:
						str += Singleton<StringManager>.me.GetById(StringIndex.Name509) + log[i].TargetLevel + log[i].TargetNick + Singleton<StringManager>.me.GetById(StringIndex.Name512) + "\n";
						break;
					case 5:
						str += Singleton<StringManager>.me.GetById(StringIndex.Name509) + log[i].TargetLevel + log[i].TargetNick + Singleton<StringManager>.me.GetById(StringIndex.Name513) + "\n";
						break;
					case 6:
						str2 += Singleton<StringManager>.me.GetById(StringIndex.Name510) + log[i].TargetLevel + log[i].TargetNick + Singleton<StringManager>.me.GetById(StringIndex.Name514) + "\n";
						break;

				}
			}
			// Type 6 lines are collected separately and placed ahead of all other lines.
			xinXi.text = str2 + str;


			bool isBreak = false;
			for (int i = 0; i < content.Length; i++)
			{
				bool flag = false;

				// A nonempty slot whose left amount differs from its content marks cargo as lost,
				// for example content 100 with 85 left. One such slot is enough to pick the loss
				// text below.
				if (content[i] != left[i] && content[i] != 0) //判断船是否经过了战斗 如果经过战斗对出现损失奖励文字标志赋值
				{
					isBreak = true;
				}

				// The placeholder is replaced only for slots 0 to 3 with nonzero content, and flag
				// keeps every other slot out of the row.
				Item cItem = new Item();
				if (i == 3 && content[i] != 0)
				{
					// Cells show the amount left, not the original content.
					cItem = Utils.CreateClientItem(left[i], 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001);
					flag = true;
				}
				if (i == 1 && content[i] != 0)
				{
					cItem = Utils.CreateClientItem(left[i], 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000);
					flag = true;
				}
				if (i == 0 && content[i] != 0)
				{
					cItem = Utils.CreateClientItem(left[i], 100005, Singleton<StringManager>.me.GetById(StringIndex.Name580), "100001", 10000);
					flag = true;
				}
				if (i == 2 && content[i] != 0)
				{
					cItem = Utils.CreateClientItem(left[i], 100007, Singleton<StringManager>.me.GetById(StringIndex.Name583), "HangHaiBi01", 10000);
					flag = true;
				}
				if (flag)
				{

					BagItem mybag = PanelTools.AddChild(reward, Item).GetComponent<BagItem>();
					mybag.gameObject.transform.localScale = Vector3.one * 0.75f;
					mybag.InitShow(cItem);
				}
			}

			if (isBreak)
			{
				wenZi.text = Singleton<StringManager>.me.GetById(StringIndex.Name505);
			}
			else
			{
				wenZi.text = Singleton<StringManager>.me.GetById(StringIndex.Name506);
			}
			// The row is repositioned after a short wait on Game.Ins, once this frame's cells are
			// in place.
			Game.Ins.StartCoroutine(ReGrid());
		}

		IEnumerator ReGrid()
		{
			yield return new WaitForSeconds(0.01f);
			reward.GetComponent<UIGrid>().Reposition();
		}


	}
}
