/*
 * Shows one seaway boat's details and lets the player attack it. onShow subscribes the panel's
 * label and icon handlers to the ClientBoat's change events, then feeds it the boat found by the
 * pid in index; onHide removes the same handlers. The attack button runs a chain of client-side
 * checks. It may offer to buy an extra attempt and then rerun the checks. Otherwise it requests
 * PVP data and switches to the grid attack panel when the seaway data's MsgBackDo callback fires.
 * Cargo is shown as item cells in a grid that is repositioned after a short delay.
 */
using UnityEngine;
using System.Collections.Generic;
using BattleClient;
using Client;
using Client.Data;
using System.Collections;
using EnumType;

namespace UI
{


	public class UIGreatBoatDetail : PanelBase
	{
		#region 控件
		private GameObject RobBtn;
		private UILabel NameLab;
		private UILabel GongHuiLab;
		private UILabel robedTimesLab;
		private UILabel treamLevelLab;
		private UILabel shouyilab;
		private UILabel BuffShow;
		private GameObject grid;
		private GameObject item;
		private GameObject wushouyi;
		private GameObject Icon;
		private GameObject Iconlose;

		#endregion


		private const PanelID id = PanelID.GreatBoatDetail;
		private ClientBoat boat = new ClientBoat();

		/// <summary>
		/// Pid of the boat's owner. It selects the boat in onShow, is compared with the player's
		/// own Pid, and is sent with the PVP request. It stays -1 until set from outside.
		/// </summary>
		public long index = -1;
		/// <summary>
		/// Price of the next extra attack attempt. It is set in OnQiangDuoClick and checked against
		/// the player's diamonds in SendBuyRobTimes.
		/// </summary>
		private int needDiaNum;


		public override PanelID GetPanelID()
		{
			return PanelID.GreatBoatDetail;
		}

		public override string GetResPath()
		{
			return "UiSeawayBoatDetails.prefab";
		}


		protected override void Initimp(System.Collections.Generic.List<GameObject> prefabs)
		{
			// prefabs[1] is the cell template cloned into the cargo grid.
			item = prefabs[1];
			NameLab = PanelTools.Find<UILabel>(Root, "Name");
			GongHuiLab = PanelTools.Find<UILabel>(Root, "GongHui");
			robedTimesLab = PanelTools.Find<UILabel>(Root, "BeiQiangCiShu");
			treamLevelLab = PanelTools.Find<UILabel>(Root, "DengJi");
			BuffShow = PanelTools.Find<UILabel>(Root, "Buff");

			m_clostBtn = PanelTools.Find(Root, "GuanBiButton");
			RobBtn = PanelTools.Find(Root, "QiangDuoButton");
			shouyilab = PanelTools.Find<UILabel>(Root, "Bg/Label");

			grid = PanelTools.Find(Root, "DaoJu/Grid");
			UIEventListener.Get(RobBtn).onClick = OnQiangDuoClick;
			wushouyi = PanelTools.Find(Root, "WuShouYi");
			Icon = PanelTools.Find(Root, "Icon");
			Iconlose = PanelTools.Find(Root, "Iconlose");
			
			// The panel starts hidden until it is shown.
			Root.SetActive(false);
		}

		void OnQiangDuoClick(GameObject go)
		{
			// The checks run in order, and the first failing one shows its tip and stops. The go
			// argument is never read, so UpdateRobTimes can call this with null.
			if (Singleton<UserData>.me.player.TeamLevel < 30)
			{
				PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name497));
				return;
			}
			// Cooldown check: with serverTime - RobBoatCD = 450 the remainder is 150, which is
			// above zero, so the attack is refused; at 600 or more it passes.
			if (System.Convert.ToInt32(600 - (Singleton<ServerTime>.me.serverTime - Singleton<UserData>.me.player.Seaway.RobBoatCD)) > 0)
			{
				PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name498));
				return;
			}
			// The player cannot attack their own boat.
			if (index == Singleton<UserData>.me.player.User.Pid)
			{
				PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name500));
				return;
			}
			// Refuses targets more than 10 levels below the player; for example, boat level 35
			// against player level 50 gives -15.
			if (boat.boat.TeamLevel - Singleton<UserData>.me.player.TeamLevel < -10)
			{
				PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name501));
				return;
			}
			// A shared labour refuses the attack, but a boat LabourID of 0 never counts as shared.
			if (boat.boat.LabourID == Singleton<UserData>.me.player.Labour.Id && boat.boat.LabourID != 0)
			{
				PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name502));
				return;
			}

			//挑战次数已经使用完，已经购买次数足够；挑战次数已经使用完，已经购买次数不够；挑战次数已经使用完，无法购买更多挑战次数；
			SystemRefreshCostData Rtimesdata = Singleton<Table<SystemRefreshCostData>>.me.GetById((int)RefreshCostType.SeawayRobBoatIsland);
			// Three attempts are allowed plus one per bought attempt. With 1 bought, the attack
			// after four uses (RobBoatTimes 4 >= 4) goes to the buy branch.
			if (Singleton<UserData>.me.player.Seaway.RobBoatTimes >= 3 + Singleton<UserData>.me.player.Seaway.RobBoatBuyTimes)
			{
				// NeedMoney holds one price per purchase, indexed by how many have been bought.
				// Once RobBoatBuyTimes reaches its length, no more can be bought.
				if (Singleton<UserData>.me.player.Seaway.RobBoatBuyTimes >= Rtimesdata.NeedMoney.Length)
				{
					PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name609));
					return;
				}
				else
				{
					needDiaNum = Rtimesdata.NeedMoney[Singleton<UserData>.me.player.Seaway.RobBoatBuyTimes];
					// Confirming runs SendBuyRobTimes; the attack itself waits for the purchase
					// response.
					PanelManage.me.ShowCommonTips_3(string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1113),needDiaNum), ErrorID.Def, () =>
					{
						SendBuyRobTimes();
					});
					return;
				}
			}
			// The callback is attached before the request is sent, so the response opens the
			// attack panel.
			DataMgr.DataManager.getSeawayData().MsgBackDo += OpenGridBoatAttack;
			DataMgr.DataManager.getSeawayData().SendGetBoatPvpMsg(index);


		}

		void SendBuyRobTimes()
		{
			if (needDiaNum > Singleton<UserData>.me.player.Diamond)
			{
				PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name17));
				return;
			}
			// The purchase response goes to UpdateRobTimes.
			Net.HttpMgr.me.SendMsg("seaway/buyrobboattimes", new Net.MsgCallBackHandler(UpdateRobTimes), false);
		}

		void UpdateRobTimes(List<Net.MsgData> datalist)
		{
			// Reruns every attack check with the updated counts, which leads to the PVP request if
			// they now pass, then refreshes the route panel's counters.
			OnQiangDuoClick(null);
			PanelManage.me.GetPanel<UIGreatRoutePanel>(PanelID.GreatRoute).UpdateDalityTimes();
		}
		void OpenGridBoatAttack()
		{
			// Grid type and scene type are set before the switch, so they are already in place
			// when GridEscortAttackShip opens.
			DataMgr.DataManager.getGridData().m_gridType = GridType.EscortShipGrid;
			GameData.Ins.SceneTypeEnum = EnumType.SceneTypeEnum.Battle_Result_To_SeawayShip;

			Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GridEscortAttackShip);

		}
		protected override void onShow()
		{
			base.onShow();

			// Handlers are attached before CheckBoat, so any change events it raises during the
			// check reach this panel.
			boat.OnNickChanged += OnNickChanged;
			boat.OnLabourChanged += OnLabourChanged;
			boat.OnTeamLevelChanged += OnTreamLevelChanegd;
			boat.OnRobTimesChanged += OnRobedTimesChanged;
			boat.OnContentChanged += OnContentChanged;
			boat.OnLeftChanged += OnLeftChanged;
			boat.OnQualityChanged += OnQualityChanged;
			boat.OnBuffChanged += OnBuffChanged;
			boat.CheckBoat(DataMgr.DataManager.getSeawayData().GetBoatByPid(index).boat);

		}

		protected override void onHide()
		{
			base.onHide();

			// Mirrors onShow. Without the removal, each later show would add another copy of every
			// handler.
			boat.OnNickChanged -= OnNickChanged;
			boat.OnLabourChanged -= OnLabourChanged;
			boat.OnTeamLevelChanged -= OnTreamLevelChanegd;
			boat.OnRobTimesChanged -= OnRobedTimesChanged;
			boat.OnContentChanged -= OnContentChanged;
			boat.OnLeftChanged -= OnLeftChanged;
			boat.OnQualityChanged -= OnQualityChanged;
			boat.OnBuffChanged -= OnBuffChanged;
		}

		private void OnBuffChanged(Net.Data.Boat newboat)
		{
			// Types 1 to 4 pick a prefix string and show Value divided by 100 as a percent; for
			// example, 1500 shows 15%. Any other type clears the label.
			switch (newboat.Buff.Type)
			{
				case 1:
					BuffShow.text = Singleton<StringManager>.me.GetById(StringIndex.Name751) + (newboat.Buff.Value/100).ToString("0") + "%";
					break;
				case 2:
					BuffShow.text = Singleton<StringManager>.me.GetById(StringIndex.Name752) + (newboat.Buff.Value / 100).ToString("0") + "%";
					break;
				case 3:
					BuffShow.text = Singleton<StringManager>.me.GetById(StringIndex.Name753) + (newboat.Buff.Value / 100).ToString("0") + "%";
					break;
				case 4:
					BuffShow.text = Singleton<StringManager>.me.GetById(StringIndex.Name754) + (newboat.Buff.Value / 100).ToString("0") + "%";
					break;
				default:
					BuffShow.text = string.Empty;
					break;
			}
		}

		private void OnQualityChanged(Net.Data.Boat newboat)
		{
			string str = string.Empty;
			int quality = newboat.Quality;
			// Qualities 1 to 5 each map to a sprite. Any other value leaves str empty and assigns
			// that to the icon.
			switch (quality)
			{
				case 1:
					str = "Seaway/Sea027";
					break;
				case 2:
					str = "Seaway/Sea028";
					break;
				case 3:
					str = "Seaway/Sea025";
					break;
				case 4:
					str = "Seaway/Sea024";
					break;
				case 5:
					str = "Seaway/Sea026";
					break;
			}
			Icon.GetComponent<UISprite>().spriteName = str;
		}

		protected override void OnCloseBtnClick(GameObject go)
		{

			SetVisible(false);
		}

		private void OnNickChanged(Net.Data.Boat newboat)
		{
			NameLab.text = newboat.Nick;
		}

		private void OnLabourChanged(Net.Data.Boat newboat)
		{
			if (newboat.Labour == string.Empty)
			{
				GongHuiLab.text = Singleton<StringManager>.me.GetById(StringIndex.Name93);
			}
			else
			{
				GongHuiLab.text = newboat.Labour;
			}
		}

		private void OnTreamLevelChanegd(Net.Data.Boat newboat)
		{
			treamLevelLab.text = Singleton<StringManager>.me.GetById(StringIndex.Name0) + newboat.TeamLevel;
		}

		private void OnRobedTimesChanged(Net.Data.Boat newboat)
		{
			// For the player's own boat only the icon is reset; the count label is left to
			// OnContentChanged.
			if (newboat.PID == Singleton<UserData>.me.player.User.Pid)
			{
				Icon.SetActive(true);
				Iconlose.SetActive(false);
			}
			else
			{
				robedTimesLab.text = Singleton<StringManager>.me.GetById(StringIndex.Name503) + newboat.RobTimes + Singleton<StringManager>.me.GetById(StringIndex.Name297);
				// Two or more robberies swap the normal icon for Iconlose.
				if (newboat.RobTimes >= 2)
				{
					Icon.SetActive(false);
					Iconlose.SetActive(true);
				}
				else
				{
					Icon.SetActive(true);
					Iconlose.SetActive(false);
				}
			}

		}


		void ClearItem()
		{
			PanelTools.DestroyGameObject(grid);
		}

		private void OnContentChanged(Net.Data.Boat newboat)
		{
			// Old cells are cleared first, so repeated content events do not stack entries.
			ClearItem();
			// Own boat: shows what is left of each cargo slot and hides the attack button. Left is
			// read at the same index as Content, so it must be at least as long.
			if (newboat.PID == Singleton<UserData>.me.player.User.Pid)
			{
				wushouyi.SetActive(false);
				shouyilab.text = Singleton<StringManager>.me.GetById(StringIndex.Name759);
				robedTimesLab.text = Singleton<StringManager>.me.GetById(StringIndex.Name760) + newboat.RobTimes + Singleton<StringManager>.me.GetById(StringIndex.Name725);
				int[] content = newboat.Content;
				for (int i = 0; i < content.Length; i++)
				{
					Item cItem = null;
					int Count = newboat.Left[i];
					// Slots 0 to 3 each map to a fixed item. A slot whose content is 0, or any
					// index past 3, adds no cell.
					if (i == 3 && content[i] != 0)
					{
						cItem = Utils.CreateClientItem(Count, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001);
					}
					if (i == 1 && content[i] != 0)
					{
						cItem = Utils.CreateClientItem(Count, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000);
					}
					if (i == 0 && content[i] != 0)
					{
						cItem = Utils.CreateClientItem(Count, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name580), "100001", 10000);
					}
					if (i == 2 && content[i] != 0)
					{
						cItem = Utils.CreateClientItem(Count, 100007, Singleton<StringManager>.me.GetById(StringIndex.Name583), "HangHaiBi01", 10000);
					}

					if (cItem != null)
					{
						BagItem bagitem = PanelTools.AddChild(grid, item).GetComponent<BagItem>();
						bagitem.gameObject.transform.localScale = Vector3.one * 0.7f;
						cItem.ShowName = false;
						bagitem.InitShow(cItem);
					}
				}
				// With the attack button hidden, the close button moves to x 0. In the other
				// branch it shifts left to sit beside the button.
				m_clostBtn.transform.localPosition = new Vector3(0, -176, 0);
				RobBtn.SetActive(false);
			}
			else
			{
				m_clostBtn.transform.localPosition = new Vector3(-105, -176, 0);
				RobBtn.SetActive(true);
				shouyilab.text = Singleton<StringManager>.me.GetById(StringIndex.Name761);
				robedTimesLab.text = Singleton<StringManager>.me.GetById(StringIndex.Name503) + newboat.RobTimes + Singleton<StringManager>.me.GetById(StringIndex.Name297);
				// A boat robbed twice or more shows wushouyi and returns before listing cargo or
				// repositioning the grid.
				if (newboat.RobTimes >= 2)
				{
					wushouyi.SetActive(true);
					return;
				}
				else
				{
					wushouyi.SetActive(false);
					int[] content = newboat.Content;
					for (int i = 0; i < content.Length; i++)
					{
						Item cItem = null;
						// Other boats show 15% of each slot, rounded up: 1000 gives 150, and 7
						// gives ceil(1.05) = 2.
						int Count = (int)System.Math.Ceiling(content[i] * 0.15);
						if (i == 3 && content[i] != 0)
						{
							cItem = Utils.CreateClientItem(Count, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001);
						}
						if (i == 1 && content[i] != 0)
						{
							cItem = Utils.CreateClientItem(Count, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000);
						}
						if (i == 0 && content[i] != 0)
						{
							cItem = Utils.CreateClientItem(Count, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name580), "100001", 10000);
						}
						if (i == 2 && content[i] != 0)
						{
							cItem = Utils.CreateClientItem(Count, 100007, Singleton<StringManager>.me.GetById(StringIndex.Name583), "HangHaiBi01", 10000);
						}

						if (cItem != null)
						{
							BagItem bagitem = PanelTools.AddChild(grid, item).GetComponent<BagItem>();
							bagitem.gameObject.transform.localScale = Vector3.one * 0.7f;
							cItem.ShowName = false;
							bagitem.InitShow(cItem);
						}
					}

				}
			}
			// Runs on Game.Ins and is reached by both cargo listings, but not by the early return.
			Game.Ins.StartCoroutine(UpdateGrid());
		}

		IEnumerator UpdateGrid()
		{
			// Reposition is delayed by a short wait so it runs after this frame's cell changes.
			yield return new WaitForSeconds(0.01f);
			grid.GetComponent<UIGrid>().Reposition();
		}
		private void OnLeftChanged(Net.Data.Boat newboat)
		{

		}
	}
}
