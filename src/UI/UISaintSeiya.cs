/*
 * Activity panel with a task list and two rows of ring items. Initimp builds the ring rows once,
 * three and five items from fixed id arrays under two sub-panels. Each show raises the depth and
 * rebuilds the task list for the activity currently selected in the activity data. Unclaimed tasks
 * come first, then claimed ones, each 100 units below the previous row. Two fixed entries for ids
 * 1057 and 1059 follow, each flagged by whether the player's card list holds that id. Task rows
 * are destroyed and recreated on every show.
 */
using System.Collections.Generic;
using Client.Data;
using Net.Data;
using UnityEngine;

namespace UI
{
    public class UISaintSeiya : PanelBase
    {
        private const PanelID id = PanelID.ActivitySaintSeiya;

        public SaintSeiyaItemData saintSeiyaItemData;

        public override PanelID GetPanelID()
        {
            return PanelID.ActivitySaintSeiya;
        }

        public override string GetResPath()
        {
            return "UiSaintSeiya.prefab";
        }

        private GameObject grid;
        private UILabel timeLabel;
        private UIScrollView scrollView;
        public GameObject saintSeiyaItem;
        private List<GameObject> ItemArr;

        //星矢
        private GameObject threeScroll;
        private GameObject threePanel;
        private UILabel threeAtkLabel;
        private UILabel threeDefenseLabel;
        private UILabel threeMagicDefenseLabel;

        //紫龙
        private GameObject fiveScroll;
        private GameObject fivePanel;
        private UILabel fiveAtkLabel;
        private UILabel fiveDefenseLabel;
        private UILabel fiveMagicDefenseLabel;

        public GameObject ringItem;
        /// <summary>
        /// Each ring iteration overwrites this field, so afterwards it holds the last ring item
        /// initialised.
        /// </summary>
        public SaintSeiyaRingItem saintSeiyaRing;

        protected override void Initimp(List<GameObject> prefabs)
        {
            ItemArr = new List<GameObject>();

            // The prefab list must hold at least three entries: index 1 is the task row template
            // and index 2 is the ring item.
            saintSeiyaItem = prefabs[1];
            ringItem = prefabs[2];

            timeLabel = PanelTools.FindChild<UILabel>(Root, "timeLabel");
            scrollView = PanelTools.Find<UIScrollView>(Root, "Scroll/ScrollView");
            grid = PanelTools.FindChild(scrollView.gameObject, "Grid");
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/Button_Back");

            threePanel = PanelTools.Find(Root, "threePanel");
            fivePanel = PanelTools.Find(Root, "fivePanel");

            threeScroll = PanelTools.Find(threePanel, "scroll");
            fiveScroll = PanelTools.Find(fivePanel, "scroll");

            threeAtkLabel = PanelTools.Find<UILabel>(threePanel, "attackLabel/attack");
            threeDefenseLabel = PanelTools.Find<UILabel>(threePanel, "defenseLabel/defense");
            threeMagicDefenseLabel = PanelTools.Find<UILabel>(threePanel, "magicDefenseLabel/magicDefense");

            fiveAtkLabel = PanelTools.Find<UILabel>(fivePanel, "attackLabel/attack");
            fiveDefenseLabel = PanelTools.Find<UILabel>(fivePanel, "defenseLabel/defense");
            fiveMagicDefenseLabel = PanelTools.Find<UILabel>(fivePanel, "magicDefenseLabel/magicDefense");
            // The ring rows are built only here, not in onShow, so running this again would add a
            // duplicate set.
            updateStaicRing();
        }

        protected override void onShow()
        {
            base.onShow();
            // The depth counter is incremented before the scroll view's depth is adjusted.
            mDepthCount++;
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(scrollView.gameObject);
            updateSaintSeiyaList();
        }

        void updateStaicRing()
        {
            int[] threeShunId = {1059, 1060, 1045};
            int[] fiveShunId = {1059, 1058, 1057, 1060, 1045};
            // The loop bounds of 3 and 5 match the array lengths. Rings sit 80 units apart, so the
            // three span x = 0 to 160 and the five span 0 to 320.
            for (int i = 0; i < 3; i++)
            {
                GameObject recommandItem = PanelTools.AddChild(threeScroll, ringItem);
                recommandItem.transform.localPosition = new Vector3(i*80, 0, 0);
                saintSeiyaRing = recommandItem.GetComponent<SaintSeiyaRingItem>();
                saintSeiyaRing.init(threeShunId[i],true);
            }
            for (int i = 0; i < 5; i++)
            {
                GameObject recommandItem = PanelTools.AddChild(fiveScroll, ringItem);
                recommandItem.transform.localPosition = new Vector3(i*80, 0, 0);
                saintSeiyaRing = recommandItem.GetComponent<SaintSeiyaRingItem>();
                saintSeiyaRing.init(fiveShunId[i],true);
            }
        }

        void updateSaintSeiyaList()
        {
            // Rows from the previous show are destroyed first, so the list is rebuilt from
            // scratch.
            ClearItems();
            // The selected id is resolved to its activity type, and that type's list is then
            // scanned for the entry with the same id.
            string selectId = DataMgr.DataManager.getAllActivityData().GetSelectID();
            AllActivityType aType = DataMgr.DataManager.getAllActivityData().GetAllActivityTypeById(selectId);
            List<ActivitySingleData> activityDataList = DataMgr.DataManager.getAllActivityData().GetDataByAllActvityType(aType);
            for (int i = 0; i < activityDataList.Count; i++)
            {
                if (selectId == activityDataList[i].Id)
                {
                    ShowLeftTime(activityDataList[i]);
                    ActivityRewardData[] taskList = activityDataList[i].Tasks;
                    // sum counts rows across both passes and the fixed entries. For example, 2
                    // unclaimed and 1 claimed task place rows at y = 0, -100 and -200, followed by
                    // the fixed entries at -300 and -400.
                    int sum = 0;
                    for (int j = 0; j < taskList.Length; j++)
                    {
                        if (!taskList[j].Claimed)
                        {
                            GameObject go = PanelTools.AddChild(grid, saintSeiyaItem);
                            go.transform.localPosition = new Vector3(0, -sum * 100, 0);
                            SaintSeiyaItemData dataItem = go.GetComponent<SaintSeiyaItemData>();
                            ActivityData data = DataMgr.DataManager.getAllActivityData().GetActivityTableData(selectId, taskList[j].Id);
                            dataItem.init(taskList[j], data);
                            ItemArr.Add(go);
                            sum++;
                        }
                    }
                    // The second pass repeats the first with the opposite Claimed test, which puts
                    // claimed tasks below all unclaimed ones.
                    for (int j = 0; j < taskList.Length; j++)
                    {
                        if (taskList[j].Claimed)
                        {
                            GameObject go = PanelTools.AddChild(grid, saintSeiyaItem);
                            go.transform.localPosition = new Vector3(0, -sum * 100, 0);
                            SaintSeiyaItemData dataItem = go.GetComponent<SaintSeiyaItemData>();
                            ActivityData data = DataMgr.DataManager.getAllActivityData().GetActivityTableData(selectId, taskList[j].Id);
                            dataItem.init(taskList[j], data);
                            ItemArr.Add(go);
                            sum++;
                        }
                    }
                    // The two fixed entries differ only in id and in which of the two flags is
                    // true.
                    createSaintSeiyaItem(sum, 1057, true, false);
                    createSaintSeiyaItem(sum + 1, 1059, false, true);
                }
            }
            // The scroll view is reset after rebuilding, so a shorter list is not left scrolled
            // past its end.
            scrollView.ResetPosition();
        }

        public void ShowLeftTime(ActivitySingleData _d)
        {
            // OpenTime must have the form "start~end", with both parts parseable by
            // Convert.ToDateTime in the current culture. The label shows month/day ranges such as
            // "3/1-3/7", and a value without '~' makes openTimes[1] throw.
            string[] openTimes = _d.OpenTime.Split('~');
            System.DateTime now = System.Convert.ToDateTime(openTimes[0]);
            timeLabel.text = now.Month + "/" + now.Day + "-" + System.Convert.ToDateTime(openTimes[1]).Month + "/" + System.Convert.ToDateTime(openTimes[1]).Day;
        }

        void createSaintSeiyaItem(int _index, int _id, bool isShun, bool isXingShi)
        {
            GameObject go = PanelTools.AddChild(grid, saintSeiyaItem);
            go.transform.localPosition = new Vector3(0, -_index * 100, 0);
            SaintSeiyaItemData dataItem = go.GetComponent<SaintSeiyaItemData>();
            dataItem.initStable(_id, GetCardIsExsit(_id),isShun,isXingShi);
            ItemArr.Add(go);
        }

        /// <summary>
        /// This is a linear scan over the card list that compares each card's data.Id.
        /// </summary>
        private bool GetCardIsExsit(int id)
        {
            for (int i = 0; i < Singleton<Client.Data.CardList>.me.cards.Count; i++)
            {
                if (id == Singleton<Client.Data.CardList>.me.cards[i].data.Id)
                {
                    return true;
                }
            }
            return false;
        }

        void ClearItems()
        {
            for (int i = 0; i < ItemArr.Count; i++)
            {
                GameObject go = ItemArr[i];
                Object.Destroy(go);
            }
            // Object.Destroy takes effect later in the frame, but the list is emptied at once so
            // new rows can be tracked.
            ItemArr.Clear();
        }
    }
}
