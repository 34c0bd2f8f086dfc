/*
 * Shows a notice about the player's grade: the grade icon is loaded on show, and InitTitleContent
 * chooses the title and text. Index 1 picks the Name791 to Name793 texts plus, when isHaveNewFram
 * is set, a frame line. Any other index picks the Name796 and Name797 texts and no frame line.
 * Every lookup uses the current Top.DPos as its row id.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;

namespace UI
{
    public class UIKOFPromotion : PanelBase
    {
        const PanelID id = PanelID.KOFPromotionPanel;

        UILabel m_lContent;
        UILabel m_lNick;

        UILabel m_lTitle;
        UITexture m_sSrprite;

        public UIKOFPromotion()
        {

        }

        public override string GetResPath()
        {
            return "UiKOF/UiKOFInfo.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_lContent = PanelTools.FindChild<UILabel>(Root, "WenZi");
            m_lNick = PanelTools.FindChild<UILabel>(Root, "ChengHao");
            m_lTitle = PanelTools.FindChild<UILabel>(Root, "BiaoTi");
            m_sSrprite = PanelTools.FindChild<UITexture>(Root, "icon");

            UIEventListener.Get(PanelTools.FindChild(Root, "Button")).onClick = OnBackHandle;

            SetVisible(false);
        }

        void OnBackHandle(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();

            // The icon comes from the KofRewardData row for the current DPos and is loaded from
            // Resources under UiTexUseCode/Kof.
            m_sSrprite.mainTexture = Resources.Load<Texture2D>("UiTexUseCode/Kof/" + Singleton<Table<KofRewardData>>.me.GetById(DataMgr.DataManager.getKofData().GetKofData.Top.DPos).GradeIcon);

        }

        //促进标题与内容
        public void InitTitleContent(int index)
        {
            if (index == 1)
            {
                m_lTitle.text = Singleton<StringManager>.me.GetById(StringIndex.Name791);
                m_lContent.text = Singleton<StringManager>.me.GetById(StringIndex.Name792) + Singleton<Table<KofRewardData>>.me.GetById(DataMgr.DataManager.getKofData().GetKofData.Top.DPos).GradeName + Singleton<StringManager>.me.GetById(StringIndex.Name793);
                // The frame line uses the FrameTeamData row with the same DPos id. The flag is
                // then cleared, so later index-1 calls leave the line empty until the flag is set
                // again.
                if (DataMgr.DataManager.getKofData().isHaveNewFram)
                {
                    m_lNick.text = Singleton<StringManager>.me.GetById(StringIndex.Name794) + Singleton<Table<FrameTeamData>>.me.GetById(DataMgr.DataManager.getKofData().GetKofData.Top.DPos).FrameName + Singleton<StringManager>.me.GetById(StringIndex.Name795);

                    DataMgr.DataManager.getKofData().isHaveNewFram = false;
                }
                else
                {
                    m_lNick.text = string.Empty;
                }
            }
            else
            {
                //普通提示
                m_lTitle.text = Singleton<StringManager>.me.GetById(StringIndex.Name796);
                m_lContent.text = Singleton<StringManager>.me.GetById(StringIndex.Name797) + Singleton<Table<KofRewardData>>.me.GetById(DataMgr.DataManager.getKofData().GetKofData.Top.DPos).GradeName + Singleton<StringManager>.me.GetById(StringIndex.Name793);
                // Clears the frame line so that text from an earlier index-1 call does not remain.
                m_lNick.text = string.Empty;
            }
        }
    }
}
