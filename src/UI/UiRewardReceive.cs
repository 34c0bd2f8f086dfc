/*
 * Sets up a reward pop-up whose scroll view is kept within its bounds every frame. It can add
 * reward entries from a template with a count label and a type-specific icon, and set a prefixed
 * title. At init it grows the background height according to a reward count.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class UiRewardReceive : PanelBase
    {
        private const PanelID id = PanelID.RewardReceivePanel;
        private GameObject rewardParent;
        public GameObject rewardItem;
        public UIGrid grid;
        private UIScrollView scrollView;
        public UISprite sp;
        public UIRect sp2;

        public override string GetResPath()
        {
            return "UiRewardReceive.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.RewardReceivePanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {

            rewardParent = PanelTools.FindChild(Root, "RewardGrid");
            rewardItem = PanelTools.FindChild(Root, "Reward");
            // The grid, scroll view and both sprite references all come from the same path, so sp
            // and sp2 refer to one widget there.
            grid = PanelTools.Find<UIGrid>(Root, "ScrollView_zhangjieSelect/Scroll View2");
            scrollView = PanelTools.Find<UIScrollView>(Root, "ScrollView_zhangjieSelect/Scroll View2");

            sp = PanelTools.Find<UISprite>(Root, "ScrollView_zhangjieSelect/Scroll View2");
            sp2 = PanelTools.Find<UISprite>(Root, "ScrollView_zhangjieSelect/Scroll View2");

            //动态设置背景
            dymadicBg(4);
        }

        public override void update()
        {
            base.update();
            // Running every frame pulls the content back inside the scroll view's bounds.
            scrollView.RestrictWithinBounds(true);

        }

        void setTitle(string title)
        {

            UILabel Title = PanelTools.FindChild<UILabel>(Root, "Title");
            Title.text = Singleton<StringManager>.me.GetById(StringIndex.Name339) + title;

        }
        void SetReward(rewardType rIcon, int num)
        {

            // Each reward is a copy of the "Reward" template placed under RewardGrid and made
            // active.
            GameObject newReward = PanelTools.AddChild(rewardParent, rewardItem);
            newReward.SetActive(true);
            UISprite ICON = newReward.GetComponentInChildren<UISprite>();
            UILabel NUM = newReward.GetComponentInChildren<UILabel>();
            // For example, num 5 gives "X 5".
            NUM.text = "X " + num.ToString();
            switch (rIcon)
            {

                case rewardType.Gold:
                    ICON.spriteName = "IC0001_UITASK_ME";
                    break;
                case rewardType.zhongyuan:
                    ICON.spriteName = "IC0002_UITASK_ME";
                    break;
                case rewardType.Exp:
                    ICON.spriteName = "ICEXP";
                    break;
                case rewardType.Hecheng:
                    ICON.spriteName = "IC0006_UITASK_ME";

                    break;
                case rewardType.Zhaomu:
                    ICON.spriteName = "IC0007_UITASK_ME";

                    break;
                // Any other reward type keeps the icon that the template already had.
                default:
                    break;

            }

            // Requests a grid relayout so the new entry takes its place.
            grid.repositionNow = true;

        }

        void dymadicBg(int RewardNum)
        {
            // The height grows by 79 per reward beyond two: the init call with 4 adds 79 * 2 =
            // 158, and 2 rewards leave it unchanged.
            sp.height = sp.height + 79 * (RewardNum - 2);
        
       

            UnityEngine.Debug.Log(sp2.bottomAnchor.absolute);
        }

    }


}
