/*
 * Shows the month card panel with two cards. MonthCardItem instances are built with ids 1 and 2,
 * and the item code also handles an id 3 card. Each card reads
 * UserData.me.player.Privilege.MonthCard and server time to pick between buy, renew and claim
 * buttons and a remaining-days label. Claim requests use UpdateShow as their callback, so a reply
 * is applied to the activity data, both cards are redrawn and the action panel's month card red
 * point is updated. Closing this panel also closes the action panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using Net;
using Net.Data;

namespace UI
{
    public class UiMouthCardPanel :PanelBase
    {
        private const PanelID id = PanelID.MonthCardPanel;

        private MonthCardItem monthCard;
        private MonthCardItem gaoJiMonthCard;

        private UIScrollView m_ScrollView;


        public UiMouthCardPanel()
        { 
        
        }


        public override PanelID GetPanelID()
        {
            return PanelID.MonthCardPanel;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.Find(Root, "CloseButton");

			m_ScrollView = PanelTools.Find<UIScrollView> (Root, "ScrollView");

            monthCard = new MonthCardItem();
			monthCard.Init (PanelTools.Find (Root, "ScrollView/Grid/YueKa1"), 1, UpdateShow);

            gaoJiMonthCard=new MonthCardItem();
			gaoJiMonthCard.Init (PanelTools.Find (Root, "ScrollView/Grid/YueKa2"), 2, UpdateShow);
            SetVisible(false);
        }

		protected override void onShow ()
		{
			base.onShow ();
			Common.GameUIManager.me.SetUIPanelDepth (m_ScrollView.gameObject);
			// Passing null skips applying a message and only redraws.
			UpdateShow (null);
			Debuger.LogWarning (UserData.me.player.Privilege.MonthCard.HighEndTime);
		}

        /// <summary>
        /// Serves both as the claim reply handler and as a plain refresh when data is null.
        /// </summary>
        public void UpdateShow(List<MsgData> data)
        {
            if (data != null)
            {
                DataManager.getNewActivityData().MsgBack(data);
            }
			monthCard.UpdateState ();
			gaoJiMonthCard.UpdateState ();
            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).UpdateSingleRedPoint(ActivityType.MonthCard);
        }

		protected override void OnCloseBtnClick (GameObject go)
		{
			base.OnCloseBtnClick (go);
			// Closing this panel also closes its parent action panel.
			PanelManage.me.GetPanel<UiActionPanel> (PanelID.ActionPanel).Close ();
		}
    }


	/// <summary>
	/// One month card row. Its id (1, 2 or 3) selects which MonthCard fields are read and which
	/// request parameter is sent.
	/// </summary>
	public class MonthCardItem
	{
		GameObject lingQuBtn;
		GameObject xuFeiBtn;
		GameObject buyBtn;
		UILabel leftTime;
		int id;

		/// <summary>
		/// Reply handler for claim requests; the panel passes UpdateShow here.
		/// </summary>
		MsgCallBackHandler c;

		public MonthCardItem()
		{ 
		
		}

		public void Init(GameObject obj, int id,MsgCallBackHandler c)
		{
			lingQuBtn = PanelTools.Find (obj, "Button/Button1");
			xuFeiBtn = PanelTools.Find (obj, "Button/Button2");
			buyBtn = PanelTools.Find (obj, "Button/Button3");

			leftTime = PanelTools.Find<UILabel> (obj, "ShengYuTianShu");

			this.id = id;
			this.c = c;
		}

		/// <summary>
		/// Returns the claimed flag for this card's id, and false for any other id.
		/// </summary>
		bool IsCanGetReward()
		{

			bool isGift = false;
			MonthCard monthCard = UserData.me.player.Privilege.MonthCard;
		
			#region 领取月卡礼包的状态

			if (id==1&& monthCard.IsNormalGot)
            {
			    isGift = true;
			}
			else if (id==2 && monthCard.IsHighGot)
            {
				isGift = true;
			}
			else if (id==3 && monthCard.IsFinalGot)
			{
				isGift = true;
			}
			return isGift;

			#endregion
		}

		void OnLingQuClick(GameObject go)
		{
			#region 设置领取月卡礼包的按钮事件

			// Stops here when the card's claimed flag is already set; otherwise it sends a claim
			// request whose reply goes to c.
			bool isGift=IsCanGetReward();
			if (isGift)
				return;
			
			HttpMgr.me.SendMsg("event/monthcard", c,false,UrlParam.GenParams("t",id));

			#endregion
		}

		void OnXuFeiClick(GameObject go)
		{
			// Renewal uses the card id directly as the product id.
			DataManager.getVipData().PayForProduct(Singleton<Table<ProductData>>.me.GetById(id));
		}

		void OnGouMaiClick(GameObject go)
		{
			// Card id 3 maps to product 15; any id outside 1 to 3 leaves pid at 0.
			int pid = 0;
			switch (id)
			{ 
				case 1:
					pid = 1;
					break;
				case 2:
					pid = 2;
					break;
                case 3:
                    pid = 15;
                    break;
			}
			DataManager.getVipData().PayForProduct(Singleton<Table<ProductData>>.me.GetById(pid));
		}


        public void UpdateState()
        {
            // Every handler is cleared and every button hidden first, so each state branch only
            // enables what it needs. A button shown without a handler does nothing when clicked.
            UIEventListener.Get(lingQuBtn).onClick = null;
            UIEventListener.Get(buyBtn).onClick = null;
            UIEventListener.Get(xuFeiBtn).onClick = null;

			MonthCard monthCard = UserData.me.player.Privilege.MonthCard;

			lingQuBtn.SetActive(false);
			xuFeiBtn.SetActive(false);
			buyBtn.SetActive(false);
			leftTime.gameObject.SetActive(false);

			switch (id)
			{ 
			case 1:	UpdateStateNormal(monthCard);break;
			case 2:	UpdateStateHigh(monthCard);break;
                case 3: UpdateStateFinal(monthCard); break;

			}

        }

		void UpdateStateNormal(MonthCard data)
        {
			// An expired card, including one whose end time is 0 or past, only offers the buy
			// button.
			if (ServerTime.me.serverTime >= data.NormalEndTime)
            {
                buyBtn.SetActive(true);
                UIEventListener.Get(buyBtn).onClick = OnGouMaiClick;
                PanelTools.Find<UILabel>(buyBtn, "Label").text = StringManager.me.GetById(StringIndex.Name42);
            }
            else
            {
                leftTime.gameObject.SetActive(true);
				long stemp = (data.NormalEndTime - ServerTime.me.serverTime);
				// Whole days left, rounded down, e.g. 200000 s gives 2.
				int days = (int)(stemp/ 86400);
				int n = 100;
				if (Game.Ins.eReleaseVersion == EReleaseVersion.ENGLISH) {
					n = 200;
				}
				// n is 100, or 200 for the English release, and is passed as the first format
				// argument.
				leftTime.text = string.Format(StringManager.me.GetById(StringIndex.Name881), n, UpdateLeftTime(days, data.IsNormalGot, data.NormalStartTime));
				Debuger.LogWarning (ServerTime.me.serverTime + "/" + data.NormalEndTime + "/" + data.IsNormalGot + "/" + (data.NormalEndTime - data.NormalStartTime)/86400f);
				Debuger.LogWarning (ServerTime.me.serverTime + "/" + data.NormalEndTime + "/" + data.IsNormalGot + "/" + stemp/86400f +"/"+ data.NormalStartTime);
				UpdateBtnState(UpdateLeftTime(days, data.IsNormalGot, data.NormalStartTime), data.IsNormalGot, data.NormalStartTime, data.NormalEndTime);
            }
        }

		void UpdateStateHigh(MonthCard data)
        {
			Debuger.LogWarning (ServerTime.me.serverTime + "/" + data.HighEndTime + "/" + data.IsHighGot + "/" );
			if (ServerTime.me.serverTime >= data.HighEndTime)
            {
                buyBtn.SetActive(true);
                UIEventListener.Get(buyBtn).onClick = OnGouMaiClick;
                PanelTools.Find<UILabel>(buyBtn, "Label").text = StringManager.me.GetById(StringIndex.Name42);
            }
            else
            {
                leftTime.gameObject.SetActive(true);
				long stemp = (data.HighEndTime - ServerTime.me.serverTime);
				int days = (int)(stemp/ 86400);
				int n = 300;
				if (Game.Ins.eReleaseVersion == EReleaseVersion.ENGLISH) {
					n = 600;
				}
				leftTime.text = string.Format(StringManager.me.GetById(StringIndex.Name881), n, UpdateLeftTime(days, data.IsHighGot, data.HighStartTime));
				UpdateBtnState(UpdateLeftTime(days, data.IsHighGot, data.HighStartTime), data.IsHighGot, data.HighStartTime, data.HighEndTime);
            }
        }

        void UpdateStateFinal(MonthCard data)
        {
            Debuger.LogWarning("UpdateStateFinal:IsFinalGot(" + data.IsFinalGot + "),FinalStartTime(" + data.FinalStartTime + ")");
            // A start time of 0 or less means the card is not owned, so only the buy button shows.
            if (data.FinalStartTime <= 0)
            {
                buyBtn.SetActive(true);
                UIEventListener.Get(buyBtn).onClick = OnGouMaiClick;
                PanelTools.Find<UILabel>(buyBtn, "Label").text = StringManager.me.GetById(StringIndex.Name42);
            }
            else
            {
                leftTime.gameObject.SetActive(true);
                leftTime.text = StringManager.me.GetById(StringIndex.Name1464);
                UpdateBtnStateFinal(data.IsFinalGot, data.FinalStartTime);
            }
        }

		/// <summary>
		/// During the final 24 hours, both renew and claim show. Otherwise the buy button is
		/// reused: before the start time it shows a label with no handler, and after that it
		/// becomes the claim button.
		/// </summary>
		void UpdateBtnState(int days, bool state, long times,long endtimes)
        {
			if ((endtimes - ServerTime.me.serverTime) <= 3600 * 24 && (endtimes - ServerTime.me.serverTime) > 0) {
				xuFeiBtn.SetActive(true);
				UIEventListener.Get(xuFeiBtn).onClick = OnXuFeiClick;
				lingQuBtn.SetActive (true);
				UIEventListener.Get (lingQuBtn).onClick = OnLingQuClick;
				PanelTools.Find<UILabel> (lingQuBtn, "Label").text = GetLingQuBtnContent(state);
			} else {
				buyBtn.SetActive (true);
				if (ServerTime.me.serverTime < times) {
					PanelTools.Find<UILabel> (buyBtn, "Label").text = StringManager.me.GetById(StringIndex.Name858);
				} else {
					PanelTools.Find<UILabel> (buyBtn, "Label").text = GetLingQuBtnContent(state);
					UIEventListener.Get(buyBtn).onClick = OnLingQuClick;
				}
			}
        }

        void UpdateBtnStateFinal(bool state, long times)
        {
            buyBtn.SetActive(true);
            UILabel label = PanelTools.Find<UILabel>(buyBtn, "Label");
            if (ServerTime.me.serverTime < times)
            {
                label.text = StringManager.me.GetById(StringIndex.Name858);
            }
            else
            {
                label.text = GetLingQuBtnContent(state);
                UIEventListener.Get(buyBtn).onClick = OnLingQuClick;
            }
        }

		/// <summary>
		/// Name858 is used when already claimed; Name859 is used when still claimable.
		/// </summary>
		string GetLingQuBtnContent(bool bIsGet)
		{
			StringIndex sIndex = StringIndex.Name858;
			if (!bIsGet)
            {
				sIndex = StringIndex.Name859;
			}
			return StringManager.me.GetById(sIndex);
		}

		/// <summary>
		/// Before the start time this returns 31. From 31 days on, it returns 31 if claimed and 32
		/// otherwise. Below that, an unclaimed day is added, e.g. 10 days unclaimed gives 11.
		/// </summary>
		int UpdateLeftTime(int days, bool state, long times)
        {
            Debuger.Log(days + "/" + state + "/" + times);
			if (ServerTime.me.serverTime < times)
            {
                return 31;
            }
			if (days >= 31) {
				return state ? 31 : 32;
			}
			return state ? days : days+1;

        }
	}

}
