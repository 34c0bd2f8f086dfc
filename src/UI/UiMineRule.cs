/*
 * Fills the mine rule popup with one row per mine id listed in config (name, coin output and cave
 * money) and three fixed bonus rows read from further config arrays. Rows are pooled in two lists,
 * one per row type. Each show hides every row, refills both lists from index 0 upward, then
 * scrolls to the top and sets the view depth.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;

namespace UI
{
    public class UiMineRule : PanelBase
    {
        private UIScrollView view;
        private GameObject outputParent;
        private GameObject additionParent;

        private List<MineRuleItem> outputList;
        private List<MineRuleItem> additionList;


        /// <summary>
        /// Rows in both sections are spaced 45 units apart going down.
        /// </summary>
        const int ITEM_INTERVAL_OUTPUT = 45;
        const int ITEM_INTERVAL_ADDITION = 45;

        private GameObject itemPrefab;

        private const PanelID id = PanelID.MineRulePanel;

        public override string GetResPath()
        {
            return "UiMine/UiMineReward.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.MineRulePanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            itemPrefab = prefabs[1];

            view = PanelTools.Find<UIScrollView>(Root, "ScrollViewBody/ScrollView");
            outputParent = PanelTools.Find(view.gameObject, "OutputParent");
            additionParent = PanelTools.Find(view.gameObject, "AdditionParent");

            outputList = new List<MineRuleItem>();
            additionList = new List<MineRuleItem>();

            m_clostBtn = PanelTools.Find(Root, "ButtonClose");

            SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();

            // Rows are filled before the view is reset, so the scroll bounds include them.
            UpdateShow();
            view.ResetPosition();
            GameUIManager.me.SetUIPanelDepth(view.gameObject);
        }

        public void UpdateShow()
        {
            // Hiding first means a shorter config than last time leaves the extra rows hidden
            // instead of stale.
            HideAllItem();
            UpdateOutput();
            UpdateAddition();
        }

        private void HideAllItem()
        {
            //设置出矿产量
            for (int i = 0; i < outputList.Count; i++)
            {
                MineRuleItem cur = outputList[i];
                cur.SetActive(false);
            }

            //设置加成
            for (int i = 0; i < additionList.Count; i++)
            {
                MineRuleItem cur = additionList[i];
                cur.SetActive(false);
            }
        }

        /// <summary>
        /// type must be Output or Addition; otherwise list stays null.
        /// </summary>
        private MineRuleItem GetItem(MineRuleItemType type, int index)
        {
            List<MineRuleItem> list = null;

            switch (type)
            {
                case MineRuleItemType.Output:
                    list = outputList;
                    break;
                case MineRuleItemType.Addition:
                    list = additionList;
                    break;
            }

            // Creates at most one row per call, so indices must be requested in ascending order
            // from 0, as both fill loops do.
            if (list.Count <= index)
            {
                GameObject parent = null;
                int interval = 110;
                switch (type)
                {
                    case MineRuleItemType.Output:
                        parent = outputParent;
                        interval = ITEM_INTERVAL_OUTPUT;
                        break;
                    case MineRuleItemType.Addition:
                        parent = additionParent;
                        interval = ITEM_INTERVAL_ADDITION;
                        break;
                }
                GameObject item = PanelTools.AddChild(parent, itemPrefab);
                // y = -45 * index: row 0 at 0 and row 2 at -90. The initial 110 is always
                // overwritten for the two handled types.
                item.transform.localPosition = Vector3.down * interval * index;

                MineRuleItem newitem = new MineRuleItem(item);
                list.Add(newitem);
            }
            list[index].SetActive(true);
            return list[index];
        }

        private void UpdateOutput()
        {
            int[] outputId = MetaConfigManager.me.GetItemArrayById<int>(MetaConfigIndex.Name250);

            for (int i = 0; i < outputId.Length; i++)
            {
                int mineId = outputId[i];

                MineConfigData tableData = Singleton<Table<MineConfigData>>.me.GetById(mineId);

                int index = i;
                MineRuleItem newitem = GetItem(MineRuleItemType.Output, index);

                // Each output row shows its position and the mine's name from the mine table.
                newitem.SetDesc(i, tableData.MineName);

                newitem.SetItem(tableData.CoinOutput, tableData.CaveMoney);
            }
        }

        private void UpdateAddition()
        {
            int[] peopleNum = MetaConfigManager.me.GetItemArrayById<int>(MetaConfigIndex.Name251);
            int[] legenNum = MetaConfigManager.me.GetItemArrayById<int>(MetaConfigIndex.Name252);

            int[] juewelNum = MetaConfigManager.me.GetItemArrayById<int>(MetaConfigIndex.Name253);

            StringIndex peopleNumIndex = StringIndex.Name138;
            StringIndex legenNumIndex = StringIndex.Name139;
            StringIndex juewelNumIndex = StringIndex.Name140;
            // The three bonus rows always use addition indices 0, 1 and 2.
            SetAddition(peopleNum, peopleNumIndex, 0);
            SetAddition(legenNum, legenNumIndex, 1);
            SetAddition(juewelNum, juewelNumIndex, 2);
        }

        private void SetAddition(int[] nums, StringIndex peopleNumIndex, int index)
        {
            // peopleNumIndex selects the text for whichever bonus is passed in, not just the
            // people count.
            var additionItem = GetItem(MineRuleItemType.Addition, index);
            string numStr = StringManager.me.GetById(peopleNumIndex);
            string descFirst = string.Format(StringManager.me.GetById(StringIndex.Name1530), numStr);

            additionItem.SetDesc(index, descFirst);

            // Reads nums[0] and nums[1], so each bonus config array needs at least two entries.
            additionItem.SetItem(nums[0], nums[1]);
        }
    }

    class MineRuleItem
    {
        private UILabel noIndex;
        private UILabel name;

        private MineRoleItemIcon iconBefore;
        private MineRoleItemIcon iconAfter;

        private GameObject Root;

        /// <summary>
        /// The "Gold" and "MineCurr" children each get an icon wrapper.
        /// </summary>
        public MineRuleItem(GameObject go)
        {
            Root = go;

            noIndex = PanelTools.Find<UILabel>(Root, "Num");
            name = PanelTools.Find<UILabel>(Root, "Name");

            iconBefore = new MineRoleItemIcon(PanelTools.Find(Root, "Gold"));
            iconAfter = new MineRoleItemIcon(PanelTools.Find(Root, "MineCurr"));
        }

        public void SetDesc(int number, string desc)
        {
            // number is 0-based, so row 0 shows 1 after the Name620 prefix.
            noIndex.text = StringManager.me.GetById(StringIndex.Name620) + (number + 1);
            name.text = desc;
        }

        public void SetItem(int coinNum, int caveNum)
        {
            // The fixed ids 1 and 20 are passed to MineRoleItemIcon.SetItem, which lowers each by
            // one before the lookup.
            iconBefore.SetItem(1, coinNum);
            iconAfter.SetItem(20, caveNum);
        }

        public void SetActive(bool isActive)
        {
            Root.SetActive(isActive);
        }
    }

    class MineRoleItemIcon
    {
        private UISprite icon;
        private UISprite bg;
        private UISprite frame;
        private UILabel num;

        private GameObject Root;

        public MineRoleItemIcon(GameObject go)
        {
            Root = go;
            icon = PanelTools.Find<UISprite>(Root, "Icon");
            bg = PanelTools.Find<UISprite>(Root, "Di");
            frame = PanelTools.Find<UISprite>(Root, "Kuang");

            num = PanelTools.Find<UILabel>(Root, "Num");
        }

        public void SetItem(int itemId, int count)
        {
            // The id is decremented before the lookup, so 1 is looked up as 0 and 20 as 19.
            itemId--;

            var item = Utils.GetItem(itemId, 1);

            icon.spriteName = item.item.Icon;
            bg.spriteName = CardUtils.GetQulityToDiName(item.item.Quality);
            frame.spriteName = CardUtils.getQualityBoxName(item.item.Quality);
            num.text = count.ToString();
        }
    }
}
