/*
 * Shows the world boss result panel using values read from DataManager.getWordBossData(): gold,
 * boss damage, the player's own rank entry, an optional target rank entry and a grid of dropped
 * reward items. Initimp caches the widgets and wires two buttons. onShow calls UpdateUI, which
 * calls reappear to build the reward icons. Pressing an icon shows an item tip and releasing it
 * hides the tip. The back button leads to the world boss main panel in the main scene and releases
 * this panel.
 */
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using DataMgr;

namespace UI {
    public class UiWorldBossFinish : PanelBase {
        const PanelID id = PanelID.WorldBossFinishPanel;

        private UILabel labelCoin;
        private UILabel labelBossDamage;
        private UILabel selfRank;
        private UILabel selfName;
        private UISprite selfIcon;

        private GameObject targetObj;
        private UILabel targetRank;
        private UILabel targetName;
        private UISprite targetIcon;

        private GameObject mItem;

        public override string GetResPath() {
            return "UiWorldBossWin.prefab";
        }

        public override PanelID GetPanelID() {
            return PanelID.WorldBossFinishPanel;
        }

        protected override void Initimp(List<GameObject> prefabs) {
            // prefabs[1] is the template cloned for every reward icon in reappear, so the prefab
            // list needs at least two entries.
            mItem = prefabs[1];
            labelCoin = PanelTools.Find<UILabel>(Root, "Gold/Label");
            labelBossDamage = PanelTools.Find<UILabel>(Root, "Damage/Label");
            selfRank = PanelTools.Find<UILabel>(Root, "Up/Rank");
            selfName = PanelTools.Find<UILabel>(Root, "Up/Name");
            selfIcon = PanelTools.Find<UISprite>(Root, "Up/TouXiang");

            targetObj = PanelTools.FindChild(Root, "Down");
            targetRank = PanelTools.Find<UILabel>(Root, "Down/Rank");
            targetName = PanelTools.Find<UILabel>(Root, "Down/Name");
            targetIcon = PanelTools.Find<UISprite>(Root, "Down/TouXiang");

            UIEventListener.Get(PanelTools.FindChild(Root, "CountButton")).onClick = onButttonStatHandle;
            UIEventListener.Get(PanelTools.Find(Root, "ButtonNext")).onClick = onButttonBackHandle;

            SetVisible(false);
        }

        private void onButttonStatHandle(GameObject go) {
            //// 显示数据统计面板
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourInsBattleFinishStatsPanel);
        }

        private void onButttonBackHandle(GameObject go) {
            // 自动返回允许返回的最后一个面板
            PanelManage.me.BackPrevPanelDel(2);
            SetVisible(false);
            //所有的欢跳任务进度变为null
            Game.Ins.BackJumpInitNull();


            //设置背景场景
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.WorldBossMain, GameData.MainSceneName);
            // Releases this panel's Root last, after the panel has been hidden and the switch to
            // the world boss main panel has been issued.
            PanelManage.ReleaseSingle(PanelID.WorldBossFinishPanel, Root);
        }

        protected override void onShow() {
            base.onShow();
            mDepthCount++;
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(PanelTools.FindChild(Root, "Rewards"));
            UpdateUI();
        }

        private void UpdateUI() {
            // Every field is re-read from getWordBossData on each show, so the panel reflects
            // whatever result data is stored there at that moment.
            labelCoin.text = DataMgr.DataManager.getWordBossData().curCoin.ToString();
            // The damage text is the localized string StringIndex.Name1051 followed directly by
            // the number, with no separator in between.
            labelBossDamage.text = Singleton<StringManager>.me.GetById(StringIndex.Name1051) + DataMgr.DataManager.getWordBossData().curdamage.ToString();
            selfRank.text = DataMgr.DataManager.getWordBossData().rankdata.Self.Rank.ToString();
            selfName.text = DataMgr.DataManager.getWordBossData().rankdata.Self.Nick;
            ParameterDef.SetHeadAtlasAndIcon(selfIcon, Singleton<Client.Data.UserData>.me.GetHeadPort(DataMgr.DataManager.getWordBossData().rankdata.Self.Head));

            // Without a target entry the whole Down block is hidden, so target labels filled on an
            // earlier show are not displayed.
            if (DataMgr.DataManager.getWordBossData().rankdata.Target != null) {
                targetObj.SetActive(true);
                targetRank.text = DataMgr.DataManager.getWordBossData().rankdata.Target.Rank.ToString();
                targetName.text = DataMgr.DataManager.getWordBossData().rankdata.Target.Nick;
                ParameterDef.SetHeadAtlasAndIcon(targetIcon, Singleton<Client.Data.UserData>.me.GetHeadPort(DataMgr.DataManager.getWordBossData().rankdata.Target.Head));
            } else {
                targetObj.SetActive(false);
            }

            reappear();
        }

        public void reappear() {
            // Builds one icon per drop under Rewards, named bagitem0, bagitem1 and so on in drop
            // order.
            Transform parent = PanelTools.Find(Root, "Rewards").transform;
            UIGrid grid = parent.GetComponent<UIGrid>();
            for (int i = 0; i < DataMgr.DataManager.getWordBossData().DropItems.Count; i++) {
                GameObject item = NGUITools.AddChild(parent.gameObject, mItem);
                item.name = "bagitem" + i;
                item.SetActive(true);

                DropData drop = DataMgr.DataManager.getWordBossData().DropItems[i];
                Item bagItemData = null;

                BagItem bagItem = item.GetComponent<BagItem>();
                // Drop id 100008 gets no ItemData lookup; its Item is created through
                // Utils.CreateClientItem with a fixed name string and sprite. Every other id is
                // resolved in the ItemData table and shown with its name and the dropped count.
                if (drop.Id == 100008) {
                    bagItemData = Utils.CreateClientItem(drop.Num, 100008, Singleton<StringManager>.me.GetById(StringIndex.Name995), "LingHunShi01", 10000, true);
                } else {
                    ItemData data = Table<ItemData>.me.GetById(drop.Id);
                    bagItemData = new Client.Data.Item();
                    bagItemData.item = data;
                    bagItemData.ShowName = true;
                    bagItemData.count = drop.Num;
                }
                bagItem.InitShow(bagItemData, true, BagItem.BagItemPanelType.Default);

                //动画效果
                if (item.GetComponent<UIWidget>() == null) {
                    item.AddComponent<UIWidget>();
                }
                // Each icon starts fully transparent, and its TweenAlpha fades it to opaque after
                // a delay of i seconds, so with three drops the icons begin fading in at 0, 1 and
                // 2 seconds.
                item.GetComponent<UIWidget>().alpha = 0;
                TweenAlpha alpha = item.AddComponent<TweenAlpha>();
                alpha.from = 0f;
                alpha.to = 1f;
                alpha.delay = i;

                UIEventListener.Get(item).onPress = OnItemPress;
            }
            // Asks the UIGrid to lay out the newly added children on its next update.
            grid.repositionNow = true;
        }

        private void OnItemPress(GameObject go, bool b) {
            // On press, the tip for the pressed icon shows how many of that item the player
            // already owns, or 0 when the bag has no entry for that id. On release, the tip is
            // hidden.
            UiItemTips itemTips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            if (b) {
                BagItem bagItem = go.GetComponent<BagItem>();
                int itemCount = Singleton<Client.Data.UserData>.me.player.Bag.Item.ContainsKey(bagItem.mItemData.Id) ? Singleton<Client.Data.UserData>.me.player.Bag.Item[bagItem.mItemData.Id] : 0;
                itemTips.Display(itemCount, bagItem.mItemData, go, 0, 40);
            } else {
                itemTips.Hide();
            }
        }
    }
}
