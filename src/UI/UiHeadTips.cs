/*
 * Tooltip panel for a hero or god-beast head. Either entry point fills in the name, level,
 * description, icon and quality frame, then places the panel a fixed number of screen pixels above
 * a target object and shows it. Display reads everything from a card table row, while GodDisplay
 * takes the text and quality directly and looks up the card only for its icon. Showing the panel
 * raises its depth and registers it with PanelManage as the current tips object.
 */
using System.Collections.Generic;
using UnityEngine;
using DataMgr;
using Client.Data;
using Client;

namespace UI
{
    /// <summary>
    /// 英雄/神兽头像提示面板
    /// </summary>
    public class UiHeadTips : PanelBase
    {
        private UILabel Nick;
        private UILabel Level;
        private UILabel Desc;
        private UISprite Icon;
        private UISprite Kuang; // 品阶框

        const PanelID id = PanelID.HeadTips;
        public override string GetResPath()
        {
            return "UiHeadTips.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.HeadTips;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            Nick = PanelTools.Find<UILabel>(Root, "MingZi");
            Level = PanelTools.Find<UILabel>(Root, "DengJi");
            Desc = PanelTools.Find<UILabel>(Root, "JieShao");
            Icon = PanelTools.Find<UISprite>(Root, "TouXiang/TouXiang");
            Kuang = PanelTools.Find<UISprite>(Root, "TouXiang/Kuang");
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            mDepthCount++;
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(Root);
            PanelManage.me.SetTipsObj(Root);
        }


        /// <summary>
        /// 显示文字
        /// </summary>
        public void Display(CardTableData _data, int level, GameObject go, int yOffSet = 120)
        {
            Level.text = string.Format("Lv. {0}",level);
            // A Feature of "0" means no feature text. The feature sits inside an NGUI colour tag,
            // so an empty feature leaves only the empty tag after the newline.
            Desc.text = _data.Desc + "\n[5AFF32]" +(_data.Feature.Equals("0") ? string.Empty : _data.Feature) + "[-]";
            Nick.text = _data.CardName;
            ParameterDef.SetHeadAtlasAndIcon(Icon, Utils.GetCard2DFigurelName(_data.Id, null, true));
            Kuang.spriteName = CardUtils.getQualityBoxName(_data.Quality);
            // The offset is in screen space: a target drawn at screen y 300 with the default
            // yOffSet of 120 puts the panel at y 420, which is then converted back to world space
            // through the same UI camera.
            Vector3 pos = UICamera.currentCamera.WorldToScreenPoint(go.transform.position);
            pos.y += yOffSet;
            Root.transform.position = UICamera.currentCamera.ScreenToWorldPoint(pos);
            SetVisible(true);
        }
        /// <summary>
        /// 显示文字
        /// </summary>
        public void GodDisplay(string nick, int level, string desc, int cardId, GameObject go,int quality = 1, int yOffSet = 120)
        {
            Level.text = string.Format("Lv. {0}", level);
            Desc.text = desc;
            Nick.text = nick;
            CardTableData cardT = Singleton<Table<CardTableData>>.me.GetById(cardId);
            // cardId must exist in the card table, because its row supplies the id and 2D figure
            // name used for the icon.
            ParameterDef.SetHeadAtlasAndIcon(Icon, Singleton<UiCardData>.me.GetCardIconName(cardT.Id, cardT.Card2DFigure));
            Kuang.spriteName = CardUtils.getQualityBoxName(quality);
            Vector3 pos = UICamera.currentCamera.WorldToScreenPoint(go.transform.position);
            pos.y += yOffSet;
            Root.transform.position = UICamera.currentCamera.ScreenToWorldPoint(pos);
            SetVisible(true);
        }
    }
}
