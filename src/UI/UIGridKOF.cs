/*
 * Runs the KOF lineup screen. It shows a scrollable grid of the player's cards, which five left
 * tabs can filter, above three lineup slots. UserData.me.player.Kof.ReadyCards is the shared
 * state: entries 0–2 hold the card id in each slot, and 0 means the slot is empty. Card clicks,
 * GridDragDrop events and the one-tap fill all write to that array, then redraw through
 * ShowUpGridHero and UpdateGridInfo. Initimp must run before onShow, because onShow uses the
 * prefab, slot positions and tab buttons that Initimp looks up, and each onShow rebuilds the slot
 * cards.
 */
using System;
using System.Collections.Generic;
using Client.Data;
using Common;
using DataMgr;
using SLG;
using UnityEngine;

namespace UI
{
	/// <summary>
	/// Switches a button between its "Hui" and "Select" child objects. The children are looked up
	/// in Awake, so SetSate before Awake would dereference null fields.
	/// </summary>
	public class GridTabBtn : MonoBehaviour
	{
		public int				id = 0;
		private GameObject		mNormalState;
		private GameObject		mSelectState;

		void Awake()
		{
			mNormalState = PanelTools.FindChild(gameObject, "Hui");
			mSelectState = PanelTools.FindChild(gameObject, "Select");
		}

		/// <summary>
		/// Passing true shows "Select" and hides "Hui", and false does the reverse.
		/// </summary>
		public void SetSate(bool b)
		{
			mNormalState.SetActive(!b);
			mSelectState.SetActive(b);
		}
	}

	/// <summary>
	/// Same two-state toggle as GridTabBtn, plus hiding or showing the whole button; id is the tab
	/// index that updateLeftBtnState compares against.
	/// </summary>
	public class GridLeftBtn : MonoBehaviour
	{
		public int				id = 0;
		private GameObject		mNormalState;
		private GameObject		mSelectState;

		void Awake()
		{
			mNormalState = PanelTools.FindChild(gameObject, "Hui");
			mSelectState = PanelTools.FindChild(gameObject, "Select");
		}

		public void SetSate(bool b)
		{
			mNormalState.SetActive(!b);
			mSelectState.SetActive(b);
		}

		internal void HideBtn()
		{
			gameObject.SetActive(false);
		}

		internal void ShowBtn()
		{
			gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// 远征卡牌界面 
	/// </summary>
	public class UIGridKOF : PanelBase
	{
		/// <summary>
		/// Used by onOkHandle to drop this panel from the back-navigation list.
		/// </summary>
		private const PanelID id = PanelID.GridKofGrid;

		private UIScrollView m_scrollView;
		private GameObject m_scrollGrid;
		//current selected tab type;
		private int m_currentTabType;
		public GameObject m_close_Btn;
		private GameObject m_gridUpCardParent;
		private GameObject m_prefabItem;
		/// <summary>
		/// The three slot card objects, rebuilt in every onShow and indexed like ReadyCards.
		/// </summary>
		private List<GameObject> UpGridCard;
		/// <summary>
		/// Placeholders GridUpItem1..3, whose local positions the slot cards copy.
		/// </summary>
		private List<GameObject> UpGridCardPos;
		public GameObject m_itemGo;
		private GameObject pDragContain;
		private UILabel m_lUpGridCardNum;
		/// <summary>
		/// The array index is the tab id: 0 lists all cards, and 1–4 list cards whose CardProf
		/// equals that id.
		/// </summary>
		private GridLeftBtn[]   mLeftBtnList = new GridLeftBtn[5];
		private GameObject[] mCardProBg = new GameObject[6];
		//保存所有已经生成过的Item
		protected Dictionary<int, GameObject> AllCreateItem = new Dictionary<int, GameObject>();
		public override string GetResPath()
		{
			return "UIGrid.prefab";
		}

		public override PanelID GetPanelID()
		{
			return PanelID.GridKofGrid;
		}

		/// <summary>
		/// Label roots for the three slots, indexed like ReadyCards.
		/// </summary>
		private string[] m_sUpGridHero = {"1st/ShangZhen", "2nd/ShangZhen", "3rd/ShangZhen"};
		protected override void Initimp(List<GameObject> prefabs)
		{
			// prefabs[1] is the card item prefab, used both for the grid and for the slots.
			m_prefabItem = prefabs[1];
			m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
			m_scrollView = PanelTools.Find<UIScrollView>(Root, "ScrollViewBody/ScrollView");
			m_scrollGrid = PanelTools.FindChild(m_scrollView.gameObject, "Grid");
			m_lUpGridCardNum = PanelTools.FindChild<UILabel>(Root, "ShangZhenShu");
			m_gridUpCardParent = PanelTools.FindChild(Root, "UpGridPos");
			pDragContain = PanelTools.FindChild(Root, "DragAndDropPanel");
			// The "OneNum" button runs the automatic lineup fill.
			UIEventListener.Get(PanelTools.FindChild(Root,"OneNum")).onClick = OnOneNumClickHandle;

			GameObject Tab = PanelTools.FindChild(Root,"Tab");
			mLeftBtnList[0] = PanelTools.FindChild(Tab, "QuanBu").AddComponent<GridLeftBtn>();
			mLeftBtnList[1] = PanelTools.FindChild(Tab, "JianShi").AddComponent<GridLeftBtn>();
			mLeftBtnList[2] = PanelTools.FindChild(Tab, "MoFaShi").AddComponent<GridLeftBtn>();
			mLeftBtnList[3] = PanelTools.FindChild(Tab, "GeDouJia").AddComponent<GridLeftBtn>();
			mLeftBtnList[4] = PanelTools.FindChild(Tab, "NengLiZhe").AddComponent<GridLeftBtn>();
			// Tab 0 (all cards) starts out selected.
			for (int i = 0; i < mLeftBtnList.Length; ++i)
			{
				mLeftBtnList[i].id = i;
				if ( 0 == i )
				{
					mLeftBtnList[i].SetSate(true);
				} else {
					mLeftBtnList[i].SetSate(false);
				}		
				UIEventListener.Get(mLeftBtnList[i].gameObject).onClick = onLeftTabClick;
			}

			UpGridCard = new List<GameObject>();
			UpGridCardPos = new List<GameObject>();
			for (int i = 1; i <= 3; i++)
			{
				UpGridCardPos.Add(PanelTools.FindChild(m_gridUpCardParent, "GridUpItem" + i));
			}

			UIEventListener.Get(PanelTools.FindChild(Root, "QueDingButton")).onClick = onOkHandle;

			// Drag-drops and removals fire GridDragDrop, so this panel refreshes through
			// OnGridDrogLaterUpdate.
			GlobalEventSet.SubscribeEvent(eEventType.GridDragDrop, OnGridDrogLaterUpdate, -1);
			SetVisible(false);
		}

		/// <summary>
		/// Closes the panel and returns to the previous one, then fires KofAdjustFinish with null
		/// arguments so listeners know the lineup is done.
		/// </summary>
		private void onOkHandle(GameObject go)
		{
			SetVisible(false);
			PanelManage.me.BackPrevPanel();
			PanelManage.me.BackPrevPanelIDDel(id);
			GlobalEventSet.FireEvent(eEventType.KofAdjustFinish, (SLG.EventArgs)null);
		}

		private void OpenCheckGrid(GameObject go)
		{
		}

		protected override void onShow()
		{
			base.onShow();
			DataManager.getGridData().m_gridType = GridType.KOFGrid;
			//排序名将cards
			CardList.me.cards.Sort(Utils.CompareByHeroCards);

			Singleton<GameUIManager>.me.SetUIPanelDepth(m_scrollView.gameObject);
			Singleton<GameUIManager>.me.SetUIPanelDepth(pDragContain);

			//清掉拖拽层
			ParameterDef.RemoveChildrenNodes(pDragContain);
			
			//初始化    上阵栏
			PanelTools.DestroyGameObject(UpGridCard);
			// Destroying and clearing the old slot objects first keeps repeated opens from
			// stacking extra slot cards.
			UpGridCard.Clear();
			//create UpGridCards
			for (int i = 0; i < 3; i++)
			{
				//GridUpItem
				GameObject pItem = PanelTools.AddChild(m_gridUpCardParent, m_prefabItem);
				pItem.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
				pItem.name = "herocard" + i;
				// Each slot card sits where its GridUpItem placeholder is.
				pItem.transform.localPosition = UpGridCardPos[i].transform.localPosition;
				UIGrid1Item UpGridItem = pItem.GetComponent<UIGrid1Item>();
				UpGridItem.ResetForDrag(false);
				UpGridItem.SetCLickBattle(false, 0);
				pItem.AddComponent<ExampleDragDropSurface>();
				UiKofGridDragDropItem pDragItem = pItem.AddComponent<UiKofGridDragDropItem>();
				pDragItem.cloneOnDrag = true;
				UpGridCard.Add(pItem);
				// Clicking a slot card switches the grid back to the all-cards tab.
				UIEventListener.Get(pItem).onClick = ChangeTabToHero;
			}
			// updateBtnState(0) sets m_currentTabType to 1, lists all cards and fills the slots;
			// only after that do the slot items carry the cards that UpdateGridInfo reads.
			updateBtnState(0);
			UpdateGridInfo();
		}

		/// <summary>
		/// 左侧显示名将
		/// </summary>
		void UpdateGridInfo()
		{
			// Shows each filled slot's label group with the card's name and Fp, read from the
			// slot's UIGrid1Item, and hides empty ones. With two filled slots the counter reads
			// "2/3".
			int iCount = 0;
			for (int i = 0; i < 3; i++)
			{
				if (UserData.me.player.Kof.ReadyCards[i] != 0)
				{
					PanelTools.Find(Root, m_sUpGridHero[i]).SetActive(true);
					iCount ++;
					Card pCard = UpGridCard[i].GetComponent<UIGrid1Item>().Card;
					PanelTools.Find<UILabel>(Root, m_sUpGridHero[i] + "/FpName/Name").text = pCard.data.CardName;
					PanelTools.Find<UILabel>(Root, m_sUpGridHero[i] + "/FpName/ZhanDouLiZhi").text = pCard.card.Fp.ToString();
				}
				else
				{
					PanelTools.Find(Root, m_sUpGridHero[i]).SetActive(false);
				}
			}
			m_lUpGridCardNum.text = iCount.ToString() + "/3";
		}

		//tab 设置至主阵
		private void ChangeTabToHero(GameObject go)
		{
			updateLeftBtnState(0);
		}
		private void onLeftTabClick(GameObject go)
		{
			m_scrollView.ResetPosition();
			// Clearing m_itemGo lets Additem pick again the first card not in the lineup from the
			// new list.
			m_itemGo = null;
			
			GridLeftBtn pleftBtn = go.GetComponent<GridLeftBtn>();
			updateLeftBtnState(pleftBtn.id);		
		}


		/// <summary>
		/// The grid is always rebuilt on tab 0 here; id only sets m_currentTabType, so id 1 gives
		/// 2.
		/// </summary>
		public void updateBtnState(int id)
		{
			m_scrollView.ResetPosition();

			m_currentTabType = id + 1;

			updateLeftBtnState(0);
			ShowUpGridHero();
		}

		/// <summary>
		/// Highlights the tab whose id matches and rebuilds the grid from CardList.me.cards, then
		/// refreshes the slots.
		/// </summary>
		private void updateLeftBtnState(int id)
		{
			for (int i = 0; i < 5; ++i)
			{
				if ( mLeftBtnList[i].id == id)
				{
					mLeftBtnList[i].SetSate(true);
				} else {
					mLeftBtnList[i].SetSate(false);
				}
			}

			ObjectsPoolMgr.me.RevoveryToPool();
			// Cleared along with the pool reset so the map only holds items created in this
			// rebuild.
			AllCreateItem.Clear();
			m_itemGo = null;
			if (id == 0)
			{
				for (int i = 0; i < CardList.me.cards.Count; i++)
				{
					Card pCard = CardList.me.cards[i];
					Additem(pCard,i);
				}
			}
			else
			{
				// j counts only matching cards, so a filtered list packs from index 0 with no
				// gaps.
				int j = -1;
				for (int i = 0; i < CardList.me.cards.Count; i++)
				{
					if( id == CardList.me.cards[i].data.CardProf)
					{
						Card pCard = CardList.me.cards[i];
						j++;
						Additem(pCard, j);
					}
				}
			}
			
			ShowUpGridHero();
		}

		/// <summary>
		/// Takes a pooled item, places it in a three-column grid with 130-unit spacing, and binds
		/// the card to it. For example, index 4 lands in column 1, row 1, at (130, -130).
		/// </summary>
		private void Additem(Card pCard, int index)
		{
			GameObject go = ObjectsPoolMgr.me.getPoolItem(m_prefabItem);
			go.transform.parent = m_scrollGrid.transform;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			go.transform.localPosition = new Vector3((index % 3) * 130, -(index / 3) * 130, 0);
			go.name = "UiGridItem_" + pCard.data.Id;
			//为了在UI滑动时可以推动滚动条
			if (go.GetComponent<UIDragScrollView>() == null)
			{
				go.AddComponent<UIDragScrollView>();
			}
			UIGrid1Item item = go.GetComponent<UIGrid1Item>();
			item.id = index;
			// m_itemGo keeps the first added item whose card is not in the lineup.
			if (!getIsExsit(pCard.data.Id) && m_itemGo == null)
			{
				m_itemGo = go;
			}
			item.InitData(pCard, OnClickCard, false);
			// Marks the item as in the lineup when its data Id is in ReadyCards.
			item.SetCLickBattle(getIsExsit(pCard.data.Id), 0);
			item.SetShow(pCard, false, false, true);

			// A later card with the same data Id overwrites the earlier entry.
			AllCreateItem[pCard.data.Id] = go;
		}

		/// <summary>
		/// A card not in the lineup goes into the first empty slot, or a tip is shown when all
		/// three are full. A card already in the lineup clears its slot and fires GridDragDrop.
		/// Either way the counter labels are refreshed.
		/// </summary>
		private void OnClickCard(GameObject go, int id, bool isDead, bool isBattle)
		{
			UIGrid1Item item = go.GetComponent<UIGrid1Item>();
			if(item.IsBattle == false)//点击的card不在上阵中
			{
				//判断上阵卡牌是否已满
				int iCount =	0;
				for (int i = 0; i < 3; i++)
				{
					if (UserData.me.player.Kof.ReadyCards[i] != 0)
					{
						iCount++;
					}
				}
				// With three nonzero slots, tip Name689 is shown for 2 and nothing changes.
				if (iCount >= 3)
				{
					GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name689), 2);
					return;
				}

				for (int i = 0; i < 3; i++)
				{
					// Filling the lowest free index keeps earlier slots stable. For example, with
					// slots [5,0,7] the card goes to index 1.
					if (UserData.me.player.Kof.ReadyCards[i] == 0)
					{
						Card pCard = item.Card;
						item.Type = item.Card.data.Type;
						UserData.me.player.Kof.ReadyCards[i] = pCard.card.Id;
                        item.SetCLickBattle(true, 0);
						ShowUpGridHero();
						break;
					}
				}
			}
			else//点击的card 在上阵中
			{
				int cardId = 0;
				SLG.EventArgs mEventArgs = null;
				cardId = item.Card.data.Id;
				mEventArgs = new SLG.EventArgs(cardId);
                mEventArgs.m_type = item.Card.data.Type;

				for (int i = 0; i < 3; i++)
				{
					if (UpGridCard[i].GetComponent<UIGrid1Item>().Card != null && UpGridCard[i].GetComponent<UIGrid1Item>().Card.card.Id == cardId)
					{
						UpGridCard[i].GetComponent<UIGrid1Item>().Card = null;
						UserData.me.player.Kof.ReadyCards[i] = 0;
                        break;
					}
				}
				// The event sends the removal through OnGridDrogLaterUpdate, which un-marks the
				// grid item and redraws the slots.
				GlobalEventSet.FireEvent(eEventType.GridDragDrop, mEventArgs);
			}
			UpdateGridInfo();
		}

		private void ShowUpGridHero()
		{

			UpdateUpGridHero();
		}

		/// <summary>
		/// For each nonzero slot, looks up the card with GetSingleCard and binds it to the slot
		/// item; empty slots are reset and cannot be dragged.
		/// </summary>
		private void UpdateUpGridHero()
		{
			for (int i = 0; i < 3; i++)
			{
                if (UserData.me.player.Kof.ReadyCards[i] != 0)
				{
                    Card gridCard = CardList.me.GetSingleCard(UserData.me.player.Kof.ReadyCards[i]);
					UpGridCard[i].GetComponent<UIGrid1Item>().id = i;
					InitUpGrid(gridCard, UpGridCard[i], true);
				}
				else
				{
					InitUpGrid(null, UpGridCard[i], false);
				}
			}
		}

		private void InitUpGrid(Card gridCard, GameObject go, bool showOrHide)
		{
			UIGrid1Item item = go.GetComponent<UIGrid1Item>();
			if (showOrHide)
			{
				// Only filled slots can be dragged.
				go.GetComponent<UiKofGridDragDropItem>().IsDragDrop = true;
				item.Card = gridCard;
				item.Type = gridCard.data.Type;
				item.SetShow(gridCard, false, false, true);
			}
			else
			{
				go.GetComponent<UiKofGridDragDropItem>().IsDragDrop = false;
				item.Card = null;
				item.ResetForDrag(false);
			}
		}

		/// <summary>
		/// 上阵时刷新九宫格按钮激活状态--->替换卡牌
		/// </summary>
		private bool OnGridDrogLaterUpdate(SLG.EventArgs msg)
		{
			// Events that arrive while the panel is hidden are ignored.
			if (IsVisible())
			{
				// A positive m_obj is a card id. Tab type 2 is kept, and any other tab counts as
				// 1. If the card's m_type differs, the grid is rebuilt with updateBtnState(m_type
				// - 1); for example, m_type 2 on tab type 1 calls updateBtnState(1).
				if ((int)msg.m_obj > 0)
				{
                    int type = m_currentTabType == 2 ? 2 : 1;
                    if (msg.m_type != type)
					{
                        updateBtnState(msg.m_type - 1);
					}
					else
					{
						ShowUpGridHero();
					}
					//刷新下方多余名将按钮状态,选中的名将无法再次点击
					foreach (KeyValuePair<int, GameObject> pItem in AllCreateItem)
					{
						GameObject pObj = pItem.Value;
						UIGrid1Item pUiGrid1item = pObj.GetComponent<UIGrid1Item>();
						// Grid items whose card data Id matches the event id lose their in-lineup
						// mark.
						if (pUiGrid1item.Card.data.Id == (int)msg.m_obj )
						{
							pUiGrid1item.SetCLickBattle(false, 0);
						}
					}
				}
				else
				{
					ShowUpGridHero();
				}
				UpdateGridInfo();
			}

			// Returns true in every case.
			return true;
		}

		/// <summary>
		/// Returns true if any of the three slots holds cardId. Because empty slots hold 0, an id
		/// of 0 matches while any slot is empty.
		/// </summary>
		private bool getIsExsit(int cardId)
		{
			for (int i = 0; i < 3; i++)
			{
				if (UserData.me.player.Kof.ReadyCards[i] == cardId)
				{
					return true;
				}
			}
			return false;
		}

		private void OnOneNumClickHandle(GameObject go)
		{
			//清空所有
			for (int i = 0; i < UserData.me.player.Kof.ReadyCards.Length;i++)
			{
				// First empties every filled slot and un-marks its grid item if that item exists
				// in the current tab.
				if (UserData.me.player.Kof.ReadyCards[i] != 0)
				{
					if (AllCreateItem.ContainsKey(UserData.me.player.Kof.ReadyCards[i]))
					{
						AllCreateItem[UserData.me.player.Kof.ReadyCards[i]].GetComponent<UIGrid1Item>().SetCLickBattle(false, 0);
					}
					UIGrid1Item item = UpGridCard[i].GetComponent<UIGrid1Item>();
					item.Card = null;
					UserData.me.player.Kof.ReadyCards[i] = 0;
				}
			}

			//上阵自动次序排序
			int[] ids = DataManager.getGridData().GetOneCardIdsForKOf(CardList.me.cards);
			for (int i = 0; i < ids.Length; i++)
			{
				if (ids[i] != 0)
				{
					//将此状态切换到上阵状态
					if (AllCreateItem.ContainsKey(ids[i]))
					{
						AllCreateItem[ids[i]].GetComponent<UIGrid1Item>().SetCLickBattle(true, 0);
					}
					UIGrid1Item item = UpGridCard[i].GetComponent<UIGrid1Item>();
					item.Card = CardList.me.GetSingleCard(ids[i]);
					UserData.me.player.Kof.ReadyCards[i] = ids[i];
				}
			}
			// Slot items already carry their cards, so ShowUpGridHero can rebind and
			// UpdateGridInfo can read them.
			ShowUpGridHero();
			UpdateGridInfo();
		}
	}
}
