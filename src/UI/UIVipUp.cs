/*
 * Shows a VIP level announcement. SetDes fills the description, title and level, and onShow and
 * every update copy those strings into the labels. The sure button swaps the text for the next
 * level's description and the experience still needed to reach it, then shows the quit button. At
 * level 15 the sure button hides the panel instead, and the quit button always hides it.
 */
using DataMgr;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class UIVipUp : PanelBase
    {
        private UILabel showDes;
        private UILabel showTitle;
        private UILabel nextLable;
        private GameObject sureBtn;
        private GameObject quitBtn;
        private const PanelID id = PanelID.VipUpPanel;
        private string des;
        private string title;
        private int vipLevel;
        private GameObject container;
        public UIVipUp()
        {

        }

        public override string GetResPath()
        {
            return "UiVipUp.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.VipUpPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            showDes = PanelTools.Find<UILabel>(Root, "container/ShowDes");
            showTitle = PanelTools.Find<UILabel>(Root, "ShowTitle");
            sureBtn = PanelTools.Find(Root, "ButtonBack");
            nextLable = PanelTools.Find<UILabel>(sureBtn, "Label");
            container = PanelTools.Find(Root, "container");
            quitBtn = PanelTools.Find(Root, "ButtonQuit");

            UIEventListener.Get(PanelTools.Find(Root, "ButtonBack")).onClick = OnSureBtn;
            UIEventListener.Get(PanelTools.Find(Root,"ButtonQuit")).onClick = OnQuitBtn;
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // Depth is reassigned to Root and then to container only after initialisation,
            // starting from a depth count of zero.
            if (isInit == true)
            {
                mDepthCount = 0;
                Singleton<Common.GameUIManager>.me.SetUIPanelDepth(Root);
                Singleton<Common.GameUIManager>.me.SetUIPanelDepth(container);
            }
           
            SetShow();
            // At level 15 the sure button gets a different label, because OnSureBtn hides the
            // panel at that level instead of advancing.
            if(vipLevel == 15)
            {
                nextLable.text = Singleton<StringManager>.me.GetById(StringIndex.Name672);
            }
        }

        void SetShow()
        {
            {
                showDes.text = des;
                showTitle.text = title;
            }
        }
        /// <summary>
        /// Call this before showing. It fills des and title for the given level and puts back the
        /// sure-button state that OnSureBtn may have switched to quit.
        /// </summary>
        public void SetDes(int vipLevel)
        {
            Client.Data.UiVipData data = DataManager.getVipData();
            des = data.GetByLevel(vipLevel).Desc;
            title = StringManager.me.GetById(StringIndex.Name941) + vipLevel;
            this.vipLevel = vipLevel;
            sureBtn.SetActive(true);
            quitBtn.SetActive(false);
        }

        public override void update()
        {
            base.update();
            // While des is non-empty, the strings are reapplied every frame, so text changed by
            // OnSureBtn or SetDes appears without reopening the panel.
            if (des.Length > 0)
            {
                SetShow();
            }
            
        }

        void OnSureBtn(GameObject go)
        {
            if (vipLevel < 15)
            {
                Client.Data.UiVipData data = DataManager.getVipData();
                des = data.GetByLevel(vipLevel + 1).Desc;

                var vipDt = Singleton<Table<VipLevelData>>.me.GetById(vipLevel + 1);

                // Remaining exp is the next level's VipExp minus both the player's VipExp and
                // VipGMExp. For example, 1000 - 600 - 100 gives 300, which is formatted into
                // Name942 with the next level number appended.
                title = string.Format(StringManager.me.GetById(StringIndex.Name942), (vipDt.VipExp - Singleton<Client.Data.UserData>.me.player.VipExp - Singleton<Client.Data.UserData>.me.player.VipGMExp)) + (vipLevel + 1);
            }

            sureBtn.SetActive(false);
            quitBtn.SetActive(true);
            SetShow();

            // At level 15 nothing was advanced, so the button pair is restored and the panel
            // closes.
            if (vipLevel == 15)
            {
                sureBtn.SetActive(true);
                quitBtn.SetActive(false);
                SetVisible(false);
            }
        }

        void OnQuitBtn(GameObject go)
        {
            SetVisible(false);
        }
    }

}
