/*
 * Fills one side of the break comparison. UpdateItem takes ownership of the given effect by
 * parenting it under the icon. It then sets the coloured name, icon, frame and base sprites, and
 * writes two attribute lines from the break row. A null row shows the max-level marker instead.
 */
using UnityEngine;
using Client.Data;
using Common;
using UI;

public class GemBreakItem
{
    public GameObject Root;
    UILabel gemName;
    UISprite gemSpt;
    UISprite gemKuang;
    UISprite mDi;
    UILabel properOne;
    UILabel properTwo;
    GameObject itemObj;
    GameObject maxObj;
    GameObject beforeEffect;
    bool isBefore;
    public GameObject EffectObj;
    

    public GemBreakItem(GameObject root,bool isBefore)
    {
        Root = root;
        this.isBefore = isBefore;
        itemObj = PanelTools.Find(root,"Item");
        gemName = PanelTools.Find<UILabel>(itemObj, "TalentName");
        gemSpt = PanelTools.Find<UISprite>(itemObj, "ItemIcon/Icon");
        gemKuang = PanelTools.Find<UISprite>(itemObj, "ItemIcon/IconBianKuang");
        mDi = PanelTools.Find<UISprite>(itemObj, "ItemIcon/Effect");
        properOne = PanelTools.Find<UILabel>(itemObj, "ShuXing1");
        properTwo = PanelTools.Find<UILabel>(itemObj, "ShuXing2");
        maxObj = PanelTools.Find(root, "MaxLevel");
    }

    public void UpdateItem(ItemData itemData, int gemLv, int quality, GemStoneBreak breakData,GameObject effect)
    {
        Singleton<UiCardData>.me.GetGemColorName(gemName, gemLv, itemData.Name);
        Singleton<UiCardData>.me.GetColorsByQuality(gemLv, gemName);
        // Reparenting and resetting the local transform places the pooled effect exactly on the
        // icon.
        effect.transform.parent = gemSpt.transform;
        effect.transform.ResetLocal();
        EffectObj = effect;
        // On the current-stage side, the effect shows only when the level equals the gem data's
        // MAXLEVEL. The next-stage side always shows it. Switching it off first makes an already
        // active effect go through disable and enable again.
        if (isBefore)
        {
            effect.SetActive(false);
            effect.SetActive(gemLv ==  DataMgr.DataManager.getGemData().MAXLEVEL);
        }
        else
        {
            effect.SetActive(false);
            effect.SetActive(true);
        }
        gemSpt.spriteName = itemData.Icon;
        // The frame sprite is picked for the level above gemLv.
        gemKuang.spriteName = CardUtils.getGemStoneQualityPoint(gemLv + 1);
        mDi.spriteName = CardUtils.GetGemEffectName(gemLv);
        if(breakData==null)
        {
            itemObj.SetActive(false);
            maxObj.SetActive(true);
            return;
        }
        itemObj.SetActive(true);
        maxObj.SetActive(false);
        // Reads entries 0 and 1 of the row's arrays. A ValueType of 0 is passed as true, and "："
        // separates the name from the value.
        properOne.text = DataMgr.DataManager.getGemData().ConvertAttTypeToChinese(breakData.PropertiesType[0], breakData.GemBreakValue[0], breakData.ValueType[0] == 0, "：");
        properTwo.text = DataMgr.DataManager.getGemData().ConvertAttTypeToChinese(breakData.PropertiesType[1], breakData.GemBreakValue[1], breakData.ValueType[1] == 0, "：");
    }
}
