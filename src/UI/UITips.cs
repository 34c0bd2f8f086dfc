/*
 * Builds a small tooltip panel placed where the mouse was last pressed. It lists the server time,
 * vigour purchases against the VIP cap, and vigour recovery times. onShow reads the cap into
 * mCount and then calls UpdateUI, which update also calls every frame, so the labels are destroyed
 * and rebuilt on each call. The line texts pass through the shared UiTipsData.me.mStrList, which
 * UpdateUI clears and refills each time before turning it into labels.
 */
using Client.Data;
using DataMgr;
using UnityEngine;
using System.Collections.Generic;

namespace UI
{
    public class UITips : PanelBase
    {
        /// <summary>
        /// Labels created by the last UpdateUI call; the next call destroys them before creating
        /// new ones.
        /// </summary>
        private List<GameObject> mGameObjectList;
        private GameObject mLabelParent;
        private UISprite mSpBg;
        /// <summary>
        /// Purchase cap for the player's VIP level, set in onShow and printed after the current buy
        /// count.
        /// </summary>
        private int mCount;

        const PanelID id = PanelID.TipsPanel;

        public UITips()
        {
        }

        public override string GetResPath()
        {
            return "UiGodAnimalMain.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.TipsPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            mGameObjectList = new List<GameObject>();
            mLabelParent = this.Root.FindChild("TextGroup");
            mSpBg = this.Root.Find<UISprite>("Bg");
            this.SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // Must be set before UpdateUI runs, because it is the denominator of the purchase
            // line.
            mCount = DataManager.getVipData().GetByLevel(UserData.me.player.Vip).Vigour;
            UpdateUI();
            this.Root.transform.position = GameData.Ins.MousePressPos;
        }

        public override void update()
        {
            base.update();
            UpdateUI();
        }

        private void UpdateUI()
        {
            for (int i = 0; i < mGameObjectList.Count; i++)
            {
                GameObject.Destroy(mGameObjectList[i]);
            }
            mGameObjectList.Clear();

            UiTipsData.me.mStrList.Clear();

            System.DateTime d = Utils.GetTime(ServerTime.me.serverTime.ToString());
            string title1 = StringManager.me.GetById(StringIndex.Name340) + string.Format("{0:HH:mm:ss}", d);
            string title2 = StringManager.me.GetById(StringIndex.Name341) + UserData.me.player.Vigour.BuyTimes + "/" + mCount;

            UiTipsData.me.mStrList.Add(title1);
            UiTipsData.me.mStrList.Add(title2);

            int dValue = UserData.me.player.Vigour.MaxValue - UserData.me.player.Vigour.Value;
            if (dValue > 0)
            {
                // Worked example: 100 elapsed since LastReTime gives 360 - 100 = 260 until the
                // next point; with dValue 3 the fill line shows (3 - 1) * 360 + 260 = 980.
                long interval = 360 - (ServerTime.me.serverTime - UserData.me.player.Vigour.LastReTime);

                string next = StringManager.me.GetById(StringIndex.Name342) + Utils.GetTimeDiffFormatString(interval);
                string fill = StringManager.me.GetById(StringIndex.Name343) + Utils.GetTimeDiffFormatString((dValue - 1) * 360 + interval);
                string val = StringManager.me.GetById(StringIndex.Name344);

                UiTipsData.me.mStrList.Add(next);
                UiTipsData.me.mStrList.Add(fill);
                UiTipsData.me.mStrList.Add(val);
            }
            else
            {
                UiTipsData.me.mStrList.Add(StringManager.me.GetById(StringIndex.Name345));
            }

            int longth = 0;
            int width = 0;
            for (int i = 0; i < UiTipsData.me.mStrList.Count; i++)
            {
                UILabel lab = NGUITools.AddChild<UILabel>(mLabelParent);
                mGameObjectList.Add(lab.gameObject);
                lab.trueTypeFont = Game.Ins.mFont;

                lab.fontSize = 20;
                lab.overflowMethod = UILabel.Overflow.ResizeFreely;
                lab.height = 40;
                lab.depth = 1;
                lab.pivot = UIWidget.Pivot.TopLeft;
                lab.alignment = NGUIText.Alignment.Justified;

                lab.transform.localPosition = new Vector3(0, -30 * i, 0);
                lab.text = UiTipsData.me.mStrList[i];

                // Ends as 40 times the last index, so five lines give 160 and a background height
                // of 170.
                longth = 40 * i;

                // The widest label, measured after ResizeFreely sizing, sets the background width
                // plus 20.
                if (width < lab.width)
                {
                    width = lab.width;
                }
            }

            mSpBg.width = width + 20;
            mSpBg.height = longth + 10;
            // Shifts the top-left-pivoted labels left by half the widest width so they sit centred
            // on the panel; integer division drops an odd unit.
            mLabelParent.transform.localPosition = new Vector3(-width / 2, -12, 0);
        }
    }
}
