using UnityEngine;
using Client.Data;
using UI;
using DataMgr;
/// <summary>
/// The "YingXiongTuPo" tab of UiCardAdvancedPanel: shown in place of the TuPo tab once every step
/// of the card's quality is done (UiCardAdvancedData.mType), its button raises the card to the next
/// quality (card/upquality). No file held it; written from UiCardAdvancedPanel and GuideManager.
/// </summary>
public class UiCardQualityCommon : UiCommon
{
    public GameObject qualityBtn;

    public override void Init()
    {
        qualityBtn = PanelTools.FindChild(gameObject, "TuPoButton");
        UIEventListener.Get(qualityBtn).onClick = OnBtnClick;
    }

    public override void UpdateUi()
    {
        Singleton<GuideManager>.me.StartGuide(GuideType.GuideStep52);
    }

    public void OnBtnClick(GameObject go)
    {
        DataManager.getUiCardAdvancedData().getTupoData().SendCardTuPoNetMsg();
    }
}
