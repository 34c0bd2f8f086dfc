/*
 * Runs a diamond roll panel. Each roll has a diamond cost that must not exceed the player's
 * diamonds, and its result is a five-digit number shown one digit per item, with a roll cap that
 * depends on VIP tier. OnRollButtonClick checks that the activity is open and the cost is
 * affordable, then posts the request. MsgBack stores the result, the roll count and the log in the
 * activity data and collects the reward item, and CallBack starts the showRes coroutine, which
 * reveals the digits and opens the reward panel. isClick blocks new rolls while one plays, and
 * isShowReward lets closing or leaving the panel cut the reveal short.
 */
#region using
#region using

using Net;
using Net.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Client.Data;
using Common;
using DataMgr;
using UI;
using UnityEngine;
using Debuger = Debuger;

#endregion

#endregion

namespace UI
{
	public class UiCfRollDiamondPanel : PanelBase
	{
		#region Fileds

		/// <summary>
		///     界面名字
		/// </summary>
		private const PanelID id = PanelID.XiMeiFuLi;

		//中间信息
		private GameObject scroll;

		/// <summary>
		///     战报日志面板
		/// </summary>
		private UIScrollView showResultScroll;

		private UILabel leftNum;

		private UILabel needDiamond;

		private UILabel myDiamond;

		private UILabel maxDiamond;

		private UILabel leftTime;

		private UILabel activityTime;

		/// <summary>
		/// Holds one item per digit of the rolled value. Initimp fills them from Num1 to Num5, and
		/// ShowResults indexes them left to right.
		/// </summary>
		private UiCfRollDiamondItem[] items = new UiCfRollDiamondItem[5];

		//日志信息
		private UILabel labelLog;

		private UIPanel logPanel;

		private GameObject infoRoot;

		private GameObject rechargeRoot;

		private UILabel tishi;

		private UILabel tishi2;

		private GameObject labObj;

		private GameObject chongZhi;

		private UILabel dataTimeLab;

		private GameObject effect;

		private GameObject mask;

		private UITweener posTween;

		#endregion


		#region flag

		/// <summary>
		/// MsgBack clears this while a roll plays. It is set again when showRes finishes with the
		/// panel still up, or by onShow.
		/// </summary>
		private bool isClick = true;

		/// <summary>
		/// Turns false once the player closes the panel or opens the VIP panel. showRes checks it
		/// to stop revealing digits and to skip the effect and the reward panel.
		/// </summary>
		private bool isShowReward = true;

		#endregion

		public override PanelID GetPanelID()
		{
			return id;
		}

		public override string GetResPath()
		{
			return string.Empty;
		}

		protected override void Initimp(List<GameObject> prefabs)
		{
			posTween = PanelTools.Find<TweenPosition>(Root, "JiangLi/Parent");
			mask = PanelTools.Find(Root, "Container");
			mask.SetActive(false);
			dataTimeLab = PanelTools.Find<UILabel>(Root, "Time/Time1Num");
			chongZhi = PanelTools.Find(Root, "ChongZhi/Button");
			UIEventListener.Get(chongZhi).onClick = OnChongZhiClick;
			labObj = PanelTools.Find(Root, "ChongZhi/Title");
			infoRoot = PanelTools.Find(Root, "JieMianXinXi");
			rechargeRoot = PanelTools.Find(Root, "ChongZhi");
			scroll = PanelTools.Find(Root, "JiangLi");
			tishi = PanelTools.Find<UILabel>(Root, "ChongZhi/Vip");
			tishi2 = PanelTools.Find<UILabel>(Root, "ChongZhi/Title1");

			showResultScroll = PanelTools.Find<UIScrollView>(Root, "Scroll View");
			m_clostBtn = PanelTools.Find(Root, "CloseButton");
			UIEventListener.Get(PanelTools.Find(Root, "JieMianXinXi/Button")).onClick = OnRollButtonClick;

			for (var i = 0; i < 5; i++)
			{
				// Child Num1 becomes items[0], the leftmost digit.
				items[i] = PanelTools.Find<UiCfRollDiamondItem>(Root, "JiangLi/Parent/Num" + (i + 1));
			}

			labelLog = PanelTools.Find<UILabel>(Root, "Scroll View/Label");
			leftNum = PanelTools.Find<UILabel>(Root, "JieMianXinXi/XinXi/ShengYuNum");
			needDiamond = PanelTools.Find<UILabel>(Root, "JieMianXinXi/XinXi/NeedNum");
			myDiamond = PanelTools.Find<UILabel>(Root, "JieMianXinXi/XinXi/ShengYuZuanNum");
			leftTime = PanelTools.Find<UILabel>(Root, "Time/Time2Num");
			activityTime = PanelTools.Find<UILabel>(Root, "Time/Time1Num");
			maxDiamond = PanelTools.Find<UILabel>(Root, "JieMianXinXi/ZuiGaoJiangLi/ZuiGaoNum");
			logPanel = showResultScroll.GetComponent<UIPanel>();
			effect = PanelTools.Find(Root, "JiangLi/UI_Effect_ZhuanPan_LaoHuJi02");
			SetVisible(false);
		}

		private void OnChongZhiClick(GameObject go)
		{
			SetVisible(false);
			// The button's name decides the VIP panel's mode: names without Vip open it in details
			// mode.
			PanelManage.me.GetPanel<UiVip>(PanelID.VipPanel).SetisInDetails(!go.name.Contains("Vip"));
			// Leaving for the VIP panel counts as closing, so a running reveal will not open the
			// reward panel.
			isShowReward = false;
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VipPanel);
		}

		protected override void onShow()
		{
			base.onShow();
			effect.SetActive(false);
			// Re-enables rolling, which stays disabled when a reveal was cut short by closing.
			isClick = true;
			GameUIManager.me.SetUIPanelDepth(scroll);
			GameUIManager.me.SetUIPanelDepth(showResultScroll.gameObject);

			UpdateLabelShow();

			// Removing before adding keeps exactly one subscription, however often the panel is
			// shown.
			Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
			Game.Ins.UpdateCDTimeDo += UpdateActivityTime;
			Game.Ins.InvokeRepet();

			UpdateLogs();
			// The start and end times come from the CfXiMei activity entry and are formatted as
			// two month/day pairs.
			var startTime = Utils.GetTime(DataManager.getNewActivityData().activityIds[(int)ActivityType.CfXiMei].startTime.ToString());
			var endTime = Utils.GetTime(DataManager.getNewActivityData().activityIds[(int)ActivityType.CfXiMei].endTime.ToString());
			isShowReward = true;
			dataTimeLab.text = string.Format(StringManager.me.GetById(StringIndex.Name974), startTime.Month, startTime.Day, endTime.Month, endTime.Day);
		}

		public void UpdateLogs()
		{
			var t = string.Empty;
			// With no logs yet, the label keeps its old text.
			if (DataManager.getNewActivityData().logs == null) return;
			var len = DataManager.getNewActivityData().logs.Length;
			// logs is read as a ring, from firstIndex to the end and then from 0 up to firstIndex,
			// skipping empty entries. With four entries and firstIndex 2, the order is 2, 3, 0, 1.
			for (int i =  DataManager.getNewActivityData().firstIndex; i < len; i++)
			{
				var  log = DataManager.getNewActivityData().logs[i];
				if (log.Equals(string.Empty)) continue;
				t += i ==  DataManager.getNewActivityData().firstIndex ? log : "\n" + log;
			}
			for (var i = 0; i < DataManager.getNewActivityData().firstIndex; i++)
			{
				var  log = DataManager.getNewActivityData().logs[i];
				if (log.Equals(string.Empty)) continue;
				t =  t + "\n" + log;
			}
			labelLog.text = t;
			showResultScroll.ResetPosition();
			// When the text is taller than the visible panel, a vertical drag amount of 1 scrolls
			// to the end of the log.
			if (labelLog.height > logPanel.height) showResultScroll.SetDragAmount(0, 1, false);
		}

		private void UpdateActivityTime()
		{
			// Once the difference drops to zero or below, the last text is written and the handler
			// unsubscribes itself, so the countdown stops.
			var lastTime = DataManager.getNewActivityData().activityIds[(int)ActivityType.CfXiMei].endTime - ServerTime.me.serverTime;
			if (lastTime > 0)
			{
				leftTime.text = Utils.GetTimeActivity(lastTime);
			}
			else
			{
				leftTime.text = Utils.GetTimeActivity(lastTime);
				Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
			}
		}

		protected override void OnCloseBtnClick(GameObject go)
		{
			Game.Ins.StopCoroutine(showRes());
			SetVisible(false);
			// Setting isShowReward to false makes a running showRes stop revealing and skip the
			// reward panel. The loop below snaps every item to its final digit.
			isShowReward = false;
			for (int i = 0; i < items.Length; i++)
			{
				items[i].isPlay = false;
				ShowResults(i, DataManager.getNewActivityData().getValue);
			}
			Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
		}

		/// <summary>
		/// Picks digit i from the left of a five-digit value. Example: Num 34567, i 1: power 10, max
		/// 1000, (34567 % 10000) / 1000 = 4.
		/// </summary>
		private void ShowResults(int i, int Num)
		{
			var power = 1;
			for (var k = 0; k < i; k++) power *= 10;
			var max = 10000 / power;
			items[i].isPlay = false;
			items[i].ResState((Num % (max*10)) / max);
		}


		private void OnRollButtonClick(GameObject go)
		{
			// Clicks are ignored while a previous roll is still being revealed.
			if (!isClick) return;
			if (!DataManager.getNewActivityData().activityIds[(int)ActivityType.CfXiMei].CheckActivityOpen())
			{
				PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name971), ErrorID.Def);
				return;
			}
			// The cost is read back from needDiamond, which UpdateLabelShow filled in for the next
			// roll.
			if (int.Parse(needDiamond.text) > UserData.me.player.Diamond)
			{
				PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name863), ErrorID.Def);
				return;
			}
			// MsgBack handles the server reply.
			SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("event/cfgfinesister", MsgBack,false);
		}

		public void MsgBack(List<MsgData> listData)
		{
			// Blocks further rolls until showRes finishes.
			isClick = false;
			// Both reward lists are emptied so the reward panel shows only what this reply adds.
			DataManager.getMailData().mItemList.Clear();
			DataManager.getCallRewardData().mCardList.Clear();
			for (int i = 0; i < listData.Count; i++)
			{
				var id = listData[i].MsgId;
				if (id == Convert.ToInt32(MsgId.ACK_DIAMOND))
				{
					var diamondAdd = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
					if (diamondAdd.Changed > 0)
					{
						// The reward shown adds the roll cost back to Changed: with Changed 250
						// and a cost of 100, the item shows 350. needDiamond still holds this
						// roll's cost here, because the labels refresh only later in showRes.
						var dia = Utils.CreateClientItem(diamondAdd.Changed + int.Parse(needDiamond.text), 100001, StringManager.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true);
						Utils.AddToArrayList(dia, DataManager.getMailData().mItemList);
					}
				}
				else if (id == Convert.ToInt32(MsgId.ACK_EVENT_FINESISTERINFO))
				{
					var dialInfo = MsgJson.JsonDeserializeObject<DialInfo>(listData[i].Data);
					// Replaces the log ring and its start index, which UpdateLogs reads.
					DataManager.getNewActivityData().logs = dialInfo.Info;
					DataManager.getNewActivityData().firstIndex = dialInfo.First;
				}
				else if (id == Convert.ToInt32(MsgId.ACK_EVENT_FINESISTER))  //玩家抽到了倍率
				{
					var rateReward = MsgJson.JsonDeserializeObject<FineSister>(listData[i].Data);
					// getValue is the rolled number that ShowResults splits into digits. Times
					// becomes the roll count that UpdateLabelShow uses.
					DataManager.getNewActivityData().getValue = rateReward.Reward;
					UserData.me.player.Event.CnfFineSister = rateReward.Times;
				}
			}
			CallBack();
		}

		private void CallBack()
		{
			for (int i = 0; i < items.Length; i++)
			{
				// Every item plays until ShowResults stops it at its final digit.
				items[i].isPlay = true;
			}
			mask.SetActive(true);
			// The coroutine runs on Game.Ins, not on this panel.
			Game.Ins.StartCoroutine(showRes());			
		}



		IEnumerator showRes()
		{
			// The timeline is 1.5 s of rolling, then all digits at once, then 0.3 s before the
			// effect, then waitTime before the labels and logs refresh.
			yield return new WaitForSeconds(1.5f);
			for (int i = 0; i < 5; i++)
			{
				// Stops revealing if the panel was closed; OnCloseBtnClick has already set every
				// digit.
				if (!isShowReward) break;
				ShowResults(i,  DataManager.getNewActivityData().getValue);
			}
			posTween.ResetToBeginning();
			posTween.PlayForward();
			yield return new WaitForSeconds(0.3f);
			if (isShowReward)
			{
				// Turning the effect off before turning it on restarts it for each roll.
				effect.SetActive(false);
				effect.SetActive(true);
			}
			yield return new WaitForSeconds(waitTime);
			UpdateLabelShow();
			UpdateLogs();
			// Only a reveal that ran to the end re-enables rolling and opens the mail reward
			// panel, which lists the items MsgBack collected.
			if (isShowReward)
			{
				isClick = true;
				SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0011");
				var mailReward = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
				mailReward.ClearUI();
				mailReward.UpdateUIList();
				Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel);
			}
			// The mask is hidden whichever way the reveal ended.
			mask.SetActive(false);
		}

		private float waitTime = 0.4f;

		private void UpdateLabelShow()
		{

			// This local leftTime is the number of rolls left, cfgTime minus rolls used. Inside
			// this method it hides the leftTime label field.
			var leftTime = cfgTime() - UserData.me.player.Event.CnfFineSister;
			// With no rolls left, the recharge view replaces the roll info.
			if (leftTime == 0)
			{
				infoRoot.SetActive(false);
				rechargeRoot.SetActive(true);
				// VIP 14 and above already has the highest cap, so the recharge button and its
				// labels are hidden.
				if (UserData.me.player.Vip >= 14)
				{
					tishi2.text = StringManager.me.GetById(StringIndex.Name973);
					tishi2.gameObject.transform.localPosition = new Vector3(268, -151, 0);
					tishi.gameObject.SetActive(false);
					labObj.SetActive(false);
					chongZhi.SetActive(false);
				}
				else
				{
					tishi2.gameObject.transform.localPosition = new Vector3(266, -108, 0);
					tishi2.text = StringManager.me.GetById(StringIndex.Name972);
					tishi.gameObject.SetActive(true);
					chongZhi.SetActive(true);
					labObj.SetActive(true);
					// The hint names the next VIP tier with a higher cap in cfgTime. For example,
					// VIP 8 gets 5 rolls and is pointed to VIP10, which gets 6.
					if (UserData.me.player.Vip >= 12)
						tishi.text = "VIP14";
					else if (UserData.me.player.Vip >= 10)
						tishi.text = "VIP12";
					else if (UserData.me.player.Vip >= 7)
						tishi.text = "VIP10";
					else if (UserData.me.player.Vip >= 5)
						tishi.text = "VIP7";
					else
						tishi.text = "VIP5";
				}
				return;
			}
			infoRoot.SetActive(true);
			rechargeRoot.SetActive(false);
			leftNum.text = leftTime.ToString();
			myDiamond.text = UserData.me.player.Diamond.ToString();
			// The cost and the top prize are for the next roll, rolls used plus one. If Reward2
			// has no entry for it, both labels keep their previous text.
			var caiTime = UserData.me.player.Event.CnfFineSister + 1;
			var valueInfo = DataManager.getNewActivityData().cfXiMei.Reward2;
			if (valueInfo.ContainsKey(caiTime))
			{
				var needInfo = valueInfo[caiTime];
				needDiamond.text = needInfo.NDiamond.ToString();
				maxDiamond.text = needInfo.MDiamond.ToString();
			}
		}

		private int cfgTime()
		{
			// Maximum rolls by VIP tier: 3 below VIP 5, rising by one at VIP 5, 7, 10, 12 and 14,
			// up to 8.
			if (UserData.me.player.Vip >= 14) return 8;
			if (UserData.me.player.Vip >= 12) return 7;
			if (UserData.me.player.Vip >= 10) return 6;
			if (UserData.me.player.Vip >= 7) return 5;
			if (UserData.me.player.Vip >= 5) return 4;
			return 3;
		}
	}
}
