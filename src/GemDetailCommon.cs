/*
 * Shows the details of the gem held in GemData._detailData: level, name, description, its two
 * property lines, the four items of its suit and the suit bonus texts, plus a put-off button and
 * an exchange button. Init looks up every widget and wires the buttons and the wear-effect tween
 * once. UpdateUi then reads the current detail gem and redraws each section in turn, or hides the
 * scroll view when there is none. Shared state lives in the GemStoneData object from DataMgr,
 * which the exchange handler also writes before opening the selection panel.
 */
using System;
using System.Collections.Generic;
using Client.Data;
using UI;
using UnityEngine;

public class GemDetailCommon : UiCommon
{
	private UILabel gemLvLbl;

	private UILabel gemNameLbl;

	private UILabel gemClassifyLbl;

	private UILabel gemDesc;

	private UISprite gemTalentSpt;

	private UISprite gemIcon;

	private UILabel properOneName;

	private UILabel properTwoName;

	private GameObject Root;

	private GameObject mScroolView;

	private UIScrollView mScroll;

	private UILabel suitToweName;

	private UILabel suitThreeName;

	private UILabel suitFourName;

	private GemStone gemStoneData;

	private GemStoneData m_gemData;

	private GameObject putOffBtn;

	private GameObject exchangeBtn;

	private GameObject exchangeRedPoint;

	/// <summary>
	/// One entry per suit slot, bound in Init to the children Suit/Talent1 to Suit/Talent4;
	/// UpdateSuitItem reads exactly this many entries from the suit's GemstoneGroup, so that array
	/// needs at least four.
	/// </summary>
	private GemDetailItme[] suiItems = new GemDetailItme[4];

	private UISprite newKuang;

	private UISprite newIcon;

	private UISprite newEffect;

	private UISprite newTalent;

	private UILabel newEnhanceLv;

	private UILabel lblproTiSHi;

	/// <summary>
	/// Holds the two property lines joined together, rebuilt by each UpdateProperty call.
	/// </summary>
	public string properShow = string.Empty;

	/// <summary>
	/// oriColor and suitColor are passed as the first argument of the Name1495 format string;
	/// UpdateSuitProper picks suitColor for a bonus tier the gem's suit count has reached and
	/// oriColor otherwise.
	/// </summary>
	private string oriColor = "CDB997FF";

	private string suitColor = "FF7832FF";

	private UILabel gemSuitName;

	private GameObject greenEffect;

	private GameObject blueEffect;

	private GameObject purpleEffect;

	private GameObject origeEffect;

	private GameObject redEffect;

	private GameObject wearEffect;

	private UITweener tween;

	/// <summary>
	/// Suit id of the shown gem, set by UpdateUi before UpdateShow runs; suit table rows are looked
	/// up as suitId * 10 plus a piece count.
	/// </summary>
	private int suitId;

	/// <summary>
	/// Pooled effect instance; only CreatEffect assigns it, and Hide returns it to the pool.
	/// </summary>
	private GameObject effect;

	public GemStoneData GemData
	{
		get
		{
			// Fetched from DataMgr on first use and cached for the panel's lifetime.
			if (this.m_gemData == null)
			{
				this.m_gemData = DataMgr.DataManager.getGemData();
			}
			return this.m_gemData;
		}
	}

	public override void Init()
	{
		base.Init();
		this.Root = base.gameObject;
		this.mScroolView = PanelTools.Find(this.Root, "Scroll View");
		this.mScroll = this.mScroolView.GetComponent<UIScrollView>();
		this.gemLvLbl = PanelTools.Find<UILabel>(this.mScroolView, "Name/Lv");
		this.gemNameLbl = PanelTools.Find<UILabel>(this.mScroolView, "Name/Gwmatone");
		this.gemClassifyLbl = PanelTools.Find<UILabel>(this.mScroolView, "Name/Label");
		this.gemDesc = PanelTools.Find<UILabel>(this.mScroolView, "Desc/Label");
		this.properOneName = PanelTools.Find<UILabel>(this.mScroolView, "Current/Add1/Label");
		this.properTwoName = PanelTools.Find<UILabel>(this.mScroolView, "Current/Add2/Label");
		this.gemTalentSpt = PanelTools.Find<UISprite>(this.mScroolView, "Current/Tatle/PinZhi");
		this.gemIcon = PanelTools.Find<UISprite>(this.mScroolView, "Current/Tatle/Icon");
		for (int i = 0; i < this.suiItems.Length; i++)
		{
			this.suiItems[i] = new GemDetailItme(PanelTools.Find(this.mScroolView, "Suit/Talent" + (i + 1)));
		}
		this.suitToweName = PanelTools.Find<UILabel>(this.mScroolView, "SuitAtt/Two/Label1");
		this.suitThreeName = PanelTools.Find<UILabel>(this.mScroolView, "SuitAtt/Three/Label1");
		this.suitFourName = PanelTools.Find<UILabel>(this.mScroolView, "SuitAtt/Four/Label1");
		this.gemSuitName = PanelTools.Find<UILabel>(this.mScroolView, "Suit/Label");
		this.putOffBtn = PanelTools.Find(this.Root, "Button1");
		this.exchangeBtn = PanelTools.Find(this.Root, "Button2");
		this.exchangeRedPoint = PanelTools.Find(this.exchangeBtn, "RedPoint");
		UIEventListener.Get(this.putOffBtn).onClick = new UIEventListener.VoidDelegate(this.PutOffHandle);
		UIEventListener.Get(this.exchangeBtn).onClick = new UIEventListener.VoidDelegate(this.ExchangeHandle);
		GameObject gameObject = PanelTools.Find(this.mScroolView, "TarotIcon");
		this.newKuang = PanelTools.Find<UISprite>(gameObject, "IconBianKuang");
		this.newIcon = PanelTools.Find<UISprite>(gameObject, "Icon");
		this.newEffect = PanelTools.Find<UISprite>(gameObject, "Effect");
		this.newTalent = PanelTools.Find<UISprite>(gameObject, "ZiZhi");
		this.newEnhanceLv = PanelTools.Find<UILabel>(gameObject, "Level");
		// The five tier effects are fetched once here; GetEffectObj chooses among them and
		// CreatEffect uses the red one.
		this.greenEffect = Singleton<ResourcesPoolMgr>.me.GetResource("Effects/Ui_Effects/UI_Effect_Tarot_Green");
		this.blueEffect = Singleton<ResourcesPoolMgr>.me.GetResource("Effects/Ui_Effects/UI_Effect_Tarot_Blue");
		this.purpleEffect = Singleton<ResourcesPoolMgr>.me.GetResource("Effects/Ui_Effects/UI_Effect_Tarot_Purple");
		this.origeEffect = Singleton<ResourcesPoolMgr>.me.GetResource("Effects/Ui_Effects/UI_Effect_Tarot_Orange");
		this.redEffect = Singleton<ResourcesPoolMgr>.me.GetResource("Effects/Ui_Effects/UI_Effect_Tarot_Red");
		// The wear effect starts hidden; its tween's finish callback hides it again and may open
		// the suit panel.
		this.wearEffect = PanelTools.Find(base.gameObject, "Scroll View/WearEffect");
		this.lblproTiSHi = PanelTools.Find<UILabel>(base.gameObject, "Scroll View/WearEffect/ShuXing/Label");
		this.tween = this.wearEffect.GetComponent<UITweener>();
		this.tween.onFinished.Add(new EventDelegate(new EventDelegate.Callback(this.TweenFinish)));
		this.wearEffect.SetActive(false);
	}

	private void TweenFinish()
	{
		this.wearEffect.SetActive(false);
		// After the wear animation finishes, the suit panel is opened only when GemData reports it
		// should be shown.
		if (this.GemData.IsShowSuitPanel())
		{
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GemSuit, null, true);
		}
	}

	public void UpdateWearEffect(bool isWear)
	{
		// Hands the wear-effect widgets and the detail gem's flat and percent property maps to
		// GemData, which drives the effect; isWear is passed through unchanged.
		this.GemData.UpdateWearEffect(this.wearEffect, this.tween, this.lblproTiSHi, GemData._detailData.gemStone.Prop, GemData._detailData.gemStone.PersentProp, isWear);
	}

	public override void UpdateUi()
	{
		this.gemStoneData = GemData._detailData;
		// The scroll view is reactivated and scrolled back to its start before the null check, so
		// an earlier hide does not stick once a gem is selected again.
		this.mScroolView.SetActive(true);
		this.mScroll.ResetPosition();
		if (this.gemStoneData == null)
		{
			// With no detail gem the details are hidden and the main gem panel is told to show its
			// unequipped section instead.
			this.mScroolView.SetActive(false);
			PanelManage.me.GetPanel<GemstoneMain>(PanelID.GemMain).SetShowUnEquipPart(true);
			return;
		}
		this.suitId = this.gemStoneData.gemStone.Suit;
		this.UpdateShow();
		// Any wear effect still showing from a previous gem is hidden after the redraw.
		this.wearEffect.SetActive(false);
	}

	private void UpdateShow()
	{
		this.UpdateName();
		this.UpdateNewTarot();
		this.UpdateProperty();
		this.UpdateSuitItem();
		this.UpdateSuitProper();
		this.UpdateRedPoint();
	}

	private void UpdateName()
	{
		// Reads e.g. LV.7 for enhance level 7; the name below is formatted and then recolored,
		// both from BreakLevel.
		this.gemLvLbl.text = "LV." + this.gemStoneData.gemStone.EnhanceLevel.ToString();
		Singleton<UiCardData>.me.GetGemColorName(this.gemNameLbl, this.gemStoneData.gemStone.BreakLevel, this.gemStoneData.item.Name);
		Singleton<UiCardData>.me.GetColorsByQuality(this.gemStoneData.gemStone.BreakLevel, this.gemNameLbl);
		this.gemIcon.spriteName = this.gemStoneData.item.Icon;
		this.gemDesc.text = this.gemStoneData.item.Desc;
		string stoneClassify = this.GemData.GetStoneClassify(this.gemStoneData.item.Id);
		this.gemClassifyLbl.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1489), stoneClassify);
	}

	private void UpdateNewTarot()
	{
		this.newIcon.spriteName = this.gemStoneData.item.Icon;
		// Frame and effect sprites follow BreakLevel, while the talent sprite follows Quality.
		this.newKuang.spriteName = CardUtils.getGemStoneQualityPoint(this.gemStoneData.gemStone.BreakLevel);
		this.newEffect.spriteName = CardUtils.GetGemEffectName(this.gemStoneData.gemStone.BreakLevel);
		this.newTalent.spriteName = Utils.GemStoneTalent(this.gemStoneData.gemStone.Quality);
		this.newEnhanceLv.text = this.gemStoneData.gemStone.EnhanceLevel.ToString();
	}

	private void CreatEffect()
	{
		this.effect = Singleton<ObjectsPoolMgr>.me.GetItemPrefabInPool(this.redEffect);
		this.effect.transform.parent = this.newIcon.transform;
		// Reset under the icon, then toggled off and on so it is re-enabled even when the pooled
		// object was already active.
		this.effect.transform.ResetLocal();
		this.effect.SetActive(false);
		this.effect.SetActive(true);
	}

	private GameObject GetEffectObj(int qua)
	{
		// Maps the tier index from CardUtils.getDiIndex to a cached effect: 1 green, 2 blue, 3
		// purple, 4 orange, 5 red; any other index leaves objInPool null before the pool call.
		int diIndex = CardUtils.getDiIndex(qua);
		GameObject objInPool = null;
		switch (diIndex)
		{
		case 1:
			objInPool = this.greenEffect;
			break;
		case 2:
			objInPool = this.blueEffect;
			break;
		case 3:
			objInPool = this.purpleEffect;
			break;
		case 4:
			objInPool = this.origeEffect;
			break;
		case 5:
			objInPool = this.redEffect;
			break;
		}
		return Singleton<ObjectsPoolMgr>.me.GetItemPrefabInPool(objInPool);
	}

	public void UpdateProperty()
	{
		string text = string.Empty;
		// Flat properties come first, then percent ones, each entry followed by '|'. Because of
		// the trailing separator, Split returns one element more than there are entries: two
		// entries give [a, b, ""], and one entry gives [a, ""], leaving the second label empty.
		foreach (KeyValuePair<int, int> current in this.gemStoneData.gemStone.Prop)
		{
			text = text + this.GemData.ConvertAttTypeToChinese(current.Key, current.Value, false, "：") + "|";
		}
		foreach (KeyValuePair<int, int> current2 in this.gemStoneData.gemStone.PersentProp)
		{
			text = text + this.GemData.ConvertAttTypeToChinese(current2.Key, current2.Value, true, "：") + "|";
		}
		string[] array = text.Split(new char[]
		{
			'|'
		});
		this.properOneName.text = array[0];
		this.properTwoName.text = array[1];
		this.properShow = array[0] + array[1];
	}

	private void UpdateRedPoint()
	{
		this.exchangeRedPoint.SetActive(this.isRed());
	}

	public bool isRed()
	{
		// Checks the detail gem stored in GemData rather than the copy cached by UpdateUi, so it
		// depends only on GemData state.
		return this.GemData.IsDetailRed(this.GemData._detailData, null);
	}

	private void UpdateSuitItem()
	{
		// Row id is suitId * 10 + 2, e.g. suit 7 gives row 72; its GemstoneGroup lists the suit's
		// item ids, one per slot.
		int id = this.suitId * 10 + 2;
		GemStoneSuit suit = Singleton<Table<GemStoneSuit>>.me.GetById(id);
		for (int i = 0; i < this.suiItems.Length; i++)
		{
			this.suiItems[i].UpdateItem(suit.GemstoneGroup[i]);
		}
	}

	private void UpdateSuitProper()
	{
		int id = this.suitId * 10 + 2;
		GemStoneSuit twoPieceSuit = Singleton<Table<GemStoneSuit>>.me.GetById(id);
		// suitPieces is the count GemData reports for this gem's suit; each tier is highlighted
		// once it reaches that tier's piece count. Example: suitId 7 with 3 pieces uses rows 72,
		// 73 and 74, colors the two- and three-piece texts with suitColor and the four-piece text
		// with oriColor.
		int suitPieces = this.GemData.IsGemInSuit(this.GemData._detailData.gemStone.GemId);
		string twoPieceColor = (suitPieces < 2) ? this.oriColor : this.suitColor;
		this.suitToweName.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1495), twoPieceColor, Singleton<StringManager>.me.GetById(StringIndex.Name1482) + twoPieceSuit.Desc);
		// The suit title is taken from the two-piece row.
		this.gemSuitName.text = twoPieceSuit.Name;
		int id2 = this.suitId * 10 + 3;
		GemStoneSuit threePieceSuit = Singleton<Table<GemStoneSuit>>.me.GetById(id2);
		string threePieceColor = (suitPieces < 3) ? this.oriColor : this.suitColor;
		this.suitThreeName.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1495), threePieceColor, Singleton<StringManager>.me.GetById(StringIndex.Name1483) + threePieceSuit.Desc);
		int id3 = this.suitId * 10 + 4;
		GemStoneSuit fourPieceSuit = Singleton<Table<GemStoneSuit>>.me.GetById(id3);
		string fourPieceColor = (suitPieces < 4) ? this.oriColor : this.suitColor;
		this.suitFourName.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1495), fourPieceColor, Singleton<StringManager>.me.GetById(StringIndex.Name1484) + fourPieceSuit.Desc);
	}

	private void ExchangeHandle(GameObject go)
	{
		// Marks the selection as coming from the exchange button and remembers the current detail
		// index before switching to the selection panel.
		this.GemData.selectFrom = GemSelectFrom.ExchangePanelSelect;
		this.GemData.tempIndex = this.GemData.indexDetail;
		this.GemData.SetSelectType(GemSelectType.SelectGem);
		Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GemSelect, null, true);
	}

	private void PutOffHandle(GameObject go)
	{
		// Uses the gem cached by the last UpdateUi.
		this.GemData.SendPutOFFStoneMsg(this.gemStoneData.gemStone.Id);
	}

	public override void Hide()
	{
		base.Hide();
		if (this.effect != null)
		{
			Singleton<ObjectsPoolMgr>.me.RevoveryItemPrefabToPool(this.effect);
			this.effect = null;
		}
	}
}
