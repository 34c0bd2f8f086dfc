using UnityEngine;
using UI;
using Client.Data;

/// <summary>
/// One side of the enchant comparison: the shown step's enchant row at the card's level
/// ("before") or at the next level ("after"). The after side sets the enchant cost the screen
/// shows. A side with no row (level 0 before, past the last level after) shows no property line.
/// </summary>
public class FuMoTianFuItem
{
    private UILabel lblProType1;
    private bool isafter;

    public void Init(GameObject obj, bool isafter)
    {
        lblProType1 = PanelTools.Find<UILabel>(obj, "ShuXing1");
        this.isafter = isafter;
    }

    public void UpdateShow()
    {
        UiCardAdvancedData advanced = DataMgr.DataManager.getUiCardAdvancedData();
        Card card = advanced.m_showCard;
        int step = advanced.ItemIndex;
        int level = card.card.StepEnchantLevel[step - 1] + (isafter ? 1 : 0);
        CardEnchantData data = EnchantData.getEnchantData(card.data.Id, step, level);
        lblProType1.gameObject.SetActive(data != null);
        if (data != null)
        {
            lblProType1.text = Utils.GetProTypeDesc((ENUM_EQUIPATT)data.Property) + ":" + data.PropertyValue;
            if (isafter)
            {
                advanced.getEnchantData().SetCoin(data.Coin);
            }
        }
    }
}
