/*
 * Drives a three-mode trial screen: a main view with one card per mode, plus lazily built detail
 * views listing four stages at each of three difficulties. Cards, difficulties and stages map to
 * table rows through one instance-id scheme: 60000 + (mode+1)*100 + difficulty*10 + stage. Clicks
 * flow from a card (TrianBtn) into OnClickHandle, then OnSelectLevelHandle, then updateDetailView.
 * From there a stage click enters battle setup and a sweep click opens the sweep panel. m_Index
 * (mode) and m_selectLevel (1-based difficulty) are shared by all these handlers, and
 * m_refreshTimes gates both fighting and sweeping.
 */
using UnityEngine;
using System.Collections.Generic;
using Client;
using System;
using Client.Data;
using BattleClient;
using EnumType;

namespace UI
{
	public class UIActivityTrial : PanelBase {

		/// <summary>
		/// Child object names of the three mode cards under Root, indexed by mode 0..2; the same
		/// index picks m_arr, m_Details and the detail prefab.
		/// </summary>
		private string[] m_sListNames =new string[]{ "SiWangMuDi", "RongHuoZhiXin", "ZhiNanZhiLu"};
		private string[] strShowTip = new string[]{
			Singleton<StringManager>.me.GetById(StringIndex.Name76), 
			Singleton<StringManager>.me.GetById(StringIndex.Name77), 
			Singleton<StringManager>.me.GetById(StringIndex.Name78)
		};
		private const PanelID id = PanelID.ActivityTrialPanel;
		/// <summary>
		/// Static, so it is filled once and shared by every panel instance; it maps mode index to
		/// the item ids previewed as rewards on that card.
		/// </summary>
		private static Dictionary<int, int[]> m_arr;
		public override string GetResPath() {
			return "UiYongZheShiLianMain.prefab";
		}
		public override PanelID GetPanelID ()
		{
			return id;
		}
		/// <summary>
		/// Mode whose detail view was opened last; onShow and onCloseHandle act on
		/// m_Details[m_Index].
		/// </summary>
		private int m_Index = 0;

		#region initimplement
		/// <summary>
		/// Filled again from the current detail view on each OnClickHandle, so it always points at
		/// the tabs of the mode last opened.
		/// </summary>
		private GameObject[] SelectLevel = new GameObject[3];
		private string[] SelectLevelNames = new string[]{ "PuTong", "KunNan", "ENeng"};
		/// <summary>
		/// Team levels that unlock the three difficulty tabs, checked in OnClickHandle and
		/// OnSelectLevelHandle independently of the table's NeedLevel.
		/// </summary>
		private int[] Openlevels  = new int[]{ 20, 40, 60};
		private string[] OpenlevelNames = new string[]{ Singleton<StringManager>.me.GetById(StringIndex.Name713), Singleton<StringManager>.me.GetById(StringIndex.Name714), Singleton<StringManager>.me.GetById(StringIndex.Name715) };
		/// <summary>
		/// 1-based difficulty used as the tens digit of instance ids; OnSelectLevelHandle stores
		/// index + 1.
		/// </summary>
		private int m_selectLevel = 1;

		private int m_buyTimeIndex;
		private GameObject[] m_MainViews;
		private GameObject[] m_Details;
		public UILabel m_refreshTime;
		/// <summary>
		/// Remaining attempts computed by UpdateRefTimes; zero blocks both OnSelectPassHandle and
		/// OnSaoDangHandle.
		/// </summary>
		public int m_refreshTimes = 0;
		private GameObject[] m_BuyTimesGo;
		private GameObject[] m_itemPrefab;
		private UISprite[] m_WenZi;
		private  UISprite[] m_Bg;
		private UITexture m_tex;
		private UITexture m_tex1;

		private UILabel[] kaiqiLevel ;
		protected override void  Initimp (List<GameObject> prefabs)
		{
			m_clostBtn = PanelTools.Find( Root, "AnchorTopLeft/ButtonBack" );
			m_tex = PanelTools.Find<UITexture>(Root, "BgDiTu");
			Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Trial2/BgTrial", "BgTrial");

			// Kept for OnClickHandle, which builds mode id's detail view from element id + 1, so
			// the list must hold at least four prefabs.
			m_itemPrefab = prefabs.ToArray();
			if(null == m_arr)
			{
				m_arr = new Dictionary<int, int[]>();
				m_arr[0] = new int[]{ 10012, 10013, 10014};
				m_arr[1] = new int[]{ 9001, 9002, 9003};
				m_arr[2] = new int[]{ 9001, 9002, 9003};
			}

			int ln = 3;
			m_MainViews = new GameObject[ln];
			m_Details = new GameObject[ln];
			kaiqiLevel = new UILabel[ln];
			m_BuyTimesGo = new GameObject[ln];
			m_WenZi  =  new UISprite[ln];
			//背景
			m_Bg  =  new UISprite[ln];
			GameObject go = null;
			m_refreshTime  = PanelTools.FindChild<UILabel>(Root, "CiShu");
			// Each pass wires one mode card; InitItemView needs m_MainViews[i] already set, so it
			// runs last.
			for(int i = 0; i < ln; ++i)
			{
				go = PanelTools.FindChild( Root, m_sListNames[i]);
				m_MainViews[i] = PanelTools.FindChild( go, "YiJi");
				kaiqiLevel[i] = PanelTools.Find<UILabel>(go,"YiJi/KaiQiShiJian");
				kaiqiLevel[i].text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name718),  GetOpenLevelById(i));
				m_WenZi[i] =  PanelTools.Find<UISprite>(go, "WenZi");
				m_Bg[i] =  PanelTools.Find<UISprite>(go, "Bg");
				
				InitItemView(go, i, Game.Ins.mBagItemPrefab);
			}

			TrianBtn temp = null;
			// The TrianBtn object is not stored, but its OnClickHandle delegate registered with
			// UIEventListener keeps it reachable.
			for(int i = 0; i < m_MainViews.Length; ++i)
			{
				temp = new TrianBtn(PanelTools.FindChild( m_MainViews[i], "Tu"), i, OnClickHandle);
			}
			// The consumption label gets the number 6 appended to the localized prefix.
			PanelTools.FindChild<UILabel>(Root, "TiLiXiaoHao").text = Singleton<StringManager>.me.GetById(StringIndex.Name70)+ 6;
			// The panel starts hidden after building; onShow fills its state when it is shown.
			SetVisible(false);
		}

		protected override void onShow()
		{
			// Refresh order: attempts count, locked or unlocked look of each card, then the open
			// detail view if one was built earlier.
			base.onShow();
			Singleton<GuideManager>.me.ActivityTextTips();
			PanelManage.me.GetPanel<UiInstanceDesc>(PanelID.InstanceDescPanel).UpdateExtDrop();
			UpdateRefTimes();
			for(int i = 0; i < m_MainViews.Length; ++i)
			{
				UpdateIsOpenUi(i);
			}
			if(null != m_Details[m_Index])
			{
				updateDetailView(m_Details[m_Index]);
			}
			// Stored 1-based, so mode 0 is saved as 1.
			DataMgr.DataManager.getActivityData().mFirstIndex = m_Index + 1;
		}

		protected override void OnCloseBtnClick(GameObject go)
		{
			base.OnCloseBtnClick(go);
			// When the panel was opened from the gain flow and is still the current panel, closing
			// goes back to GainPanel in the main scene.
			if(DataMgr.DataManager.getGainData().m_panelType != 0 && GameData.m_curPanelId == DataMgr.DataManager.getGainData().m_panelId)
			{
				Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.GainPanel, GameData.MainSceneName, true);
			}
		}

		private void InitItemView(GameObject go, int index, GameObject mItemPrefab)
		{
			PanelTools.FindChild( m_MainViews[index], "mask").SetActive(false);
			int[] arrId = m_arr[index];
			for(int i = 0; i < arrId.Length; ++i)
			{
				Item item = new Item();
				item.item = Singleton<Table<ItemData>>.me.GetById(arrId[i]);
				GameObject itemGo = PanelTools.AddChild( m_MainViews[index], mItemPrefab);
				BagItem it = itemGo.GetComponent<BagItem>();
				it.InitShow(item,true, BagItem.BagItemPanelType.Default);
				if(itemGo.GetComponent<UIWidget>() == null) {
					itemGo.AddComponent<UIWidget>();
				}
				itemGo.GetComponent<UIWidget>().depth = 300;
				itemGo.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
				// Four items per row, 70 apart: item 0 sits at (-70,-100), item 2 at (70,-100),
				// and a fifth item would wrap to (-70,-170).
				itemGo.transform.localPosition = new Vector3((i % 4) * 70 - 70, (-(i / 4) * 70 - 100), 0);
				// Holding an item shows its tip and releasing hides it (see onRewardPressHandle).
				UIEventListener.Get(itemGo).onPress = onRewardPressHandle;
			}
		}
		#endregion 

		#region panelimp
		private void UpdateIsOpenUi(int index)
		{
			// Locked cards switch to the grey shader and grey atlases and show the unlock-level
			// label.
			if (isOpen (index)) {
				PanelTools.FindChild<UITexture> (m_MainViews [index], "Tu").shader = Game.Ins.NormalShader;
				m_WenZi[index].atlas = Game.Ins.m_atlasALlPrefab.atlasMain;
				m_Bg[index].atlas = Game.Ins.m_atlasALlPrefab.atlasTrial;
				kaiqiLevel[index].gameObject.SetActive(false);
			}
			else
			{
				PanelTools.FindChild<UITexture> (m_MainViews [index], "Tu").shader = Game.Ins.GreyShader;
				m_WenZi[index].atlas = Game.Ins.m_atlasALlPrefab.atlasMainGrey;
				m_Bg[index].atlas = Game.Ins.m_atlasALlPrefab.atlasTrialGrey;
				kaiqiLevel[index].gameObject.SetActive(true);
			}
		}
		private bool isOpen(int index)
		{
			return Singleton<UserData>.me.player.TeamLevel >= GetOpenLevelById(index);
		}
		private int GetOpenLevelById(int index)
		{
			// Uses difficulty 1, stage 1 of the mode, so mode 0 reads row 60111 and mode 2 reads
			// row 60311; the card opens at that row's NeedLevel.
			int instanceid = 60000 + (index + 1) * 100 + 10 + 1;
			InstanceData idata = Singleton<Table<InstanceData>>.me.GetById(instanceid);
			return idata.NeedLevel;
		}
		private int GetAllCountById(int index)
		{
			// Same row as GetOpenLevelById; UpdateRefTimes calls it only for mode 0, so every mode
			// shares row 60111's daily limit.
			int instanceid = 60000 + (index+1) * 100 + 10+1;
			InstanceData idata = Singleton<Table<InstanceData>>.me.GetById(instanceid);
			return idata.DailyTimes;
		}
		
		public void UpdateRefTimes()
		{
			// Daily limit plus extra purchased times minus times used, for example 3 + 1 - 2 = 2
			// attempts left.
			int allFightCount = GetAllCountById(0) +  Singleton<UserData>.me.GetRelationExtTimes(6) - Singleton<UserData>.me.GetRelationRefTimes( 60000);
			m_refreshTime.text = Singleton<StringManager>.me.GetById(StringIndex.Name71) + allFightCount.ToString();
			m_refreshTimes = allFightCount;
		}


		/// <summary>
		/// b is -1 from a card click; any other value forces that difficulty index and skips
		/// refreshing the tab labels.
		/// </summary>
		public void OnClickHandle(int id, int b=-1)
		{
			if(!isOpen(id))
			{
				PanelManage.me.ShowCommonTips(string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name717), GetOpenLevelById(id)));
				return;
			}
			m_Index = id;
			DataMgr.DataManager.getActivityData().mFirstIndex = id + 1;
			// Detail views are built once per mode and reused; the back button only deactivates
			// them.
			if(null == m_Details[id])
			{
				m_Details[id] = PanelTools.AddChild( Root, m_itemPrefab[id + 1]);
				//绘制背景图片
				m_tex1 = PanelTools.Find<UITexture>(m_Details[id], "Bg/Bg");
				Singleton<ResourceManager>.me.SetTexture(m_tex1, "UiTexUseCode/Trial2/BgTrial", "BgTrial");
				
				UIEventListener.Get(PanelTools.Find(m_Details[m_Index], "AnchorTopLeft/ButtonBack")).onClick = onCloseHandle;
			}
			for(int i = 0; i < 3; ++i)
			{
				SelectLevel[i] = PanelTools.Find(m_Details[m_Index], "Select/"+SelectLevelNames[i]);
				TrialBtnType temp = new TrialBtnType(SelectLevel[i], i, OnSelectLevelHandle);
			}
			GameObject go = m_Details[id];
			go.SetActive(true);
			int currentid = 60000 + (m_Index+1) * 100 + 10 + 1;
			InstanceData idata = Singleton<Table<InstanceData>>.me.GetById(currentid);
			int max = 0;
			if(b != -1)
			{
				max = b;
			}
			else
			{
				// Picks the highest unlocked tab: at team level 45, tabs 0 and 1 qualify, so max =
				// 1, and tab 2 shows its name plus "(60" and a suffix.
				for(int i = 0; i < 3; ++i)
				{
					if(Openlevels[i] <= Singleton<UserData>.me.player.TeamLevel)
					{
						max = i;
						PanelTools.FindChild<UILabel>(SelectLevel[i],"Label2").text = OpenlevelNames[i];
						if(i > 0)
							PanelTools.FindChild(SelectLevel[i], "KaiQiDengJi").SetActive(false);
					}
					else
					{
						PanelTools.FindChild<UILabel>(SelectLevel[i], "Label2").text =  string.Concat(OpenlevelNames[i] , "(", Openlevels[i] , Singleton<StringManager>.me.GetById(StringIndex.Name716));
					}
				}
			}
			// If the team is below 20, max stays 0 and OnSelectLevelHandle only shows the level
			// tip without refreshing.
			OnSelectLevelHandle(max);
		}
		
		private void updateDetailView(GameObject go)
		{
			int levels = m_selectLevel;
			// Stages are children NanDu1..NanDu4; stage i is the units digit of the instance id.
			for(int i = 1; i <= 4; ++i)
			{
				GameObject temp = PanelTools.FindChild( go, "NanDu" + i);
				GameObject btn =  PanelTools.FindChild( temp, "Button");
				GameObject starGo =  PanelTools.FindChild( temp, "Star");
				GameObject bg = PanelTools.FindChild( temp, "Bg");
				starGo.SetActive(false);
				btn.SetActive(false);
				int currentid = 60000 + (m_Index+1) * 100 + levels * 10 + i;
				InstanceData idata = Singleton<Table<InstanceData>>.me.GetById(currentid);

				GameObject shoushaGo = PanelTools.FindChild( temp, "ShouSha");
				// The first-clear reward appears only while this stage has no entry in Instances
				// and the row defines a FirstDrop.
				if(!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(currentid) && idata.FirstDrop != null)
				{
					shoushaGo.SetActive(true);
					SetShouCiShow(shoushaGo, idata.FirstDrop);
				}
				else 
				{
					shoushaGo.SetActive(false);
				}


				UILabel label = PanelTools.Find <UILabel>(temp, "DengJi");
				new TrialBtnType(bg, i, OnSelectPassHandle);
				Debuger.LogWarning("Update SaoDang");
				// Three outcomes: a cleared stage with a positive value gets sweep and stars, an
				// uncleared one gets a green label, and a locked one gets a red label with the
				// required level.
				if(Singleton<UserData>.me.player.TeamLevel >= idata.NeedLevel)
				{
					label.text = "";
					if(Singleton<UserData>.me.player.Instance.Instances.ContainsKey(idata.Id))
					{
						if(Singleton<UserData>.me.player.Instance.Instances[idata.Id] > 0)
						{
							InitShowSweepAndStar(btn, starGo, currentid);
						}
					}
					else
					{
						label.applyGradient = false;
						label.color = new Color(0.35f, 1f, 0.20f);
						label.effectColor = new Color(0.02f, 0.02f, 0.06f);
						label.text = Singleton<StringManager>.me.GetById(StringIndex.Name711);
					}
				}
				else
				{
					//开启需要
					label.applyGradient = false;
					label.color = new Color(1f, 0f, 0f);
					label.effectColor = new Color(0.18f, 0.0f, 0.0f);
					label.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name62), idata.NeedLevel) + Singleton<StringManager>.me.GetById(StringIndex.Name457);
				}
			}
		}
		private void SetShouCiShow(GameObject go, int[] firstDrop)
		{
			int id = firstDrop[0];

			// Runs once, so only the first FirstDrop item is shown.
			for(int j = 0; j < 1; ++j)
			{
				ItemData itemData = Singleton<Table<ItemData>>.me.GetById(id);
				PanelTools.FindChild<UISprite>(go, "Kuang").spriteName = CardUtils.getQualityBoxName(itemData.Quality);
				ParameterDef.SetItemAtlasAndIcon(PanelTools.FindChild<UISprite>(go, "Icon"), itemData.Icon, false);
				// Quality is treated as 1-based when indexing m_BgQuality.
				PanelTools.FindChild<UISprite>(go, "Di").spriteName = GameData.m_BgQuality[itemData.Quality - 1];
			}
		}
		private void onCloseHandle(GameObject go)
		{
			m_Details[m_Index].SetActive(false);
		}

		private void OnSelectPassHandle(int index)
		{
			// Same id scheme as updateDetailView, so mode 0, difficulty 2, stage 3 gives 60123.
			int currentid = 60000 + (m_Index+1) * 100 + m_selectLevel * 10 + index;
			InstanceData idata = Singleton<Table<InstanceData>>.me.GetById(currentid);

			//小于等级
			if(Singleton<UserData>.me.player.TeamLevel < idata.NeedLevel) 
			{
				GameData.Ins.ShowTips(string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name717), idata.NeedLevel), 2);
				return;
			} 
			//	小于体力
			if(Singleton<UserData>.me.player.Vigour.Value < idata.ConsumeVigour) 
			{
				// With too little vigour, the vigour item purchase panel opens if the bag holds
				// one, otherwise the general vigour panel.
				if(Singleton<BagList>.me.isHaveVigour())
				{
					Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VigourGoodsBuy);
				}
				else
				{
					GameData.Ins.ShowVigourPanel();
				}
				return;
			} 


			if(m_refreshTimes == 0)
			{
				//体力还有..刷新次数不够
				GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name75), 2);
				return;
			} 
			SetVisible(false);
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.ActivityMainScenePanel);

			// Marks the coming battle so its result screen routes back to the trial.
			GameData.Ins.SceneTypeEnum = EnumType.SceneTypeEnum.Battle_Result_To_Trial;

			// Difficulty and stage packed as two digits, for example difficulty 2 stage 3 gives
			// 23.
			DataMgr.DataManager.getActivityData().mSecondIndex = 10 * m_selectLevel + index;
			DataMgr.DataManager.getInstaceDescData().curretInstanceId =currentid;
			DataMgr.DataManager.getInstaceDescData().UpdateInstanceData();
			DataMgr.DataManager.getGridData().m_gridType = GridType.TrialGrid;
			
			GameData.Ins.mCurrentInstanceType = 0;
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.InstanceDescPanel);
		}

		private void OnSelectLevelHandle(int index)
		{
			// A locked tab leaves m_selectLevel and the highlight unchanged.
			if(Openlevels[index] > Singleton<UserData>.me.player.TeamLevel)
			{
				GameData.Ins.ShowTips(string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name717), Openlevels[index]), 2);
				return;
			}
			m_selectLevel = index + 1;
			for(int i = 0; i < 3; ++i)
			{
				if(i == index)
				{
					PanelTools.FindChild(SelectLevel[i], "WeiXuanZhong").SetActive(false);
					PanelTools.FindChild(SelectLevel[i], "XuanZhong").SetActive(true);
				}
				else
				{
					PanelTools.FindChild(SelectLevel[i], "WeiXuanZhong").SetActive(true);
					PanelTools.FindChild(SelectLevel[i], "XuanZhong").SetActive(false);
				}
			}
			updateDetailView(m_Details[m_Index]);
		}

		private void InitShowSweepAndStar( GameObject _btnGo, GameObject StarItem, int _id)
		{
			Debuger.LogWarning("InitShowSweepAndStar----" + _id);
			// The player's value for this id is also the star count: a value of 2 shows stars 1
			// and 2 and hides star 3.
			if(Singleton<UserData>.me.player.Instance.Instances[_id] > 0)
			{
				_btnGo.SetActive(true);
				new TrialBtnType(_btnGo, _id, OnSaoDangHandle);
			}
			else
			{
				_btnGo.SetActive(false);
			}

			StarItem.SetActive(true);
			for(int i=1; i<=3; ++i)
			{
				if(i<=Singleton<UserData>.me.player.Instance.Instances[_id])
				{
					PanelTools.FindChild(StarItem, i.ToString()).SetActive(true);
				}
				else
				{
					PanelTools.FindChild(StarItem, i.ToString()).SetActive(false);
				}
			}
		}
		private int currentId;
		/// <summary>
		/// index is a full instance id, passed in from InitShowSweepAndStar.
		/// </summary>
		private void OnSaoDangHandle(int index)
		{
			if(m_refreshTimes == 0)
			{
				//体力还有..刷新次数不够
				GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name75), 2);
				if(PanelManage.me.GetPanel<UIInstanceSweep>(PanelID.InstanceSweepPanel).Root.activeSelf)
					PanelManage.me.GetPanel<UIInstanceSweep>(PanelID.InstanceSweepPanel).Root.SetActive(false);
				return;
			} 

			currentId = index; 
			if(Singleton<UserData>.me.player.Instance.Instances.ContainsKey(currentId))
			{
				//vipLevel >= 5
				if(Singleton<UserData>.me.player.Vip < 5)
				{
					GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name1062), 2);
					return;
				}
				else if(Singleton<UserData>.me.player.Vip < 8 && Singleton<UserData>.me.player.Instance.Instances[currentId] < 3)
						{
					GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name1063), 2);
					return;
				}
			}

			DataMgr.DataManager.getInstaceDescData().curretInstanceId = GameData.Ins.currentInsanceId =currentId;

			Debuger.Log("id = " + GameData.Ins.currentInsanceId);

			if(Singleton<UserData>.me.player.Vigour.Value < Singleton<Table<InstanceData>>.me.GetById(DataMgr.DataManager.getInstaceDescData().curretInstanceId).ConsumeVigour) 
			{
				if(Singleton<BagList>.me.isHaveVigour())
				{
					Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VigourGoodsBuy);
				}
				else
				{
					GameData.Ins.ShowVigourPanel();
				}
			}
			else if(Singleton<UserData>.me.player.Vip == 0)
			{
				GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name331), 2);
			}
			else
			{
				GameData.Ins.LoveDialogIndex = 0;
				DataMgr.DataManager.getInstaceDescData().UpdateInstanceData();
				
				// A single sweep, not a multi-sweep.
				GameData.Ins.currentInstanceSweepCount = 1;
				
				DataMgr.DataManager.getInstaceDescData().isMultiTImes = false;
				Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.InstanceSweepPanel);
				// After the sweep, the event triggers OnUpdateReftimesHandle so the attempts label
				// refreshes.
				SLG.GlobalEventSet.SubscribeEvent(SLG.eEventType.UpdateXiuXingZhiDiEvent, OnUpdateReftimesHandle);
			}
		}
		
		private bool OnUpdateReftimesHandle(SLG.EventArgs args)
		{
			// Removes the subscription first, so each sweep triggers one refresh.
			SLG.GlobalEventSet.me.removeEvent((int)SLG.eEventType.UpdateXiuXingZhiDiEvent);
			UpdateRefTimes();
			return true;
		}

		#endregion
		private void onRewardPressHandle(GameObject go, bool b)
		{
			UiItemTips panel = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
			if(b)
			{
				BagItem bagItem = go.GetComponent<BagItem>();
				Item owned = Singleton<UiBagData>.me.GetItemDataById(bagItem.ItemData.item.Id);
				// Items the player does not own show a count of 0.
				int count = owned != null ? owned.count : 0;
				panel.Display(count, bagItem.ItemData.item, go, 0, 40, false);
			}
			else
			{
				panel.Hide();
			}
		}
	}

	/// <summary>
	/// Click wrapper around a GameObject: the first constructor calls back with (id, -1), the
	/// second with (curPass, id).
	/// </summary>
	public class TrianBtn
	{
		private System.Action<int, int> m_callbackHandle;
		private System.Action<int, int> m_callbackTwoHandle;
		private int m_id = 0;
		private int m_curPassId = 0;
		public TrianBtn(GameObject go, int id, System.Action<int, int>callback)
		{
			m_id = id;
			m_callbackHandle = callback;
			UIEventListener.Get(go).onClick = OnClickHandle;
		}

		public TrianBtn(GameObject go, int curPass, int id, System.Action<int, int> callback)
		{
			m_id = id;
			m_curPassId = curPass;
			m_callbackTwoHandle = callback;
			UIEventListener.Get(go).onClick = OnClickTwoHandle;
		}
		
		private void OnClickHandle(GameObject go)
		{
			m_callbackHandle(m_id, -1);
		}

		private void OnClickTwoHandle(GameObject go)
		{
			m_callbackTwoHandle(m_curPassId, m_id);
		}
	}
}
