/*
 * Lists god skills in two scrolling grids and shows how many god soul items the player owns.
 * UpdateUi sets panel depths, rebuilds the skill data, binds each grid row through OnItemBack and
 * refreshes the soul count. Show also runs the not-forced skill upgrade guide when its condition
 * holds. The gain button opens the acquisition panel for the soul item.
 */
using cb = System.Action;
using Client.Data;
using Common;
using UnityEngine;
using System.Collections.Generic;
using Net;
using Net.Data;
using Newtonsoft.Json;
using DataMgr;
using UI;

public class UiGodSkillPanel : UiCommon
{
    public UILabel mGodSoulNum;
    public GameObject skillItem;
    public UISprite mGodSoulTex;
	public OptimizeScroll gridLeft;
	public OptimizeScroll gridRight;
    public GameObject heroGrinBtn;

	List<UiGodSkillItem> mSkillLeft = new List<UiGodSkillItem>();
	List<UiGodSkillItem> mSkillRight = new List<UiGodSkillItem>();

    public override void Init()
    {
        UIEventListener.Get(heroGrinBtn).onClick = OnGainClcik;
    }

    public override void Show()
    {
        base.Show();

        GuideBase guide = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.GodUpSkill);
        if (guide.IsFitCondition())
        {
			guide.ProcessGuide();
        }
    }

    /// <summary>
    /// The panel and both grid parents get depths before the rows are filled.
    /// </summary>
    public override void UpdateUi()
    {
        Singleton<GameUIManager>.me.SetUIPanelDepth(gameObject);
		Singleton<GameUIManager>.me.SetUIPanelDepth(gridLeft.transform.parent.gameObject);
		Singleton<GameUIManager>.me.SetUIPanelDepth(gridRight.transform.parent.gameObject);
        UpdateList();
        UpdateGodSoul();
    }

    /// <summary>
    /// The god data is rebuilt first, so both grids read fresh left and right lists; each row is
    /// instantiated from the skillItem template.
    /// </summary>
    void UpdateList()
    {
        DataManager.getGodData().UpdateSkillData();
		gridLeft.SetData<GodSkillItemData>(OnItemBack, DataManager.getGodData().m_GodSkillDatasLeft, skillItem);
		gridRight.SetData<GodSkillItemData>(OnItemBack, DataManager.getGodData().m_GodSkillDatasRight, skillItem);
    }

    /// <summary>
    /// Every row receives the shared UpskillIsOpen flag, which decides whether its button uses the
    /// grey atlas.
    /// </summary>
    private void OnItemBack(GameObject go, int index, object obj)
    {
        UiGodSkillItem item = go.GetComponent<UiGodSkillItem>();
        item.UpdateSkill(obj as GodSkillItemData, DataManager.getGodData().UpskillIsOpen);
    }

    /// <summary>
    /// A soul item absent from the bag is shown as 0.
    /// </summary>
    public void UpdateGodSoul()
    {
        int num = 0;
        int soulId = DataManager.getGodData().soulId;
        Singleton<Client.Data.UserData>.me.player.Bag.Item.TryGetValue(soulId, out num);
        mGodSoulNum.text = num.ToString();
        mGodSoulTex.spriteName = Singleton<Table<ItemData>>.me.GetById(soulId).Icon;
    }

    void OnGainClcik(GameObject go)
    {
        UIHeroGain panel = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
        panel.m_GainTypeNum = 1;
        DataMgr.DataManager.getGainData().SetType(PanelFromType.GodAnimal);
        panel.m_GainItemId = DataMgr.DataManager.getGodData().soulId;
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel, null, true);
    }

}
