/*
 * Shows the detail screen for one labour instance stage before a fight. UpdateUI takes the
 * selected checkpoint and has the labour data prepare its drops and boss ids. It then rebuilds the
 * drop, boss icon and assist grids, along with the name, description and remaining HP bar. Showing
 * the panel starts a 60 second countdown a tenth of a second later, and update ticks it down once
 * per second. The fight button only moves on to the instance grid panel while the count is above
 * zero, and closing the panel sends an abort request for the open chapter.
 */
using System.Collections.Generic;
using BattleClient;
using UnityEngine;
using Client.Data;
using Common;
using DataMgr;
using Net;


namespace UI
{
    /// <summary>
    /// 劳工任务副本描述界面
    /// </summary>
    public class UiLabourInsDesc : PanelBase
    {
        private UISlider bossHp;
        private UILabel chaperName;
        private UILabel chaperDes;
        private UILabel mZhuLi;

        private GameObject dropItemPref;//掉落预设
        private GameObject dropItemGrid;//掉落Item组
        private GameObject noZhuLi;//无助力时显示
        private GameObject assistGrid;//助力组
        private GameObject assistPref;//助力预设

        private UILabel labelTiming;//战斗倒计时，开始战斗按钮

        /// <summary>
        /// Seconds left on the countdown; 0 both before BeginTiming first runs and after it
        /// expires, and OnFightClick refuses the fight in either case.
        /// </summary>
        private int timingIndex;
        /// <summary>
        /// Time gathered toward the next one second tick.
        /// </summary>
        private float timeCount = 0;
        private bool canBeginTiming = false;
        private const PanelID id = PanelID.LabourInsDesc;

        private GameObject enemyItem;

        private GameObject bossScroll;

        private UITexture m_tex;
        public UiLabourInsDesc()
        {

        }

        public override string GetResPath()
        {
            return "UiLabourInstanceDesc.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }
        protected override void Initimp(List<GameObject> prefabs)
        {
            noZhuLi = PanelTools.Find(Root, "WanJiaWenZi");
            m_tex = PanelTools.Find<UITexture>(Root, "BgPic");
            ResourceManager.me.SetTexture(m_tex, "UiTexUseCode/Mission/BgMission", "BgMission");

            bossScroll = PanelTools.Find(Root, "BossIcon/ScrollView/Grid");
            // The prefab list is read by index: 1 is the drop item, 2 the assist row, 3 the boss
            // icon.
            assistPref = prefabs[2];
            assistGrid = PanelTools.Find(Root, "ZhuLiWanJia/ScrollView/Grid");

            dropItemGrid = PanelTools.Find(Root, "DiaoLuo/ScrollView/Grid");
            dropItemPref = prefabs[1];

            enemyItem = prefabs[3];

            chaperName = PanelTools.Find<UILabel>(Root, "FuBenMingCheng");
            chaperDes = PanelTools.Find<UILabel>(Root, "FuBenMiaoShu");
            mZhuLi = PanelTools.Find<UILabel>(Root, "GongJiJiaCheng");

            bossHp = PanelTools.Find<UISlider>(Root, "ShengYuXueLiang");

            labelTiming = PanelTools.Find<UILabel>(Root, "ZhanDouButton/JiShi");

            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");

            PanelTools.Find<UIButton>(Root, "ZhuLiButton").onClick.Add(new EventDelegate(OnZhuLiClick));
            UIEventListener.Get(PanelTools.Find(Root, "ZhanDouButton")).onClick = OnFightClick;

            SetVisible(false);
        }

        //显示界面
        protected override void onShow()
        {
            base.onShow();
            // The countdown restarts from 60 every time the panel is shown.
            Game.Ins.InvokeFun(BeginTiming, 0.1f);
            // Each scroll area's panel is the parent of its grid, so the depth is set on the
            // parent.
            GameUIManager.me.SetUIPanelDepth(assistGrid.transform.parent.gameObject);
            GameUIManager.me.SetUIPanelDepth(bossScroll.transform.parent.gameObject);
            GameUIManager.me.SetUIPanelDepth(dropItemGrid.transform.parent.gameObject);
        }


        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
            // The chapter key is the open chapter id minus 300, the same offset the chapter list
            // uses.
            HttpMgr.me.SendMsg("labour/iabort", null, false, UrlParam.GenParams("cid", DataManager.getLabourData().mOpenId - 300));
        }

        //------------------------------------
        //倒计时60秒

        private void BeginTiming()
        {
            canBeginTiming = true;
            timingIndex = 60;
            timeCount = 0;
            labelTiming.text = timingIndex.ToString();
        }


        public override void update()
        {
            base.update();

            if (!canBeginTiming)
            {
                return;
            }

            // Time over one second is dropped when timeCount resets, e.g. frames of 0.4 s tick at
            // 1.2 s, so the countdown runs a little slower than real time.
            timeCount += Time.deltaTime;
            if (timeCount >= 1f)
            {
                timeCount = 0;
                timingIndex--;

                labelTiming.text = timingIndex.ToString();
                // Ticking stops at 0, so the label stays at 0 and timingIndex never goes negative.
                if (timingIndex == 0)
                {
                    canBeginTiming = false;
                }
            }
        }

        /// <summary>
        /// 助力按钮
        /// </summary>
        private void OnZhuLiClick()
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourInsSupport, null);
        }


        //---------------------------------------------更新Boss显示
        /// <summary>
        /// 1数据传递
        /// </summary>
        /// <param name="item"></param>
        public void UpdateUI(CheckPointItem item)
        {
            // The stage row drives everything below; GetDropItem is called before AddBossDropItem,
            // which reads DropItems from the same labour data.
            InstanceData itemDataBoss = Singleton<Table<InstanceData>>.me.GetById(item.id);

            //更新掉落物品的数据
            DataManager.getLabourData().GetDropItem(itemDataBoss);

            //显示BossIcon
            AddBossDropItem();


            chaperName.text = itemDataBoss.Name;
            chaperDes.text = itemDataBoss.Desc;

            // The bar is the complement of the checkpoint's own progress value, e.g. 0.3 there
            // gives 0.7 here.
            bossHp.value = 1 - item.progress.value;


            //更新ID对应怪物列表--设置BossID
            MonsterGroupData monsterData = Singleton<Table<MonsterGroupData>>.me.GetById(itemDataBoss.Step1);

            // Called before UpdateBossList, which reads bossIds from the labour data rather than
            // from monsterData.
            DataManager.getLabourData().GetEnemyId(monsterData);

            UpdateBossList(monsterData);

            //更新助力显示
            UpdateZhuLiList();
        }


        /// <summary>
        /// 更新BossIcon
        /// </summary>
        /// <param name="_monsterData"></param>
        private void UpdateBossList(MonsterGroupData _monsterData)
        {
            // Old icons are removed first, so repeated UpdateUI calls do not stack rows.
            PanelTools.DestroyGameObject(bossScroll);

            for (int i = 0; i < DataManager.getLabourData().bossIds.Count; i++)
            {
                GridItem eI = PanelTools.AddChild(bossScroll, enemyItem).GetComponent<GridItem>();
                eI.transform.localScale = Vector3.one * 0.7f; ;
                // Icons run left to right 90 units apart from x = -308, e.g. the third sits at
                // -128.
                eI.transform.localPosition = new Vector3(-308 + i * 90, -49.6f, 0);
                CardTableData cardD = Singleton<Table<CardTableData>>.me.GetById(DataManager.getLabourData().bossIds[i]);

                Client.Data.Card card = new Client.Data.Card();
                card.data = cardD;
                card.card = new Net.Data.Card();

                // Every icon takes quality, star and level from the monster group, not from the
                // card table.
                card.card.Quality = _monsterData.Quality;
                card.card.Star = _monsterData.Star;
                card.card.Level = _monsterData.Level;


                //BOSS
                bool wasBoss = cardD.IsBoss;
                // Boss1 is 1-based: Boss1 2 marks the icon at i = 1, and a Boss1 of 0 marks none.
                if (_monsterData.Boss1 - 1 == i)
                {
                    // The flag is set on the shared table row and restored once the icon is drawn.
                    cardD.IsBoss = true;
                }

                eI.UpdateEnemyDis(card);
                cardD.IsBoss = wasBoss;
            }
        }

        //---------------------------------------------更新助力显示

        public void UpdateZhuLiList()
        {
            // Assist rows are rebuilt from scratch on each call.
            PanelTools.DestroyGameObject(assistGrid);

            //更新数据
            mZhuLi.text = Singleton<StringManager>.me.GetById((int)StringIndex.Name847) + DataManager.getLabourData().mInsChapterData.InstanceData.Assist + "%";

            int index = 0;

            // The no-assist text shows only when AssistList is empty.
            noZhuLi.SetActive(DataManager.getLabourData().mInsChapterData.InstanceData.AssistList.Count == 0 ? true : false);
            foreach (var pair in DataManager.getLabourData().mInsChapterData.InstanceData.AssistList)
            {
                GameObject go = PanelTools.AddChild(assistGrid, assistPref);
                // Rows stack downward 35 units apart from y = -20.
                go.transform.localPosition = new Vector3(-115.3f, -20 - index * 35, 0);
                // An assist key with no matching labour member leaves the row's name as the
                // prefab's text.
                if (UserData.me.player.Labour.Members.ContainsKey(pair.Key))
                {
                    PanelTools.Find<UILabel>(go, "Name").text = UserData.me.player.Labour.Members[pair.Key].Nick;
                }

                PanelTools.Find<UILabel>(go, "ShuLiang").text = pair.Value.ToString();
                index++;
            }
        }

        /// <summary>
        /// 显示布局Icon
        /// </summary>
        private void AddBossDropItem()
        {
            ClearItem();
            int index = 0;
            foreach (var item in DataManager.getLabourData().DropItems.Values)
            {
                GameObject go = PanelTools.AddChild(dropItemGrid, dropItemPref);

                // Drops run left to right 90 units apart from x = -312.
                go.transform.localPosition = new Vector3(-312 + index * 90, -40, 0);

                BagItem bag = go.GetComponent<BagItem>();

                bag.InitShow(item, false);
                // Pressing shows the item tip and releasing hides it, through OnItemPress.
                UIEventListener.Get(go).onPress = OnItemPress;
                index++;
            }
        }

        private void OnItemPress(GameObject go, bool b)
        {
            UiItemTips uip = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            var item = go.GetComponent<BagItem>().ItemData;
            if (b)
            {
                // b is true on press; the tip shows how many of the item the player owns, or 0
                // when it is absent from the bag.
                var itemNum = UserData.me.player.Bag.Item.ContainsKey(item.item.Id) ? UserData.me.player.Bag.Item[item.item.Id] : 0;
                uip.Display(itemNum, item.item, go, 0, 40, false); //显示布局 false不显示“专属限定”标签
            }
            else
            {
                uip.Hide();
            }
        }
        /// <summary>
        /// 清除Item
        /// </summary>
        private void ClearItem()
        {
            PanelTools.DestroyGameObject(dropItemGrid);
        }

        //开始战斗按钮回调
        private void OnFightClick(GameObject go)
        {
            // Covers both the first tenth of a second after showing, before BeginTiming runs, and
            // an expired countdown.
            if (timingIndex <= 0)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById((int)StringIndex.Name1462), TipsLevel.TipsLevel_WARN);
                return;
            }

            // Marks the shared grid data as a labour instance before the grid panel is opened.
            DataManager.getGridData().m_gridType = Client.Data.GridType.LabourIns;


            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GridLabourInstance, null);


        }

    }
}
