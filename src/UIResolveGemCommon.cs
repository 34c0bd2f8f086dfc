/*
 * Shows the gem-stone variant of the RelifeBaseCommon screen, working on the single stone held in
 * ReLifeData.gemStoneData. Initimp finds the "GemItem" slot, wires its close button and creates a
 * RelifeGemItem to draw the stone. The close button clears the selection and refreshes the view.
 * PriviewDo sends a GemBreakPv request, asking for confirmation first when CanBreakGem is false.
 */
using UnityEngine;
using Client.Data;
using UI;

/// <summary>
/// 重生界面
/// </summary>
public class UIResolveGemCommon : RelifeBaseCommon
{
    /// <summary>
    /// Created in Initimp and bound to the "GemItem" slot, so UpdateItem can be called only after
    /// Initimp.
    /// </summary>
    RelifeGemItem reliftItem;
    public UIResolveGemCommon()
        : base()
    {

    }

    public override void Initimp(GameObject go)
    {
        base.Initimp(go);

        selectObj = PanelTools.Find(base.gameObject, "GemItem");
        UIEventListener.Get(PanelTools.FindChild(selectObj, "CloseBtn")).onClick = OnXclick;

        reliftItem = new RelifeGemItem();
        reliftItem.Init(selectObj);
        
    }
    void OnXclick(GameObject go)
    {
        // The selection is cleared before the refresh so the redrawn view reflects the emptied
        // slot.
        QxHandle();
        UpdateUi();
    }


    public override void UpdateUi()
    {
        // The type is set before base.UpdateUi so the base refresh runs with the gem-break type.
        relifeType = RelifeMsgType.GemBreak;
        base.UpdateUi();
    }

    public override void UpdateItem()
    {
        GemStone item = ReLifeData.gemStoneData;
        reliftItem.UpdateItem(item);
    }

    public override bool IsGetNull()
    {
        return ReLifeData.gemStoneData == null;
    }

    protected override void PriviewDo()
    {

        // With no stone selected, nothing is sent. When CanBreakGem is false, GemBreakDo runs only
        // from the confirmation tip's callback; otherwise it runs at once.
        if (ReLifeData.gemStoneData != null)
        {
            if (!ReLifeData.CanBreakGem())
                PanelManage.me.ShowCommonTips_3(Singleton<StringManager>.me.GetById(StringIndex.Name1508), ErrorID.Def,
    () => { GemBreakDo(); });
            else
                GemBreakDo();
        }


    }
    protected override void ShowNoTips()
    {
        PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1509), ErrorID.Def);
    }

    void GemBreakDo()
    {
        // UpdateGetItem is passed as the callback for the GemBreakPv request.
        ReLifeData.SendMsg(UpdateGetItem, RelifeMsgType.GemBreakPv);
    }
    protected override void SelectHandel()
    {
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.RelifeGemSelect, null);
    }
    public override void QxHandle()
    {
        ReLifeData.gemStoneData = null;
    }


}





public class RelifeGemItem
{

    GameObject piece;

    UISprite mIcon, mKuang;
    UISprite mTalent;
    UISprite mDi;
    UILabel mName, mLv;

    public RelifeGemItem()
    {

    }

    public void Init(GameObject root)
    {
        mIcon = PanelTools.Find<UISprite>(root, "Icon");
        mKuang = PanelTools.Find<UISprite>(root, "IconBianKuang");
        mTalent = PanelTools.Find<UISprite>(root, "PinZhi");
        mName = PanelTools.Find<UILabel>(root, "Name");
        mLv = PanelTools.Find<UILabel>(root, "Lv");

        // mDi and mTalent both look up the same "PinZhi" child.
        mDi = PanelTools.Find<UISprite>(root, "PinZhi");
        if (mDi != null)
        {
        }


    }


    public void UpdateItem(GemStone gemStone)
    {
        mIcon.spriteName = gemStone.item.Icon;
        // The frame sprite and the name colour both come from BreakLevel, the talent sprite comes
        // from Quality, and the level label shows EnhanceLevel.
        mKuang.spriteName = CardUtils.GetGemEffectName(gemStone.gemStone.BreakLevel);
        mName.text = gemStone.item.Name;
        mTalent.spriteName = Utils.GemStoneTalent(gemStone.gemStone.Quality);
        Singleton<UiCardData>.me.GetColorsByQuality(gemStone.gemStone.BreakLevel, mName);
        mLv.text = gemStone.gemStone.EnhanceLevel.ToString();
    }



}
