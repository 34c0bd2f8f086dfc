/*
 * Shows one required item from UiCardData's qualityArea.needItems at index pos: its icon and an
 * owned/needed count, turning red with a condition label when the owned count is below the needed
 * count. For example, 2/5 turns red, while 5/5 stays white and hides the label.
 */
using Client.Data;
using UnityEngine;

public class UiCardBagItem : MonoBehaviour
{

    public UISprite lpIcon;
    public UILabel lbItemNum;
    public UILabel lbCondition;
    public int pos;
    public void UpdateUi()
    {
        ParameterDef.SetItemAtlasAndIcon(lpIcon, Singleton<UiCardData>.me.qualityArea.needItems[pos].item.item.Icon, false);
        if (Singleton<UiCardData>.me.qualityArea.needItems[pos].count < Singleton<UiCardData>.me.qualityArea.needItems[pos].needCount)
        {
            lbItemNum.color = Utils.getRedColor();
            lbCondition.gameObject.SetActive(true);
            lbCondition.text = Singleton<StringManager>.me.GetById(StringIndex.Name124);
            lbCondition.color = Utils.getRedColor();
        }
        else
        {
            lbItemNum.color = Color.white;
            lbCondition.gameObject.SetActive(false);
        }
        lbItemNum.text = Singleton<UiCardData>.me.qualityArea.needItems[pos].count.ToString() + "/" + Singleton<UiCardData>.me.qualityArea.needItems[pos].needCount.ToString();
    }

    /// <summary>
    /// Drawn once on Start; later changes to the required items need an explicit UpdateUi call.
    /// </summary>
    void Start()
    {
        UpdateUi();
    }
}
