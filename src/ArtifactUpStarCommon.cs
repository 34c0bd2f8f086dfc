/*
 * UpdateUi reads the artifact in the slot at indexDetail from the shared card panel data, hands it
 * to the before and after views, then calls UpdataData to fill the skill text, the shard progress,
 * the glow and the upgrade button's state. Shard counts come from the bag by item id artifactId *
 * 10 and are compared with StarNeed at the current star. The upgrade click checks the slot and the
 * cost, then posts to the server, and the reply opens the success panel. Init finds every child
 * widget and wires the three buttons, so it must run before UpdateUi.
 */
using System.Collections.Generic;
using Net;
using UI;
using DataMgr;
using Client.Data;
using UnityEngine;

/// <summary>
/// The panel that compares an artifact's stats before and after its next star and spends shards to
/// upgrade it.
/// </summary>
public class ArtifactUpStarCommon : UiCommon
{
	public AtifactItemBase beforeItem;
	public AtifactItemBase afterItem;
	public UILabel[] skillDess = new UILabel[2];
	public UISlider progerss;
	public UILabel progressLable;
	public GameObject upstarBtn;
    public UISprite upBtnSpt;
	public GameObject getBtn;
	public GameObject chakanBtn;

	public GameObject effect;
	public GameObject redPoint;
	private Artifact artifactData;

	public override void Init()
	{
		base.Init();
		// Both views later get the same artifact in UpdateUi; only the flag passed to Init, false
		// here and true for After, tells them apart.
		this.beforeItem = new AtifactItemBase();
		this.beforeItem.Init(PanelTools.FindChild(base.gameObject, "Before"), false);
		this.afterItem = new AtifactItemBase();
		this.afterItem.Init(PanelTools.FindChild(base.gameObject, "After"), true);
		for (int i = 0; i < 2; i++)
		{
			// The two labels are found at Skill/SkillShuoMing1 and Skill/SkillShuoMing2, filling
			// the two slots of skillDess.
			this.skillDess[i] = PanelTools.Find<UILabel>(base.gameObject, "Skill/SkillShuoMing" + (i + 1));
		}
		this.progerss = PanelTools.Find<UISlider>(base.gameObject, "JinDu/Slider");
		this.progressLable = PanelTools.Find<UILabel>(base.gameObject, "JinDu/Label");

		this.effect = PanelTools.Find(base.gameObject, "JinDu/Slider/UI_Effect_CardStar_JinDuTiao");
		// The glow starts hidden; UpdataData turns it on only when the upgrade is possible.
		this.effect.SetActive(false);

		this.getBtn = PanelTools.Find(base.gameObject, "JinDu/JiaButton");
		this.chakanBtn = PanelTools.Find(base.gameObject, "ChaKan");
		this.upstarBtn = PanelTools.Find(base.gameObject, "ShengXingButton");
        this.upBtnSpt = PanelTools.Find<UISprite>(upstarBtn, "Background");
        this.redPoint = PanelTools.Find(base.gameObject, "RedPoint");
		UIEventListener.Get(this.getBtn).onClick = new UIEventListener.VoidDelegate(this.GetItemHandle);
		UIEventListener.Get(this.chakanBtn).onClick = new UIEventListener.VoidDelegate(this.ChakanHandle);
		UIEventListener.Get(this.upstarBtn).onClick = new UIEventListener.VoidDelegate(this.UpStarHandle);
	}

	public override void UpdateUi()
	{
		// The panel always shows the artifact in the slot selected by indexDetail.
		this.artifactData = Singleton<UiCardData>.me.mainPanel.artifacts[DataManager.getArtifaceData().indexDetail];
		// The refresh runs only when both item views exist, which Init provides; artifactData is
		// still stored either way.
		if (this.beforeItem != null && this.afterItem != null)
		{
			this.beforeItem.UpdateShow(this.artifactData);
			this.afterItem.UpdateShow(this.artifactData);
			this.UpdataData();
		}
	}

	public void UpdataData()
	{
		// The star row id is ArtifactId * 10 + Star, so artifact 45 at star 3 reads row 453, whose
		// two skill ids feed the labels below.
		ArtifactStarTableData starData = Singleton<Table<ArtifactStarTableData>>.me.GetById(this.artifactData.artifect.ArtifactId * 10 + this.artifactData.artifect.Star);
		// Each label is a prefix string, the skill name, a full-width colon and the description;
		// the skill row is fetched twice per label.
		this.skillDess[0].text = (Singleton<StringManager>.me.GetById(StringIndex.Name1457) + Singleton<Table<ArtifactSkillTableData>>.me.GetById(starData.Skill1Id).SkillName + "：" + Singleton<Table<ArtifactSkillTableData>>.me.GetById(starData.Skill1Id).GetNewDesc());
        this.skillDess[1].text = (Singleton<StringManager>.me.GetById(StringIndex.Name1458) + Singleton<Table<ArtifactSkillTableData>>.me.GetById(starData.Skill2Id).SkillName + "：" + Singleton<Table<ArtifactSkillTableData>>.me.GetById(starData.Skill2Id).GetNewDesc());
		// At max star, Star equals StarNeed.Length, so the last cost is shown to keep the index in
		// range.
		this.progerss.value = (float)this.GetItemInBagCout() / (float)this.artifactData.artifectData.StarNeed[(this.artifactData.artifect.Star < this.artifactData.artifectData.StarNeed.Length) ? (this.artifactData.artifect.Star) : (this.artifactData.artifect.Star - 1)];
		// With 7 shards against a cost of 20, the slider above gets 0.35 and this label reads
		// "7/20".
		this.progressLable.text = string.Concat(new object[]
		{
			this.GetItemInBagCout(),
			"/",
			this.artifactData.artifectData.StarNeed[(this.artifactData.artifect.Star < this.artifactData.artifectData.StarNeed.Length) ? (this.artifactData.artifect.Star) : (this.artifactData.artifect.Star - 1)]
		});


			// The glow needs enough shards and a button that is not gray; the button is gray
			// once Star reaches StarNeed.Length.
			this.effect.SetActive(this.GetItemInBagCout() >= this.artifactData.artifectData.StarNeed[(this.artifactData.artifect.Star < this.artifactData.artifectData.StarNeed.Length) ? (this.artifactData.artifect.Star) : (this.artifactData.artifect.Star - 1)]
			        && this.artifactData.artifect.Star < this.artifactData.artifectData.StarNeed.Length);


        // The button goes gray and stops taking clicks once Star reaches StarNeed.Length.
        this.upBtnSpt.spriteName = (
            this.artifactData.artifect.Star < this.artifactData.artifectData.StarNeed.Length
            ? "Button13" : "ButtonHui");
        // The button's normalSprite gets the same name as the background sprite, so both show the
        // gray or normal look together.
        this.upstarBtn.GetComponent<UIButton>().normalSprite = (
            this.artifactData.artifect.Star < this.artifactData.artifectData.StarNeed.Length
            ? "Button13" : "ButtonHui");
        // Clicks are blocked through the collider, not through the UIButton, which stays enabled.
        this.upstarBtn.GetComponent<UIButton>().defaultColor = Color.white;
        this.upstarBtn.GetComponent<BoxCollider>().enabled =
            this.artifactData.artifect.Star < this.artifactData.artifectData.StarNeed.Length;
	}

	public int GetItemInBagCout()
	{
		// Each call is a fresh bag lookup; UpdataData calls this three times in one refresh.
		return Singleton<UiBagData>.me.GetDrugCountById(this.artifactData.artifectData.Id * 10);
	}

	private void UpStarHandle(GameObject go)
	{
		// This reads the slot again rather than artifactData, so an empty slot shows a tip and
		// returns before artifactData is touched.
		if (Singleton<UiCardData>.me.mainPanel.artifacts[DataManager.getArtifaceData().indexDetail] == null)
		{
			PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1456), ErrorID.Def);
			return;
		}
		// Too few shards show a tip and open the source panel; the request is sent only when the
		// cost is met.
		if (this.GetItemInBagCout() >= this.artifactData.artifectData.StarNeed[(this.artifactData.artifect.Star < this.artifactData.artifectData.StarNeed.Length) ? (this.artifactData.artifect.Star) : (this.artifactData.artifect.Star - 1)])
		{
			// The card id comes from UiCardData's current card, while the slot index comes from
			// the artifact screen data.
			HttpMgr.me.SendMsg("artifact/upstar", new MsgCallBackHandler(this.MsgBack), false, new UrlParam[]
			{
				UrlParam.GenParams("cardId", Singleton<UiCardData>.me.card.card.Id),
				UrlParam.GenParams("artifactId", this.artifactData.artifect.Id)
			});
		}
		else
		{
			PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1430), ErrorID.Def);
			// The handler ignores its argument, so null is passed.
			this.GetItemHandle(null);
		}
	}

	/// <summary>
	/// The reply only opens the success panel; no data here is refreshed.
	/// </summary>
	private void MsgBack(List<MsgData> jsonList)
	{
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIUpSuccess, null, true);
        AudioManager.me.Play("Audios/ui/U_0009", AudioManager.ChannelName.Sound, false, false);
        // The success panel is filled with UiCardData's current card and the artifact star-up
        // growth type.
        PanelManage.me.GetPanel<UIUpSuccessPanel>(PanelID.UIUpSuccess).SetShow(UpType.ArtifactUpstar, Singleton<UiCardData>.me.card, null, 0, MasterGrowthType.EquipUpStar, 0, null);
    }


    private void ChakanHandle(GameObject go)
	{
		// No artifact data is passed to the skill panel here.
		Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArtifactSkill, null, true);
	}

	private void GetItemHandle(GameObject go)
	{
		UIHeroGain uIHeroGain = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
		// The type number and the bag origin are set before the panel switch, so the gain panel
		// can read them when it opens.
		uIHeroGain.m_GainTypeNum = 1;
		DataManager.getGainData().SetType(PanelFromType.Bag);
		// The source panel is opened for the shard item id artifactId * 10.
		uIHeroGain.m_GainItemId = this.artifactData.artifectData.Id * 10;
		Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel, null, true);
	}
}
