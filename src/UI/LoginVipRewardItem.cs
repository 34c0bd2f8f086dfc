/*
 * Fills and drives one row of the login-VIP reward list. Init must run first: it binds the row's
 * widgets from the given prefab instance, hands presses on the reward icon to the caller's
 * delegate and routes button clicks to OnBtnClick. UpdateRewardData then sets texts and textures
 * and calls UpdateState, which compares the player's login-day count with the row's required days
 * and the claim bit to choose a state. That state decides what the row shows and what a click
 * does; a claim sends a request and has the owning UILoginVip panel redraw every row.
 */
using UnityEngine;
using Common;
using Net;
using Client;
using Client.Data;

namespace UI
{
    public class LoginVipRewardItem
    {
        BagItem items;
        UILabel TiaoJian;
        UILabel program;
        GameObject btn;
        UILabel vipExp;
        UIButton btnState;
        UILabel btnName;
        UISlider programSlider;
        UITexture headTitle;
        UITexture diban;
        /// <summary>
        /// Row state: 1 means reached and unclaimed, 2 reached and claimed, 3 not yet reached;
        /// UpdateState writes it and OnBtnClick reads it.
        /// </summary>
        private int state;
        private GameObject redPoint;
        /// <summary>
        /// Holds index + 2, the value sent as the dayid request parameter; OnBtnClick zeroes it
        /// after a claim until the next UpdateRewardData sets it again.
        /// </summary>
        public int dayId;
        public void Init(GameObject obj, UIEventListener.BoolDelegate c)
        {
            items = PanelTools.Find<BagItem>(obj, "Reward/UiBagItem1");
            UIEventListener.Get(items.gameObject).onPress = c;
            TiaoJian = PanelTools.Find<UILabel>(obj, "MingCheng");
            vipExp = PanelTools.Find<UILabel>(items.gameObject, "Label");
            program = PanelTools.Find<UILabel>(obj, "JinDu/Shu");
            btn = PanelTools.Find(obj, "Button");
            btnName = PanelTools.Find<UILabel>(btn, "Label");
            btnState = btn.GetComponent<UIButton>();
            programSlider = PanelTools.Find<UISlider>(obj, "JinDu");
            redPoint = PanelTools.Find(btn, "HongDian");
            headTitle = PanelTools.Find<UITexture>(obj, "RenWu");
            diban = PanelTools.Find<UITexture>(obj, "DiBan");
            redPoint.SetActive(false);
            UIEventListener.Get(btn).onClick = OnBtnClick;
        }

        public void UpdateRewardData(int index,int day,int expdata,string sptName,string dibanName)
        {
            // The format gets day as {0} and index + 2 as {1}; for index 0 and day 7 that is 7 and
            // 2.
            TiaoJian.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1188),day,index + 2);
            vipExp.text = expdata.ToString();
            headTitle.mainTexture = Resources.Load<Texture2D>("UiTexUseCode/ShiLian/" + sptName);
            diban.mainTexture = Resources.Load<Texture2D>("UiTexUseCode/ShiLian/" + dibanName);
            UpdateState(index,day);
        }
        
        private void UpdateState(int index,int day)
        {
            int loginDays = Singleton<UserData>.me.player.Other.LoginDays;
            program.text = loginDays + "/" + day;
            dayId = index + 2; 
            // Example with day 7: seven or more login days gives state 1, raised to 2 when
            // Utils.getBitValue reports bit index + 2 of DailyLoginRewardBit; fewer days gives
            // state 3.
            if (loginDays >= day)
            {
                state = 1;
                if (state != 2 && Utils.getBitValue(index + 2,(int)Singleton<UserData>.me.player.Event.DailyLoginRewardBit))
                {
                    state = 2;
                }
            }
            else
            {
                state = 3;
            }
            // Both are hidden first so each case turns on only what it needs; state 3 sets the
            // button's text and sprite but leaves it hidden.
            programSlider.gameObject.SetActive(false);
            btn.gameObject.SetActive(false);
            switch (state)
            {
                case 1:
                    btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name859);
                    btnState.normalSprite = "Button14";
                    btn.gameObject.SetActive(true);
                    redPoint.SetActive(true);
                    break;
                case 2:
                    btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name858);
                    btnState.normalSprite = "ButtonHui";
                    btn.gameObject.SetActive(true);
                    redPoint.SetActive(false);
                    break;
                case 3:
                    btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name867);
                    btnState.normalSprite = "Button13";
                    programSlider.gameObject.SetActive(true);
                    // Float division gives the bar fraction, e.g. 4 of 7 days gives about 0.57
                    // with the label reading "4/7".
                    programSlider.value = (float)loginDays / (float)day;
                    redPoint.SetActive(false);
                    break;

            }

        }
        void OnBtnClick(GameObject go)
        {
            switch (state)
            {
                case 1:
                    // UpdateList is registered with the activity data before the request goes out,
                    // and MsgBack is passed as the response handler.
                    PanelManage.me.GetPanel<UILoginVip>(PanelID.LoginVipActivity).SetCallBack();
                    SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("event/dailylogin", DataMgr.DataManager.getNewActivityData().MsgBack, false, UrlParam.GenParams("dayid", dayId));
                    // The panel's UpdateList then redraws every row through UpdateState, which
                    // sets state again from DailyLoginRewardBit, so this value holds only until
                    // that refresh.
                    state = 2;
                    PanelManage.me.GetPanel<UILoginVip>(PanelID.LoginVipActivity).UpdateList();
                    dayId = 0;
                    break;
                case 2:
                    break;
                case 3:
                    PanelManage.me.GetPanel<UILoginVip>(PanelID.LoginVipActivity).ClosePanel();
                    PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).OnShowCall(null);
                    break;

            }

        }
    }
}
