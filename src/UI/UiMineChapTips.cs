/*
 * Shows the mine cave level tips: Initimp finds the widgets, builds two reward rows and starts
 * hidden. Each onShow reads the current and next level data and the current experience from the
 * mine data, then fills both rows and the experience label. Tapping the background hides the panel
 * again.
 */
using Client.Data;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 家园 矿洞 升级界面里面 的提示
    /// </summary>
    public class UiMineChapTips : PanelBase
    {
        const PanelID id = PanelID.MineChapTipPanel;

        private UILabel expLabel;

        private MineChapItem addNow;
        private MineChapItem addNext;

        GameObject allParent;
        GameObject m_blackBg;
        public UiMineChapTips()
        {

        }

        public override string GetResPath()
        {
            return "UiMine/UiMineChapTips.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.MineChapTipPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            allParent = PanelTools.Find(Root, "Parent");

            expLabel = PanelTools.Find<UILabel>(allParent, "Exp/Num/New");

            addNow = new MineChapItem(PanelTools.Find(allParent, "LvAdd"));
            addNext = new MineChapItem(PanelTools.Find(allParent, "NextAdd"));
            // Inherited flag set during setup; its effect is defined in the base panel.
            mIsCanEase = true;

            m_blackBg = PanelTools.Find(allParent, "Bg");
            UIEventListener.Get(m_blackBg).onClick = CloseHandle;

            // The panel starts hidden and is filled only when it is shown.
            SetVisible(false);
        }

        void CloseHandle(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // The panel refreshes on every show, so values changed while it was hidden appear
            // without extra calls.
            UpdateShow();
        }

        void UpdateShow()
        {
            UiMineData mineData = DataMgr.DataManager.getMineData();

            // The current level is read without a null check, while the next level may be null and
            // is handled below.
            MineCaveLevelData nowData = mineData.GetLevelData(false);
            MineCaveLevelData nextData = mineData.GetLevelData(true);

            int idFirst = 1;
            int idSecond = 20;

            addNow.SetInfo(idFirst, nowData.CoinNum, idSecond, nowData.CaveMoneyNum);

            string str = string.Empty;

            // With no next level, the next row is hidden and its values are left as they were.
            addNext.SetActive(nextData!=null);

            int exp = mineData.GetExp();

            if (nextData == null)
            {
                // At the last level a fixed string replaces the progress text.
                str = Singleton<StringManager>.me.GetById(StringIndex.Name664);
            }
            else
            {
                // The progress text shows the current experience and the experience the next level
                // requires.
                str = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1523) 
                    , exp, nextData.CaveExp);

                addNext.SetInfo(idFirst, nextData.CoinNum, idSecond, nextData.CaveMoneyNum);
            }

            expLabel.text = str;
        }
    }

    /// <summary>
    /// 单项
    /// </summary>
    class MineChapItem
    {
        UISprite iconFirst;
        UILabel numFirst;
        UISprite iconSecond;
        UILabel numSecond;

        GameObject Root;
        /// <summary>
        /// The row expects a Coin and a GemCoin child, each with a Sprite and a Label.
        /// </summary>
        public MineChapItem(GameObject go)
        {
            Root = go;

            iconFirst = PanelTools.Find<UISprite>(go, "Coin/Sprite");
            numFirst = PanelTools.Find<UILabel>(go, "Coin/Label");

            iconSecond = PanelTools.Find<UISprite>(go, "GemCoin/Sprite");
            numSecond = PanelTools.Find<UILabel>(go, "GemCoin/Label");
        }

        /// <summary>
        /// Both slots go through the same setter in order, first the coin slot and then the second
        /// slot.
        /// </summary>
        public void SetInfo(int idFirst, int countFirst, int idSecond, int countSecond)
        {
            SetItem(idFirst, countFirst, iconFirst, numFirst);
            SetItem(idSecond, countSecond, iconSecond, numSecond);
        }

        private void SetItem(int id, int count, UISprite sprite, UILabel label)
        {
            // The count is cast to float before dividing by 100, so a count of 250 shows as 2.5
            // rather than 2.
            label.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1521), (float)count / 100f);
        }

        public void SetActive(bool isActive)
        {
            Root.SetActive(isActive);
        }
    }
}
