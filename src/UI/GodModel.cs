/*
 * Shows a card's name and model in a panel. Init must run first to find the label and the model
 * view. The label stays hidden until UpdateUi sets its text and switches the model.
 */
using DataMgr;
using UnityEngine;
using Common;
using UI;

namespace UI
{
    public class GodModel : UiCommon
    {
        CardTableData godData = null;
        UILabel godName;
        UIGodModel godModel;
        public GodModel()
        {

        }
        public override void Init()
        {
            base.Init();
            godName = PanelTools.FindChild<UILabel>(gameObject, "MingCheng");
            godModel = PanelTools.Find<UIGodModel>(gameObject, "UiCardModel");
            godName.gameObject.SetActive(false);
        }

        public void SetGodData(CardTableData _godata)
        {
            this.godData = _godata;
            // Each call replaces the model's table with a new one holding only these two keys,
            // both set to zero.
            godModel.m_canShowState = new System.Collections.Generic.Dictionary<string, int>();
            godModel.m_canShowState.Add("spell02", 0);
            godModel.m_canShowState.Add("idle02", 0);
        }

        public void UpdateUi(string CardName, string ModelName)
        {
            godName.text = CardName;
            godName.gameObject.SetActive(true);
            godModel.SwitchModel(ModelName);
        }
    }

}
