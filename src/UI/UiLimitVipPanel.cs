/*
 * Shows a seven-day limited VIP purchase panel for the event stored under key 114. On show, it
 * works out which day of a seven-day cycle the player is on, from server time, the player's open
 * time and the activity's start-hour offset. It then registers a countdown on
 * Game.Ins.UpdateCDTimeDo and selects day 1. Tabs past that day are locked. Each day's
 * LimitVipData row, chosen from rows whose RewardParam matches the event, feeds two LimitVipItem
 * slots (0 and 1). Each slot shows prices, remaining purchases and an icon, and sends its own
 * purchase request. Purchase counts are keyed as RId * 100 + slot, and a reply refreshes both
 * slots through UpdateUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Client.Data;
using Common;
using DataMgr;
using Net;

namespace UI
{
    public class UiLimitVipPanel : PanelBase
    {

        const PanelID id = PanelID.LimitVipPanel;

		/// <summary>
		/// Slot 0 widget; it reads Item1 of the day's LimitVipData row.
		/// </summary>
		LimitVipItem m_Item1;
		/// <summary>
		/// Slot 1 widget; it reads Item2 of the row. Public because LimitVipItem.UpdateItem reaches
		/// it through the panel manager.
		/// </summary>
		public LimitVipItem m_Item2;
		List<LimitVipData> rechageDataList = new List<LimitVipData>();

		/// <summary>
		/// Seven day tabs, whose scene objects are named "1" to "7" so OnTabClick can parse the day
		/// from the clicked object's name.
		/// </summary>
		tabItem[] btns = new tabItem[7];
        UILabel daojiShi;
		/// <summary>
		/// Current day in the cycle, from 1 to 7, set in onShow and used to lock later tabs.
		/// </summary>
		int showDay;


		public UiLimitVipPanel ()
		{
		}

		public override PanelID GetPanelID ()
		{
			return PanelID.LimitVipPanel;
		}

		public override string GetResPath ()
		{
			return "";
		}

		protected override void Initimp (List<GameObject> prefabs)
		{
			// Both slots get UpdateUI as their purchase callback, so buying in either slot redraws
			// both.
			m_Item1 = new LimitVipItem (0, PanelTools.Find (Root, "DaoJu1"), UpdateUI);
			m_Item2 = new LimitVipItem (1, PanelTools.Find (Root, "DaoJu2"), UpdateUI);
			for (int i = 0; i < btns.Length; i++) {
				btns [i] = new tabItem (i + 1, PanelTools.Find (Root, "TianShu/" + (i + 1)));
				UIEventListener.Get (btns [i].obj).onClick = this.OnTabClick;
			}
			SetVisible (false);
            daojiShi = PanelTools.Find<UILabel>(Root,"Time");
		}

		int eventId;

		EventData data;
		protected override void onShow ()
		{
			base.onShow ();
			// TryGetValue leaves eventId at 0 when key 114 is absent.
			UserData.me.player.Event.EventIds.TryGetValue (114, out eventId);
			data = Singleton<Table<EventData>>.me.GetById(eventId);

            DateTime serverTime = Utils.GetTime(ServerTime.me.serverTime.ToString());
            // The activity starts StartTime[0] hours after the player's OpenTime, with both values
            // in seconds before conversion.
            DateTime openTime = Utils.GetTime((DataManager.getNewActivityData().activityIds[114].mData.StartTime[0] * 3600 + UserData.me.player.OpenTime).ToString());
            TimeSpan sspan = serverTime - DateTime.Parse(openTime.ToString());
            // Day count is 1-based, and anything under one full day counts as day 1, e.g. 0 days
            // gives 1 and 2 days gives 3.
            if (sspan.Days > 0)
            {
                showDay = sspan.Days + 1;
            }
            else {
                showDay = 1;
            }

            // Wraps into 1..7, e.g. showDay 9 gives 2, and showDay 7 or 14 gives 7 rather than 0.
            showDay = showDay % 7 == 0 ? 7 : showDay % 7;
            // Removing before adding keeps a single subscription when the panel is shown
            // repeatedly.
            Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
            Game.Ins.UpdateCDTimeDo += UpdateActivityTime;
            Game.Ins.InvokeRepet();
            // Passing null selects day 1.
            OnTabClick(null);
        }

        long DaoJiShi;
        void UpdateActivityTime()
        {
            // Seconds left until EndTime[0] hours after the player's OpenTime.
            DaoJiShi = DataManager.getNewActivityData().activityIds[114].mData.EndTime[0] * 3600 + UserData.me.player.OpenTime - ServerTime.me.serverTime;
            // When more than a week (604800 s) remains, one week is taken off, e.g. 700000 becomes
            // 95200.
            DaoJiShi = DaoJiShi > 7 * 24 * 3600 ? DaoJiShi - 7 * 24 * 3600 : DaoJiShi;
            if (DaoJiShi > 0)
            {
                daojiShi.text = String.Format(StringManager.me.GetById(StringIndex.Name898), Utils.GetTimeActivity(DaoJiShi));
            }
            else {
                daojiShi.text = String.Format(StringManager.me.GetById(StringIndex.Name898), Utils.GetTimeActivity(DaoJiShi));
                // Once the countdown reaches zero the handler unsubscribes itself; onHide reads
                // the last DaoJiShi value.
                Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
            }
        }

		public void OnTabClick (GameObject go)
		{
			// A null object means day 1, which onShow relies on; otherwise the tab's name is the
			// day number.
			int day = go == null ? 1 : int.Parse (go.name);
			if (day > showDay) {
				GameData.Ins.ShowTips (StringManager.me.GetById (StringIndex.Name899), 2);
				return;
			}

			UpdateItem (day);
			UpdateTab (day);
		}

		int rewardLunCount;

		/// <summary>
		/// Tab states: 0 for the selected day, 1 for other reachable days, 2 for days after
		/// showDay.
		/// </summary>
		private void UpdateTab (int day)
		{
			for (int i = 0; i < btns.Length; i++) {
				if (btns [i].day <= showDay) {
					if (day == btns [i].day) {
						btns [i].SetState (0);
					} else {
						btns [i].SetState (1);
					}
				} else {
					btns [i].SetState (2);

				}
			}
		}

        protected override void onHide()
        {
            base.onHide();
            // DaoJiShi starts at 0, so the "idle" request is also sent if the countdown never ran;
            // its reply handler does nothing.
            if (DaoJiShi <= 0)
            {
                Net.HttpMgr.me.SendMsg("idle", LoginBack, false);
            }
            Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
        }

        private void LoginBack(List<MsgData> jsonList)
        { 
        
        }

		/// <summary>
		/// Filters every LimitVipData row to those matching the event's RewardParam, keeping table
		/// order, then takes row id-1. For example, day 3 uses the third matching row, and both
		/// slots receive that same row.
		/// </summary>
		private void UpdateItem (int id)
		{
			UserData.me.player.Event.EventIds.TryGetValue (114, out eventId);
			var data = Singleton<Table<EventData>>.me.GetById(eventId);
			rewardLunCount = data.RewardParam;
			ArrayList list = Singleton<Table<LimitVipData>>.me.GetAllData ();
			rechageDataList.Clear ();
			for (int i = 0; i < list.Count; i++) {
				if ((list [i] as LimitVipData).RewardParam == rewardLunCount) {
					rechageDataList.Add (list [i] as LimitVipData);
				}
			}
			LimitVipData item=	rechageDataList[id-1];
			m_Item1.UpdateUi (item);
			m_Item2.UpdateUi (item);
		}

		void UpdateUI ()
		{
			m_Item1.ShowValue ();
			m_Item2.ShowValue ();
		}
	}

	/// <summary>
	/// One purchasable entry. Its itemData array holds a unit multiplier at [2], two unit prices at
	/// [3] and [4], a purchase limit at [5], a required VIP level at [6] and a value at [7] shown
	/// in the limit label.
	/// </summary>
	public class LimitVipItem
	{
		public Action backDo;
		public int id;
		GameObject[] stars = new GameObject[6];
		UILabel Name;
		UnityEngine.GameObject btn;
		UILabel value;
		UILabel sValue;
		UILabel mLeft;
		UILabel zeKou;
		UISprite icon;
		UISprite kuang;
		UISprite di;
		public UILabel buyNum;
		UILabel num;
		UILabel needVip;
		UIButton btnSpr;

		LimitVipData mData;

		Item m_Item;
		int[]itemData;
		UiItemTips tips;
		UiHeadTips tipscard;

		public LimitVipItem (int id, GameObject obj, Action callbackDo)
		{
			this.id = id;
			this.backDo = callbackDo;
			Name = PanelTools.Find<UILabel> (obj, "Name");
			value = PanelTools.Find<UILabel> (obj, "YuanJia");
			sValue = PanelTools.Find<UILabel> (obj, "XianJia");
			mLeft = PanelTools.Find<UILabel> (obj, "XianGou");
			zeKou = PanelTools.Find<UILabel> (obj, "ZheKou");
			num = PanelTools.Find<UILabel> (obj, "TuBiao/ShuLiang");
			icon = PanelTools.Find<UISprite> (obj, "TuBiao/Icon");
			kuang = PanelTools.Find<UISprite> (obj, "TuBiao/Kuang");
			di = PanelTools.Find<UISprite> (obj, "TuBiao/Di");
			buyNum = PanelTools.Find<UILabel> (obj, "BuyNum");
			btnSpr = PanelTools.Find<UIButton> (obj, "Button");

			// Only slot 1 has a NeedVip label, and UpdateUi writes it only for slot 1.
			if (id == 1) {
				needVip=PanelTools.Find<UILabel>(obj,"NeedVip");
			}
			for (int i = 0; i < stars.Length; i++) {
				stars [i] = PanelTools.Find (obj, "Stars/StarClone" + i);
			}
			UIEventListener.Get(PanelTools.Find(obj, "Button")).onClick = this.OnBuyClick;
			UIEventListener.Get(PanelTools.Find(obj,"TuBiao")).onPress=this.OnItemPress;
		}


		/// <summary>
		/// A null row leaves the slot unchanged. With isFrom true, the limit label is not
		/// rewritten.
		/// </summary>
		public void UpdateUi (LimitVipData data,bool isFrom=false)
		{
			if (data != null) {
				mData = data;
				itemData = id == 0 ? data.Item1 : data.Item2;
				if (id == 1) {
					needVip.text=String.Format(StringManager.me.GetById(StringIndex.Name907),data.Item2[6]);
				}
				SetIcon (Utils.RewardItem (itemData));
                ShowValue(isFrom);
			}
		}

		public void ShowValue (bool isfrom=false)
		{
			// Both prices are unit price times itemData[2].
			value.text =string.Format( StringManager.me.GetById(StringIndex.Name872),itemData[3]*itemData[2]);
			sValue.text = String.Format (StringManager.me.GetById (StringIndex.Name895), itemData [4] * itemData[2]);
			if (!isfrom) {
				mLeft.text =String.Format( StringManager.me.GetById(StringIndex.Name896),itemData[7],DataManager.getNewActivityData().LimitVIPCount [mData.RId * 100 + id]);
			}
				
				// Ratio scaled to tenths, e.g. prices 80 and 100 give "8.0".
				zeKou.text = String.Format(StringManager.me.GetById(StringIndex.Name897),(itemData [4]*10/(float)itemData [3]).ToString("0.0"));
			if (UserData.me.player.Event.LimitItemVIPCount != null) {
				if (UserData.me.player.Event.LimitItemVIPCount.ContainsKey (mData.RId * 100 + id)) {
					// Remaining purchases are the limit minus the count bought, e.g. limit 5 with
					// 2 bought shows "3/5". With no count recorded, the full limit is shown.
					buyNum.text = (itemData [5]-UserData.me.player.Event.LimitItemVIPCount [mData.RId*100 + id])+ "/" + itemData [5];
				} else {
					buyNum.text = itemData [5] + "/" + itemData [5];
				}
			} else {
				buyNum.text = itemData [5] + "/" + itemData [5];
			}
			// Only the first character is checked; a leading "0" greys the button.
			if (buyNum.text.Substring (0, 1) == "0") {
				btnSpr.normalSprite = "ButtonHui";
			} else {
				btnSpr.normalSprite = "Button14";
			}
		}



		/// <summary>
		/// A null object means table id 1. The row is pushed into the panel's slot 1 with isFrom
		/// true.
		/// </summary>
		public void OnTabClick (GameObject go)
		{
			int id = go == null ? 1 : int.Parse (go.name);
			UpdateItem (id);
		}

		void UpdateItem (int id)
		{
			LimitVipData data = Singleton<Table<LimitVipData>>.me.GetById(id);
			PanelManage.me.GetPanel<UiLimitVipPanel> (PanelID.LimitVipPanel).m_Item2.UpdateUi (data,true);
		
		}

		/// <summary>
		/// Refreshes the panel's slot 1 via OnTabClick(null), then reports true when this slot's
		/// remaining count shows a leading "0".
		/// </summary>
		public bool IsBuy ()
		{
			OnTabClick (null);
			if (buyNum.text.Substring (0, 1) == "0") {
				
				return true;
			}
			return false;
		}

		void SetIcon (Item item)
		{
			m_Item = item;

			// Cards use a fixed quality-4 frame, background index 3 and no count text, and light
			// the first card.Star of the six stars.
			if (item.IsCard) {
                CardTableData card = Singleton<Table<CardTableData>>.me.GetById(m_Item.item.Id);
                Name.text = card.CardName;
                Name.color = DataManager.getEquipStrengthData().NameColor(1);
                ParameterDef.SetHeadAtlasAndIcon(icon, UiCardData.me.GetCardIconName(card.Id, card.Card2DFigure));
				kuang.spriteName = CardUtils.getQualityBoxName (4);
				di.spriteName = GameData.m_BgQuality [3];
				num.text = "";
				for (int i = 0; i < stars.Length; i++) {
					if (i < card.Star) {
						stars [i].SetActive (true);
					} else {
						stars [i].SetActive (false);
					}
				}
			} else {
				Name.text = item.item.Name;
				Name.color = DataManager.getEquipStrengthData().NameColor (item.item.Quality);
				icon.atlas = Game.Ins.m_atlasALlPrefab.atlasItems;
                ParameterDef.SetItemAtlasAndIcon(icon, item.item.Icon, false);
				kuang.spriteName = CardUtils.getQualityBoxName (item.item.Quality);
				// Item quality is 1-based here, so quality 1 maps to GameData.m_BgQuality[0].
				di.spriteName = GameData.m_BgQuality [item.item.Quality - 1];
				// Counts of zero or less leave the count label empty.
				num.text = item.count <= 0 ? "" : item.count.ToString ();
				for (int i = 0; i < stars.Length; i++) {
					stars [i].SetActive (false);
				}
			}
		}

		void OnBuyClick (GameObject go)
		{
			// Returns silently when the recorded purchase count has reached the limit in
			// itemData[5].
			if (UserData.me.player.Event.LimitItemVIPCount != null)
            {
                if (UserData.me.player.Event.LimitItemVIPCount.ContainsKey(mData.RId * 100 + id))
                { 
                    if(UserData.me.player.Event.LimitItemVIPCount[mData.RId * 100 + id] >= itemData[5])
                    return;
                }
			}

            // Blocks the request when the required VIP level in itemData[6] exceeds the player's
            // VIP level.
            if (itemData[6] > UserData.me.player.Vip)
            {
                GameData.Ins.ShowTips(StringManager.me.GetById(StringIndex.Name862), 2);
                return;
            }

            HttpMgr.me.SendMsg("event/limititemvip", CallBack, false, UrlParam.GenParams("dayid", mData.RId), UrlParam.GenParams("addr", id), UrlParam.GenParams("rewardParam",mData.RewardParam));
		}

		/// <summary>
		/// Applies the reply to the activity data first, so backDo redraws from updated counts.
		/// </summary>
		void CallBack (List<MsgData> datas)
		{
			DataManager.getNewActivityData().MsgBack (datas);
			if (backDo != null) {
				backDo ();
			}
		}

		void OnItemPress(GameObject go, bool boolen){

			Item item = m_Item;
			tips =PanelManage.me.GetPanel<UiItemTips>( PanelID.ItemTips);
			tipscard=PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
			if (boolen) {
			// Single cards open the card tips; anything else opens item tips with the bag count,
			// or 0 when the item is not in the bag. Releasing the press hides both tips.
			if (item.IsCard && item.count==1) {

					var cardtable = Singleton<Table<CardTableData>>.me.GetById (item.item.Id);
					tipscard.Display (cardtable, cardtable.Level,go,120);
			} else {
					
				int count = UserData.me.player.Bag.Item.ContainsKey (item.item.Id) ? UserData.me.player.Bag.Item [item.item.Id] : 0;

				tips.Display (count, item.item, go, 0, 40, false);
				}
			} else {
				tips.Hide ();
				tipscard.Hide ();
			}
		}

	}


}
