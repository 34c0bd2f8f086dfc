/*
 * Guild hub screen that sends the player to the hall, treasure, skill, shop and instance panels,
 * shows red points on three of them and flashes the guild claim text as a timed announcement.
 * onShow asks the labour data for its open message and primes the timer. update then cycles the
 * announcement, and CheckRedPoint fills in its text and the markers.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using Common;
using Net;
using DataMgr;

namespace UI
{
    //界面调整
    public class UiLabourMainNewPanel : PanelBase
    {
        GameObject datingRedPoint;
        GameObject xunbaoRedPoint;
        GameObject kejiRedPoint;
        GameObject labourGongGao;
        UILabel labourText;
        const PanelID id = PanelID.LabourMainNew;

        /// <summary>
        /// showTime counts how long the announcement has been visible; time counts the gap since it
        /// was last hidden.
        /// </summary>
        float showTime = 0;
        float time = 0;


        private UITexture m_tex;
        public override PanelID GetPanelID()
        {
            return PanelID.LabourMainNew;
        }

        public override string GetResPath()
        {
            return "UiLabourMain.prefab";
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_tex = PanelTools.Find<UITexture>(Root, "BgPic");
            ResourceManager.me.SetTexture(m_tex, "UiTexUseCode/Labour/Main2Labour", "Main2Labour");
            UIEventListener.Get(PanelTools.Find(Root, "GongHuiDaTing")).onClick = OnLabourMainClick;
            UIEventListener.Get(PanelTools.Find(Root, "GongHuiTreasure")).onClick = OnXunBaoClick;
            UIEventListener.Get(PanelTools.Find(Root, "GongHuiSkill")).onClick = OnKeJiClick;
            UIEventListener.Get(PanelTools.Find(Root, "GongHuiShop")).onClick = OnShopClick;
            UIEventListener.Get(PanelTools.Find(Root, "InstanceButton")).onClick = OnInstanceClick;
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
            SetVisible(false);

            datingRedPoint = PanelTools.Find(Root, "GongHuiDaTing/RedPoint");//大厅红点
            xunbaoRedPoint = PanelTools.Find(Root, "GongHuiTreasure/RedPoint");//寻宝红点
            kejiRedPoint = PanelTools.Find(Root, "GongHuiSkill/RedPoint");//科技树
            labourGongGao = PanelTools.Find(Root, "GongHuiXuanYan/GongGao");
            labourText = PanelTools.Find<UILabel>(labourGongGao, "GongGao");
            // The announcement text starts empty until CheckRedPoint fills it.
            labourText.text = string.Empty;
            UIEventListener.Get(PanelTools.Find(Root, "GongHuiXuanYan")).onClick = OnGongGaoClick;

        }
        protected override void onShow()
        {
            base.onShow();
            DataManager.getLabourData().GetLabourOpenMsg(0);
            // Starting time at 15 already passes the 10-second threshold, so the announcement
            // shows on the first update.
            time = 15;
        }
        //检查红点数量
        public void CheckRedPoint()
        {
            // The announcement text comes from the guild claim and is refreshed together with the
            // markers.
            labourText.text = UserData.me.player.Labour.Claim;
            xunbaoRedPoint.SetActive(DataManager.getLabourData().CheckTreamsureRedPoint());
            kejiRedPoint.SetActive(DataManager.getLabourData().CheckKeJiRedPoint());
            datingRedPoint.SetActive(DataManager.getLabourData().CheckRedPointForDaTing());
        }

        /// <summary>
        /// Once time reaches 10, the announcement is shown and showTime is reset. While it is
        /// visible, time stays at 0 and showTime grows until 5, when the announcement is hidden.
        /// The result is 5 seconds visible followed by 10 seconds hidden.
        /// </summary>
        public override void update()
        {
            base.update();
            time += Time.deltaTime;
            if (time >= 10)
            {
                labourGongGao.SetActive(true);
                showTime = 0;
            }
            if (labourGongGao.activeSelf)
            {
                time = 0;
                showTime += Time.deltaTime;
                if (showTime >= 5)
                {
                    labourGongGao.SetActive(false);
                }
            }
        }
        //大厅按钮回调
        private void OnLabourMainClick(GameObject go)
        {
            SetVisible(false); 
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourPanel, null);

        }
        //寻宝回调
        private void OnXunBaoClick(GameObject go)
        {
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourTreasurePanel, null);
        }
        //科技树回调
        private void OnKeJiClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourSkillPanel, null);
        }
        //商店回调
        private void OnShopClick(GameObject go)
        {
            // OpenShopBack is registered before the shop is opened, so this panel hides itself
            // through that callback rather than here.
            DataManager.getShopDataManager().SetOpenBack(OpenShopBack);
            DataManager.getShopDataManager().OpenShop(NewShopType.LABOURSHOP);
        }

        private void OpenShopBack()
        {
            SetVisible(false);
        }
        //公告回调
        private void OnGongGaoClick(GameObject go)
        {
            // Setting time past 10 makes the next update show the announcement again and restart
            // its 5 seconds.
            time = 15;
        }
        //公会副本按钮
        private void OnInstanceClick(GameObject go)
        {
            // The guild instance needs Labour.Level of 2 or more; below that a tip is shown and
            // this panel stays open.
            if (UserData.me.player.Labour.Level >= 2)
            {
                SetVisible(false);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourInsMainPanel, null);
            }
            else
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name600),2);
            }
        }


    }
}
