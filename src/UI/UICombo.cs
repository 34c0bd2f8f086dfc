/*
 * Shows the combo catalogue. UICombo fills an OptimizeScroll list with ComboData rows, and
 * selecting a row fills three CtrlItem slots with the combo's two parts and its combined result.
 * onShow calls InitList, whose SetData calls OnItemBack for each row it builds; clicks on rows go
 * through onClickList to InitCtrl. Clicking a slot calls onCtrlClick, which writes that part's
 * description into the text scroll view, and mSelectedData and mCurrentGo track the one
 * highlighted row.
 */
using UI;
using UnityEngine;
using System;
using System.Collections.Generic;
using DataMgr;
using Client.Data;
using Net.Data;
using Common;

/// <summary>
/// One clickable combo slot with an icon, a name label and an arrow that marks it as selected.
/// UICombo.InitCtrl sets its id and data.
/// </summary>
public class CtrlItem : MonoBehaviour
{
	private UISprite m_spriteIcon;
	private GameObject m_arrow;

	private UILabel Name;

	public int id;
	public Action<int, ComboData> mClickEvent;
	public ComboData mComboData;

	void Awake()
	{
		m_spriteIcon = PanelTools.FindChild<UISprite>(this.gameObject, "Sprite");
		m_arrow = PanelTools.FindChild(this.gameObject, "1");
		Name = PanelTools.FindChild<UILabel>(this.gameObject, "Label");
	}

	void Start()
	{
		UIEventListener.Get(gameObject).onClick = onClickHandle;
	}

	private void onClickHandle(GameObject go)
	{
		// The arrow is turned on after the callback because UICombo's handler first hides every
		// arrow. With no callback set, a click does nothing.
		if (mClickEvent != null)
		{
			mClickEvent(id, mComboData);
			SetArrowState(true);
		}
	}

	public void SetArrowState(bool value)
	{
		m_arrow.SetActive(value);
	}

	public void SetIcon(string icon, string name)
	{
		m_spriteIcon.spriteName = "Buff2/" + icon;
		Name.text = name;
	}
}

namespace UI
{
	public class UICombo : PanelBase
	{
		private OptimizeScroll mOptimizeScroll;
		private GameObject ItemPrefab;
		private UIScrollView ScrollView;
		private UIScrollView mTextScroll;
		private List<ComboData> mTableCombo;
		private ComboItem mCbItem;
		private ComboItem mCurrentGo;
		private ComboData mSelectedData;
		private CtrlItem ACtrl;
		private CtrlItem BCtrl;
		private CtrlItem CCtrl;
		private UILabel mComboName;
		private UILabel mComboDesc;
		private string mDesc;
		private const PanelID id = PanelID.ComboPanel;

		public override string GetResPath()
		{
			return "UIBag.prefab";
		}

		public override PanelID GetPanelID()
		{
			return PanelID.ComboPanel;
		}

		protected override void Initimp(List<GameObject> prefabs)
		{
			mIsCanEase = true;
			m_clostBtn = PanelTools.FindChild(Root, "CloseButton");
			// The row prefab is the second entry, so prefabs needs at least two items.
			ItemPrefab = prefabs[1];
			ScrollView = PanelTools.Find(Root, "ScrollViewBody/ScrollView").GetComponent<UIScrollView>();
			mTextScroll = PanelTools.Find(Root, "ScrollViewText/ScrollView").GetComponent<UIScrollView>();
			mOptimizeScroll = PanelTools.Find<OptimizeScroll>(Root, "ScrollViewBody/ScrollView/Grid");
			mComboDesc = PanelTools.Find<UILabel>(Root, "ScrollViewText/ScrollView/NeiRong");
			mComboName = PanelTools.Find<UILabel>(Root, "ZuHe/ZuHeMingZi");
			SetVisible(false);
		}

		protected override void onShow()
		{
			base.onShow();
			mDepthCount++;
			Singleton<GameUIManager>.me.SetUIPanelDepth(ScrollView.gameObject);
			mDepthCount++;
			Singleton<GameUIManager>.me.SetUIPanelDepth(mTextScroll.gameObject);
			InitList();
		}

		private void InitList()
		{
			// Clearing mSelectedData makes OnItemBack select the first row again each time the
			// panel is shown.
			mTableCombo = DataManager.getComboData().GetComboList();
			mSelectedData = null;
			mOptimizeScroll.SetData<ComboData>(OnItemBack, mTableCombo, ItemPrefab);

		}

		private void InitCtrl(ComboData data, bool b)
		{
			mComboName.text = data.Name;
			// CtrlItems are attached to Item1..3 only once and then reused; each selection only
			// rebinds their data and callback.
			if (ACtrl == null)
			{
				ACtrl = PanelTools.Find(Root, "ZuHe/Item1").AddComponent<CtrlItem>();
				ACtrl.id = 1;
			}
			ACtrl.mComboData = data;

			if (BCtrl == null)
			{
				BCtrl = PanelTools.Find(Root, "ZuHe/Item2").AddComponent<CtrlItem>();
				BCtrl.id = 2;
			}
			BCtrl.mComboData = data;

			if (CCtrl == null)
			{
				CCtrl = PanelTools.Find(Root, "ZuHe/Item3").AddComponent<CtrlItem>();
				CCtrl.id = 3;
			}
			CCtrl.mComboData = data;

			HideArrow();
			ACtrl.SetIcon(data.AIcon, comboName(data.ADesc));
			BCtrl.SetIcon(data.BIcon, comboName(data.BDesc));

			ACtrl.mClickEvent = onCtrlClick;
			BCtrl.mClickEvent = onCtrlClick;
			CCtrl.mClickEvent = onCtrlClick;

			// For an open combo, the result slot shows its icon, and its description appears at
			// once because the click handler is invoked with id 3. Otherwise the slot shows a
			// placeholder icon and the locked text.
			if (b)
			{
				CCtrl.SetIcon(data.CIcon, data.Name);
				mComboDesc.text = string.Empty;
				CCtrl.mClickEvent(3, data);
				CCtrl.SetArrowState(true);
			}
			else
			{
                CCtrl.SetIcon("0", data.Name);
                mComboDesc.text = Singleton<StringManager>.me.GetById(StringIndex.Name125);
			}
		}

		/// <summary>
		/// Returns the text before the first full-width colon, else before the first ASCII colon,
		/// else the whole text. For example, "Fire: burns" gives "Fire".
		/// </summary>
		private string comboName(string des)
		{
			int sp = des.IndexOf('：');//chinese
			if (sp == -1)
			{
				sp = des.IndexOf(':');
			}
			if (sp == -1)
			{
				return des;
			}
			return des.Substring(0, sp);
		}

		private void onCtrlClick(int id, ComboData data)
		{
			HideArrow();
			mTextScroll.ResetPosition();
			if (id == 1)
			{
				// Literal backslash-n pairs in the table text become real line breaks. Parts A and
				// B append their card description on a new line.
				mDesc = data.ADesc.Replace("\\n", "\n");
				mDesc = mDesc + "\n" + data.ACardDesc.Replace("\\n", "\n");
				mComboDesc.text = mDesc;
			}
			else if (id == 2)
			{
				mDesc = data.BDesc.Replace("\\n", "\n");
				mDesc = mDesc + "\n" + data.BCardDesc.Replace("\\n", "\n");
				mComboDesc.text = mDesc;
			}
			else if (id == 3)
			{
				if (data.IsOpen)
				{
					mDesc = data.CDesc.Replace("\\n", "\n");
					mComboDesc.text = mDesc;
				}
				else
				{
                    mComboDesc.text = Singleton<StringManager>.me.GetById(StringIndex.Name125);
				}
			}
			Debuger.Log(id);
		}

		private void HideArrow()
		{
			ACtrl.SetArrowState(false);
			BCtrl.SetArrowState(false);
			CCtrl.SetArrowState(false);
		}

		private void OnItemBack(GameObject go, int index, object obj)
		{
			// A row may already carry a ComboItem, so ComboItem and UIDragScrollView are added
			// only on first use.
			mCbItem = go.GetComponent<ComboItem>();
			if (mCbItem == null)
			{
				mCbItem = go.AddComponent<ComboItem>();
				go.AddComponent<UIDragScrollView>();
			}
			mCbItem.m_comboData = obj as ComboData;
			mCbItem.initView(mCbItem.m_comboData);

			UIEventListener.Get(go).onClick = onClickList;

			// The first item is selected by default when it is built and nothing is selected yet.
			if (index == 0 && mSelectedData == null)
			{
				mSelectedData = mCbItem.m_comboData;
				InitCtrl(mTableCombo[0], mCbItem.m_IsOpen);
			}
			// When a row object now holds data other than the selection, mCurrentGo is cleared.
			// This keeps a later click from un-highlighting a row that no longer shows the
			// selection.
			bool isSelected = mCbItem.m_comboData == mSelectedData;
			mCbItem.SetState(isSelected);
			if (isSelected)
			{
				mCurrentGo = mCbItem;
			}
			else if (mCurrentGo == mCbItem)
			{
				mCurrentGo = null;
			}

			Debuger.Log(index);
		}

		private void onClickList(GameObject go)
		{
			mCbItem = go.GetComponent<ComboItem>();
			// Un-highlights the previous row before recording and highlighting the new one.
			if (mCurrentGo != null)
			{
				mCurrentGo.SetState(false);
			}
			mCurrentGo = mCbItem;
			mSelectedData = mCbItem.m_comboData;
			mCbItem.SetState(true);
			InitCtrl(mCbItem.m_comboData, mCbItem.m_IsOpen);
			Debuger.Log(go);
		}

		protected override void onHide()
		{

			base.onHide();
		}

		protected override void OnCloseBtnClick(GameObject go)
		{
			SetVisible(false);
		}
	}
}
