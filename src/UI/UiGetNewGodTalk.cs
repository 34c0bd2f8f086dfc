/*
 * Shows a newly obtained god card with its model, name and description. SetCardData must be called
 * before the panel is shown, because onShow reads m_carddata for every field.
 */
using UnityEngine;
using DataMgr;
using Common;
using System.Collections.Generic;

namespace UI
{
    public class UiGetNewGodTalk : PanelBase
    {
        private CardTableData m_carddata;
        private UILabel pShenShouName;
        private UILabel pShenShouDes;
        UiGodNewModel cardmodel;

        const PanelID id = PanelID.GetNewGodPanel;

        UITexture m_tex;
   
        public override string GetResPath()
        {
            return "UiGodAnimalGet.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.GetNewGodPanel;
        }
        protected override void Initimp(List<UnityEngine.GameObject> prefabs)
        {
            m_tex = PanelTools.Find<UITexture>(Root, "Bg/Bg");
            // The background texture is set once at init, not on every show.
            Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/DrawCard/Di01", "Di01");
            UIEventListener.Get(PanelTools.FindChild(Root, "Button")).onClick = onBack;
            cardmodel = PanelTools.FindChild<UiGodNewModel>(Root, "UiCardModel");
            pShenShouName = PanelTools.Find<UILabel>(Root, "XinXi/Label");
            pShenShouDes = PanelTools.Find<UILabel>(Root, "XinXi/JieShao");
            SetVisible(false);
        }

       void onBack(GameObject go)
        {
            SetVisible(false);
        }
 
        protected override void onShow()
        {          
            cardmodel.SwitchModel(Singleton<Client.Data.UiCardData>.me.GetCardModelName(m_carddata.Id, m_carddata.ModelName[0]), m_carddata.Id);
            pShenShouName.text = m_carddata.CardName;
            // The feature text is wrapped in a colour tag; a Feature of "0" leaves an empty
            // coloured segment after the description.
            pShenShouDes.text = m_carddata.Desc+"\n[5AFF32]"+(m_carddata.Feature.Equals("0")?string.Empty:m_carddata.Feature)+"[-]";
            base.onShow();
        }

        public void SetCardData(CardTableData carddata)
        {
            m_carddata = carddata;
        }
    }
}
