/*
 * Drives the hero card panel and holds a small self-removing scale-tween component. Initimp finds
 * each child view by path and registers seven tab sub-panels in a dictionary keyed by
 * UiCardData.Tab. onShow refreshes the shared UiCardData.me state, then picks a tab and calls
 * UpdateUi; UpdataRightUI hides every tab panel and shows the one for the current tab. Slot click
 * handlers read a slot digit from the clicked object's name and write the selection into
 * UiCardData.me.mainPanel or the artifact data. They then switch the tab or the panel, and most
 * handlers do nothing while UiCardData.me.isCanClick is false.
 */
using System.Collections;
using System.Collections.Generic;
using Client.Data;
using Common;
using DataMgr;
using UnityEngine;

namespace UI {
/// <summary>
/// Scales its GameObject to 1.3 over 0.35 seconds with iTween, then sets a final scale of 1.4, 1.4,
/// 1 and removes only this component, leaving the GameObject in place.
/// </summary>
internal class EffectScaleTween : MonoBehaviour {
	private void Start() {
		Hashtable hashtable = new Hashtable();

		hashtable.Add("time", 0.35f);
		hashtable.Add("x", 1.3f);
		hashtable.Add("y", 1.3f);
		hashtable.Add("z", 1);
		hashtable.Add("islocal", true);
		// iTween calls AnimationEnd on completion and passes "end" as its argument; the handler
		// ignores the argument.
		hashtable.Add("oncomplete", new System.Action<object>(AnimationEnd));
		hashtable.Add("oncompleteparams", "end");
		hashtable.Add("oncompletetarget", gameObject);

		iTween.ScaleTo(gameObject, hashtable);
	}

	private void AnimationEnd (object o) {
		if (gameObject != null) {
			// The scale set here is larger than the tween's 1.3 target, so the object steps to 1.4
			// once the tween finishes.
			gameObject.transform.localScale = new UnityEngine.Vector3(1.4f, 1.4f, 1.0f);
		}
		DestroySelf();
	}

	public void DestroySelf () {
		// Destroy(this) removes the component, not the GameObject it sits on.
		Destroy(this);
	}
}

public class UiCard : PanelBase {
	public UiCardSkill uiCardSkill;  //! 技能界面
	public UICardEquipMain uiCardEquip;   //! 装备界面
	public UIChangeEquipment uiCardEquipChange;  //! 装备界面

	public UiCardProfile uiCardProfile;  //! 个人基本资料界面
	public UiCardProperty uiCardProperty;

	public UiChallengePanel uiCardPeiYangComm;  //! 培养界面
	public UICardQualityPanel m_cardQualityPanel; //! 进阶界面
	public UICardTeZhi uiCardTeZhi;

	public UiCardMain uiCardMain;   //! 卡牌主界面
	public UiCardModel uiCardModel; //! 卡牌模型界面

	public GameObject uplevelGo;

	public UiCardTab uiCardTab;

	public UIButton btnButtonLeft;
	public UIButton btnButtonRight;

	/////////////////////////////////////////////////////////////////
	private GameObject[] pZhuangBeiBgObj;
	private GameObject[] pArtifactBeiBgObj;
	public UiEquipsBg uiEquipBg;
	private UiCapacityModel m_CapacityGraphics; //! 属性图gameobject
	private GameObject m_PropertyScrollView;

	private GameObject EffectShengXingObj;
	private GameObject EffectShengJiObj;
	private GameObject EffectJinjie;
	private GameObject SkillRedPoint;
	public GameObject m_backBtn;
	/////////////////////////////////////////////////////////////
	private const PanelID id = PanelID.CardPanel;
	private GameObject redPoint;

	/// <summary>
	/// Maps each tab to its sub-panel. Initimp fills it, and UpdataRightUI uses it so that only the
	/// current tab's panel stays visible.
	/// </summary>
	private Dictionary<UiCardData.Tab, UiCommon> panels = new Dictionary<UiCardData.Tab, UiCommon> ();

	/// <summary>
	/// Set to true in Initimp. The first onHide afterwards keeps the current tab, and every later
	/// onHide resets the tab to GrowUpArea.
	/// </summary>
	private bool isFirstDisplay;

	/// <summary>
	/// Order matters: updateGuide runs only the first guide in this array whose condition fits.
	/// </summary>
	private GuideNotForced[] guideType = new GuideNotForced[]{GuideNotForced.GuideUpSkill, GuideNotForced.GuidePeiYang, GuideNotForced.GuideEnchant};

	public GameObject effect_kuang;
	public GameObject effect_jiahao;
	private GameObject PrevSelectObj;

	private UITexture m_tex;
	private UITexture m_tex1;

	public override string GetResPath() {
		return "UiCard2.prefab";
	}

	public override PanelID GetPanelID() {
		return PanelID.CardPanel;
	}

	/// <summary>
	/// Must run before onShow and the update methods, because they all use the fields cached here.
	/// Every path is relative to Root.
	/// </summary>
	protected override void Initimp(List<GameObject> prefabs) {
		m_tex = PanelTools.Find<UITexture> (Root, "Bg/Bg1");
		Singleton<ResourceManager> .me.SetTexture (m_tex, "UiTexUseCode/Card/Bg", "Bg");

		m_tex1 = PanelTools.Find<UITexture> (Root, "UiCardProperty/ScrollViewBody/ScrollView/Grid/UiCardAdvanced/Tu");
		Singleton<ResourceManager> .me.SetTexture (m_tex1, "UiTexUseCode/Card/WuXingTu", "WuXingTu");

		redPoint = PanelTools.Find(Root, "UiCardTab/ButtonZhuangBei/RedPoint");
		//! 卡牌主界面
		uiCardMain = PanelTools.FindChild(Root, "UiCardMain").GetComponent<UiCardMain>();
		//! 技能界面
		uiCardSkill = PanelTools.FindChild(Root, "UiCardSkill").GetComponent<UiCardSkill>();

		//! 装备界面
		uiCardEquip = PanelTools.FindChild(Root, "UiCardEquipMain").GetComponent<UICardEquipMain>();

		//! 装备界面
		uiCardEquipChange = PanelTools.FindChild(Root, "UiCardEquip2").GetComponent<UIChangeEquipment>();

		//! 个人基本资料界面
		uiCardProfile = PanelTools.FindChild(Root, "UiCardProfile").GetComponent<UiCardProfile>();

		//! 属性界面
		uiCardProperty = PanelTools.FindChild(Root, "UiCardShuXing").GetComponent<UiCardProperty>();

		//! 培养界面
		uiCardPeiYangComm = PanelTools.FindChild(Root, "UiPeiYang").GetComponent<UiChallengePanel>();

		//! 进阶界面
		m_cardQualityPanel = PanelTools.FindChild(Root, "UiCardProperty").GetComponent<UICardQualityPanel> ();
		//! 特质界面
		uiCardTeZhi = PanelTools.FindChild(Root, "UiCardFeature").GetComponent<UICardTeZhi>();

		//! 卡牌模型界面
		uiCardModel = PanelTools.FindChild(Root, "UiCardModel").GetComponent<UiCardModel>();

		//! tab界面
		uiCardTab = PanelTools.FindChild(Root, "UiCardTab").GetComponent<UiCardTab>();

		m_PropertyScrollView = PanelTools.Find(Root, "UiCardShuXing/ScrollViewBody/ScrollView");
		m_CapacityGraphics = PanelTools.Find<UiCapacityModel>(m_PropertyScrollView, "Grid/3DModel");

		uplevelGo = PanelTools.Find(Root, "UiCardMain/TY_SJ_Upgrade");
		uplevelGo.SetActive(false);

		btnButtonLeft = PanelTools.FindChild(Root, "ButtonLeft").GetComponent<UIButton>();
		btnButtonRight = PanelTools.FindChild(Root, "ButtonRight").GetComponent<UIButton>();

		// The back button is stored both here and in the inherited m_clostBtn, so the base close
		// handling is bound to the same object.
		m_backBtn = m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");		

		EffectShengXingObj = PanelTools.Find(Root, "UiCardProperty/ShengXing/ButtonUpgradeStar/EffectShengXing");
		EffectShengJiObj = PanelTools.Find(Root, "UiCardProfile/ShengJi/ButtonUpgradeLevel/EffectShengJi");
		EffectJinjie = PanelTools.Find(Root, "UiCardProfile/JinJie/Upquality/ButtonUpgradeQuality/EffectJinJie");
		SkillRedPoint = PanelTools.Find(Root, "UiCardTab/ButtonSkill/RedPoint");

		// Clearing first keeps a repeated Initimp from throwing, since Dictionary.Add throws on a
		// duplicate key.
		panels.Clear ();
		panels.Add (UiCardData.Tab.SkillArea, uiCardSkill);
		panels.Add (UiCardData.Tab.GrowUpArea, m_cardQualityPanel);
		panels.Add (UiCardData.Tab.EquipArea, uiCardEquip);
		panels.Add (UiCardData.Tab.EquipChangeArea, uiCardEquipChange);
		panels.Add (UiCardData.Tab.TeZhiArea, uiCardTeZhi);
		panels.Add (UiCardData.Tab.PropertyShowArea, uiCardProperty);
		panels.Add (UiCardData.Tab.Cultivate, uiCardPeiYangComm);

		// Both arrows share one handler, which tells them apart by comparing the sender with each
		// button's GameObject.
		UIEventListener.Get(btnButtonLeft.gameObject).onClick = this.OnButtonSwitchCard;
		UIEventListener.Get(btnButtonRight.gameObject).onClick = this.OnButtonSwitchCard;

		uiEquipBg = PanelTools.Find<UiEquipsBg> (Root, "UiCardMain/UiCardEquipGroup");
		// UpdateSixEquipDis indexes pZhuangBeiBgObj at 0 to 3 and pArtifactBeiBgObj at 0 to 1, so
		// these arrays need at least four and two entries.
		pZhuangBeiBgObj = PanelTools.Find<UiEquipsBg> (Root, "UiCardMain/UiCardEquipGroup").pEquipsBg;
		pArtifactBeiBgObj = PanelTools.Find<UiEquipsBg> (Root, "UiCardMain/UiCardEquipGroup").pArtifactBg;

		GameObject obj = Singleton<ResourcesPoolMgr>.me.GetResource("UIPrefab/TopMoney/UiTopMoney");
		GameObject tmp = PanelTools.AddChild(Root, obj);
		tmp.AddComponent<TopMoney>();

		isFirstDisplay = true;
		SetVisible (false);
		uiEquipBg.ResSelectDis ();
	}

	/// <summary>
	/// When boolen is true, the effect_kuang prefab is set up, and it gets the texture only if
	/// isBind is true; otherwise the texture is cleared. When boolen is false, effect_jiahao is
	/// placed at x = 500 with the texture. Both effects are created on first use and cached until
	/// onHide returns them to the pool.
	/// </summary>
	public void UpdateEffect (bool isBind, bool boolen, UITexture tex) {
		if (boolen) {
			if(effect_kuang == null) {
				effect_kuang = Singleton<ResourcesPoolMgr>.me.InstantiateSeaObjectFromPathName("UIPrefab/UiEquip2/", "3DModel");
			}
			if (isBind) {
				effect_kuang.transform.localPosition = Vector3.zero;
				effect_kuang.transform.localScale = Vector3.one;
				effect_kuang.GetComponent<UiCapacityModel>().SetTexture(tex);
			} else {
				tex.mainTexture = null;
			}
		} else {
			if(effect_jiahao == null) {
				effect_jiahao = Singleton<ResourcesPoolMgr>.me.InstantiateSeaObjectFromPathName("UIPrefab/UiEquip2/", "Effect_JiaHao");
			}
			effect_jiahao.transform.localPosition = new Vector3 (500, 0, 0);
			effect_jiahao.transform.localScale = Vector3.one;
			effect_jiahao.GetComponent<UiCapacityModel> ().SetTexture (tex);
		}
	}

	public void UpdateSkillPointFromServer() {
		uiCardSkill.UpdateUi();
	}

	protected override void onShow() {
		base.onShow();

		// The card data is initialised before the model, the property graph and the tab views read
		// UiCardData.me.card.
		Client.Data.UiCardData.me.init();
		Client.Data.UiCardData.me.UpdateCard();
		uiCardModel.UpdateUi();

		uplevelGo.gameObject.SetActive(false);

		m_CapacityGraphics.Init(Client.Data.UiCardData.me.card.data.PropertyGraph, true); ///! 刷新五行转盘

		// mDepthCount is raised before each of the first two depth assignments; the third scroll
		// view's depth is set without another raise.
		mDepthCount++;
		Singleton<GameUIManager>.me.SetUIPanelDepth(PanelTools.Find(Root, "UiCardProperty/ScrollViewBody/ScrollView").gameObject);
		mDepthCount++;
		Singleton<GameUIManager>.me.SetUIPanelDepth(PanelTools.Find(Root, "UiCardEquipMain/ScrollViewBody/ScrollView").gameObject);
		Singleton<GameUIManager>.me.SetUIPanelDepth(m_PropertyScrollView);

		// When the panel was opened from the gain flow, it applies the tab passed in, optionally
		// opens a further panel, invokes the stored callback with null, and finally switches to
		// GainPanel.
		if (DataMgr.DataManager.getGainData ().m_panelType == PanelFromType.Card) {
			Client.Data.UiCardData.me.SetTab (DataMgr.DataManager.getGainData ().PanelFromCardTab);
			UpDateCardTab ();
			UpdateUi ();
			if (DataMgr.DataManager.getGainData ().m_panelId != PanelID.Null) {
				Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, DataMgr.DataManager.getGainData ().m_panelId, null, true);
			}
			if (DataMgr.DataManager.getGainData ().act != null) {
				DataMgr.DataManager.getGainData ().act (null);
			}
			Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel, null, true);
		} else {
			UpDateCardTab ();
			UpdateUi ();
		}
		// Button index 3 on the tab bar shows the equipment-piece red point; index 1 is used for
		// skills and index 0 for advancement.
		uiCardTab.setBtnShowRedPointStatue (3, Client.Data.UiCardData.me.RedPointEquipPiece ());
		updateGuide ();
	}

	public void UpdateEquipPieceRedPoint(bool isRed) {
		uiCardTab.setBtnShowRedPointStatue (3, isRed);
	}

	public void GotoGemShow() {
		uiCardMain.GoToGemShow();
	}

	public void updateGuide() {
		// The && chain short-circuits: forced guides are tried in the order listed and stop at the
		// first StartGuide that returns true. Only when none starts are the non-forced guides
		// checked; the first one that fits is processed, and CardBackGuide runs if none fits.
		if (!Singleton<GuideManager>.me.StartGuide (GuideType.GuideStep36)
			&& !Singleton<GuideManager>.me.StartGuide (GuideType.GuideStep46) 
			&& !Singleton<GuideManager>.me.StartGuide (GuideType.GuideStep57) 
			&& !Singleton<GuideManager>.me.StartGuide (GuideType.HeroLevel2) 
			&& !Singleton<GuideManager>.me.StartGuide(GuideType.GuideStep83)
			&& !Singleton<GuideManager>.me.StartGuide(GuideType.Talk3)
			&& !Singleton<GuideManager>.me.StartEquipGuide()) {
			for (int i = 0; i < guideType.Length; i ++) {
				GuideBase tmp = Singleton<GuideManager>.me.GetGuideNotForced(guideType[i]);
				if (tmp.IsFitCondition ()) {
					tmp.ProcessGuide ();
					return;
				}
			}
			Singleton<GuideManager> .me.CardBackGuide ();
		}
	}

	protected override void OnCloseBtnClick(GameObject go) {
		// Clicks are ignored entirely while isCanClick is false, so none of the cleanup below
		// runs.
		if (!Client.Data.UiCardData.me.isCanClick)
			return;
		// After an expedition failure, the panel drops one panel from the back history, clears the
		// jump state, hides itself and restarts the expedition main flow instead of doing a normal
		// close.
		if (Client.Data.UiCardData.me.isFromExpedFail)
		{
			PanelManage.me.BackPrevPanelDel(1);
			Game.Ins.BackJumpInitNull();
			SetVisible(false);
			ExpedBeforeBattle.me.StartExpedMain(true);
			Client.Data.UiCardData.me.isFromExpedFail = false;
		}
		else
			base.OnCloseBtnClick(go);
		// This cleanup runs on both close paths.
		uiEquipBg.ResSelectDis();

		Client.Data.UiCardData.me.isClickQuality = false;
		Client.Data.UiCardData.me.isBreakOneKeyStep = true;

		uiCardTab.resTab ();
		// An equipIndex of -1 means no equipment slot is selected.
		Client.Data.UiCardData.me.mainPanel.equipIndex = -1;
	}

	protected override void onHide() {
		uiCardProfile.resetId();

		// On the first hide after Initimp the tab is left as set; on later hides it returns to
		// GrowUpArea, so the next show opens on that tab.
		if (!isFirstDisplay) {
			Client.Data.UiCardData.me.SetTab (Client.Data.UiCardData.Tab.GrowUpArea);
		}
		isFirstDisplay = false;

		//! 记得关闭的时候關掉这个面板
		Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.GuidePanel, null, true);
		base.onHide();

		// Both cached effects go back to the pool and the fields are nulled, so UpdateEffect
		// creates fresh ones the next time the panel shows.
		Singleton<ResourcesPoolMgr>.me.SeawayProcessInstantiateObjectDead(effect_jiahao, "UIPrefab/UiEquip2/");
		Singleton<ResourcesPoolMgr>.me.SeawayProcessInstantiateObjectDead(effect_kuang, "UIPrefab/UiEquip2/");
        effect_kuang = null;
        effect_jiahao = null;
	}

	public void UpDateCardTab() {
		// The tab enum is passed to InitTab as its integer value.
		uiCardTab.InitTab ((int)Client.Data.UiCardData.me.tab);
	}


	///! 更新六个装备的显示信息.
	public void UpdateSixEquipDis()
	{
		// Handles the four equipment slots first, then the two artifact slots. An occupied slot
		// gets an empty label, and clicking it opens the item. An empty slot's label follows the
		// check result from 0 to 3. Results 1 and 2 route a click to the change flow, and any
		// other result routes it to the tip handler. For example, an empty slot 2 that returns 3
		// shows a gray label and opens onShowTip. Assigning onClick replaces the previous handler,
		// so repeated calls don't stack handlers.
		int i;
		for (i = 0; i < 4; i++)
		{
			if (Client.Data.UiCardData.me.mainPanel.equips[i] != null)
			{
				SetIsCanEquip(pZhuangBeiBgObj[i], 0);
				UIEventListener.Get(pZhuangBeiBgObj[i]).onClick = onToEquipsHave;
				
			}
			else
			{
				int isRt = Client.Data.UiCardData.me.CheckIsCanEquip(i, Client.Data.UiCardData.me.card);
				SetIsCanEquip(pZhuangBeiBgObj[i], isRt);
				if (isRt == 1 || isRt == 2)
				{
					UIEventListener.Get(pZhuangBeiBgObj[i]).onClick = onToEquipsChange;
				}
				else
				{
					UIEventListener.Get(pZhuangBeiBgObj[i]).onClick = onShowTip;
				}
			}
		}

		//! 法宝
		for (i = 0; i < 2; i++)
		{
			if (Client.Data.UiCardData.me.mainPanel.artifacts[i] != null)
			{
				SetIsCanArtifact(pArtifactBeiBgObj[i], 0);
				UIEventListener.Get(pArtifactBeiBgObj[i]).onClick = onToArtifactHave;
			}
			else
			{
				int isRt = Client.Data.UiCardData.me.CheckIsCanSArtifact(i, Client.Data.UiCardData.me.card);
				SetIsCanArtifact(pArtifactBeiBgObj[i], isRt);
				if (isRt == 1 || isRt == 2)
				{
					UIEventListener.Get(pArtifactBeiBgObj[i]).onClick = OnToArtifactChange;
				}
				else
				{
					UIEventListener.Get(pArtifactBeiBgObj[i]).onClick = OnTiShiTips;
				}
			}
		}
	}
	
	//! 点击法宝，进入法宝界面
	private void onToArtifactHave(GameObject go)
	{
		// Reads the one character at index 14 of the slot object's name as the artifact position.
		// For example, a '1' there gives pos 1; a shorter name or a non-digit there makes
		// Substring or int.Parse throw.
		int pos = int.Parse(go.name.Substring(14, 1));
		SystemUnlockType unlockId = Client.Data.UiCardData.me.getUnlcokArtifactId(pos);
		// A slot whose unlock condition isn't met ignores the click.
		if (!SystemUnlockShowData.me.CanOpen(unlockId))
			return;
		DataMgr.DataManager.getArtifaceData().IndexPos = pos;
		DataMgr.DataManager.getArtifaceData().indexDetail = pos;
		DataMgr.DataManager.getArtifaceData().SetData(Client.Data.UiCardData.me.mainPanel.artifacts[pos]);
		DataMgr.DataManager.getArtifaceData().SetCard(Client.Data.UiCardData.me.card);
		// This panel is hidden before ArtifactMain opens. IndexPos is written again after the
		// switch, so it holds pos once that panel is open.
		SetVisible(false);
		Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArtifactMain, null, true);
		DataMgr.DataManager.getArtifaceData().IndexPos = pos;
		uiEquipBg.ResSelectDis();
		uiEquipBg.UpdateSelectArtifactDis(pos);
	}
	
	//! 弹出提示
	private void OnTiShiTips(GameObject go)
	{
		// Runs the same steps as OnToArtifactChange: it opens ArtifactSelect and leaves this panel
		// visible.
		int pos = int.Parse(go.name.Substring(14, 1));
		SystemUnlockType unlockId = Client.Data.UiCardData.me.getUnlcokArtifactId(pos);
		if (!SystemUnlockShowData.me.CanOpen(unlockId))
			return;
		DataMgr.DataManager.getArtifaceData().indexDetail = pos;
		DataMgr.DataManager.getArtifaceData().IndexPos = pos;
		DataMgr.DataManager.getArtifaceData().SetData(Client.Data.UiCardData.me.mainPanel.artifacts[pos]);
		DataMgr.DataManager.getArtifaceData().SetCard(Client.Data.UiCardData.me.card);
		Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArtifactSelect, null, true);
		uiEquipBg.ResSelectDis();
		uiEquipBg.UpdateSelectArtifactDis(pos);
	}
	
	//! 点击法宝移动到法宝界面
	private void OnToArtifactChange(GameObject go)
	{
		int pos = int.Parse(go.name.Substring(14, 1));
		SystemUnlockType unlockId = Client.Data.UiCardData.me.getUnlcokArtifactId(pos);
		if (!SystemUnlockShowData.me.CanOpen(unlockId))
			return;
		DataMgr.DataManager.getArtifaceData().IndexPos = pos;
		DataMgr.DataManager.getArtifaceData().indexDetail = pos;
		DataMgr.DataManager.getArtifaceData().SetData(Client.Data.UiCardData.me.mainPanel.artifacts[pos]);
		DataMgr.DataManager.getArtifaceData().SetCard(Client.Data.UiCardData.me.card);
		Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArtifactSelect, null, true);
		uiEquipBg.ResSelectDis();
		uiEquipBg.UpdateSelectArtifactDis(pos);
	}


	/// <summary>
	/// Result 0 clears the text but keeps the label's previous colour. Result 1 uses green, results
	/// 2 and 3 use gray, and any other value leaves the label unchanged.
	/// </summary>
	private void SetIsCanEquip(GameObject obj, int isRt)
	{
		UILabel lb = PanelTools.Find<UILabel>(obj, "Label1");
		switch (isRt)
		{
		case 0:
			lb.text = string.Empty;
			break;
		case 1:
			lb.text = Singleton<StringManager>.me.GetById(StringIndex.Name286);
			lb.color = Color.green;
			break;
		case 2:
			lb.text = Singleton<StringManager>.me.GetById(StringIndex.Name287);
			lb.color = Color.gray;
			break;
		case 3:
			lb.text = Singleton<StringManager>.me.GetById(StringIndex.Name288);
			lb.color = Color.gray;
			break;
		default:
			break;
		}
	}
	
	//! 法宝的位置
	private void SetIsCanArtifact(GameObject obj, int isRt)
	{
		// Follows the same 0 to 3 mapping as SetIsCanEquip, but with the artifact strings.
		UILabel lb = PanelTools.Find<UILabel>(obj, "Label1");
		switch (isRt)
		{
		case 0:
			lb.text = string.Empty;
			break;
		case 1:
			lb.text = Singleton<StringManager>.me.GetById(StringIndex.Name1427);
			lb.color = Color.green;
			break;
		case 2:
			lb.text = Singleton<StringManager>.me.GetById(StringIndex.Name1428);
			lb.color = Color.gray;
			break;
		case 3:
			lb.text = Singleton<StringManager>.me.GetById(StringIndex.Name1429);
			lb.color = Color.gray;
			break;
		default:
			break;
		}
	}
	
	
	///! 点击装备有装备的地方，部分功能在装备里面.
	private void onToEquipsHave(GameObject go)
	{
		if (!Client.Data.UiCardData.me.isCanClick)
			return;
		Client.Data.UiCardData.me.isBreakOneKeyStep = true;
		Client.Data.UiCardData.me.mainPanel.isNowEquip = true;
		// Equipment slot names carry the slot digit at index 11, while artifact slot names carry
		// it at index 14.
		int index = int.Parse(go.name.Substring(11, 1));
		Client.Data.UiCardData.me.mainPanel.showEquip = Client.Data.UiCardData.me.mainPanel.equips[index];
		Client.Data.UiCardData.me.mainPanel.isOnEquip = true;
		Client.Data.UiCardData.me.mainPanel.equipIndex = index;
		// This handler is bound only to occupied slots, so equips[index] is non-null here.
		DataMgr.DataManager.getEquipStrengthData().InitData(Client.Data.UiCardData.me.mainPanel.equips[index].equip.Id);
		// Tab value 6 opens the view for an equipped item; the empty-slot handlers use 7 for the
		// change view.
		PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).uiCardTab.InitTab(6);
		uiEquipBg.ResSelectDis();
		uiEquipBg.UpdateSelectDis (index);
	}

	
	////! 当没有装备的时候点击装备空白处弹出文字提示.
	private void onShowTip(GameObject go)
	{
		if(!Client.Data.UiCardData.me.isCanClick)
			return;
		// isBreakOneKeyStep is set before the unlock check, so it stays set even when a locked
		// slot ignores the click.
		Client.Data.UiCardData.me.isBreakOneKeyStep = true;
		int equipIndex = int.Parse(go.name.Substring(11, 1));
		if(!SystemUnlockShowData.me.CanOpen(Client.Data.UiCardData.me.getUnlockId(equipIndex)))
			return;
		// After the tip is shown, the slot is still selected and the change tab (7) opens.
		PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name289), ErrorID.Def);
		Client.Data.UiCardData.me.mainPanel.isOnEquip = false;
		Client.Data.UiCardData.me.mainPanel.equipIndex = equipIndex;
		PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).uiCardTab.InitTab(7);
		uiEquipBg.ResSelectDis();
		uiEquipBg.UpdateSelectDis (equipIndex);
	}

	public void OnKeyStrengeEffectPlay(List<int> eqid) {
		uiEquipBg.EffectPlay (eqid);
	}

	///! 直接去更换装备.
	private void onToEquipsChange(GameObject go)
	{
		if (!Client.Data.UiCardData.me.isCanClick)
			return;
		int equipIndex =  int.Parse(go.name.Substring(11, 1));
		// As in onShowTip, the flag is set before the unlock check returns early.
		Client.Data.UiCardData.me.isBreakOneKeyStep = true;
		if(!SystemUnlockShowData.me.CanOpen(Client.Data.UiCardData.me.getUnlockId(equipIndex)))
			return;
		Client.Data.UiCardData.me.mainPanel.isOnEquip = false;
		Client.Data.UiCardData.me.mainPanel.equipIndex = equipIndex;
		PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).uiCardTab.InitTab(7);
		uiEquipBg.ResSelectDis();
		uiEquipBg.UpdateSelectDis (equipIndex);
	}

	/// <summary>
	/// Keeps at most one item marked as selected by unmarking the previous object before marking
	/// pObj.
	/// </summary>
	private void SetSelectObj (GameObject pObj) {
		if(null != PrevSelectObj)
		{
			PrevSelectObj.GetComponent<UiEquipItem>().SetSelectDis(false);
		}
		pObj.GetComponent<UiEquipItem>().SetSelectDis(true);
		PrevSelectObj = pObj;
	}

	public void ResetSelectObj ()
	{
		// PrevSelectObj keeps its reference after the reset, so a later SetSelectObj unmarks it
		// again.
		if (null != PrevSelectObj)
		{
			PrevSelectObj.GetComponent<UiEquipItem>().SetSelectDis(false);
		}
	}

	//! 卡牌的下面的切换
	public void OnButtonSwitchCard(GameObject go)
	{
		// Any sender other than the two arrows changes no card, but the current card's views are
		// still refreshed below.
		if (!Client.Data.UiCardData.me.isCanClick)
			return;
		if (go == btnButtonLeft.gameObject)
		{
			Client.Data.UiCardData.me.SetPrev();
		}
		else if (go == btnButtonRight.gameObject)
		{
			Client.Data.UiCardData.me.SetNext();
		}

		Client.Data.UiCardData.me.isClickQuality = false;
		Client.Data.UiCardData.me.isBreakOneKeyStep = true;

		uiCardModel.UpdateUi();

		// The property graph is rebuilt from the newly selected card before UpdateUi redraws the
		// rest of the panel.
		m_CapacityGraphics.Init(Client.Data.UiCardData.me.card.data.PropertyGraph, true);

		UpdateUi();
		uiEquipBg.ResSelectDis();
	}


	//! 刷新卡牌的红点显示数据.
	private void RefreshRedPoint()
	{
		UiCardData data = Client.Data.UiCardData.me;
		Card card = data.card;
		// Red-point objects are shown or hidden directly from the level-up and star-up checks on
		// the current card.
		UpdateRedPoint (EffectShengJiObj, data.CheckHeroShengJi (card));
		UpdateRedPoint (EffectShengXingObj, data.CheckHeroShengXing (card));
		// The skill tab's red point is lit if either check on the current card is true.
		bool isRedShow = data.CheckSkillPointMax (card) || data.CheckIsCaTianFuRed (card);
		uiCardTab.setBtnShowRedPointStatue (1, isRedShow);
	}

	public override void update() {
		// The skill-point timer is refreshed only while the skill tab is current.
		if (UiCardData.me.tab == UiCardData.Tab.SkillArea) {
			uiCardSkill.RefreshSkillPointTime();
		}
	}

	private void UpdateRedPoint (GameObject pRedObj, bool p) {
		pRedObj.SetActive (p);
	}

	///! 更新界面信息.
	public void UpdateUi(bool b = false) {
		// Passing b as true refreshes only the left-side views and skips UpdataRightUI, so the
		// visible tab panel stays as it is.
		RefreshRedPoint();

		uiCardMain.UpdateUi();
		
		UpdateSixEquipDis();
		uiCardProfile.UpdateUi();
		uiCardTab.ShowGuide ();
		PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).uiCardProperty.UpdateFriendShip (Client.Data.UiCardData.me.card);
		if (b) 
		{
			return;
		}
		else
		{
			UpdataRightUI();
		}
	}

	public void UpdataRightUI() {
		// Unity's bool conversion skips null or destroyed panels.
		foreach (UiCommon ui in panels.Values) {
			if (ui) {
				ui.Hide();
			}
		}

		// The current tab must be one of the seven keys registered in Initimp; otherwise the
		// dictionary indexer throws KeyNotFoundException.
		UiCommon cur = panels [Client.Data.UiCardData.me.tab];
		if (null != cur) {
			panels [Client.Data.UiCardData.me.tab].Show ();
		}
		
		UpdateTabRedPoint ();
	}

	private void UpdateTabRedPoint () {
		// Tab button 0 reflects the advancement red-point check, which is made with
		// UiAdvancedType.Null.
		uiCardTab.setBtnShowRedPointStatue (0, DataMgr.DataManager.getUiCardAdvancedData().CheckRedPoint(UiCardData.me.card, UiAdvancedType.Null));
	}
	
	///! 关闭界面谁调用该接口返回指定界面
	public void closeViewByGuide(int step)
	{
		// Drops step panels from the back history, closes this panel through the base handler
		// without a click source, then starts the guide for returning to the instance after a
		// quality upgrade.
		PanelManage.me.BackPrevPanelDel(step);
		base.OnCloseBtnClick(null);
		Singleton<GuideManager>.me.StartGuide (GuideType.CardQualityupBackInstance);
	}

}
}
