/*
 * Fills one row of a sea battle log from a log entry. UpdateUI stores the entry and the replay
 * callback, picks a text builder by BattlePlace, sets the win or lose marker and a relative time
 * text, and lays out reward icons from Content. The replay button passes the stored entry's
 * PvpCache to the callback. isShowContent is computed before the builders run, because WarRecord
 * reads it.
 */
using UnityEngine;
using UI;
using BattleClient;
using Client.Data;

/// <summary>
/// 海上战报Item
/// </summary>
public class UiSeawayRecordItem : MonoBehaviour
{
	public GameObject HuiFangBtn;
	/// <summary>
	/// Index 0 is the win marker and index 1 the lose marker, as selected by setWin.
	/// </summary>
	public GameObject[] WinOrLose = new GameObject[2];
	public UILabel xinxi;
	public GameObject ShouYi;
	public GameObject wupin;
	public UILabel time;
	public GameObject Item;
	public UILabel shouyiLab;

	/// <summary>
	/// True when Content has at least one positive value; it is null-safe.
	/// </summary>
	private bool isShowContent;
	public OnClickDelegate OnClick;
	private Net.Data.SeawayLog currentLog;
	/// <summary>
	/// Horizontal step between reward icons: the nth icon shown sits at (n-1)*50 on x.
	/// </summary>
	private Vector3 pos = new Vector3(50, 0, 0);


	public delegate void OnClickDelegate(BattleClient.PVPServerBattleData pvpData);

	/// <summary>
	/// Fills the row from one log entry. The replay button is re-enabled and isShowContent recomputed
	/// first, because rows are reused and the previous entry's state would otherwise carry over.
	/// </summary>
	public void UpdateUI(Net.Data.SeawayLog log, OnClickDelegate clickhandle)
	{
		this.currentLog = log;
		this.OnClick = clickhandle;
		UIEventListener.Get(this.HuiFangBtn).onClick = this.OnClickHandle;
		this.HuiFangBtn.SetActive(true);
		isShowContent = log.Content != null && System.Array.Exists(log.Content, c => c > 0);
		// BattlePlace 1 also hides the replay button. Values outside 1 to 4 run no builder, so
		// xinxi, shouyiLab and the markers keep the previous entry's content.
		switch (log.BattlePlace)
		{
			case 1:
				this.HuiFangBtn.SetActive(false);
				this.IslandRobBoat(log);
				break;
			case 2:
				this.IslandDefeng(log);
				break;
			case 3:
				this.WarRecord(log);
				break;
			case 4:
				this.RobIslandLog(log);
				break;
		}

		// The thresholds treat t as seconds. For example, t = 7500 is at least 3600 and below
		// 86400, so it shows 2 with the hours string; 30 days or more shows one fixed string.
		var t = Singleton<Client.Data.ServerTime>.me.serverTime - log.Time;
		if (t < 60)
		{
			this.time.text = t.ToString() + Singleton<StringManager>.me.GetById(StringIndex.Name548);
		}
		else if (t < 3600)
		{
			var minutes = (int)(t / 60);
			this.time.text = minutes.ToString() + Singleton<StringManager>.me.GetById(StringIndex.Name549);
		}
		else if (t < 24 * 3600)
		{
			var hours = (int)(t / 3600);
			this.time.text = hours.ToString() + Singleton<StringManager>.me.GetById(StringIndex.Name550);
		}
		else if (t < 30 * 24 * 3600)
		{
			var days = (int)(t / 24 / 3600);
			this.time.text = days.ToString() + Singleton<StringManager>.me.GetById(StringIndex.Name551);
		}
		else
		{
			this.time.text = Singleton<StringManager>.me.GetById(StringIndex.Name552);
		}
		// Hidden first so a reused row without rewards drops the previous entry's reward panel.
		this.ShouYi.SetActive(false);
		if (log.Content == null)
		{
			return;
		}
		for (int i = 0; i < log.Content.Length; i++)
		{
			if (log.Content[i] > 0)
			{
				isShowContent = true;
			}
		}
		// isShowContent is already computed before the text builders run, so WarRecord sees the
		// same reward state as the panel below.
		if (isShowContent)
		{
			this.AddItem(log.Content);
			this.ShouYi.SetActive(true);
		}
	}

	void OnClickHandle(GameObject go)
	{
		// Hands the cached battle data of the entry last passed to UpdateUI to the handler
		// supplied there.
		this.OnClick(this.currentLog.PvpCache);
	}

	/// <summary>
	/// Handles BattlePlace 1. shouyiLab is only written for an attacker win and a defender loss;
	/// other outcomes leave its old text.
	/// </summary>
	void IslandRobBoat(Net.Data.SeawayLog log)
	{
		if (log.IsWin)
		{
			setWin(0);
			if (log.IsAttacker)
			{
				this.xinxi.text = Singleton<StringManager>.me.GetById(StringIndex.Name553) + log.TargetLevel + log.TargetNick + Singleton<StringManager>.me.GetById(StringIndex.Name775);
				shouyiLab.text = Singleton<StringManager>.me.GetById(StringIndex.Name554);
			}
			else
			{
				this.xinxi.text = Singleton<StringManager>.me.GetById(StringIndex.Name509) + log.TargetLevel + log.TargetNick + Singleton<StringManager>.me.GetById(StringIndex.Name776);
			}
		}
		else
		{
			setWin(1);
			if (log.IsAttacker)
			{
				this.xinxi.text = Singleton<StringManager>.me.GetById(StringIndex.Name553)
					+ log.TargetLevel + log.TargetNick + Singleton<StringManager>.me.GetById(StringIndex.Name777);
			}
			else
			{
				this.xinxi.text = Singleton<StringManager>.me.GetById(StringIndex.Name509) + log.TargetLevel + log.TargetNick + Singleton<StringManager>.me.GetById(StringIndex.Name778);
				shouyiLab.text = Singleton<StringManager>.me.GetById(StringIndex.Name556);
			}

		}
	}

	/// <summary>
	/// Handles BattlePlace 4 with format templates that receive TargetLevel and TargetNick as
	/// arguments 0 and 1.
	/// </summary>
	void RobIslandLog(Net.Data.SeawayLog log)
	{
		if (log.IsWin)
		{
			setWin(0);
			if (log.IsAttacker)
			{
				this.xinxi.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1089), log.TargetLevel, log.TargetNick);
				shouyiLab.text = Singleton<StringManager>.me.GetById(StringIndex.Name1093);
			}
			else
			{
				this.xinxi.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1090), log.TargetLevel,log.TargetNick);
				shouyiLab.text = Singleton<StringManager>.me.GetById(StringIndex.Name1094);
			}
		}
		else
		{
			setWin(1);
			if (log.IsAttacker)
			{
				this.xinxi.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1091), log.TargetLevel, log.TargetNick);
			}
			else
			{
				this.xinxi.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1092), log.TargetLevel, log.TargetNick);
				shouyiLab.text = Singleton<StringManager>.me.GetById(StringIndex.Name1095);
			}

		}
	}


	void WarRecord(Net.Data.SeawayLog log)
	{
		if (log.IsWin)
		{
			setWin(0);
			if (log.IsAttacker)
			{
				// An empty target nick means there is no opponent, so replay is hidden and a fixed
				// text is used.
				if (log.TargetNick == string.Empty)
				{
					this.HuiFangBtn.SetActive(false);
					this.xinxi.text = Singleton<StringManager>.me.GetById(StringIndex.Name560);
				}
				else
				{
					this.xinxi.text = Singleton<StringManager>.me.GetById(StringIndex.Name559) + log.TargetLevel + log.TargetNick + Singleton<StringManager>.me.GetById(StringIndex.Name561);
				}
			}
			else
			{
				this.xinxi.text = Singleton<StringManager>.me.GetById(StringIndex.Name557) + log.TargetLevel + log.TargetNick + Singleton<StringManager>.me.GetById(StringIndex.Name562);
			}
		}
		else
		{
			setWin(1);
			if (log.IsAttacker)
			{
				this.xinxi.text = Singleton<StringManager>.me.GetById(StringIndex.Name558) + log.TargetLevel + log.TargetNick + Singleton<StringManager>.me.GetById(StringIndex.Name563);
			}
			else
			{
				// Relies on isShowContent having been set in UpdateUI before the switch; a
				// defender loss with rewards gets a different text and a reward label.
				if (isShowContent)
				{
					this.xinxi.text = Singleton<StringManager>.me.GetById(StringIndex.Name557) + log.TargetLevel + log.TargetNick + Singleton<StringManager>.me.GetById(StringIndex.Name779);
					shouyiLab.text = Singleton<StringManager>.me.GetById(StringIndex.Name554);
				}
				else
				{
					this.xinxi.text = Singleton<StringManager>.me.GetById(StringIndex.Name557) + log.TargetLevel + log.TargetNick + Singleton<StringManager>.me.GetById(StringIndex.Name565);
				}
			}

		}
	}

	/// <summary>
	/// Handles BattlePlace 2, following the same pattern of attacker or defender prefixes and
	/// outcome suffixes.
	/// </summary>
	void IslandDefeng(Net.Data.SeawayLog log)
	{
		if (log.IsWin)
		{
			setWin(0);
			if (log.IsAttacker)
			{
				this.xinxi.text = Singleton<StringManager>.me.GetById(StringIndex.Name558) + log.TargetLevel + log.TargetNick + Singleton<StringManager>.me.GetById(StringIndex.Name566);
				shouyiLab.text = Singleton<StringManager>.me.GetById(StringIndex.Name555);
			}
			else
			{
				this.xinxi.text = Singleton<StringManager>.me.GetById(StringIndex.Name557) + log.TargetLevel + log.TargetNick + Singleton<StringManager>.me.GetById(StringIndex.Name567);
			}
		}
		else
		{
			setWin(1);
			if (log.IsAttacker)
			{
				this.xinxi.text = Singleton<StringManager>.me.GetById(StringIndex.Name558) + log.TargetLevel + log.TargetNick + Singleton<StringManager>.me.GetById(StringIndex.Name568);
			}
			else
			{
				this.xinxi.text = Singleton<StringManager>.me.GetById(StringIndex.Name557) + log.TargetLevel + log.TargetNick + Singleton<StringManager>.me.GetById(StringIndex.Name569);
				shouyiLab.text = Singleton<StringManager>.me.GetById(StringIndex.Name556);
			}

		}
	}

	/// <summary>
	/// Shows exactly the marker whose index equals type; any value other than 0 or 1 hides both.
	/// </summary>
	void setWin(int type)
	{
		for (int i = 0; i < 2; i++)
		{
			if (type == i)
				this.WinOrLose[i].SetActive(true);
			else
				this.WinOrLose[i].SetActive(false);
		}
	}

	/// <summary>
	/// Only indices 0 to 3 of gifts map to items, each with its own id and icon. count rises only
	/// for non-zero entries, so icons pack without gaps. For example, {0,500,0,20} puts index 1 at
	/// x=0 and index 3 at x=50.
	/// </summary>
	void AddItem(int[] gifts)
	{
		PanelTools.DestroyGameObject(this.wupin);
		int count = 0;
		for (int i = 0; i < gifts.Length; i++)
		{
			Client.Data.Item t = null;
			if (i == 3 && gifts[i] != 0)
			{
				t = Utils.CreateClientItem(gifts[i], 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true, 1);
				count++;
			}
			if (i == 1 && gifts[i] != 0)
			{
				t = Utils.CreateClientItem(gifts[i], 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, true, 1);
				count++;
			}
			if (i == 0 && gifts[i] != 0)
			{
				t = Utils.CreateClientItem(gifts[i], 100005, Singleton<StringManager>.me.GetById(StringIndex.Name580), "100001", 10000, true, 1);
				count++;
			}
			if (i == 2 && gifts[i] != 0)
			{
				t = Utils.CreateClientItem(gifts[i], 100007, Singleton<StringManager>.me.GetById(StringIndex.Name583), "HangHaiBi01", 10000, true, 1);
				count++;
			}
			if (t != null)
			{
				var _s = PanelTools.AddChild(this.wupin, this.Item).GetComponent<BagItem>();
				t.ShowName = false;
				// Icons are drawn at half size inside the reward panel.
				_s.gameObject.transform.localScale = Vector3.one * 0.5f;
				_s.gameObject.transform.localPosition = Vector3.zero + (count - 1) * pos;
				_s.InitShow(t, true, BagItem.BagItemPanelType.Default);
			}
		}
	}
}
