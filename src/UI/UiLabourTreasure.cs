/*
 * Drives the labour treasure-dig screen, where the player taps the background to dig, buys extra
 * digs, and claims the treasure once its progress reaches 100. A tap stores the touch as x and y
 * on a 0–1000 scale of the screen and shows the magnifier effect there. When that effect's
 * animation finishes, the dig request is sent with those coordinates. The reply records the
 * coordinates in the dig log, refreshes the screen and hands the messages to the reward panel.
 * While the magnifier is active it works as a busy flag, so tapping, buying and closing are
 * ignored until a reply hides it. UpdateUI rebuilds the labels, the treasure marker and the
 * dig-log markers from player data.
 */
using System;
using System.Collections.Generic;
using DataMgr;
using UnityEngine;
using Client.Data;
using Net.Data;
using Net;

namespace UI
{
    public class UiLabourTreasure : PanelBase
    {
        private const PanelID id = PanelID.LabourTreasurePanel;
        UIWidget mBg;
        GameObject baoZang, baoZangEffct,wenZi,rulePanel;
        UILabel digTimes, getTimes, jinDu, buyTimesLab;
        GameObject buyBtn, digItem, digItemParent , ruleBtn;
        /// <summary>
        /// x and y hold the last tap on the 0–1000 scale; index is the next of the six letter
        /// animators to restart.
        /// </summary>
        int x, y,index;
        GameObject fangdajing;
        TweenPosition baoZTween;
        /// <summary>
        /// The treasure marker bobs by this amount above and below its placed position, in local
        /// units.
        /// </summary>
        Vector3 move = new Vector3(0, 5, 0); 
        UISprite baoZangGray;
        animationFinish mAnEvent;
        Animator[] animas = new Animator[6]; 
        UITexture m_tex;
        /// <summary>
        /// Added to the bought digs, minus the used digs, to give the digs left.
        /// </summary>
        int freeTimes = 3;
        public UiLabourTreasure()
        {

        }

        public override string GetResPath()
        {
            return "UiLabourTreasureMain.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.LabourTreasurePanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // prefabs[1] is the template cloned for each dig-log marker.
            digItem = prefabs[1];
            m_tex = PanelTools.Find<UITexture>(Root, "Bg/BgPic");
            ResourceManager.me.SetTexture(m_tex, "UiTexUseCode/Mission/BgMission", "BgMission");
            digItemParent = PanelTools.Find(Root, "DigItemsParent");
            rulePanel = PanelTools.Find(Root, "UiLabourTreasureTips");
            rulePanel.SetActive(false);
            wenZi = PanelTools.Find(Root, "Dian1/LingQuWenZi");
            buyTimesLab = PanelTools.Find<UILabel>(Root, "GouMaiCiShu");
            mBg = PanelTools.Find<UIWidget>(Root, "Bg/Container");
            jinDu = PanelTools.Find<UILabel>(Root, "WaBaoJinDu");
            getTimes = PanelTools.Find<UILabel>(Root, "LingQuCiShu");
            digTimes = PanelTools.Find<UILabel>(Root, "WaBaoCiShu");
            buyBtn = PanelTools.Find(Root, "ZengJiaButton");
            baoZang = PanelTools.Find(Root, "Dian1");
            ruleBtn = PanelTools.Find(Root, "GuiZeButton");
            fangdajing = PanelTools.Find(Root, "UI_Effect_FoundTreasure");
            baoZangGray = PanelTools.FindChild<UISprite>(baoZang, "Sprite");
            baoZangEffct = PanelTools.Find(baoZang, "UI_Effect_LingQuBaoZang");
            UIEventListener.Get(mBg.gameObject).onClick = OnBgClick;
            UIEventListener.Get(baoZang).onClick = OnGetBaoZang;
            UIEventListener.Get(buyBtn).onClick = BuyDigTiems;
            UIEventListener.Get(ruleBtn).onClick = ruleBtnClick;
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
            baoZTween = baoZang.GetComponent<TweenPosition>();
            mAnEvent = fangdajing.GetComponent<animationFinish>();
            // The dig request goes out when the magnifier animation finishes, not on the tap
            // itself.
            mAnEvent.OnAnimationFinish += DigBaoZangHttp;
            UIEventListener.Get(PanelTools.Find(Root, "UiLabourTreasureTips/Container")).onClick = CloseRule;
            baoZangEffct.SetActive(false);
            SetVisible(false);

            // Each of the six letter animators reports its finish to OnWenZiAnimaPlay, which
            // restarts the next one, so they chain in a loop.
            for (int i = 0; i < 6; i++)
            {
                animas[i] = PanelTools.Find<Animator>(Root, "Dian1/LingQuWenZi/" + (i+1));
                animas[i].GetComponent<animationFinish>().OnAnimationFinish += OnWenZiAnimaPlay;
            }
        }
     
        private void ruleBtnClick(GameObject go)
        {
            rulePanel.SetActive(true);
        }
        private void CloseRule(GameObject go)
        {
            rulePanel.SetActive(false);
        }
        protected override void onShow()
        {
            // The magnifier is hidden before the refresh, because while it is active it blocks
            // taps, buying and closing.
            fangdajing.SetActive(false);
            base.onShow();
            UpdateUI();
        }

        private void OnBgClick(GameObject go)
        {
            // A dig is already pending while the magnifier is showing.
            if (fangdajing.activeSelf) return;
            if (int.Parse(digTimes.text) <= 0)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name601), ErrorID.Def);
                return;
            }
            // Multi-touch is ignored. With no touch present the mouse position is used instead.
            if (Input.touchCount > 1)
            {
                return;
            }
            // Input.GetTouch(0) throws when touchCount is 0, for example on a mouse click in the
            // editor, so it is only read when a touch is present.
            Vector3 pos = Input.touchCount == 1 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition;
            // Stores the tap relative to the screen size; for example, x 540 on a 1080-wide screen
            // gives 500. DigBaoZangHttp sends these values later.
            x = getPos(pos.x,true);
            y = getPos(pos.y,false);
            PlayEffect(pos);
        }

        private void PlayEffect(Vector3 pos)
        {
            fangdajing.transform.position = UpdateUICameraPos(pos);
            // Shifts the effect in local units away from the converted touch point, after its
            // world position has been set.
            fangdajing.transform.localPosition -= new Vector3(145, -130, 0);
            fangdajing.SetActive(true );
         
        }
       
        protected override void OnCloseBtnClick(GameObject go)
        {
            // Closing waits until the pending reply hides the magnifier.
            if (fangdajing.activeSelf ) return;
            base.OnCloseBtnClick(go);
        }

        /// <summary>
        /// There are four outcomes. Below 100, one of two tips shows, depending on whether the
        /// treasure was already taken. At 100 or more, a taken treasure shows a third tip and an
        /// untaken one is requested from the server.
        /// </summary>
        private void OnGetBaoZang(GameObject go)
        {
            if (UserData.me.player.Labour.Treasure.Progress < 100)
            {
                if (UserData.me.player.Labour.IsGetTreasure)
                {
                    PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name602), ErrorID.Def);
                }
                else
                {
                    PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name603), ErrorID.Def);
                }
                return;
            }
            else
            {
                if (UserData.me.player.Labour.IsGetTreasure)
                {
                    PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name604), ErrorID.Def);
                }
                else
                {
                    HttpMgr.me.SendMsg("labour/treasureget", GetTreasureCallBack);
                    
                }
            }
        }
    
        /// <summary>
        /// Converts a screen coordinate to the 0–1000 scale, truncating; 1079 on a 1080-wide screen
        /// gives 999.
        /// </summary>
        private int getPos(float z,bool iswidth)
        {
            float f = iswidth ? Screen.width : Screen.height;
            return (int)(z / f * 1000);
        }

        /// <summary>
        /// Falls back to the object named "Camera" when no UI camera is current, then maps the
        /// screen point into world space.
        /// </summary>
        Vector3 UpdateUICameraPos(Vector3 pos)
        {
            if (UICamera.currentCamera == null)
            {
                UICamera.currentCamera = GameObject.Find("Camera").GetComponent<Camera>();
            }
            return UICamera.currentCamera.ScreenToWorldPoint(pos);
        }

        void UpdateUI()
        {
            // Can go negative if the server counts more digs than free plus bought. OnBgClick
            // blocks 0 and below.
            int totalDigTimes = freeTimes + UserData.me.player.Labour.DailyDigBuyTimes - UserData.me.player.Labour.DailyDigTimes;
            digTimes.text = totalDigTimes.ToString();
            // Shows the purchases left out of 10; with 2 bought it reads "8/10".
            buyTimesLab.text = (10 - UserData.me.player.Labour.DailyDigBuyTimes) + "/10";
            // There is one claim per day: "1" while the treasure is untaken, "0" once it is taken.
            getTimes.text = UserData.me.player.Labour.IsGetTreasure ? "0" : "1";
            // At progress 0 the marker and its glow are hidden entirely.
            if (UserData.me.player.Labour.Treasure.Progress != 0)
            {
                baoZang.SetActive(true);
                UpdateRelPos();
                if (!UserData.me.player.Labour.IsGetTreasure)
                {
                    baoZTween.enabled = true;
                    // The tween range is taken from the position UpdateRelPos has just set, so the
                    // marker bobs around its current spot.
                    SetTween();
                    baoZTween.PlayForward();
                    
                }
                else
                {
                    baoZangEffct.SetActive(false);
                    baoZTween.enabled = false;
                }
                // The gray overlay shrinks as progress grows; progress 40 leaves fillAmount at
                // 0.6.
                float progress = (float)UserData.me.player.Labour.Treasure.Progress / 100;
                baoZangGray.fillAmount = 1f - progress;
            }
            else
            {
                baoZang.SetActive(false);
                baoZangEffct.SetActive(false);
            }
            
          

            jinDu.text = ShowProgress(UserData.me.player.Labour.Treasure.Progress);
            UpdateDigLog();
            // ShowProgress turns the glow on at 100 even when the treasure is taken, so it is
            // switched off again here once no claim is left.
            if (getTimes.text == "0")
                baoZangEffct.SetActive(false);
        }


        /// <summary>
        /// Dig-log coordinates are stored flat as x, y pairs, and each even index makes a marker
        /// from itself and the next value. Example: [500, 300, 120, 880] gives markers at (500,
        /// 300) and (120, 880) on the 0–1000 scale.
        /// </summary>
        void UpdateDigLog()
        {
            PanelTools.DestroyGameObject(digItemParent);
            for (int i = 0; i < DataManager.getLabourData().digVectors.Count; i++)
            {
                if (i % 2 == 0)
                {
                    GameObject go = PanelTools.AddChild(digItemParent, digItem);
                    float z = getVectorXorY(DataManager.getLabourData().digVectors[i],true);
                    float y = getVectorXorY(DataManager.getLabourData().digVectors[i + 1],false);
                    go.transform.position = UpdateUICameraPos(new Vector3(z, y, 0));
                    // Markers are placed from screen coordinates first and then clamped into the
                    // background.
                    CheckIsOutRange(go);
                    UIEventListener.Get(go).onClick = OnDigLogClick;
                }
            }
        }
      
        private void OnDigLogClick(GameObject go)
        {
            PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name610), ErrorID.Def);
        }

        /// <summary>
        /// Builds the progress text and also sets the letter and glow effects. The letters are
        /// hidden first, and restarted only at exactly 100 with the treasure untaken.
        /// </summary>
        string ShowProgress(uint progress)
        {
             wenZi.SetActive(false);
            string str = string.Empty;
            if (progress == 0)
            {
                str = str + Singleton<StringManager>.me.GetById(StringIndex.Name605);
            }
            else if (progress == 100)
            {
                str = str + Singleton<StringManager>.me.GetById(StringIndex.Name606);
               
                if (!UserData.me.player.Labour.IsGetTreasure)
                {
                      PlayWenZiAnima();
                }
                baoZangEffct.SetActive(true);


            }
            else
            {
                // The bracketed value is an NGUI color tag that colors the percentage after it.
                str = str + Singleton<StringManager>.me.GetById(StringIndex.Name607) + "[750000]" + UserData.me.player.Labour.Treasure.Progress + "%";
                baoZangEffct.SetActive(false);

            }
            return str;
        }

        /// <summary>
        /// All six animators are disabled first, so the only one running is the chain started from
        /// index 0.
        /// </summary>
        private void PlayWenZiAnima()
        {
            wenZi.SetActive(true);
            for (int i = 0; i < 6; i++)
            {
                animas[i].enabled = false;
            }
            index = 0;
            OnWenZiAnimaPlay();
        }

        void SetTween()
        {
            // The bobbing range runs from 5 units above to 5 units below the current local
            // position.
            baoZTween.from = baoZang.transform.localPosition + move;
            baoZTween.to = baoZang.transform.localPosition - move;
        }

        void UpdateRelPos()
        {
            // The treasure position uses the same 0–1000 scale; PosX 500 on a 1080-wide screen
            // gives 540.
            float z = getVectorXorY(UserData.me.player.Labour.Treasure.PosX,true);
            float y = getVectorXorY(UserData.me.player.Labour.Treasure.PosY,false);
            baoZang.transform.position = UpdateUICameraPos(new Vector3(z, y, 0));
            CheckIsOutRange(baoZang);
        }

        float getVectorXorY(int value,bool isWidth)
        {
            if(isWidth)
            {
                return (float)value / 1000 * Screen.width;
            }
            else
            {
                return (float)value / 1000 * Screen.height;
            }
        }

        /// <summary>
        /// Clamps a marker's local position so its sprite stays inside the background widget. The
        /// allowed offset is half the size difference: a 1280-wide background and a 100-wide sprite
        /// keep x within 590 of the background's x.
        /// </summary>
        void CheckIsOutRange(GameObject _baozang)
        {
            Vector3 bzPos = _baozang.transform.localPosition;
            Vector3 bgPos = mBg.transform.localPosition;

            float x = (mBg.width - (float)_baozang.GetComponent<UISprite>().width) * 0.5f;
            float y = (mBg.height - (float)_baozang.GetComponent<UISprite>().height) * 0.5f;

            if (bzPos.x > x + bgPos.x)
            {
                bzPos = new Vector3(x + bgPos.x, bzPos.y, 0);
            }
            if (bzPos.x < -x + bgPos.x)
            {
                bzPos = new Vector3(-x + bgPos.x, bzPos.y, 0);
            }
            if (bzPos.y < -y + bgPos.y)
            {
                bzPos = new Vector3(bzPos.x, -y + bgPos.y, 0);
            }
            if (bzPos.y > y + bgPos.y)
            {
               
                bzPos = new Vector3(bzPos.x, y + bgPos.y, 0);
            }
            _baozang.transform.localPosition = bzPos;
        }

        public void DigBaoZangHttp()
        {
            // Sends the coordinates stored by the last tap; it is called from the magnifier's
            // finish event.
            HttpMgr.me.SendMsg("labour/treasuredig", CallBack, false, UrlParam.GenParams("x", x), UrlParam.GenParams("y", y));
        }

        /// <summary>
        /// Hides the magnifier, but only while the panel's root is active.
        /// </summary>
        public void SetFangdaJingFalse()
        {
            if (Root.activeSelf)
            {
                fangdajing.SetActive(false);
            }
            
        }

        private void BuyDigTiems(GameObject go)
        {
            if (fangdajing.activeSelf) return;
            // At most 10 purchases a day: the count left reaches 0 once all 10 are bought.
            if ((10 - UserData.me.player.Labour.DailyDigBuyTimes) == 0)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name609), ErrorID.Def);
                return;
            }
            SureBuy();
        }

        public void SureBuy()
        {
            HttpMgr.me.SendMsg("labour/treasurebuy", CallBack1);
        }

        /// <summary>
        /// Refreshes the screen, passes the reply to the reward panel, switches to that panel and
        /// clears the busy state.
        /// </summary>
        void GetTreasureCallBack(List<MsgData> allData)
        {
            UpdateUI();
            PanelManage.me.GetPanel<UiLabourTreasureCallReward>(PanelID.LabourTreasureCallReward).OnRollCardBack(allData);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourTreasureCallReward, null, true);
            fangdajing.SetActive(false);
        }

        void CallBack(List<MsgData> allData)
        {
            // The dig is logged locally as a new x, y pair, and UpdateUI then rebuilds the markers
            // from the log.
            DataManager.getLabourData().digVectors.Add(x);
            DataManager.getLabourData().digVectors.Add(y);
            DataManager.getLabourData().UpdateDigLog();
            UpdateUI();
            PanelManage.me.GetPanel<UiLabourTreasureCallReward>(PanelID.LabourTreasureCallReward).OnRollCardBack(allData);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourTreasureCallReward, null, true);
            fangdajing.SetActive(false);
        }

        /// <summary>
        /// A purchase reply only refreshes the counters and shows a tip; no reward panel opens.
        /// </summary>
        void CallBack1(List<MsgData> allData)
        {
            fangdajing.SetActive(false);
            UpdateUI();
            GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name887), 2);
        }

        /// <summary>
        /// Turning the animator off and on again restarts it. index then advances and wraps from 6
        /// back to 0, so the letters play in turn and loop.
        /// </summary>
        void OnWenZiAnimaPlay()
        {
            animas[index].enabled = false;
            animas[index].enabled = true;
            index++;
            if (index == 6)
            {
                index = 0;
            }
        }
    }

}
