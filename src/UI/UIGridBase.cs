/*
 * Runs the formation screen: a scrollable list of the player's cards, plus fixed formation slots
 * that are switched between four bottom tabs (main heroes, god-animal cards and two aid rows) and
 * filtered by five left tabs. The formation lives in the shared array GameData.Ins.m_gridTempArr
 * as card ids, with 0 for an empty slot: indices 0–5 for heroes, 6–10 for god-animal cards, 11–15
 * for the first aid tab and 16–20 for the second. Initimp binds scene objects once. onShow
 * refreshes unlock data, calls the subclass's initCardList, then calls updateBtnState(0), which
 * rebuilds the list through updateLeftBtnState and redraws the slots through
 * UpdateInstanceUpGridHero. Card clicks add ids to the array or remove them, and each removal
 * fires a GridDragDrop event that OnGridDrogLaterUpdate answers by refreshing the panel.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Client.Data;
using SLG;
using DataMgr;

namespace UI
{
	public abstract class UIGridBase: PanelBase
	{
        /// <summary>
        /// Subclasses fill pListAllCards and pListAllGodCards here; onShow calls it before the
        /// first list build, so the lists must be ready when it returns.
        /// </summary>
        protected abstract void initCardList();

		/// <summary>
		/// Source of the scroll list for the hero, aid and profession-filter views; items are
		/// matched to formation slots by card data id.
		/// </summary>
		protected List<Card> pListAllCards = new List<Card> ();
        protected List<Card> pListAllGodCards = new List<Card>();
        protected GameObject m_prefab_0;
		private UILabel PowerLb;//战力值

        /// <summary>
        /// Three bonus-attribute labels under the god-animal head area, bound by name suffixes
        /// Label1 to Label3.
        /// </summary>
        private UILabel[] JCshuxing = new UILabel[3];

        //scrollview左侧英雄列表
        protected UIScrollView m_scrollView;
        protected GameObject m_scrollGrid;

		//tab 相关按钮
		protected GridTabBtn[] mBtnList = new GridTabBtn[4];
		/// <summary>
		/// Left filter buttons; index 0 shows every card, and indices 1–4 are compared with a
		/// card's CardProf value in updateLeftBtnState.
		/// </summary>
		private GridLeftBtn[] mLeftBtnList = new GridLeftBtn[5];


        //卡牌容器
        protected GameObject m_gridUpCardParent;
        //卡牌容器底板
        protected GameObject[] UpGridCardPos = new GameObject[6];
        /// <summary>
        /// Five anchor objects for the god-animal slots, matching array indices 6–10; their
        /// positions also place the selection effect in OnUpdateGodEffect.
        /// </summary>
        protected GameObject[] UpGridGodCardPos = new GameObject[5];
        //英雄容器锁
        protected GameObject[] UpGridSuo = new GameObject[5];
        protected UILabel[] UpGridLabel = new UILabel[5];
        //药灵容器锁
        protected GameObject[] UpGridGodSuo = new GameObject[4];
        /// <summary>
        /// Lock overlays and labels for god-animal slots 2–5 only, so index j here belongs to slot
        /// j+1; the first god slot has no lock.
        /// </summary>
        protected UILabel[] UpGridGodLabel = new UILabel[4];
        //放置的卡牌
        protected List<GameObject> UpGridCard = new List<GameObject>();
        protected List<GameObject> m_godAnimalGrid = new List<GameObject>();
        private GameObject pSuoObj;//大头像锁
        private GameObject pGodBigSuoObj;//界灵大头像锁
        protected GameObject m_godAnimalHeadShow;
        private GameObject pBackSuoObj;//返回键锁；
        protected GameObject pDragContain;

        //单个因缘图片1010
        public GameObject objYiJian;

        private GameObject m_godSelectBtns;
        private GameObject m_godHeads;
        private GameObject m_cardHeads;
        private GameObject m_godEffectGo;
        private UIGridSelectGod m_gridGodSelect;
        private GameObject UpGridGodPos;
        /// <summary>
        /// Tab family in use: bottom tab id plus one, so 1 is heroes, 2 is god-animal, 3 and 4 are
        /// the aid tabs; onHide sets it to 0 so that the next updateBtnState takes the full
        /// switching path.
        /// </summary>
        protected  int m_currentTabType;

        protected GridTabBtn _taskBtn;
        protected GridLeftBtn _taskLeftBtn;

        protected GameObject m_BtnNext;
        protected UILabel btnLabel;

        /// <summary>
        /// Passed to SetShow on list and slot items; nothing in this class sets it, so subclasses
        /// decide its value.
        /// </summary>
        protected bool isShowTuiJian;
        /// <summary>
        /// First list item created whose card is not in the formation, or null; it is cleared
        /// before each list rebuild and on left-tab clicks.
        /// </summary>
        public GameObject m_itemGo;//容器
        protected GameObject objAttackUp;
        protected GameObject objAttackUpButton;
        private UILabel labelAttackUp;

		/// <summary>
		/// Scroll list items keyed by card data id; a card seen twice overwrites the earlier entry,
		/// and the whole set is destroyed on each rebuild.
		/// </summary>
		protected Dictionary<int, GameObject> AllCreateItem = new Dictionary<int, GameObject> ();

		/// <summary>
		/// Unlock hint text keyed by tab type times ten plus slot index, filled in Initimp and read
		/// by UpdateGridLock.
		/// </summary>
		private Dictionary<int, string> lockStr = new Dictionary<int, string>();
		protected enum Tabtype
		{
			hero = 0,
			godAnimal = 1,
		};

		/// <summary>
		/// Tracks only the hero/god-animal split; both aid tabs count as hero, which decides which
		/// slot set UpdateInstanceUpGridHero draws.
		/// </summary>
		protected Tabtype m_tabType = Tabtype.hero;

		private int m_currentBigTabIndex = 0;
		private int m_currentLittleTabIndex = 0;
        /// <summary>
        /// Zero-based god-animal slot picked through the selector buttons, or -1 before any pick;
        /// it is read to sync GameData.Ins.mCurrentGridSelectGodId.
        /// </summary>
        private int m_selectIndex = -1;

        public GameObject aidHeroOneObj;
        public GameObject aidHeroTwoObj;

        /// <summary>
        /// Throws KeyNotFoundException when the card has no item in the current list, for example
        /// after a filter tab hides it.
        /// </summary>
        public GameObject getCreateObj(int cardid)
        {
            return AllCreateItem[cardid];
        }


		protected  UIGridBase()
		{

		}

        /// <summary>
        /// Runs once per panel to bind named scene objects and wire handlers; prefabs must hold at
        /// least two entries because index 1 is the card prefab used for list items and slot cards
        /// alike. It ends hidden, and onShow does the per-display setup.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
		{
			m_prefab_0 = prefabs [1];

            m_tex = PanelTools.Find<UITexture>(Root, "BgPic");

            Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Mission/BgMission", "BgMission");

            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/Button_Back");
			PowerLb = PanelTools.FindChild<UILabel>(Root, "powerLabel");

            m_scrollView = PanelTools.Find<UIScrollView>(Root, "ContentList/ScrollViewList/Scroll View");
			m_scrollGrid = PanelTools.Find (Root, "ContentList/ScrollViewList/Scroll View/grid");
            // The scroll view's grandparent hosts the slot card objects, so they sit outside the
            // scrolling grid and do not move with it.
            m_gridUpCardParent = m_scrollView.transform.parent.parent.gameObject;//放置卡牌的容器

			m_BtnNext = PanelTools.FindChild(Root, "StartBattle");
			btnLabel = PanelTools.FindChild<UILabel>(m_BtnNext, "Label");

			objAttackUp = PanelTools.FindChild (Root, "UiAttackUp");
			objAttackUpButton = PanelTools.FindChild (Root, "GongJiQiangHua");
			labelAttackUp = PanelTools.Find<UILabel>(Root, "GongJiQiangHua/Label");

            //抽卡界锁界面提示（返回界面的时候锁）
            pSuoObj = PanelTools.Find(Root, "Tab/ShenShou/Suo");
            pBackSuoObj = PanelTools.FindChild(Root, "BackLock");
            pDragContain = PanelTools.FindChild(Root, "DragAndDropPanel");

			for (int i = 0; i < 3; i++) 
			{
				JCshuxing [i] = PanelTools.Find<UILabel> (Root, "ContentList/ZhaoHuanGridUpItem/JiaChengShuXing/Label" + (i + 1));
			}

            //单个因缘 1010
            objYiJian = PanelTools.FindChild(Root, "OneNum");
            UIEventListener.Get(objYiJian).onClick = OnOneNumClickHandle;

			mBtnList [0] = PanelTools.Find (Root, "Tab/YingXiong").AddComponent<GridTabBtn> ();
			mBtnList [1] = PanelTools.Find (Root, "Tab/ShenShou").AddComponent<GridTabBtn> ();
			mBtnList [2] = PanelTools.Find (Root, "Tab/YuanZhu1").AddComponent<GridTabBtn> ();
			mBtnList [3] = PanelTools.Find (Root, "Tab/YuanZhu2").AddComponent<GridTabBtn> ();

			mLeftBtnList [0] = PanelTools.Find (Root, "Tab/QuanBu").AddComponent<GridLeftBtn> ();
			mLeftBtnList [1] = PanelTools.Find (Root, "Tab/JianShi").AddComponent<GridLeftBtn> ();
			mLeftBtnList [2] = PanelTools.Find (Root, "Tab/MoFaShi").AddComponent<GridLeftBtn> ();
			mLeftBtnList [3] = PanelTools.Find (Root, "Tab/GeDouJia").AddComponent<GridLeftBtn> ();
			mLeftBtnList [4] = PanelTools.Find (Root, "Tab/NengLiZhe").AddComponent<GridLeftBtn> ();

			// Button ids equal their array index, so OnTabClick and updateBtnState can map a
			// clicked button straight to a tab number.
			for (int i = 0; i < 4; i++) 
			{
				mBtnList [i].id = i;
				UIEventListener.Get (mBtnList [i].gameObject).onClick = OnTabClick;
			}

			for (int i = 0; i < mLeftBtnList.Length; i++) 
			{
				mLeftBtnList [i].id = i;
				UIEventListener.Get (mLeftBtnList [i].gameObject).onClick = onLeftTabClick;
			}

            m_cardHeads = PanelTools.Find(Root, "Bg/BuZhenTu");
            m_godHeads = PanelTools.Find(Root,"Bg/BuZhenTuShenShou");
            m_godSelectBtns = PanelTools.Find(Root,"Bg/XuanZhongZu");
            m_gridGodSelect = m_godSelectBtns.GetComponent<UIGridSelectGod>();
            m_gridGodSelect.OnUpdateUI = OnUpdateGodEffect;

            m_godEffectGo = PanelTools.FindChild(m_godHeads, "TeXiao");
            m_godEffectGo.SetActive(false);


            // One pass over six hero slot anchors: slots 0–4 also get lock objects and hint text,
            // and slots 2–4 add aid hint text through a separate counter j, so the aid keys come
            // out as 12, 13 and 14.
            for (int i = 0, j = 0; i < 6; i++)
            {
                UpGridCardPos[i] = PanelTools.FindChild(m_cardHeads, (i + 1).ToString());
                if (i < 5)
                {
                    UpGridSuo[i] = PanelTools.FindChild(UpGridCardPos[i], "Suo");
                    UpGridLabel[i] = PanelTools.FindChild<UILabel>(UpGridCardPos[i], "TiaoJian");

                    //编队英雄上锁1-1条件
                    var tabdata = Singleton<Table<SystemUnlockData>>.me.GetById(39 + i);
                    if (tabdata.NeedPassId != 0)
                        lockStr.Add(30 + i, getUnlockText(tabdata.NeedPassId).ToString());
                    else
                        lockStr.Add(30 + i, string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name455), tabdata.NeedLevel));

                    //编队界灵上锁3-6条件
                    var tabdatashenshou = Singleton<Table<SystemUnlockData>>.me.GetById(44 + i);
                    if (tabdatashenshou.NeedPassId != 0)
                        lockStr.Add(40 + i, getUnlockText(tabdatashenshou.NeedPassId).ToString());
                    else
                        lockStr.Add(40 + i, string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name455), tabdatashenshou.NeedLevel));
                }
                if (i >= 2 && i <= 4)
                {
                    //编队援助
                    var tabdataAid = Singleton<Table<SystemUnlockData>>.me.GetById(25 + j);
                    if (tabdataAid.NeedPassId != 0)
                        lockStr.Add(12 + j, getUnlockText(tabdataAid.NeedPassId).ToString());
                    else
                        lockStr.Add(12 + j, string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name455), tabdataAid.NeedLevel));
                    j++;
                }
            }

            // Slot 0 takes no lock, so j runs 0–3 for slots 1–4, and their level hints come from
            // unlock rows 28–31 and are written directly to the labels.
            for (int i = 0, j = 0; i < 5; i++)
            {
                UpGridGodCardPos[i] = PanelTools.FindChild(m_godHeads, (i + 1).ToString());
                if (i >= 1)
                {
                    UpGridGodSuo[j] = PanelTools.FindChild(UpGridGodCardPos[i], "Suo");
                    UpGridGodLabel[j] = PanelTools.FindChild<UILabel>(UpGridGodCardPos[i], "TiaoJian");
                    //编队界灵上锁2-4条件
                    var tabdatashenshou = Singleton<Table<SystemUnlockData>>.me.GetById(28 + j);
                    UpGridGodLabel[j].text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name455), tabdatashenshou.NeedLevel);
                    j++;
                }
            }
            UpGridGodPos = PanelTools.Find(Root, "ContentList/ZhaoHuanGridUpItem");
            m_godAnimalHeadShow = PanelTools.FindChild(UpGridGodPos, "BG");
            pGodBigSuoObj = PanelTools.FindChild(m_godAnimalHeadShow, "Suo");
            UIEventListener.Get(m_godAnimalHeadShow).onClick = ChangeTabToGod;
            GameObject btnGod = PanelTools.Find(Root, "ContentList/ZhaoHuanGridUpItem/JiaChengShuXing/JiaCheng");
            UIEventListener.Get(btnGod).onClick = onOpenGodDataShow;

            UIEventListener.Get(objAttackUpButton).onClick = AttackUpClickHandle;
			UIEventListener.Get (PanelTools.Find (Root, "UiAttackUp/Cancel")).onClick = CancelAttackUpClickHandle;
			UIEventListener.Get (PanelTools.Find (Root, "UiAttackUp/ZiDongTiaoZhan")).onClick = AttackUpHandle;
			
            // Every removal in this class fires GridDragDrop, and this subscription routes that
            // event back into OnGridDrogLaterUpdate.
            SLG.GlobalEventSet.SubscribeEvent(SLG.eEventType.GridDragDrop, OnGridDrogLaterUpdate);


			SetVisible (false);
		}

        /// <summary>
        /// Splits a pass id into chapter and level from its last four digits: for 10305, 10305 %
        /// 10000 = 305, so chapter 305 / 100 = 3 and level 305 % 100 = 5, giving "3-5" followed by
        /// string Name828.
        /// </summary>
        private StringBuilder getUnlockText(int insId)
        {
            StringBuilder userData = new StringBuilder();
            int chapter = insId % 10000 / 100;
            int level = insId % 10000 % 100;
            userData.Append(chapter + "-" + level+Singleton<StringManager>.me.GetById(StringIndex.Name828)); 
            return userData; 
        }

        /// <summary>
        /// index is a bottom tab number 0–3; anything outside that range throws.
        /// </summary>
        public GameObject getAidTag(int index)
        {
            return mBtnList[index].gameObject;
        }

        /// <summary>
        /// The battle button is found by name again here, and onShow rebinds it through
        /// InitTabsShow on every show.
        /// </summary>
        protected void InitNextBtnShow()
        {
            UIEventListener.Get(PanelTools.FindChild(Root, "StartBattle")).onClick = OnBattleHandle;
        }

        protected void onOpenGodDataShow(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIGridGodDataShowPanel);
        }

        /// <summary>
        /// Virtual so subclasses can pick another next panel; this one hides itself before
        /// switching.
        /// </summary>
        protected virtual void ToNextPanel()
        {
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GridEnemyCheck);
        }

		/// <summary>
		/// Tab 1 (god-animal) is ignored until the god system is unlocked; any other tab goes
		/// straight to updateBtnState.
		/// </summary>
		public virtual void OnTabClick(GameObject go)
		{
			_taskBtn = go.GetComponent<GridTabBtn> ();

            if (_taskBtn.id == 1)
            {//界灵
                bool _isOpen = Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.GodSystemOpen);
                if (!_isOpen)
                    return;
            }
            else
            {

            }
			updateBtnState (_taskBtn.id);
		}

		/// <summary>
		/// Clears the first-free-item marker and resets the scroll position before rebuilding the
		/// list for the chosen filter.
		/// </summary>
		public virtual void onLeftTabClick(GameObject go)
		{
			m_itemGo = null;
			m_scrollView.ResetPosition ();
			_taskLeftBtn = go.GetComponent<GridLeftBtn> ();

			updateLeftBtnState (_taskLeftBtn.id);
		}

		/// <summary>
		/// mDepthCount is raised before each SetUIPanelDepth call so that the scroll view, drag
		/// panel and attack-up popup each get their own depth in that order.
		/// </summary>
		protected override void onShow()
		{
			base.onShow();
            m_godEffectGo.SetActive(false);

            mDepthCount++;
			Singleton<Common.GameUIManager>.me.SetUIPanelDepth(m_scrollView.gameObject);
			mDepthCount++;
			Singleton<Common.GameUIManager>.me.SetUIPanelDepth(pDragContain);
			mDepthCount++;
			Singleton<Common.GameUIManager>.me.SetUIPanelDepth(objAttackUp.gameObject);

			m_currentBigTabIndex = 0;
			m_currentLittleTabIndex = 0;
			// The four unlock counts are refreshed before InitTabsShow and updateBtnState, since
			// the slot locks and aid tab visibility read them.
			DataManager.getGridData().UpdateGridLock();
            DataManager.getGridData().unlockGodAnimalGrid();
            DataManager.getGridData().UpdateGridAidHeroLock();
            DataManager.getGridData().UpdateGridAidHeroTwoLock();
			InitTabsShow ();

            initCardList();

            // Opens on the hero tab; because onHide left m_currentTabType at 0, this takes the
            // full switch path and builds the list.
            updateBtnState(0);

            UpdateAidTag();
		}

        /// <summary>
        /// An aid tab button is shown only when at least one slot of that aid row is unlocked.
        /// </summary>
        private void UpdateAidTag()
        {
            mBtnList[2].gameObject.SetActive(DataManager.getGridData().unlockAidOneNums > 0);
            mBtnList[3].gameObject.SetActive(DataManager.getGridData().unlockAidTwoNums > 0);
        }

        /// <summary>
        /// id is a one-based god slot number from the selector; id 1 gives m_selectIndex 0 and puts
        /// the effect on the first god anchor. The god id stays unchanged when that slot is empty.
        /// </summary>
        private void OnUpdateGodEffect(int id)
        {
            m_selectIndex = id - 1;
            m_godEffectGo.SetActive(true);
            m_godEffectGo.transform.localPosition = UpGridGodCardPos[id - 1].transform.localPosition;
            if (m_selectIndex != -1 && m_godAnimalGrid[m_selectIndex].GetComponent<UIGrid1Item>().Card != null)
                GameData.Ins.mCurrentGridSelectGodId = m_godAnimalGrid[m_selectIndex].GetComponent<UIGrid1Item>().Card.card.Id;
            
        }


		/// <summary>
		/// Resets tabs to hero and "all", then destroys and recreates the slot card objects, so no
		/// slot object survives between shows.
		/// </summary>
		private void InitTabsShow()
		{
            InitNextBtnShow();

			InitAttackUpShow ();

			mBtnList [0].SetSate (true);

			mBtnList [1].SetSate (false);

			mBtnList [2].SetSate (false);//因缘单开

			mBtnList [3].SetSate (false);//因缘双开

			for (int i = 0; i < mLeftBtnList.Length; i++) 
			{
				if (i == 0) 
				{
					mLeftBtnList [i].SetSate (true);
				} else 
				{
					mLeftBtnList [i].SetSate (false);
				}
			}

			PanelTools.DestroyGameObject (UpGridCard);
			UpGridCard.Clear ();

            PanelTools.DestroyGameObject(m_godAnimalGrid);
            m_godAnimalGrid.Clear();

            // The big-head locks appear while the player's instance record has no key 10210.
            bool isLock = !Singleton<UserData>.me.player.Instance.Instances.ContainsKey(10210);
			SetObjShow (pSuoObj, isLock);
            SetObjShow(pGodBigSuoObj, isLock);
			SetObjShow (pBackSuoObj, false);

			InitGridItems (false);
            InitGridGodItems(false);

			SetYiJianShow ();

			// Each show starts with the attack boost off and the button label back to string
			// Name1058.
			DataManager.getGridData ().IsUpDamage = false;
			labelAttackUp.text = Singleton<StringManager>.me.GetById (StringIndex.Name1058);
		}

        /// <summary>
        /// The base version hides both the attack-up popup and its button; subclasses can override
        /// it to offer the boost.
        /// </summary>
        protected virtual void InitAttackUpShow()
        {
            objAttackUp.SetActive(false);
            objAttackUpButton.SetActive(false);
        }

		/// <summary>
		/// Opens the confirmation popup only while the boost is not yet on; otherwise shows tip
		/// Name1057.
		/// </summary>
		private void AttackUpClickHandle(GameObject go)
		{
			if (!DataManager.getGridData ().IsUpDamage) 
			{
				objAttackUp.SetActive (true);
			}
			else
			{
				GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById (StringIndex.Name1057), 2);
			}
		}
		
		private void CancelAttackUpClickHandle(GameObject go)
		{
			objAttackUp.SetActive (false);
		}

		/// <summary>
		/// Below 30 diamonds it shows tip Name17 and leaves the flag unset; otherwise it sets
		/// IsUpDamage, relabels the button and closes the popup. No diamonds are spent here.
		/// </summary>
		private void AttackUpHandle(GameObject go)
		{
			if (Singleton<UserData>.me.player.Diamond < 30)
			{
				GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById (StringIndex.Name17), 2);
				return;
			}
			DataManager.getGridData ().IsUpDamage = true;
			labelAttackUp.text = Singleton<StringManager>.me.GetById (StringIndex.Name1056);
			objAttackUp.SetActive (false);
        }


        //因缘路数
        protected virtual void SetYiJianShow()
        {
			SetObjShow (objYiJian, true);
        }

        /// <summary>
        /// Creates six slot card objects on the hero anchors at 0.8 scale with drag turned off;
        /// isShowLock is unused in this version.
        /// </summary>
        protected virtual void InitGridItems(bool isShowLock)
        {
            for (int i = 0; i < 6; i++)
            {
                GameObject gridCard = PanelTools.AddChild(m_gridUpCardParent, m_prefab_0);
				gridCard.name = "herocard" + i;
				gridCard.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
				gridCard.transform.position = UpGridCardPos[i].transform.position;
                gridCard.GetComponent<UIGrid1Item>().ResetForDrag(false);
                UiGridDragDropItem grid = gridCard.AddComponent<UiGridDragDropItem>();
                grid.cloneOnDrag = false;//拖动后释放产生的克隆。
                grid.IsDragDrop = false;
                UpGridCard.Add(gridCard);
            }
        }

        /// <summary>
        /// Same as InitGridItems for the five god-animal anchors, added to m_godAnimalGrid in slot
        /// order.
        /// </summary>
        protected virtual void InitGridGodItems(bool isShowLock)
        {
            for (int i = 0; i < 5; i++)
            {
                GameObject gridCard = PanelTools.AddChild(m_gridUpCardParent, m_prefab_0);
                gridCard.name = "herocard" + i;
                gridCard.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                gridCard.transform.position = UpGridGodCardPos[i].transform.position;
                gridCard.GetComponent<UIGrid1Item>().ResetForDrag(false);
                UiGridDragDropItem grid = gridCard.AddComponent<UiGridDragDropItem>();
                grid.cloneOnDrag = false;
                grid.IsDragDrop = false;
                m_godAnimalGrid.Add(gridCard);
            }
        }


		protected void SetObjShow(GameObject obj, bool isshow)
		{
			obj.SetActive (isshow);
		}

        /// <summary>
        /// Only acts when the god-animal tab is open; it then switches back to the hero tab.
        /// </summary>
        protected void ChangeTabToHero(GameObject go)
        {
            if (m_currentTabType == 2)
            {
                OnTabClick(mBtnList[0].gameObject);
            }
        }

        /// <summary>
        /// Tapping the god-animal head area while on a hero-family tab (1, 3 or 4) opens the
        /// god-animal tab, still subject to OnTabClick's unlock check.
        /// </summary>
        private void ChangeTabToGod(GameObject go)
        {
            if (m_currentTabType == 1 || m_currentTabType == 3 || m_currentTabType == 4)
            {
                OnTabClick(mBtnList[1].gameObject);
            }
        }
		
		/// <summary>
		/// CheckNextClick records a guide step for certain instances first; then CheckIsCanToNext
		/// receives ToNextPanel and CanelBackDo as callbacks, and a true result moves on at once.
		/// </summary>
		public  void OnBattleHandle(GameObject go)
		{
            CheckNextClick();

			if (DataManager.getGridData().CheckIsCanToNext(ToNextPanel, CanelBackDo))//判断是否符合规定
			{
				ToNextPanel ();
			}
		}

		/// <summary>
		/// Callback for CheckIsCanToNext: IsToAid1Tab picks bottom tab 2 (first aid row), otherwise
		/// tab 3 (second aid row).
		/// </summary>
		public void CanelBackDo()
		{
			if(DataManager.getGridData().IsToAid1Tab)
				updateBtnState (2);
			else
				updateBtnState (3);
		}

        /// <summary>
        /// Maps the current instance id to a guide analytics step; instances outside the six listed
        /// ids record nothing.
        /// </summary>
        private void CheckNextClick()
        {
            switch (DataMgr.DataManager.getInstaceDescData().curretInstanceId)
            {
                case 10104:
                    //界灵兔牙
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V43);
                    break;
                case 10106:
                    //界灵药剂师
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V62);
                    break;
                case 10107:
                    //界灵浮光
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V71);
                    break;
                case 10108:
                    //界灵酒星
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V76);
                    break;
                case 10109:
                    //界灵蜡笔
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V84);
                    break;
                case 10110:
                    //界灵银翼
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V90);
                    break;
                default:
                    break;
            }

        }


		//更改底部tab按钮状态
		public void updateBtnState(int id)
		{
			// Lights only the button whose id matches; the loop is fixed at four buttons.
			for (int i = 0; i < 4; i++) 
			{
				if (mBtnList [i].id == id) 
				{
					mBtnList [i].SetSate (true);

				} else 
				{
					mBtnList [i].SetSate (false);
				}
			}

            // The first visit to each aid tab sets guide flag 34 or 35 and saves guide progress to
            // the server once.
            if (id == 2 && !Utils.getGuideValue(34))
            {
                Utils.setGuideValue(34);
                Singleton<GuideManager>.me.SendToSeverSave(false);
            }
            if (id == 3 && !Utils.getGuideValue(35))
            {
                Utils.setGuideValue(35);
                Singleton<GuideManager>.me.SendToSeverSave(false);
            }


			// Staying inside the same family (hero-like tabs 1, 3, 4 among themselves, or
			// god-animal to god-animal) only refreshes locks and slots and keeps the list and left
			// filters. For example, moving from tab type 1 to id 2 (type 3) returns here without
			// rebuilding the list.
			if ((m_currentTabType == 1 || m_currentTabType == 3 || m_currentTabType == 4) && (id + 1 == 1 || id + 1 == 3 || id + 1 == 4) || (m_currentTabType == 2 && id + 1 == 2))
			{
				m_currentTabType = id + 1;
                if (m_currentTabType == 1 || m_currentTabType == 3 || m_currentTabType == 4)
                    UpdateGridLock();
                else
                    UpdateGodAnimalGridLock();
				UpdateInstanceUpGridHero ();
                m_godAnimalHeadShow.SetActive(m_currentTabType == 1);
				return;
			}

			//如果是英雄只隐藏界灵功能键   
			
			m_currentTabType = id + 1;
            m_godAnimalHeadShow.SetActive(m_currentTabType == 1);
            if (m_currentTabType == 1 || m_currentTabType == 3 || m_currentTabType == 4)
            {
                UpdateGridLock();
                IsHideOtherBtn(false);
                m_tabType = Tabtype.hero;
            }
            else
            {
                UpdateGodAnimalGridLock();
                IsHideOtherBtn(true);
                m_tabType = Tabtype.godAnimal;
            }

			updateLeftBtnState(0);
		}

        /// <summary>
        /// Works on a compacted copy, so the filled god slots come first and selector buttons 1..n
        /// map to them in order. The button whose card is the selected god is turned on; if none
        /// matches, the first filled one is.
        /// </summary>
        protected void setGodAnimalSelect()
        {
            int[] gridempty = GetGridInts(GameData.Ins.m_gridTempArr);
            bool exsit = false;
            for (int i = 6; i < 11; i++)
            {
                if (gridempty[i] != 0)
                {
                    PanelTools.FindChild(m_godSelectBtns, (i - 5).ToString()).SetActive(true);
                    if (gridempty[i] == GameData.Ins.mCurrentGridSelectGodId)
                    {
                        exsit = true;
                        PanelTools.FindChild<UIToggle>(m_godSelectBtns, (i - 5).ToString()).Set(true);
                    }
                    else
                        PanelTools.FindChild<UIToggle>(m_godSelectBtns, (i - 5).ToString()).Set(false);
                }
                else
                    PanelTools.FindChild(m_godSelectBtns, (i - 5).ToString()).SetActive(false);
            }
            if (!exsit)
            {
                for (int i = 6; i < 11; i++)
                {
                    if (gridempty[i] != 0)
                    {
                        PanelTools.FindChild<UIToggle>(m_godSelectBtns, (i - 5).ToString()).Set(true);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Syncs the selected god id from the picked slot, then shows its portrait only while at
        /// least one god slot in the raw array at 6–10 is filled. If all are empty, the selection
        /// resets to 0 and the sprite is cleared.
        /// </summary>
        protected void setGodAnimalHeadIcon()
        {
            bool canDisplay = false;
            if (m_selectIndex != -1 && m_godAnimalGrid[m_selectIndex].GetComponent<UIGrid1Item>().Card != null)
                GameData.Ins.mCurrentGridSelectGodId = m_godAnimalGrid[m_selectIndex].GetComponent<UIGrid1Item>().Card.card.Id;

            if (GameData.Ins.mCurrentGridSelectGodId != 0)
            {
                for (int i = 6; i < 11; i++)
                {
                    if (GameData.Ins.m_gridTempArr[i] != 0)
                    {
                        canDisplay = true;
                        break;
                    }
                }
                if (canDisplay)
                {
                    CardTableData data = Singleton<Table<CardTableData>>.me.GetById(GameData.Ins.mCurrentGridSelectGodId);
                    PanelTools.FindChild<UISprite>(m_godAnimalHeadShow, "ItemHead").spriteName = Singleton<UiCardData>.me.GetCardIconName(data.Id, data.Card2DFigure);
                }
                else
                {
                    GameData.Ins.mCurrentGridSelectGodId = 0;
                    PanelTools.FindChild<UISprite>(m_godAnimalHeadShow, "ItemHead").spriteName = string.Empty;
                }
            }
            else
                PanelTools.FindChild<UISprite>(m_godAnimalHeadShow, "ItemHead").spriteName = string.Empty;
        }

        /// <summary>
        /// Button 0 ("all") always stays visible; buttons 1–4 are hidden on the god-animal tab,
        /// since their filters only go through pListAllCards.
        /// </summary>
        private void IsHideOtherBtn(bool b)
        {
            if (b)//隐藏
            {
                for (int i = 1; i < mLeftBtnList.Length; i++)
                {
                    mLeftBtnList[i].HideBtn();
                }
            }
            else
            {
                for (int i = 1; i < mLeftBtnList.Length; i++)
                {
                    mLeftBtnList[i].ShowBtn();
                }
            }


        }

		////////////////////选卡英雄界面////////////////////////

		private bool IsCheck()
		{
			bool isCheck = false;
			foreach (var card in pListAllCards) 
			{
				if(card.card.Id == DataManager.getChallengeData().cardData.card.Id)
				{
					isCheck = true;
					return isCheck;
				}
				else
				{
					isCheck = false;
				}
			}
			return isCheck;
		}

		//更改左侧tab 按钮状态
        protected virtual void updateLeftBtnState(int id)
		{
            SpringPanel.Begin(m_scrollView.gameObject, new Vector3(0, 47.5f, 0), 8);

			for (int i = 0; i < 5; i++) 
			{
				if (mLeftBtnList [i].id == id) {

					mLeftBtnList [i].SetSate (true);

				} else {
					mLeftBtnList [i].SetSate (false);
				}
			}

			PanelTools.DestroyGameObject (AllCreateItem);
			AllCreateItem.Clear ();
			m_itemGo = null;
			if (id == 0)//如果是全部
			{
                if (m_currentTabType == 2)
                {
                    for (int i = 0; i < pListAllGodCards.Count; i++)
                    {
                        Card card = pListAllGodCards[i];
                        AddGoditem(card, i);
                    }
                }
                else
                {
                    for (int i = 0; i < pListAllCards.Count; i++)
                    {
                        Card card = pListAllCards[i];
                        Additem(card, i);
                    }
                }
				
			}
			else//如果是其他职业
			{
                int indexId = -1;
				for (int i = 0; i < pListAllCards.Count; i++) 
				{
					if (id == pListAllCards[i].data.CardProf) 
					{
						Card card = pListAllCards[i];
                        indexId += 1;
                        Additem(card, indexId);
					}
				}
			}


			UpdateInstanceUpGridHero ();
		}

		/// <summary>
		/// Items are laid out six per row: for index 7, column 7 % 6 = 1 and row 7 / 6 = 1 give the
		/// local position (-290 + 120, 50 - 140) = (-170, -90).
		/// </summary>
		protected virtual void Additem(Card pCard,int index)
		{
			GameObject go = PanelTools.AddChild (m_scrollGrid, m_prefab_0);
			go.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
            go.transform.localPosition = new Vector3(-290 + 120 * (index % 6), 50 - 140 * (index / 6), 0);
			go.name = "UiGridItem_"+pCard.data.Id;
			go.AddComponent<UIDragScrollView> ();

			UIGrid1Item gc = go.GetComponent<UIGrid1Item> ();
			gc.id = index;
            // The first card added that is not yet in the formation is remembered in m_itemGo.
            if (!getIsExsit(pCard.data.Id) && m_itemGo == null)
            {
                m_itemGo = go;
            }
			gc.InitData (pCard, OnClickCard, true);
			gc.SetCLickBattle (getIsExsit (pCard.data.Id),getType(pCard.data.Id));
			gc.SetShow (pCard, isShowTuiJian, false, true);
			AllCreateItem [pCard.data.Id] = go;
		}
		/// <summary>
		/// Returns the slot family of the first array index holding the card: below 6 gives 1,
		/// indices 6–15 give 3, 16 and up give 4, and 0 means the card is absent.
		/// </summary>
		public int getType(int cardid)
		{
			int[] tempEmbattle = null;
			tempEmbattle = GameData.Ins.m_gridTempArr;
			for (int i = 0; i < tempEmbattle.Length; i++) {
				if (tempEmbattle [i] == cardid) {
					if (i < 6) {
						return 1;
					}
					else if(i < 16)
						return 3;
					else
						return 4;
				}
			}
			return 0;
		}

        /// <summary>
        /// Same grid layout as Additem, but the item id is offset by 6 to fall in the god-animal
        /// index range, and the battle mark is set with type 0.
        /// </summary>
        protected virtual void AddGoditem(Card pCard, int index)
        {
            GameObject go = PanelTools.AddChild(m_scrollGrid, m_prefab_0);
            go.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            go.transform.localPosition = new Vector3(-290 + 120 * (index % 6), 50 - 140 * (index / 6), 0);
            go.name = "UiGridGodItem_" + pCard.data.Id;
            go.AddComponent<UIDragScrollView>();

            UIGrid1Item gc = go.GetComponent<UIGrid1Item>();
            gc.id = index + 6;
            gc.InitData(pCard, OnClickGodCard, false);
            gc.SetCLickBattle(getIsExsit(pCard.data.Id), 0);
            gc.SetShow(pCard, false, false, true);
            AllCreateItem[pCard.data.Id] = go;
        }

        /// <summary>
        /// Counts filled hero slots 0–5 in the raw array; the bonus tips multiply a card's stats by
        /// this count.
        /// </summary>
        private int godIndex()
        {
            //离散性
            int i = 0;
            for (int j = 0; j < 6; j++)
            {
                if (GameData.Ins.m_gridTempArr[j] != 0)
                {
                    i++;

                }
            }
            return i;
        }

		/// <summary>
		/// Placing a card is blocked once the filled god slots reach mUnlockGodAnimalGridNums, with
		/// tip Name155 when all five are unlocked and otherwise Name1227 naming the next slot
		/// count. Otherwise it shows a stat-bonus tip and writes the card into the first god slot
		/// whose id does not resolve to a god card. Tapping a placed card removes it instead.
		/// </summary>
		protected virtual void OnClickGodCard(GameObject go, int id, bool isDead, bool isBattle)
		{
            int[] tempEmbattle = null;
            tempEmbattle = GameData.Ins.m_gridTempArr;

            UIGrid1Item gc = go.GetComponent<UIGrid1Item>();
            if (!gc.IsBattle)
            {
                Debug.Log(gc.Card.data.FinalAttack);
                int index = godIndex();
                int filledCount = 0;
                for (int i = 6; i < 11; i++)
                {
                    if (tempEmbattle[i] != 0)
                        filledCount++;
                }
                int unlockNum = DataManager.getGridData().mUnlockGodAnimalGridNums;
                if (filledCount >= unlockNum)
                {
                    if (unlockNum == 5)
                        GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name155), 2);
                    else
                        GameData.Ins.ShowTips(string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1227), unlockNum + 1), 2);
                    return;
                }
                //tips
                List<string> strs = new List<string>();
                // Each bonus is 5% of a final stat times the hero count: FinalAttack 1000 with 3
                // heroes placed shows (int)(1000 * 0.05 * 3) = 150.
                strs.Add(Singleton<StringManager>.me.GetById(StringIndex.Name1326)+Singleton<StringManager>.me.GetById(StringIndex.Name110) + " + " + (int)(gc.Card.data.FinalPhysicalDefense * 0.05f * index));
                strs.Add(Singleton<StringManager>.me.GetById(StringIndex.Name1326) + Singleton<StringManager>.me.GetById(StringIndex.Name111) + " + " + (int)(gc.Card.data.FinalMagicDefense * 0.05f * index));
                strs.Add(Singleton<StringManager>.me.GetById(StringIndex.Name1326) + Singleton<StringManager>.me.GetById(StringIndex.Name109) + " + " + (int)(gc.Card.data.FinalAttack * 0.05f * index));
                strs.Add(Singleton<StringManager>.me.GetById(StringIndex.Name1326) + Singleton<StringManager>.me.GetById(StringIndex.Name112) + " + " + (int)(gc.Card.data.FinalHp * 0.05f * index));
                PanelManage.me.GetPanel<UITextTipsPanel>(PanelID.UITextTipsPanel).ShowAnimation(strs);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UITextTipsPanel);

                // A slot counts as free when its id yields no god card, which covers 0 and ids
                // that no longer resolve.
                for (int i = 0; i < 5; i++)
                {
                    Card tempGridCard = Singleton<CardList>.me.GetSingleGodCard(tempEmbattle[i + 6]);
                    if (tempGridCard == null)
                    {
                        tempGridCard = gc.Card;
                        gc.Type = gc.Card.data.Type;
                        tempEmbattle[i + 6] = tempGridCard.card.Id;
                        gc.SetCLickBattle(true, 0);
                        UpdateInstanceUpGridHero();
                        break;
                    }
                }
            }
            else
            {
                // Removal clears the matching god slot display and drops the card from the data,
                // then fires GridDragDrop with the card id and type so OnGridDrogLaterUpdate
                // refreshes tabs and list marks.
                int removeCardId = 0;
                SLG.EventArgs msg = null;
                removeCardId = gc.Card.data.Id;
                msg = new SLG.EventArgs(removeCardId);
                msg.m_type = gc.Card.data.Type;
                for (int i = 0; i < 5; i++)
                {
                    UIGrid1Item shangzhenGc = m_godAnimalGrid[i].GetComponent<UIGrid1Item>();
                    if (shangzhenGc.Card != null && shangzhenGc.Card.card.Id == removeCardId)
                    {
                        shangzhenGc.Card = null;
                        DataMgr.DataManager.getGridData().RemoveByCardId(removeCardId);
                        break;
                    }
                }
                GlobalEventSet.FireEvent(eEventType.GridDragDrop, msg);
            }
		}

        //0表示界灵提示，1表示因缘提示（英雄）
        public void ShowLogTips(int type)
        {
            switch (type)
            {
                case 0:
                    GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name155), 2);
                    break;
                case 1:
                    GameData.Ins.ShowTips(string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1227), DataManager.getGridData().unlockNums + 1), 2);
                    break;
                case 2:
                    GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name1355), 2);
                    break;
                case 3:
                    var aidUnlockData = Singleton<Table<SystemUnlockData>>.me.GetById(39 + DataManager.getGridData().unlockAidOneNums + DataManager.getGridData().unlockAidTwoNums);
                    GameData.Ins.ShowTips(string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1356), aidUnlockData.NeedLevel), 2);
                    break;
            }
        }
		/// <summary>
		/// A card not in battle goes through CheckUpGridHero for the current tab, and a refusal
		/// shows the tip chosen there. A card in battle is removed from the data, cleared from the
		/// first five slot objects and announced through GridDragDrop.
		/// </summary>
		protected virtual void OnClickCard(GameObject go,int id,bool isDead,bool isBattle)
		{
			int[] tempEmbattle = null;
			tempEmbattle = GameData.Ins.m_gridTempArr;

			UIGrid1Item gc = go.GetComponent<UIGrid1Item> ();
            if (!gc.IsBattle)
            {
                if (!CheckUpGridHero(ref tempEmbattle, m_currentTabType, gc))
                {
                    ShowLogTips(logType);
                }
            }
            else
            {
				int removeCardId = 0;
				SLG.EventArgs msg = null;
                removeCardId = gc.Card.data.Id;
                msg = new SLG.EventArgs(removeCardId);
				msg.m_type = gc.Card.data.Type;
                DataManager.getGridData().RemoveByCardId(removeCardId);
                for (int i = 0; i < 5; i++)
                {
                    UIGrid1Item shangzhenGc = UpGridCard[i].GetComponent<UIGrid1Item>();
                    if (shangzhenGc.Card != null && shangzhenGc.Card.card.Id == removeCardId)//UpGridCard下牌子点击事件
                    {
                        shangzhenGc.Card = null;
                        break;
                    }
                }
                GlobalEventSet.FireEvent(eEventType.GridDragDrop, msg);
            }
		}
		/// <summary>
		/// Maps a tab type to its first index in m_gridTempArr; any other value, including 0 after
		/// onHide, falls back to 0.
		/// </summary>
		public int getStartIndex(int type)
		{
			switch (type) 
			{
				case 1:
					return 0;
				case 2:
					return 6;
				case 3:
					return 11;
				case 4:
					return 16;
				default :
					return 0;
			}
			
			
		}

		public int getUnlockNumByType(int type)
		{
			switch (type) 
			{
				case 1:
                    return DataManager.getGridData().unlockNums;
                case 2:
                    return DataMgr.DataManager.getGridData().mUnlockGodAnimalGridNums;
				case 3:
					return DataManager.getGridData().unlockAidOneNums;
				case 4:
					return DataManager.getGridData().unlockAidTwoNums;
				default :
					return 0;
			}
		}

        /// <summary>
        /// Set by CheckUpGridHero just before it returns false, and read right after by
        /// OnClickCard.
        /// </summary>
        public int logType;//0界灵，1编队英雄1，2援助（因缘）
        /// 检查将要上阵的英雄(自动获取空位), 如果上阵成功, 更新编队
        public bool CheckUpGridHero(ref int[] embattle, int type, UIGrid1Item item)
        {
			int start = 0;
			int end = 0;
			int unlockNum = 0;
			start = getStartIndex (type);
			unlockNum = getUnlockNumByType (type);
			end = start + unlockNum;

            if (type == 1)
            {
                int filledCount = 0;
                for (int j = 0; j < 6; j++)
                {
                    if (embattle[j] != 0)
                        filledCount++;
                }
                // With all five hero slots unlocked and filled the tip is logType 0, otherwise
                // logType 1, which names the next unlock.
                if (filledCount >= unlockNum)
                {
                    if (unlockNum == 5)
                        logType = 0;
                    else
                        logType = 1;
                    return false;
                }
                end = 6;
            }
            else
            {
                int filledCount = 0;
                for (int j = 11; j < embattle.Length; j++)
                {
                    if (embattle[j] != 0)
                        filledCount++;
                }
                int unlockedAllNum = DataManager.getGridData().unlockAidOneNums + DataManager.getGridData().unlockAidTwoNums;
                if (filledCount >= unlockedAllNum)
                {
                    if (unlockedAllNum == 10)
                        logType = 2;
                    else
                        logType = 3;
                    return false;
                }
            }

			// A slot is free when its id yields no card, so stale ids count as empty; the first
			// such slot takes the card and ends the search.
			for (int i = start; i < end; i++)
			{               
				Card tempGridCard = Singleton<CardList>.me.GetSingleCard(embattle[i]);
				if (tempGridCard == null) 
				{
					tempGridCard = item.Card;//克隆卡牌数据
					item.Type = item.Card.data.Type;
					embattle[i] = tempGridCard.card.Id;
					item.SetCLickBattle(true,m_currentTabType);
					UpdateInstanceUpGridHero();

					if (type == 3 || type == 4) 
					{
						updateProShow (item);
					}
					return true;
				}
			}

            // Reached when the aid range has room overall but this tab's row is full. Example:
            // first aid row with 2 unlocked and slots 11–12 taken while the second row has space,
            // so the screen moves to tab 3 and returns true although nothing was placed.
            if (type == 3)
            {
                if (DataManager.getGridData().unlockAidTwoNums != 0)
                    updateBtnState(3);
                return true;
            }
            if (type == 4)
            {
                updateBtnState(2);
                return true;
            }

            return false;          
        }

		/// <summary>
		/// Same tip as for god-animal cards but at 20%: FinalHp 2000 with 2 heroes placed shows
		/// (int)(2000 * 0.2 * 2) = 800.
		/// </summary>
		private void updateProShow(UIGrid1Item gcItem)
		{
            int index = godIndex();
			List<string> strs = new List<string>();
            strs.Add(Singleton<StringManager>.me.GetById(StringIndex.Name1326) + Singleton<StringManager>.me.GetById(StringIndex.Name110) + " + " + (int)(gcItem.Card.data.FinalPhysicalDefense * 0.2f * index));
            strs.Add(Singleton<StringManager>.me.GetById(StringIndex.Name1326) + Singleton<StringManager>.me.GetById(StringIndex.Name111) + " + " + (int)(gcItem.Card.data.FinalMagicDefense * 0.2f * index));
            strs.Add(Singleton<StringManager>.me.GetById(StringIndex.Name1326) + Singleton<StringManager>.me.GetById(StringIndex.Name109) + " + " + (int)(gcItem.Card.data.FinalAttack * 0.2f * index));
            strs.Add(Singleton<StringManager>.me.GetById(StringIndex.Name1326) + Singleton<StringManager>.me.GetById(StringIndex.Name112) + " + " + (int)(gcItem.Card.data.FinalHp * 0.2f * index));

			PanelManage.me.GetPanel<UITextTipsPanel>(PanelID.UITextTipsPanel).ShowAnimation(strs);
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UITextTipsPanel);
		}

        /// <summary>
        /// Redraws the slots from a compacted copy of the formation, so filled slots show first in
        /// each section and gaps never appear on screen. It recomputes power first, hides every
        /// slot object, then shows either the five god slots (item ids 6–10) or five hero-family
        /// slots starting at the tab's index, and finally refreshes the god head icon.
        /// </summary>
        protected virtual void UpdateInstanceUpGridHero()
		{
			UpdatePower();
            int[] tempempty = GetGridInts(GameData.Ins.m_gridTempArr);
            for (int i = 0; i < m_godAnimalGrid.Count; i++)
                m_godAnimalGrid[i].SetActive(false);
			for (int i = 0; i < UpGridCard.Count; i++)
				UpGridCard [i].SetActive (false);
            if (m_tabType == Tabtype.godAnimal)
            {
                for (int i = 6; i < 11; i++)
                {
                    m_godAnimalGrid[i - 6].SetActive(true);
                    UIGrid1Item data = m_godAnimalGrid[i - 6].GetComponent<UIGrid1Item>();
                    data.id = i;
                    Card tempGridCard = Singleton<CardList>.me.GetSingleGodCard(tempempty[i]);
                    InitGodUpGrid(tempGridCard, m_godAnimalGrid[i - 6]);
                }
                setGodAnimalSelect();
            }
            else
            {
                // For tab type 3 this reads compacted entries 11–15; UpGridCard[5] is created but
                // never shown here.
                int start = getStartIndex(m_currentTabType);
                for (int i = 0; i < 5; i++)
                {
                    UpGridCard[i].SetActive(true);
                    UIGrid1Item data = UpGridCard[i].GetComponent<UIGrid1Item>();
                    data.id = i;
                    Card tempGridCard = Singleton<CardList>.me.GetSingleCard(tempempty[start]);
                    start++;
                    InitUpGrid(tempGridCard, UpGridCard[i]);
                }
            }
            setGodAnimalHeadIcon();
		}

		/// <summary>
		/// Slots below the tab's unlock count lose their lock; the others show the hint text stored
		/// under tab type times ten plus slot index. For example, tab type 3 with one aid slot
		/// unlocked locks slots 1–4 and shows keys 31–34.
		/// </summary>
		private void UpdateGridLock()
		{
			initHeadShowArea (false);

			int num = 0;
			if (m_currentTabType == 1)//英雄上阵5阵脚
			{
				num = DataManager.getGridData ().unlockNums;
			}
			else if (m_currentTabType == 3)//因缘单开1个阵脚解锁
			{
				num = DataManager.getGridData().unlockAidOneNums;
			}
			else//因缘双开4个阵脚解锁
			{
				num = DataManager.getGridData().unlockAidTwoNums;
			}
			
			for (int i = 0; i < 5; i++) 
			{
				if (i < num) 
				{
					UpGridSuo [i].SetActive (false);
					UpGridLabel [i].gameObject.SetActive (false);//阵法上显示解锁条件并隐藏

				} else 
				{
					UpGridSuo [i].SetActive (true);
					UpGridLabel [i].gameObject.SetActive (true);//阵法上显示解锁条件并显示
					UpGridLabel [i].text = lockStr[m_currentTabType*10 + i];//解锁文字描述
        
				}
			}
		}

        /// <summary>
        /// The lock arrays skip god slot 1, so mUnlockGodAnimalGridNums - 1 locks are hidden: with
        /// 3 unlocked, locks 0 and 1 for slots 2 and 3 go away. Locks are only hidden here, never
        /// shown again.
        /// </summary>
        private void UpdateGodAnimalGridLock()
        {
            initHeadShowArea(true);
            for (int i = 0; i < DataMgr.DataManager.getGridData().mUnlockGodAnimalGridNums - 1; i++)
            {
                UpGridGodSuo[i].SetActive(false);
                UpGridGodLabel[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Switches the slot area between the god-animal layout (true) and the hero layout (false).
        /// </summary>
        protected void initHeadShowArea(bool b)
        {
            m_godSelectBtns.SetActive(b);
            m_godHeads.SetActive(b);
            m_cardHeads.SetActive(!b);
        }

        /// <summary>
        /// Returns a new 21-entry array in which each section's nonzero ids are moved to the front
        /// of that section in their original order; the input must have at least 21 entries. For
        /// example, hero entries [0, 5, 0, 7, 0, 0] become [5, 7, 0, 0, 0, 0].
        /// </summary>
        protected int[] GetGridInts(int[] _embattle)
        {
            int[] packed = new int[21];
            //离散性
            int index = 0;
            int startIndex2 = 6;
            int startIndex3 = 11;
            int startIndex4 = 16;
            for (int j = 0; j < 21; j++)
            {
                if (j < 6)
                {
                    if (_embattle[j] != 0)
                    {
                        packed[index] = _embattle[j];
                        index++;
                    }
                }
                else if (j < 11)
                {
                    if (_embattle[j] != 0)
                    {
                        packed[startIndex2] = _embattle[j];
                        startIndex2++;
                    }
                }
                else if (j < 16)
                {
                    if (_embattle[j] != 0)
                    {
                        packed[startIndex3] = _embattle[j];
                        startIndex3++;
                    }
                }
                else
                {
                    if (_embattle[j] != 0)
                    {
                        packed[startIndex4] = _embattle[j];
                        startIndex4++;
                    }
                }
            }
            return packed;
        }
        //0为空排最后
        public int ComapareByZero(int x,int y)
        {
            if (x / 10000 > 1 && y / 10000 < 1)
                return 1;
            if (x / 10000 < 1 && y / 10000 > 1)
                return -1;
            if (x == 0 && y != 0)
                return 1;
            if (y == 0 && x != 0)
                return -1;
            return 0;
        }


        /// <summary>
        /// A null card empties the slot display; a card is shown with the same display flags the
        /// list items use.
        /// </summary>
        protected virtual void InitUpGrid(Card gridCard, GameObject go)
        {
            UIGrid1Item gc = go.GetComponent<UIGrid1Item>();
            if (gridCard != null)
            {
                //tempGridCard用下保证上阵卡牌的原始属性数据
                //保留原来卡牌数据
                gc.Card = gridCard;   //生成卡牌UIGrid1Item item克隆卡牌的数据 并隐藏卡牌克隆的克隆
                gc.Type = gridCard.data.Type;
                gc.SetShow(gridCard, isShowTuiJian,false,true);
            }
            else
            {
                gc.Card = null;
                gc.ResetForDrag(false);
            }
        }
        protected virtual void InitGodUpGrid(Card gridCard, GameObject go)
        {
            UIGrid1Item gc = go.GetComponent<UIGrid1Item>();
            if (gridCard != null)
            {
                gc.Card = gridCard;
                gc.Type = gridCard.data.Type;
                gc.SetShow(gridCard, isShowTuiJian,false,true);
            }
            else
            {
                gc.Card = null;
                gc.ResetForDrag(false);
            }
        }

		/// <summary>
		/// Resetting the tab type to 0 makes the next updateBtnState(0) leave the same-family
		/// shortcut and rebuild the list.
		/// </summary>
		protected override void onHide(){
			
			base.onHide ();
			m_currentTabType = 0;
		}

		/// <summary>
		/// Acts only while the panel is visible, and always returns true. A positive m_obj is a
		/// removed card id: if its type differs from the shown family (2 on the god-animal tab, 1
		/// otherwise), the screen switches to tab m_type - 1; otherwise it only redraws. Then every
		/// list item with that card id loses its battle mark.
		/// </summary>
		protected virtual bool OnGridDrogLaterUpdate(SLG.EventArgs msg)
		{
            if (IsVisible())
            {
                m_godEffectGo.SetActive(false);
                if ((int)msg.m_obj > 0)
                {
                    int type = m_currentTabType == 2 ? 2 : 1;
                    if (msg.m_type != type)
                    {
                        updateBtnState(msg.m_type - 1);
                    }
                    else
                    {
                        UpdateInstanceUpGridHero();
                    }
                    foreach (var p_item in AllCreateItem)
                    {
                        GameObject go = p_item.Value;
                        UIGrid1Item item = go.GetComponent<UIGrid1Item>();
                        if (item.Card.data.Id == (int)msg.m_obj)
                        {
                            item.SetCLickBattle(false, 0);
                        }
                    }
                }
                else
                {
                    UpdateInstanceUpGridHero();
                }
            }
			
			return true;
		}

		/// <summary>
		/// Linear search over every formation section; true when any slot holds the id.
		/// </summary>
		protected bool getIsExsit(int cardId)
		{
			int[] tempEmbattle = null;
			tempEmbattle = GameData.Ins.m_gridTempArr;
            for (int i = 0; i < tempEmbattle.Length; i++)
            {
                if (tempEmbattle[i] == cardId)
                {
                    return true;
                }
            }
            return false;
		}

        /// <summary>
        /// Clears every slot object and array entry, unmarking listed cards, then asks
        /// GetOneCardIds for a suggested formation. An all-zero result shows tip Name1025 and
        /// leaves the formation empty. With a non-null go, the ids are copied in, listed cards are
        /// marked with their section type, god entries also fill the god slot objects, and the
        /// first god slot becomes the selection.
        /// </summary>
        public void OnOneNumClickHandle(GameObject go)
        {
            for (int i = 0; i < UpGridCard.Count; i++)//判断是否上阵
            {
                UIGrid1Item item = UpGridCard[i].GetComponent<UIGrid1Item>();
                item.Card = null;
            }
            for (int i = 0; i < m_godAnimalGrid.Count; i++)//判断是否上阵
            {
                UIGrid1Item item = m_godAnimalGrid[i].GetComponent<UIGrid1Item>();
                item.Card = null;
            }
            for (int i = 0; i < GameData.Ins.m_gridTempArr.Length; i++)//判断是否上阵
            {
                    if (GameData.Ins.m_gridTempArr[i] != 0 && AllCreateItem.ContainsKey(GameData.Ins.m_gridTempArr[i]))
                    {
                        AllCreateItem[GameData.Ins.m_gridTempArr[i]].GetComponent<UIGrid1Item>().SetCLickBattle(false, 0);
                    }
                GameData.Ins.m_gridTempArr[i] = 0;
            }
            int[] oneNums = DataManager.getGridData().GetOneCardIds(pListAllCards,pListAllGodCards);

            bool isOne = false;
            for (int i = 0; i < oneNums.Length; i++)
            {
                if (oneNums[i] != 0)
                {
                    isOne = true;
                    break;
                }
            }
            if (!isOne)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1025), ErrorID.Def);
                return;
            }
            if (go != null)
            {
                for (int i = 0; i < oneNums.Length; i++) // 将点击的 牌 显示到阵上
                {
                    GameData.Ins.m_gridTempArr[i] = oneNums[i];
                    int type = 0;
                    // The section type follows the same index ranges as getStartIndex: below 6 is
                    // 1, below 11 is 2, below 16 is 3, and the rest is 4.
                    if (i < 6)
                        type = 1;
                    else if (i < 11)
                        type = 2;
                    else if (i < 16)
                        type = 3;
                    else
                        type = 4;

                    if (AllCreateItem.ContainsKey(oneNums[i]))
                    {
                        AllCreateItem[oneNums[i]].GetComponent<UIGrid1Item>().SetCLickBattle(true, type);
                    }

                    // God cards are marked again with type 0, matching how AddGoditem and
                    // OnClickGodCard mark them.
                    if (i >= 6 && i < 11)
                    {
                        if (AllCreateItem.ContainsKey(oneNums[i]))
                        {
                            AllCreateItem[oneNums[i]].GetComponent<UIGrid1Item>().SetCLickBattle(true, 0);
                        }
                        UIGrid1Item gc = m_godAnimalGrid[i - 6].GetComponent<UIGrid1Item>();
                        gc.Card = Singleton<CardList>.me.GetSingleGodCard(oneNums[i]);
                    }
                }
                m_selectIndex = 0;
                if (m_godAnimalGrid[m_selectIndex].GetComponent<UIGrid1Item>().Card != null)
                    GameData.Ins.mCurrentGridSelectGodId = m_godAnimalGrid[m_selectIndex].GetComponent<UIGrid1Item>().Card.card.Id;
            }
            // Redraws the current tab and puts the god selection effect on slot 1.
            updateBtnState(m_currentTabType - 1);
            OnUpdateGodEffect(1);
        }

        private bool IsHaveGuideCards(int cardId)
        {
            return cardId == 1001
                || cardId == 1010
                || cardId == 1031;
        }

		//每次拖动更改卡牌实战力2015-04-01
        public void UpdatePower()
        {
            //英雄战力
            int fp = 0;

            int[] tempEmbattle = null;
            tempEmbattle = GameData.Ins.m_gridTempArr;
			//  主阵子命卡
            for (int i = 0; i < 6; i++)
            {
                if (tempEmbattle[i] != 0 && Singleton<CardList>.me.GetSingleCard(tempEmbattle[i]) != null)
                {
                    fp += Singleton<CardList>.me.GetSingleCard(tempEmbattle[i]).card.Fp;
                }
            }

			// 援助子命卡  共10个

			for (int i = 11; i < tempEmbattle.Length; i++) {
				if (tempEmbattle[i] != 0 && Singleton<CardList>.me.GetSingleCard(tempEmbattle[i]) != null)
				{
					fp += Singleton<CardList>.me.GetSingleCard(tempEmbattle[i]).card.Fp;
				}

			}
            // 药灵
            for (int i = 6; i < 11; i++)
            {
                if (tempEmbattle[i] != 0)
                {
                    fp += Singleton<CardList>.me.GetSingleGodCard(tempEmbattle[i]).card.Fp;
                }
            }
            // The total is stored on the team check data and formatted for the label.
            DataManager.getCheckTeamData().PlayerFp = fp;
            PowerLb.text = UserData.getPowerStr(fp);
        }

        private TalentUpData mTalentUpData;

        private UITexture m_tex;
	}
}
