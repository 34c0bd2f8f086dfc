using UnityEngine;
using UI;
using Client.Data;

/// <summary>
/// One side of the step comparison on the advancement screen. The "after" side reads the row the
/// screen's materials and cost belong to (TupoData.getCardQualityLevelData of the shown step); the
/// "before" side reads the same step one quality lower, the row last done. A side with no row shows
/// no name, icon or property line.
/// </summary>
public class AdvancedItemBase
{
    protected UILabel lblName;
    protected UILabel lblProType1;
    protected UISprite sprIcon;
    protected UISprite sprKuang;
    protected bool isafter;
    protected CardQualityLevelData data;

    public void Init(GameObject obj, bool isafter)
    {
        lblName = PanelTools.Find<UILabel>(obj, "TalentName");
        lblProType1 = PanelTools.Find<UILabel>(obj, "ShuXing1");
        sprIcon = PanelTools.Find<UISprite>(obj, "ItemIcon/Icon");
        sprKuang = PanelTools.Find<UISprite>(obj, "ItemIcon/IconBianKuang");
        this.isafter = isafter;
    }

    public virtual void UpdateShow()
    {
        UiCardAdvancedData advanced = DataMgr.DataManager.getUiCardAdvancedData();
        Card card = advanced.m_showCard;
        int step = advanced.ItemIndex;
        // Row id as TupoData reckons it: card id * 1000 + quality * 10 + step, the quality one
        // higher once the step's bit is set.
        int quality = card.card.Quality + (Utils.getBitValue(step, card.card.Step) ? 1 : 0) - (isafter ? 0 : 1);
        data = Singleton<Table<CardQualityLevelData>>.me.GetById(card.card.Id * 1000 + quality * 10 + step);
        if (data != null)
        {
            lblName.text = data.StepName;
            sprIcon.spriteName = data.StepIcon;
            sprKuang.spriteName = CardUtils.getQualityBoxName(data.Quality);
        }
        else
        {
            lblName.text = string.Empty;
            sprIcon.spriteName = string.Empty;
            sprKuang.spriteName = string.Empty;
        }
    }

    protected void setMax(bool isShow)
    {
        lblProType1.gameObject.SetActive(isShow);
    }
}
