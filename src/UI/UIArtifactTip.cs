using System.Collections.Generic;
using Client.Data;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The details of an artifact offered in the artifact shop (prefab UiArtifact/UiArtifactTips):
    /// the goods of the buy screen (UiShopBuyData) with its icon, frame, name and description.
    /// </summary>
    public class UIArtifactTip : PanelBase
    {
        const PanelID id = PanelID.ArtifactBuyTip;

        public override string GetResPath()
        {
            return "UiArtifactTips.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
            m_IsCanSetDepth = true;
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            ItemData data = Singleton<UiShopBuyData>.me.m_itemData;
            if (data == null)
            {
                return;
            }
            ParameterDef.SetItemAtlasAndIcon(PanelTools.Find<UISprite>(Root, "TuPian/Tu"), data.Icon, false);
            PanelTools.Find<UISprite>(Root, "TuPian/Kuang").spriteName = CardUtils.getQualityBoxNameForItem(data.Quality);
            PanelTools.FindChild<UILabel>(Root, "MingCheng").text = data.Name;
            PanelTools.FindChild<UILabel>(Root, "WenZi").text = data.Desc;
        }
    }
}
