/*
 * Drives two scrolling notice lines. showSystemNotice uses the HeiDi and SystemPromopt pair, and
 * showCommonNotice uses HeiDi1 and SystemPromopt1. Each method sets the text, computes a scroll
 * limit and starts its AnimaTextSystem moving. Both labels start hidden, and onShow places the
 * panel at top depth 101 once it is initialised.
 */
using System.Collections.Generic;
using UnityEngine;
using Client.Data;

namespace UI
{
    public class UiTvPanel : PanelBase
    {
        private const PanelID id = PanelID.TvPanel;
        private UILabel pTvlabel;
        private UISprite pHeiDi;
        private AnimaTextSystem pAniSys;

        private UILabel pTvlabel1;
        private UISprite pHeiDi1;
        private AnimaTextSystem pAniSys1;

        public UiTvPanel()
        {

        }

        public override string GetResPath()
        {
            return "UiTv.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.TvPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            pTvlabel = PanelTools.FindChild<UILabel>(Root, "SystemPromopt");
            pHeiDi = PanelTools.FindChild<UISprite>(Root, "HeiDi");
            pAniSys = pTvlabel.GetComponent<AnimaTextSystem>();
            pTvlabel.gameObject.SetActive(false);

            //普通玩家
            pTvlabel1 = PanelTools.FindChild<UILabel>(Root, "SystemPromopt1");
            pHeiDi1 = PanelTools.FindChild<UISprite>(Root, "HeiDi1");
            pAniSys1 = pTvlabel1.GetComponent<AnimaTextSystem>();
            pTvlabel1.gameObject.SetActive(false);

            SetVisible(false);
        }

        protected override void onShow()
        {
            if (isInit == true)
            {
                mDepthCount = 0;
                Singleton<Common.GameUIManager>.me.SetTopPanelDepth(Root, 101);
            }

        }

        public void showSystemNotice(string msg)
        {
            // The panel is hidden before the label changes and shown again afterwards.
            // showCommonNotice instead shows it before setting the text.
            SetVisible(false);
            pHeiDi.gameObject.SetActive(true);
            pTvlabel.gameObject.SetActive(true);
            pTvlabel.text = msg;
            // minx is -340 minus the label width. A 200-wide label therefore gives -540.
            pAniSys.minx = -340 - pTvlabel.width;
            pAniSys.IsMove = true;
            SetVisible(true);
        }

        public void showCommonNotice(string msg,TvItemData data)
        {
            SetVisible(false);
            pHeiDi1.gameObject.SetActive(true);
            pTvlabel1.gameObject.SetActive(true);
            SetVisible(true);
            pTvlabel1.text = msg;
            pAniSys1.minx = -340 - pTvlabel1.width;
            // Only the common notice passes its TvItemData to the animator.
            pAniSys1.m_itemData = data;
            pAniSys1.IsMove = true;
        }
    }
}
