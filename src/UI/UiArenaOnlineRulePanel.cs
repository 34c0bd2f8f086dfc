/*
 * Shows the arena rules and builds a reward list from two tables. GloryIntData rows come under the
 * AllServer heading and GloryLanData rows under MyServer, followed by the rules text. Each table
 * row clones the row prefab, refills the shared itemdatas buffer, and hands both to a
 * ruleRewardItem, which fills in the clone. The list is built on the first show only. While the
 * panel is visible the arena data's isCanMove flag is false.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using Common;
using Net.Data;

namespace UI
{
    public class UiArenaOnlineRulePanel : PanelBase
    {
        private const PanelID id = PanelID.ArenaOnlineRule;
        GameObject prefab;
        /// <summary>
        /// Set once the first show has built the list, so reopening the panel does not add the rows
        /// again.
        /// </summary>
        private bool b;

        public override PanelID GetPanelID()
        {
            return PanelID.ArenaOnlineRule;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // prefabs[1] is the row template cloned for each table entry, so at least two prefabs
            // must be supplied.
            prefab = prefabs[1];
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
            SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // Movement is blocked while the panel is open, and onHide sets the flag back.
            DataManager.getArenaOnlineData().isCanMove = false;
            GameUIManager.me.SetUIPanelDepth(PanelTools.Find(Root, "ScrollViewBody/ScrollView"));
            if (!b)
            {
                CreatItem();
                b = true;
            }
        }

        /// <summary>
        /// A single buffer is reused for every row. getItemDatas refills it, and the ruleRewardItem
        /// constructor reads it at once, before the next row overwrites it.
        /// </summary>
        private RewarditemInfo[] itemdatas = new RewarditemInfo[4];

        public struct RewarditemInfo
        {
            public bool b;
            public int count;
            public string icon;
        }

        /// <summary>
        /// Stacks headings and rows 50 units apart, using y = 77 - index * 50 for everything after
        /// AllServer. Example with three GloryIntData and two GloryLanData rows: AllServer at 50.2;
        /// rows at 27, -23 and -73; MyServer at -123; the two rows at -173 and -223; ZhanDouGuiZe
        /// at -273; ShuoMing2 at -323.
        /// </summary>
        void CreatItem()
        {
            int index = 0;
            GloryIntData[] datas = Singleton<Table<GloryIntData>>.me.datas;
            GameObject listRoot = PanelTools.Find(Root, "ScrollViewBody/ScrollView/QuanQu");
            PanelTools.FindChild(listRoot, "AllServer").transform.localPosition = new Vector3(-227f, 50.2f - index * 50, 0);
            index++;
            for (int i = 0; i < datas.Length; i++)
            {

                GameObject go = PanelTools.AddChild(listRoot, prefab);
                getItemDatas(datas[i].WeekCoin, datas[i].WeekDiamond, datas[i].WeekGloryCoin, datas[i].Item, datas[i].ItemCount);
                ruleRewardItem item = new ruleRewardItem(go, itemdatas, datas[i]);
                go.transform.localPosition = new Vector3(0, (77 - index * 50), 0);
                index++;
            }
            PanelTools.FindChild(listRoot, "MyServer").transform.localPosition = new Vector3(-227f, (77 - index * 50), 0);
            index++;
            GloryLanData[] lanDatas = Singleton<Table<GloryLanData>>.me.datas;
            for (int i = 0; i < lanDatas.Length; i++)
            {
                GameObject go = PanelTools.AddChild(listRoot, prefab);
                getItemDatas(lanDatas[i].WeekCoin, lanDatas[i].WeekDiamond, lanDatas[i].WeekGloryCoin, lanDatas[i].Item, lanDatas[i].ItemCount);
                ruleRewardItem item = new ruleRewardItem(go, itemdatas, lanDatas[i]);
                go.transform.localPosition = new Vector3(0, (77 - index * 50), 0);
                index++;
            }
            index++;
            // The extra increment just before this cancels the index - 1 here, so this heading
            // lands one 50-unit step below the last row.
            PanelTools.Find(listRoot, "ZhanDouGuiZe").transform.localPosition = new Vector3(-299, (77 - (index - 1) * 50), 0);
            index++;
            PanelTools.FindChild(listRoot, "ShuoMing2").transform.localPosition = new Vector3(-299, (77 - (index - 1) * 50), 0);
        }

        protected override void onHide()
        {
            base.onHide();
            DataManager.getArenaOnlineData().isCanMove = true;
        }

        /// <summary>
        /// Clears every flag itself, then fills free slots in the order coin, diamond, glory coin,
        /// item, skipping zero values. It stores sprite names directly. The item icon is read from
        /// the item table, so itemid must have a row there.
        /// </summary>
        private void getItemDatas(int coin, int diamond, int glorycoin, int itemid, int count)
        {
            for (int i = 0; i < itemdatas.Length; ++i)
            {
                itemdatas[i].b = false;
            }
            if (coin != 0)
            {
                for (int i = 0; i < itemdatas.Length; ++i)
                {
                    if (!itemdatas[i].b)
                    {
                        itemdatas[i].count = coin;
                        itemdatas[i].icon = getCurrentyIcon(1);
                        itemdatas[i].b = true;
                        break;
                    }
                }

            }
            if (diamond != 0)
            {
                for (int i = 0; i < itemdatas.Length; ++i)
                {
                    if (!itemdatas[i].b)
                    {
                        itemdatas[i].count = diamond;
                        itemdatas[i].icon = getCurrentyIcon(2);
                        itemdatas[i].b = true;
                        break;
                    }
                }
            }
            if (glorycoin != 0)
            {
                for (int i = 0; i < itemdatas.Length; ++i)
                {
                    if (!itemdatas[i].b)
                    {
                        itemdatas[i].count = glorycoin;
                        itemdatas[i].icon = getCurrentyIcon(3);
                        itemdatas[i].b = true;
                        break;
                    }
                }
            }
            if (itemid != 0)
            {
                for (int i = 0; i < itemdatas.Length; ++i)
                {
                    if (!itemdatas[i].b)
                    {
                        itemdatas[i].count = count;
                        itemdatas[i].b = true;
                        itemdatas[i].icon = Singleton<Table<ItemData>>.me.GetById(itemid).Icon;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Maps currency types 1 to 3 to sprite names. Any other value gives an empty string.
        /// </summary>
        private string getCurrentyIcon(int type)
        {
            if (type == 1)
            {
                return "JinBi01";
            }
            if (type == 2)
            {
                return "ZuanShi01";
            }
            if (type == 3)
            {
                return "RongYaoBi01";
            }
            return string.Empty;
        }
    }
}
