/*
 * Shows the advancement section of the card screen: four talent entries refreshed against the
 * selected card, a profession sprite, and a red point on the main button when TupoData reports it
 * for the card. Init must run before UpdateUi, HideRedPoint, GuideDo or getGuideObjPos, since it
 * builds the entries and finds the widgets. The plus button sends the player to the gain panel for
 * this card.
 */
using Client.Data;
using UI;

public class UICardQualityPanel : UiCommon
{
    private UISprite mainTex;
    private AdvancedItem[] advItems;
    private UnityEngine.GameObject redPoint;
    
    public UnityEngine.GameObject getTuPoObj()
    {
        return PanelTools.Find(this.gameObject, "Button");
    }

    public UICardQualityPanel()
    {
        
    }

    public void HideRedPoint()
    {
        for (int i=0;i<advItems.Length;i++)
        {
            advItems[i].redPoint.SetActive(false);
        }   
    }
    
    public override void Init()
    {
        // Entries map to children Talent1 to Talent4 and get their 1-based number, while GuideDo
        // and getGuideObjPos use 0-based indexes into this array.
        advItems = new AdvancedItem[4];
        for (int i = 0; i < advItems.Length; i++)
        {
            advItems[i] =
                new AdvancedItem(
                    PanelTools.Find(gameObject,"ScrollViewBody/ScrollView/Grid/UiCardAdvanced/Talent" + (i + 1)),
                    i + 1, false);
        }

        UIEventListener.Get(PanelTools.Find(this.gameObject, "ShengXing/JiaButton")).onClick = ToGetHeroFrag;
        mainTex = PanelTools.Find<UISprite>(this.gameObject, "ScrollViewBody/ScrollView/Grid/UiCardAdvanced/DingWei");

       UIEventListener.Get(PanelTools.Find(this.gameObject,"Button")).onClick = this.OnBtnClicck;
        
       redPoint = PanelTools.Find(this.gameObject, "Button/RedPoint");

    }

    public void OnBtnClicck(UnityEngine.GameObject go)
    {
       Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UiCardAdvanceTiShiPanel);
    }

    public override void UpdateUi()
    {
        mainTex.spriteName = "Occupation/" + UiCardData.me.card.data.CardProf;
        
        // The advanced data is reset and its card chosen before the entries read it in the loop
        // below.
        DataMgr.DataManager.getUiCardAdvancedData().initIndex();
        DataMgr.DataManager.getUiCardAdvancedData().getShowCard();
        for (int i = 0; i < advItems.Length; i++)
        {
            advItems[i].UpdateShow(Client.Data.UiAdvancedType.Enchant,UiCardData.me.card);
            advItems[i].setRedPoint(Client.Data.UiAdvancedType.Null);
        }
        if (TupoData.isCanTuPo(UiCardData.me.card))
        {
            redPoint.SetActive(true);
        }
        else
        {
            redPoint.SetActive(false);
        }
    }

    private void ToGetHeroFrag(UnityEngine.GameObject go)
    {
        // The gain panel gets its origin tab and target hero before the switch, so it opens on
        // this card with type 0.
        DataMgr.DataManager.getGainData().SetType(PanelFromType.Card, UiCardData.Tab.GrowUpArea);
        UIHeroGain UIgain = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
        Card card = UiCardData.me.card;
        UIgain.m_GainHeroid = card.data.Id;
        UIgain.m_GainTypeNum = 0;

        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel);
    }
    
    public void GuideDo(int index)
    {
        advItems[index].OnItemClick(null);
    }

    public UnityEngine.GameObject getGuideObjPos(int index)
    {
        return advItems[index].Root;
    }
}
