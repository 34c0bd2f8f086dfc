/*
 * Lets the player buy assist for the instance once or ten times. Each button first checks the
 * current Assist value, then stores the count in times and opens a confirmation whose confirm
 * callback is SendMSG. SendMSG checks the diamond balance and sends the request. CallBack
 * refreshes this panel's label and the assist list of the LabourInsDesc panel.
 */
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using Client;
using DataMgr;
using Net.Data;
using Net;
using Common;
using BattleClient;

namespace UI
{
    public class UiLabourInsSupport : PanelBase
    {
        private UILabel nAddEffect;
        private UILabel oneTimeEffect;
        private UILabel tenTimesEffect;
        /// <summary>
        /// 1.单词 10.十次
        /// </summary>
        private int times;
        private const PanelID id = PanelID.LabourInsSupport;
        public UiLabourInsSupport()
            : base()
        {
        }

        public override string GetResPath()
        {
            return "UiLabourInstanceSupport.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.LabourInsSupport;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.Find(Root, "ButtonClose");
            PanelTools.Find<UIButton>(Root, "ZhuLiYiCi/Button").onClick.Add(new EventDelegate(OnOneTimeClick));
            PanelTools.Find<UIButton>(Root, "ZhuLiShiCi/Button").onClick.Add(new EventDelegate(OnTenTimeClick));

            nAddEffect = PanelTools.Find<UILabel>(Root, "DangQianZhuli");

            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            UpdateUI();
        }

        private void UpdateUI()
        {
            // The label is the localised prefix, followed by the current Assist value and a
            // percent sign.
            nAddEffect.text = Singleton<StringManager>.me.GetById(StringIndex.Name848) + DataManager.getLabourData().mInsChapterData.InstanceData.Assist + "%";
        }

        private void OnOneTimeClick()
        {
            // A single purchase is refused once Assist equals 30.
            if (DataManager.getLabourData().mInsChapterData.InstanceData.Assist == 30)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name968), ErrorID.Def);
                return;
            }
            // SendMSG reads times later, so it must be set before the confirmation opens.
            times = 1;
            PanelManage.me.ShowCommonTips_3(Singleton<StringManager>.me.GetById(StringIndex.Name849), ErrorID.Def, SendMSG, null, true);
        }


        /// <summary>
        /// 发送
        /// </summary>
        void SendMSG()
        {
            // The cost is checked locally: 50 diamonds when times is 1, and 500 for any other
            // value. With too few diamonds only a tip is shown and nothing is sent.
            int a = 0;
            if (times == 1)
            {
                a = 50;
            }
            else
            {
                a = 500;
            }
            if (Singleton<UserData>.me.player.Diamond < a)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name17), ErrorID.Def);
                return;
            }
            // The request carries mOpenId minus 300, together with the count.
            DataManager.getLabourData().SendLabourAssist(CallBack, DataManager.getLabourData().mOpenId - 300, times);
        }

        private void OnTenTimeClick()
        {
            // Ten purchases are refused once Assist is above 20.
            if (DataManager.getLabourData().mInsChapterData.InstanceData.Assist > 20)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name969), ErrorID.Def);
                return;
            }
            times = 10;
            PanelManage.me.ShowCommonTips_3(Singleton<StringManager>.me.GetById(StringIndex.Name850), ErrorID.Def, SendMSG, null, true);
        }

        /// <summary>
        /// The response list is not read; both refreshes read Assist from the labour data again.
        /// </summary>
        void CallBack(List<MsgData> data)
        {

            UpdateUI();
            PanelManage.me.GetPanel<UiLabourInsDesc>(PanelID.LabourInsDesc).UpdateZhuLiList();
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
    }
}
