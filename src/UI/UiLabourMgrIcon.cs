/*
 * Lets the player pick one of six labour icons. A click stores the chosen position in the player's
 * Labour.Icon and tells the create and set panels to refresh.
 */
using DataMgr;
using Common;
using UnityEngine;
using System.Collections.Generic;
using Client;
using Client.Data;

namespace UI
{
    public class UiLabourMgrIcon : PanelBase
    {
        /// <summary>
        /// These values only build the child names TuBiao1 to TuBiao6. The stored Icon is the list
        /// position 0 to 5, so clicking TuBiao3 stores 2.
        /// </summary>
        private int[] labourIndexArr = new int[] { 1, 2, 3, 4, 5, 6 };
        
        private List<GameObject> mGameobjectList; // 贴图集合

        private const PanelID id = PanelID.LabourMgrIconPanel;

        public override string GetResPath()
        {
            return "UiLabourIcon.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.LabourMgrIconPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            mGameobjectList = new List<GameObject>();
            for (int i = 0; i < labourIndexArr.Length; i++)
            {
                // The list order matches labourIndexArr, and OnLabourIconClick depends on that
                // order.
                mGameobjectList.Add(PanelTools.Find(Root, "TuBiaoGroup/TuBiao"+labourIndexArr[i]));
                UIEventListener.Get(mGameobjectList[i]).onClick = OnLabourIconClick;
            }
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
            SetVisible(false);
        } 
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
       
        protected override void onShow()
        {
            base.onShow(); 
        }
       
        private void OnLabourIconClick(GameObject go)
        {
            SetVisible(false);
            // If the clicked object is not in the list, Icon keeps its value, but both panels
            // below are still refreshed.
            for (int i = 0; i < mGameobjectList.Count; i++)
            {
                if (mGameobjectList[i] == go)
                {
                    Singleton<UserData>.me.player.Labour.Icon = i;
                    break;
                }
            }
            // Both panels are updated on every pick, whichever one opened this panel.
            PanelManage.me.GetPanel<UiLabourCreat>(PanelID.LabourCreatPanel).UpdateLabourIcon();
            PanelManage.me.GetPanel<UiLabourMgrSet>(PanelID.LabourMgrSetPanel).UpdateLabourIcon();
        }
    }

}
