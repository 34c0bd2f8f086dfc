/*
 * Builds and runs the hero list panel from UiListHeroData: entries of mHerolist go into the upper
 * grid, and every entry of m_HeroFraglist goes into a second grid placed below a split line.
 * onShow either returns early when coming back from the HeroTuJian panel, or resets its state and
 * calls CreateList. CreateList springs the scroll view back to zero and then runs OnGuideHandle.
 * OnGuideHandle is also queued as a delayed fallback, and it unlocks clicks, closing and scrolling
 * through m_bIsCanClick. Each card's head, labels and click handlers are filled by ListHeadItem
 * and CallHeroitem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DataMgr;
using Client.Data;
using Common;
using Object = UnityEngine.Object;

namespace UI
{
	public class UiListhero : PanelBase
	{
		private const PanelID id = PanelID.HeroListPanel;
		/// <summary>
		/// Set to false in onShow and to true only by OnGuideHandle. While it is false, HeroClick,
		/// OnClickHandle and OnCloseBtnClick ignore input.
		/// </summary>
		private bool m_bIsCanClick  = false;
		private GameObject mCardItem;

		private GameObject mUnCallCard;
		private UIScrollView mScrollView;
		/// <summary>
		/// Holds every card object CreateList spawned in both grids. It is destroyed and rebuilt on
		/// each CreateList, and GetAppointHero and getHeroItemByIndex search it in spawn order.
		/// </summary>
		private List<GameObject> mHeroItemList;
		/// <summary>
		/// One pooled instance shared by all cards with progress at or above 1. setItem creates it
		/// on first need, and onHide returns it to the pool.
		/// </summary>
		private GameObject callHeroTip;
		private GameObject m_grid;
		private GameObject m_grid1;
		private GameObject m_splitLine;
		private UIScrollView mScroll;
		public GameObject m_guideItem;
		public GameObject m_guideCloseBtn;
		private GameObject mRedHeropoint;
		private GameObject mRedpoint;
		
		private UITexture m_tex;
		/// <summary>
		/// The array order is the priority order: OnGuideHandle starts only the first of these
		/// whose condition fits.
		/// </summary>
		private GuideNotForced[] guideType = new GuideNotForced[]{GuideNotForced.GuideUpSkill, 
			GuideNotForced.GuidePeiYang, GuideNotForced.GuideEnchant};

		public UiListhero()
		{
			
		}

		public override string GetResPath()
		{
			return "UiListHero.prefab";
		}

		public override PanelID GetPanelID()
		{
			return PanelID.HeroListPanel;
		}

		/// <summary>
		/// The prefab list must hold at least three entries, because indexes 1 and 2 are read
		/// directly.
		/// </summary>
		protected override void Initimp(List<GameObject> prefabs)
		{
			mCardItem = prefabs[1];
			mUnCallCard = prefabs[2];
			m_tex = PanelTools.Find<UITexture>(Root,"BgPic");
			Singleton<ResourceManager>.me.SetTexture(m_tex,"UiTexUseCode/Mission/BgMission","BgMission");
			mHeroItemList = new List<GameObject>();
			mScrollView = PanelTools.Find(Root, "List/ScrollView").GetComponent<UIScrollView>();
			// The same back button serves as the base class close button and as the object guides
			// point at.
			m_guideCloseBtn = m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
			mRedpoint = PanelTools.Find(Root, "ButtonGroup/Button_call/RedPoint");
			mRedHeropoint = PanelTools.Find(Root,"ButtonGroup/Button_Select/RedPoint");
			m_grid = PanelTools.Find(Root, "List/ScrollView/Grid");
			m_grid1 = PanelTools.Find(Root, "List/ScrollView/Grid1");
			m_splitLine = PanelTools.Find(Root, "List/ScrollView/splitLine");
			mScroll = PanelTools.Find<UIScrollView>((Root),"List/ScrollView");
			UIEventListener.Get(PanelTools.Find(Root, "ButtonGroup/ComboButton")).onClick = this.OnComboClick;
			
			GameObject tn = Singleton<ResourcesPoolMgr>.me.GetResource("UIPrefab/TopMoney/UiTopMoney");
			GameObject newTopMoney = PanelTools.AddChild(Root,tn);
			newTopMoney.AddComponent<TopMoney>();

			SetVisible(false);
			if (mUnCallCard != null)
			{
			}
			if (mScroll != null)
			{
			}
			if (mRedHeropoint!=null)
			{
			}
			if (mRedpoint!=null)
			{
			}
		}
        private void OnComboClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ComboPanel);
        }
		
		/// <summary>
		/// The IsFromHeroList flag is set before switching to HeroTuJian. When it is set, the
		/// existing list is kept and only scrolling is turned back on. This method does not clear
		/// the flag.
		/// </summary>
		protected override void onShow()
		{
			base.onShow();
			// Scrolling stays off until OnGuideHandle enables it, so the list cannot be dragged
			// while the spring and guides settle.
			mScrollView.enabled = false;
			Singleton<GameUIManager>.me.SetUIPanelDepth(mScrollView.gameObject);
			var d = DataMgr.DataManager.getHeroTuJianData();
			if(d.IsFromHeroList)
			{
				mScrollView.enabled = true; 
				return;
			}
			m_bIsCanClick = false;
			// Fallback in case the spring's onFinished never fires. DelayOnGuideHandle skips the
			// call if OnGuideHandle has already unlocked the panel.
			Game.Ins.InvokeFun(DelayOnGuideHandle,2);
			mScrollView.ResetPosition();
			// A pending guide card id is used once and then reset to 0, so the next show takes the
			// normal path.
			if (Singleton<UiListHeroData>.me.FromGuideId != 0)
			{
				TriggerListGuide(Singleton<UiListHeroData>.me.FromGuideId);
				Singleton<UiListHeroData>.me.FromGuideId = 0;
			}
            else
            {
                Singleton<UiListHeroData>.me.Select(1, false);
                Singleton<UiCardData>.me.CheckRedPoint();
                CreateList();
            }
		}

		public void TriggerListGuide(int cardid)
		{
			Singleton<UiListHeroData>.me.Select(1, cardid);
			CreateList();
		}


		/// <summary>
		/// The card id is read from the HeroCard on the clicked object's parent. The clicked object
		/// must therefore be a direct child of a card item, like the UiHeadItemGird child wired in
		/// CreateList.
		/// </summary>
		private void OnOpenTuJianClick(GameObject go)
		{
			int _index = go.transform.parent.GetComponent<HeroCard>().CardId;
			DataMgr.DataManager.getHeroTuJianData().InitCardData(_index);
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.HeroTuJian);
			DataMgr.DataManager.getHeroTuJianData().IsFromHeroList = true;

			SetVisible(false);
		}

		protected override void onHide()
		{
			base.onHide();
			
			if (callHeroTip != null)
			{
				Singleton<ResourcesPoolMgr>.me.ProcessInstantiateObjectDead(callHeroTip,"UIPrefab/");
				callHeroTip = null;
			}
		}

		/// <summary>
		/// Entries of mHerolist with progress below 1 are wired here to open the card panel.
		/// Entries at or above 1, and every fragment entry, are built by setItem instead.
		/// </summary>
		public void CreateList()
		{
			Singleton<UiListHeroData>.me.FirsShowIndex = 1;
			// Old items are destroyed first; otherwise each rebuild would add duplicate cards to
			// the grids.
			PanelTools.DestroyGameObject(mHeroItemList);
			mHeroItemList.Clear();
			for (int i = 0; i < Singleton<UiListHeroData>.me.mHerolist.Count; i++)
			{
				Card _data = Singleton<UiListHeroData>.me.mHerolist[i];

				GameObject mItem = NGUITools.AddChild(m_grid, mCardItem);
				if (_data.m_progress >= 1)
				{
					setItem(_data, mItem, i);
				}
				else
				{
					HeroCard _card = mItem.GetComponent<HeroCard>();
					UIEventListener.Get(mItem).onClick = this.HeroClick;
					UIEventListener.Get(PanelTools.Find(mItem,"UiHeadItemGird")).onClick = this.OnOpenTuJianClick;
					mHeroItemList.Add(mItem);
					
					_card.CardId = _data.data.Id;
					_card.CardName.text = _data.data.CardName;
					if (Singleton<UiCardData>.me.pRedCardId.Contains(_data.data.Id))
					{
						_card.pRedObj.SetActive(true);
					}
					else
					{
						_card.pRedObj.SetActive(false);
					}

					_card.CardPro.spriteName = CardUtils.GetProfIconName(_data.data.CardProf);
					
					new ListHeadItem(false, mItem, _data, OnClickHandle, 1, false,true);

					Utils.TalentShow(_data,_card.talentLable);
				}
			}

			// The upper grid is laid out as two columns, so the row count is the rounded-up half.
			// For example, 5 heroes give y = 3, so splitLineY = 154 - 360 = -206, and the second
			// grid moves to -206 - 80 = -286.
			int y = Mathf.CeilToInt(Singleton<UiListHeroData>.me.mHerolist.Count / 2.0f);

			int splitLineY = 154 - y * 120;

			m_splitLine.transform.localPosition = new Vector3(0, splitLineY, 0);
			m_grid1.transform.localPosition = new Vector3(-204, splitLineY - 20 - 60, 0);

			for (int i = 0; i < Singleton<UiListHeroData>.me.m_HeroFraglist.Count; i++)
			{
				Card _data = Singleton<UiListHeroData>.me.m_HeroFraglist[i];
				GameObject mItem = NGUITools.AddChild(m_grid1, mCardItem);
				setItem(_data, mItem, i);
			}

			// Marks both grids so UIGrid lays out the newly added children.
			m_grid.GetComponent<UIGrid>().repositionNow = true;
			m_grid1.GetComponent<UIGrid>().repositionNow = true;

			// When the spring back to zero finishes, OnGuideHandle runs and unlocks clicks.
			SpringPanel start = SpringPanel.Begin(mScrollView.gameObject, Vector3.zero, 20.0f);
			start.onFinished = this.OnGuideHandle;
		}

		/// <summary>
		/// Adds the item to mHeroItemList. It builds a ListHeadItem with greyed icons and the soul
		/// stone counter, then attaches a CallHeroitem, which replaces the item's own click
		/// handler.
		/// </summary>
		private void setItem(Card herofrag, GameObject _itemGo, int index)
		{
			var _texure = PanelTools.Find<UITexture>(_itemGo,"Name/Texture");
			if (herofrag.m_progress >= 1)
			{
				_texure.gameObject.SetActive(true);

				// The shared tip object is created on first use; later cards reuse the same
				// instance and only rebind its texture.
				if (callHeroTip == null)
				{
					callHeroTip =
						Singleton<ResourcesPoolMgr>.me.InstantiateObjectFromPathName("UIPrefab/", "HeroListCallHeroTips",
							true);
					callHeroTip.transform.position = new Vector3(0, 1000, 0);
				}

				var _uiCapacity = callHeroTip.GetComponent<UiCapacityModel>();
				_uiCapacity.SetTexture(_texure);
				
				
			}
			else
			{
				_texure.gameObject.SetActive(false);
			}

			string _name = herofrag.data.CardName;
			// Gives a current/total text such as "12/30".
			string _linghuiname = string.Format("{0}/{1}",
				herofrag.Soulstone.CurrentNum,
				herofrag.Soulstone.TotalNum);
			float _value = herofrag.m_progress;
			mHeroItemList.Add(_itemGo);
			var item = new ListHeadItem(true,
				_itemGo,
				herofrag,
				OnClickHandle,
				0,
				false,
				false);
			var _hero = _itemGo.GetComponent<HeroCard>();
			
			_hero.CardId = herofrag.data.Id;
			item.Id = herofrag.data.Id;
			item.mCard = herofrag;
			item.UpdateUI(_name, _linghuiname, _value);
			var _profLabel = PanelTools.Find<UISprite>(_itemGo, "Name/ZhiYe");
			_profLabel.spriteName = CardUtils.GetProfIconName(herofrag.data.CardProf);


			var _callHero = new CallHeroitem(
				_itemGo,
				herofrag);
			
			Utils.TalentShow(herofrag,_hero.talentLable);
		}

		/// <summary>
		/// SwitchType 2 skips all guides. Otherwise the forced guides are tried in order, and the
		/// chain stops at the first StartGuide that returns true. If none starts, the first fitting
		/// guide in guideType runs; if none fits either, HeroListBackGuide runs. In every branch,
		/// clicks and scrolling are unlocked at the end.
		/// </summary>
		public void OnGuideHandle()
		{
			if (Singleton<UiListHeroData>.me.SwitchType == 2)
			{
			}
			else if (!Singleton<GuideManager>.me.StartGuide(GuideType.GuideStep35)
				&& !Singleton<GuideManager>.me.StartGuide(GuideType.HeroList1)
				&& !Singleton<GuideManager>.me.StartGuide(GuideType.QuickMenuHeroList3)
				&& !Singleton<GuideManager>.me.StartGuide(GuideType.GuideStep82) 
				&& !Singleton<GuideManager>.me.StartGuide(GuideType.QuickMenuHeroList4)
				&& !Singleton<GuideManager>.me.StartEquipGuide())
			{
				bool isStart = false;
				for (int i = 0; i < guideType.Length; i++)
				{
					GuideBase guide = Singleton<GuideManager>.me.GetGuideNotForced(guideType[i]);
					if (guide.IsFitCondition())
					{
						guide.ProcessGuide();
						isStart = true;
						break;
					}
				}

				if (!isStart)
				{
					Singleton<GuideManager>.me.HeroListBackGuide();
				}
			}
			
			m_bIsCanClick = true;
			mScrollView.enabled = true;
		}

		/// <summary>
		/// Passed to ListHeadItem, whose chaKanButton is shown only when progress is below 1. The
		/// call with isCall false then opens the gain panel for that hero, and isCall true does
		/// nothing.
		/// </summary>
		public void OnClickHandle(int id,Card heroListIndex,bool isCall)
		{
			if(m_bIsCanClick == false)
			{
				return;
			}
			if(isCall)
			{
			}
			else
			{
				UIHeroGain heroGain = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
				heroGain.m_GainHeroid = id;
				heroGain.m_GainTypeNum = 0;
				DataManager.getGainData().SetType(PanelFromType.Hero);
				heroGain.m_CurrenCallHeroCard = heroListIndex;
				Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel);
			}
		}

	    /// <summary>
	    /// Finds the clicked card's position in CardList.cards by id. If no card matches, _index
	    /// stays 0, so the first card is opened.
	    /// </summary>
	    public void HeroClick(GameObject go)
	    {
			if(m_bIsCanClick == false)
			{
				return;
			}
			int _index =0;
			int id = go.GetComponent<HeroCard>().CardId;
			for (int i =0;i<Singleton<CardList>.me.cards.Count;i++)
			{
				Card card = Singleton<CardList>.me.cards[i];
				if( card.card.Id == id)
				{
					_index = Singleton<CardList>.me.cards.IndexOf(card);
					break;
				}
			}
			// The stored card id is cleared before Init so the card panel opens by the index just
			// computed.
			if (Singleton<UiCardData>.me.m_cardId != 0)
			{
				Singleton<UiCardData>.me.m_cardId = 0;
			}
			Singleton<UiCardData>.me.Init(_index);
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CardPanel);
	    }

		/// <summary>
		/// Goes straight to the base close, so a guide can close the panel even while m_bIsCanClick
		/// is false.
		/// </summary>
		public void CloseViewByGuide()
		{
			base.OnCloseBtnClick(null);
		}

		protected override void OnCloseBtnClick(GameObject go)
		{
			if(m_bIsCanClick == false)
			{
				return;
			}

			base.OnCloseBtnClick(go);
		}

		/// <summary>
		/// Returns the first spawned item with the given card id, or null if none matches.
		/// </summary>
		public GameObject GetAppointHero(int id)
		{
			for (int i = 0; i < mHeroItemList.Count; i++)
			{
				if (mHeroItemList[i].GetComponent<HeroCard>().CardId == id)
				{
					return mHeroItemList[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Starts at index and walks forward until an item's CardId resolves through
		/// CardList.GetSingleCard, then returns that item. The caller must pass an index inside the
		/// list with such an item at or after it.
		/// </summary>
		public GameObject getHeroItemByIndex(int index)
		{
			int tempCardId = 0;
			do
			{
				GameObject _itemGo = mHeroItemList[index];
				HeroCard _hero = _itemGo.GetComponent<HeroCard>();
				tempCardId = _hero.CardId;
				index++;
			}
			while (Singleton<CardList>.me.GetSingleCard(tempCardId) == null);
			return mHeroItemList[index-1];
		}

		/// <summary>
		/// Runs OnGuideHandle only if it has not already unlocked the panel since the last show.
		/// </summary>
		private void DelayOnGuideHandle()
		{
			if (!m_bIsCanClick)
			{
				this.OnGuideHandle();
			}
		}
	}

	/// <summary>
	/// Handles a click on a whole card item. At progress 1 or more it shows a prompt and sends a
	/// buy request for the card once the prompt closes; below 1 it opens the HeroTuJian panel for
	/// that card.
	/// </summary>
	class CallHeroitem
	{
		private	int mCardid;
		private Card mCardListIndex;
		public delegate void DeletegateClickHandle(int id,Card heroListIndex,bool b);
		public DeletegateClickHandle OnClick;
		public CallHeroitem(
			GameObject go,
			Card heroListIndex,
			DeletegateClickHandle onClick = null
			)
		{
			OnClick = onClick;
			mCardid = heroListIndex.data.Id;
			mCardListIndex = heroListIndex;
			UIEventListener.Get(go).onClick = onClickHandle;
		}
		private void onClickHandle(GameObject go)
		{
		    if (mCardListIndex.m_progress >= 1)
		    {
                PanelManage.me.ShowCommonTips_2(Singleton<StringManager>.me.GetById(StringIndex.Name1416), ErrorID.Def);
                // Listeners for this event are cleared before one is added, and onCallHero removes
                // all listeners for this event, so one close sends the request once.
                ObserverEvent.RemoveEvent(SLG.eEventType.PormoptCloseMsg);
                ObserverEvent.AddEventListener(SLG.eEventType.PormoptCloseMsg, onCallHero);
		    }
            else
            {
                DataMgr.DataManager.getHeroTuJianData().InitCardData(mCardid);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.HeroTuJian);
                // The hero list is hidden and the flag set so that its onShow keeps the current
                // list when the player returns.
                PanelManage.me.getPanelById(PanelID.HeroListPanel).SetVisible(false);
                DataMgr.DataManager.getHeroTuJianData().IsFromHeroList = true;
            }
		}

	    private void onCallHero(ObserverEventArgs evt)
	    {
	        // The listener removes itself before sending, so later prompt closes do not send the
	        // request again.
	        ObserverEvent.RemoveEvent(SLG.eEventType.PormoptCloseMsg);
            Singleton<UiListHeroData>.me.SendCardBuy(mCardid);
	    }
	}

	/// <summary>
	/// Init must run before UpdateUI, because UpdateUI writes to the labels, slider and sprites
	/// that Init caches. The background sprite name is built from the quality number, for example
	/// "Icon/" + 5.
	/// </summary>
	class CallHeroCard : UiCommon
	{
		public Card mCard;
		private UILabel mName;
		private UILabel mLinghunName;
		private UISlider mSlider;
		private UISprite mProfession;
		private UISprite mCallHeroBg;

		public int Id;
		public CallHeroCard()
		{
		}

		public override void Init()
		{
			base.Init();
			mName = PanelTools.Find<UILabel>((gameObject), "Name/Name");
			mLinghunName = PanelTools.Find<UILabel>((gameObject), "LingHunShi/Name");
			mSlider = PanelTools.Find<UISlider>((gameObject), "LingHunShi/Slider");
			mProfession = PanelTools.Find<UISprite>((gameObject), "Name/ZhiYe");
			mCallHeroBg = PanelTools.Find<UISprite>((gameObject), "Bg");
		}

		public void UpdateUI(string _name, string _linghuiname ,float _value,int _pro, int quality)
		{
			mName.text = _name;
			mLinghunName.text = _linghuiname;
			mSlider.value = _value;
			mCallHeroBg.spriteName = "Icon/" + quality;
			mProfession.spriteName = CardUtils.GetProfIconName(_pro);
		}

		public void BeGrey()
		{

		}

		public void BeNormal()
		{
			
		}
	}

	/// <summary>
	/// Fills one card's head, meaning icon, quality frame, stars, and either the level or the soul
	/// stone counter. It also decides whether the chaKanButton is shown, and the fields it caches
	/// are later used by UpdateUI.
	/// </summary>
	class ListHeadItem
	{
		private Card m_card;
		
		private GameObject mRoot;
		public Card mCard;
		public int Id;
		private UILabel mName;
		private UILabel mLinghunName;
		private UISlider mSlider;
		private bool isCall = false;

		public delegate void OnClick(GameObject go,Card card);
		public delegate void OnPress(GameObject go,Card card,bool b);
		public OnClick m_onClick;
		public delegate void DeletegateClickHandle(int id,Card heroListIndex,bool b);
	    public DeletegateClickHandle OnItemClick;

		private List<GameObject> _starList = new List<GameObject>();
		public ListHeadItem(
			bool tujian,
			GameObject go,
			Card card,
			DeletegateClickHandle OnItemClick =null,
			float grey = 1,
			bool isSprit = true,bool cardType = false
		)
		{
			// isCall is true when progress is at or above 1. The view button appears only for
			// tujian items that are not callable, and a click forwards isCall to OnItemClick.
			isCall = card.m_progress >= 1;
		    if (tujian && !isCall)
		    {
		        PanelTools.Find(go, "chaKanButton").SetActive(true);
		        UIEventListener.Get(PanelTools.Find(go, "chaKanButton")).onClick = this.OnOpenTuJianClick;
		    }
		    else
		    {
                PanelTools.Find(go, "chaKanButton").SetActive(false);
            }
		    this.OnItemClick = OnItemClick;
			mRoot = go;
			m_card = card;
			// Must run before any UpdateUI call, since it caches the labels that UpdateUI writes.
			Init();
			UISprite _characterIcon = PanelTools.Find<UISprite>(go, "UiHeadItemGird/Icon");

			bool isGrey = false;
			// Only an exact 1 keeps the icon in color; any other value greys it. CreateList passes
			// 1 and setItem passes 0.
			if (grey == 1)
			{
				isGrey = false;
			}
            else
            {
                isGrey = true;
            }

			ParameterDef.SetHeadAtlasFromIcon(_characterIcon, card.GetCard2DFigurelName(), isGrey);

			_characterIcon.spriteName = card.GetCard2DFigurelName();
			string s = CardUtils.getQualityBoxName(m_card.card.Quality);
			PanelTools.Find<UISprite>(go, "UiHeadItemGird/Quality").spriteName = s;
		    var lvzi = PanelTools.Find(go, "UiHeadItemGird/Level");
		    var lingHun = PanelTools.Find(go, "UiHeadItemGird/LingHunShi");

            // When cardType is true, the level "Lv.n" is shown and the soul stone block is hidden.
            // Otherwise the soul stone count and progress slider are shown.
            if (cardType)
		    {
		        lvzi.SetActive(true);
		        PanelTools.FindChild<UILabel>(lvzi, "lvLbl").text = "Lv."+card.card.Level;
                lingHun.SetActive(false);
            }
		    else
		    {
		        lvzi.SetActive(false);
                lingHun.SetActive(true);
		        PanelTools.FindChild<UILabel>(lingHun, "Name").text = m_card.Soulstone.CurrentNum + "/" + m_card.Soulstone.TotalNum;
		        PanelTools.FindChild<UISlider>(lingHun, "Slider").value = m_card.m_progress;
            }

			_starList.Clear();

			// Collects the six star slots StarClone0 to StarClone5 and hands them to CardStarView
			// with the card's star count.
			for (int i = 0; i < 6; i++)
			{
				_starList.Add(PanelTools.Find(go, "UiHeadItemGird/Stars/StarClone" + i));
			}
			CardUtils.CardStarView(_starList, card.card.Star, PanelTools.Find(go, "UiHeadItemGird/Stars"), new Vector3(57,-29,0));
		}


	    private void onClickHandle(GameObject go)
	    {
	        if (m_onClick != null)
			{
				m_onClick(go, m_card);
			}
	    }
	    private void onPressHandle(GameObject go,bool b)
	    {
        }

		private void OnOpenTuJianClick(GameObject go)
		{
			OnItemClick(m_card.data.Id,m_card,isCall);
		}

		public void Init()
		{
			mName = PanelTools.Find<UILabel>((mRoot), "Name/Name");
			mLinghunName = PanelTools.Find<UILabel>((mRoot), "UiHeadItemGird/LingHunShi/Name");
			mSlider = PanelTools.Find<UISlider>((mRoot), "UiHeadItemGird/LingHunShi/Slider");
		}

		public void UpdateUI(string _name, string _linghuiname ,float _value)
		{
			mName.text = _name;
			mLinghunName.text = _linghuiname;
			mSlider.value = _value;
		}
		
		/// <summary>
		/// Quality falls into bands, and each band sets a color and a base step: 1 gives step 1, 2
		/// to 3 give step 2, 4 to 6 give step 4, 7 to 10 give step 7, and anything higher gives
		/// step 11. Above 14 the color stays white. For example, Quality 9 uses step 7, so the
		/// label reads "2" and the sign reads "+". Quality 4 uses step 4, so both the label and the
		/// sign are empty.
		/// </summary>
		private void SetColorAndText(ref UILabel label, ref UILabel Sign,  int Quality)
		{
			Color color = new Color(1f, 1f, 1f);
			int step = 1;
			if (Quality == 1)
			{
				
				color = new Color(1f, 1f, 1f);
			}
			else if (Quality <= 3)
			{
				
				color = new Color(7f / 255, 216f / 255, 155f / 255);
				step = 2;
			}
			else if (Quality <= 6)
			{
				
				color = new Color(1f / 255, 156f / 255, 1f);
				step = 4;
			}
			else if (Quality <= 10)
			{
				
				color = new Color(228f / 255, 0f / 255, 1f);
				step = 7;
			}
			else if (Quality <= 14)
			{
				
				color = new Color(1f, 166f / 255, 12f);
				step = 11;
			}
			else
			{
				step = 11;
			}

		    int aboveStep = 0;
			label.color = color;
			label.text = GetQuaStr(Quality, step,out aboveStep);
			Sign.text = aboveStep > 0 ? "+" : string.Empty;
			Sign.color = color;
		}

		private string GetQuaStr(int Quality, int step,out int aboveStep)
		{
			// A quality at or below its step gives an empty string and an aboveStep of 0 or less.
			aboveStep = Quality - step;
			string rtnstr = string.Empty;
			if (aboveStep > 0)
			{
				rtnstr = aboveStep.ToString();
			}
			return rtnstr;
		}
	}
}
