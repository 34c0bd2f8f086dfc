/*
 * Shows the KOF rank tiers. Pressing a tier shows a tip with its frame name and up to two property
 * bonuses, and releasing it hides the tip. On show, the panel labels the player's current tier and
 * moves an effect onto that tier's marker. The order of m_lDposnames ties everything together:
 * tier button names, FrameTeamData ids and DPos values all map position i to id i+1.
 */
using Client.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class UIKOFLevelPreview : PanelBase
    {
        private const PanelID id = PanelID.KOFDposLookPanel;
        
        #region gameobject
        private UILabel m_lpos;
        private GameObject m_gTips;
        private UILabel m_lTipsName;
        private UILabel m_lTipsProperty1;
        private UILabel m_lTipsProperty2;
        private GameObject m_Effect;
        private GameObject m_EffectGo;
        #endregion


        /// <summary>
        /// Tier names in rank order; these also name the tier buttons, and position 0 ("QingTong3")
        /// stands for id and DPos 1.
        /// </summary>
        List<string> m_lDposnames;
       

        public UIKOFLevelPreview()
        {
            List<string> tempList = new List<string>();
            tempList.Add("QingTong3");
            tempList.Add("QingTong2");
            tempList.Add("QingTong1");
            tempList.Add("BaiYin2");
            tempList.Add("BaiYin1");
            tempList.Add("HuangJin");
            tempList.Add("ZuanShi");
            tempList.Add("WangZhe");
            m_lDposnames = tempList;
        }


        public override string GetResPath() { return "UiKOF/UiKOFLevelCheck.prefab"; }
        public override PanelID GetPanelID() { return PanelID.KOFDposLookPanel; }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // prefabs[1] is the effect that marks the current tier.
            m_Effect = prefabs[1];
          
            m_lpos = PanelTools.Find<UILabel>(Root, "DangQianDangWei/DuanWei");

            #region 全局变量取值
            m_gTips = PanelTools.FindChild(Root, "UiKOFTitleTips");
            m_gTips.SetActive(false);
            m_lTipsName = PanelTools.FindChild<UILabel>(m_gTips, "ChengHao");
            m_lTipsProperty1 = PanelTools.FindChild<UILabel>(m_gTips, "ShuXing1");
            m_lTipsProperty2 = PanelTools.FindChild<UILabel>(m_gTips, "ShuXing2");
            #endregion

            UIEventListener.Get(PanelTools.FindChild(Root, "ButtonClose")).onClick = OnBackHandle;
            for(int i = 0; i < m_lDposnames.Count; i++)
            {
                // Only press events are wired, so the tip is visible only while a tier is held
                // down.
                UIEventListener.Get(PanelTools.FindChild(Root, m_lDposnames[i])).onPress = onPressHandle;
            }
            SetVisible(false);
        }

        private void onPressHandle(GameObject go, bool state)
        {
            m_gTips.SetActive(state);
            if(state)
            {
                // The button's position in the list plus one gives the row id, e.g. "HuangJin" at
                // position 5 reads id 6.
                var data = Table<FrameTeamData>.me.GetById(m_lDposnames.IndexOf(go.name) + 1);
                m_lTipsName.text = data.FrameName;

                if(data.Property1 != 0)
                {
                    m_lTipsProperty1.text = Client.Data.UserData.me.GetpropertyById(data.Property1) + "+" + data.Value1;
                }
                else
                {
                    m_lTipsProperty1.text = string.Empty;
                }
                // When only the second property is set, it moves to the first line so that no
                // blank line sits above it.
                if(data.Property2 != 0)
                {
                    if(m_lTipsProperty1.text == string.Empty)
                    {
                        m_lTipsProperty1.text = Client.Data.UserData.me.GetpropertyById(data.Property2) + "+" + data.Value2;
                        m_lTipsProperty2.text = string.Empty;
                    }
                    else
                    {
                        m_lTipsProperty2.text = Client.Data.UserData.me.GetpropertyById(data.Property2) + "+" + data.Value2;
                    }

                }
                else
                {
                    m_lTipsProperty2.text = string.Empty;
                }
            }
        }

        //界面关闭回调
        private void OnBackHandle(GameObject go)
        {
            SetVisible(false);
        }

        //界面显示回调
        protected override void onShow()
        {
            base.onShow();
            // The grade name comes from the KofRewardData row whose id is the player's top DPos.
            m_lpos.text = 
                "【" + Table<KofRewardData>
                .me.GetById(DataMgr.DataManager.
                getKofData().GetKofData.Top.DPos).GradeName
                 + "】";


            // The effect is created once and reused on later shows.
            if (m_EffectGo == null)
            {
                m_EffectGo = PanelTools.AddChild(Root, m_Effect);
            }
            // DPos 1 parents the effect under "QingTong3/Dian"; a DPos outside 1 to 8 falls
            // outside the list. A zero local position centers the effect on the marker.
            m_EffectGo.transform.parent = PanelTools.Find (Root, m_lDposnames[DataMgr.DataManager.getKofData().GetKofData.Top.DPos - 1]+ "/Dian").transform;
            m_EffectGo.transform.localPosition = Vector3.zero;
        }
    }
}
