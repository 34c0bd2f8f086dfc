/*
 * Drives the labour-skill research panel for the skill held in
 * UiLabourSkillData.currentUpSkillData. Initimp fills three research options from
 * LabourSkillOpData rows 1 to 3 and wires each option's button to send that option number with the
 * skill's Type to "labour/upskill". The reply writes the new level and exp into the player's
 * labour data, replaces currentUpSkillData with the new level's SkillLabourData row, and plays
 * effects that a coroutine hides one second later. UpdateUI reads the shared player and skill
 * state on every show and after every reply, so it always reflects the latest values.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using Client.Data;
using DataMgr;
using System.Collections;
using System;
using UI;
using Net;
using Net.Data;

namespace UI
{
    class UILabourSkillUpPanel : PanelBase
    {
        const PanelID id = PanelID.LabourSkillUpPanel;

       

        private UILabel labelTitle;
        private UISlider slValue;
        private UILabel labelValue;
        private UILabel labelTime;
        private UISprite forgeSlider;
        private GameObject effectProgress;
        private GameObject effectSuccess;

        private UITexture m_tex;
        public override PanelID GetPanelID()
        {
            return PanelID.LabourSkillUpPanel;
        }

        public override string GetResPath()
        {
            return "UiLabourResearch.prefab";
        }

        /// <summary>
        /// Runs once to bind widgets and build the static option texts. The panel is then hidden
        /// until onShow refreshes it.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            m_tex = PanelTools.Find<UITexture>(Root, "BeiJingZu/BgPic");
            Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Mission/BgMission", "BgMission");

            labelTitle = PanelTools.Find<UILabel>(Root, "BeiJingZu/Title/Label");
            slValue = PanelTools.FindChild<UISlider>(Root, "Slider");
            forgeSlider = PanelTools.FindChild<UISprite>(slValue.gameObject, "Foreground");
            labelValue = PanelTools.Find<UILabel>(Root, "Slider/Number");
            labelTime = PanelTools.FindChild<UILabel>(Root, "JuanXianCiShu");

            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
            effectProgress = PanelTools.Find(Root, "Slider/UI_Effect_YanFaJinDuTiao");
            effectSuccess=PanelTools.Find(Root, "UI_Effect_yanfa_WenZi01");

            // Index i maps to table row i+1 and to node "YanFa"+(i+1). These match the handlers
            // below, which send types 1, 2 and 3 for YanFa1, YanFa2 and YanFa3.
            for (int i = 0; i < 3; i++)
            {
                LabourSkillOpData dt=Singleton<Table<LabourSkillOpData>>.me.GetById(i+1);
                
                UISprite icon = PanelTools.Find<UISprite>(Root, "YanFa" + (i + 1) + "/Icon/ItemHead");
                icon.spriteName = dt.Icon;

                UILabel number = PanelTools.Find<UILabel>(Root, "YanFa" + (i + 1) + "/Icon/Number");
                number.text=dt.NeedNumber.ToString();

                UILabel label = PanelTools.Find<UILabel>(Root, "YanFa" + (i + 1) + "/MiaoShu");
                // The description has three lines: research step, labour coin and labour exp, each
                // number followed by its localized suffix.
                string step=dt.SkillStep+Singleton<StringManager>.me.GetById(StringIndex.Name958);
                string coin="\n"+dt.LabourCoin +Singleton<StringManager>.me.GetById(StringIndex.Name587);
                string exp="\n"+dt.LabourExp +Singleton<StringManager>.me.GetById(StringIndex.Name959);
                label.text=step+coin+exp;
                
            }
            UIEventListener.Get(PanelTools.Find(Root, "YanFa1/Button")).onClick = lowUpSkillHandle;
            UIEventListener.Get(PanelTools.Find(Root, "YanFa2/Button")).onClick = midUpSkillHandle;
            UIEventListener.Get(PanelTools.Find(Root, "YanFa3/Button")).onClick = highUpSkillHandle;

            effectProgress.SetActive(false);
            effectSuccess.SetActive(false);
            SetVisible(false);
        }

        private void lowUpSkillHandle(GameObject go)
        {
            SendUpSkillToServer(1);
        }

        private void midUpSkillHandle(GameObject go)
        {
            SendUpSkillToServer(2);
        }

        private void highUpSkillHandle(GameObject go)
        {
            SendUpSkillToServer(3);
        }
      
        /// <summary>
        /// When the daily remaining count is zero or less, only a tip is shown and no request is
        /// sent. Otherwise the skill sent is the current skill's Type and type is the chosen
        /// option, 1 to 3.
        /// </summary>
        private void SendUpSkillToServer(int type)
        {
            if (Singleton<UiLabourSkillData>.me.GetDailyUpSkillTime() <= 0)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name956), 2);
                return;
            }
            HttpMgr.me.SendMsg("labour/upskill", OnUpgradekSkillHandle, false, UrlParam.GenParams("skill", Singleton<UiLabourSkillData>.me.currentUpSkillData.Type),
                                                                                UrlParam.GenParams("type", type));
        }


        /// <summary>
        /// Only messages with ACK_LABOUR_SKILL_UP are applied. In these, Value is the new skill row
        /// id and Value2 is the accumulated exp. UpdateUI runs after the loop even when no such
        /// message arrives.
        /// </summary>
        private void OnUpgradekSkillHandle(List<MsgData> jsonList)
        {
            for (var i = 0; i < jsonList.Count; i++)
            {
                if (jsonList[i].MsgId == Convert.ToInt32(MsgId.ACK_LABOUR_SKILL_UP))
                {

                    LabourSkillUp skillup = MsgJson.JsonDeserializeObject<LabourSkillUp>(jsonList[i].Data);

                    // Both writes index by the current skill's Type before currentUpSkillData is
                    // replaced on the next lines.
                    Singleton<UserData>.me.player.Labour.Skills[Singleton<UiLabourSkillData>.me.currentUpSkillData.Type] = skillup.Value;
                    Singleton<UserData>.me.player.Labour.SkillsExp[Singleton<UiLabourSkillData>.me.currentUpSkillData.Type] = skillup.Value2;
                    // After this, later requests and UpdateUI use the new level's row, including
                    // its Level, Name and Exp cap.
                    Singleton<UiLabourSkillData>.me.currentUpSkillData = Singleton<Table<SkillLabourData>>.me.GetById(skillup.Value);

                    effectSuccess.SetActive(true);

                    effectProgress.SetActive(true);
                    SingletonMonoBehaviour<AudioManager>.me.Play(@"Audios/ui/U_0030", AudioManager.ChannelName.Sound, false, false);
                    // The fill fraction is exp divided by the new row's Exp. For example, Value2
                    // 50 with Exp 200 gives 0.25.
                    slValue.value = skillup.Value2 / (float)Singleton<Table<SkillLabourData>>.me.GetById(Singleton<UiLabourSkillData>.me.currentUpSkillData.Id).Exp;
                    // Places the progress effect at the fill edge. With a foreground width of 540
                    // and value 0.25, x = 135 - 270 = -135.
                    effectProgress.transform.localPosition = new Vector3(slValue.value * forgeSlider.width - 270, 0, 0);

                    // The coroutine runs on Game.Ins, not on this panel, and hides both effects
                    // after one second.
                    Game.Ins.StartCoroutine(closeEffect());
                }
            }
            UpdateUI();
        }


        IEnumerator closeEffect()
        {
            yield return new WaitForSeconds(1);

            effectSuccess.SetActive(false);

            effectProgress.SetActive(false);
        }

        protected override void onShow()
        {
            base.onShow();
            UpdateUI();
        }

        /// <summary>
        /// Sets the title to Name plus "  Lv" plus Level. Then exp 30 with max 120 gives a slider
        /// of 0.25 and the text "30/120". The last line shows the remaining daily research count.
        /// </summary>
        void UpdateUI()
        {
            labelTitle.text = Singleton<UiLabourSkillData>.me.currentUpSkillData.Name + "  Lv" + Singleton<UiLabourSkillData>.me.currentUpSkillData.Level;

            int exp = Singleton<UserData>.me.player.Labour.SkillsExp[Singleton<UiLabourSkillData>.me.currentUpSkillData.Type];
            int max = Singleton<Table<SkillLabourData>>.me.GetById(Singleton<UiLabourSkillData>.me.currentUpSkillData.Id).Exp;
            
            slValue.value = exp / (float)max;
            labelValue.text = exp + "/" + max;
            labelTime.text = Singleton<UiLabourSkillData>.me.GetDailyUpSkillTime().ToString();
            // mDepthCount is raised on every call, including each refresh after an upgrade reply.
            mDepthCount++;
        }

        /// <summary>
        /// Hiding the effects here means that if the panel closes before the one-second coroutine
        /// fires, they are not left showing when it reopens.
        /// </summary>
        protected override void onHide()
        {
            base.onHide();
            effectProgress.SetActive(false);
            effectSuccess.SetActive(false);
        }


    }
}
