/*
 * Popup panel that lists mine bonus entries in two scroll views. The caller passes the data list
 * to SetAdditionDatas, and onShow builds one item per entry: the first two go under "Addition" and
 * the rest under "Yield", each at a computed height. Unused items are hidden. onHide destroys
 * every item and clears the list, so the next show creates them again from the template prefab.
 * Clicking the background "Bg" closes the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using UI;

namespace UI
{
    public class UiMineAddition : PanelBase
    {
        GameObject additions;
        GameObject outPutByTime;
        GameObject addTipsItemPre;

        //数据集合
        List<MineAdditionData> additionDatas;

        //UI集合
        List<MineAdditionItem> additionItems;

        protected GameObject m_blackBg;

        /// <summary>
        /// Entries with an index below this go to the bonus view, and every later entry goes to the
        /// output view.
        /// </summary>
        const int ADD_ITEM_AFTER_COUNT = 2;
        /// <summary>
        /// Vertical step between rows in local units; the negative value stacks each row below the
        /// one before it.
        /// </summary>
        const int ITEM_INTERVAL = -45;
        const int AFTER_STARTY = 20;
        /// <summary>
        /// Starting heights: bonus rows begin at y 20 and output rows at y 50.
        /// </summary>
        const int BEFORE_STARTY = 50;
        const PanelID id = PanelID.MineAdditionPanel;

        public UiMineAddition()
        {
        }

        public override string GetResPath()
        {
            return "UiUnClickPanel.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.MineAdditionPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // Prefab slot 1 is the template cloned for each entry.
            addTipsItemPre = prefabs[1];
            additions = PanelTools.Find(Root, "Addition/Scroll View");
            outPutByTime = PanelTools.Find(Root, "Yield/Scroll View");
            additionItems = new List<MineAdditionItem>();
            // There is no close button; closing is bound to the background click on the next
            // lines.
            m_clostBtn = null;
            m_blackBg = PanelTools.Find(Root, "Bg");
            UIEventListener.Get(m_blackBg).onClick = CloseHandle;
            SetVisible(false);
        }

        private void CloseHandle(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            UpdateShow();
            UpdateDepth();
        }

        public void SetAdditionDatas(List<MineAdditionData> additionDatas)
        {
            this.additionDatas = additionDatas;
        }

        //处理层级
        private void UpdateDepth()
        {
            Singleton<GameUIManager>.me.SetUIPanelDepth(this.additions);
            Singleton<GameUIManager>.me.SetUIPanelDepth(this.outPutByTime);
        }

        //更新显示
        private void UpdateShow()
        {
            // SetAdditionDatas must run before the panel is shown, because this loop reads the
            // stored list.
            for (int i = 0; i < additionDatas.Count; i++)
            {
                AddItemType type = i < ADD_ITEM_AFTER_COUNT ? AddItemType.Addition : AddItemType.Output;
                MineAdditionItem item = GetAddItem(i,type);
                item.SetInfo(additionDatas[i]);
            }
            SetAddItemHide(additionDatas.Count);
        }

        //获取UI ITEM
        private MineAdditionItem GetAddItem(int index, AddItemType type)
        {
            GameObject parent = null;
            switch (type)
            {
                case AddItemType.Addition:
                    parent = this.additions;
                    break;
                case AddItemType.Output:
                    parent = this.outPutByTime;
                    break;
            }
            MineAdditionItem item;
            if (additionItems.Count > index)
            {
                item = additionItems[index];
                GameObject go = item.GetRoot();
                // A reused item may have belonged to the other view, so it is moved under the
                // right parent and reset before its position is set.
                go.transform.parent = parent.transform;
                Utils.ResetTransform(go);
            }
            else
            {
                GameObject go = PanelTools.AddChild(parent,addTipsItemPre);
                item = new MineAdditionItem(go);
                additionItems.Add(item);
            }
            // The literal 2 matches ADD_ITEM_AFTER_COUNT. Examples: index 0 gives y 20 and index 1
            // gives -25; index 2 restarts as 0 and gives y 50; index 4 gives 2 * -45 + 50 = -40.
            bool isAddItem = index < 2;
            index = isAddItem ? index : index - 2;
            int startY = isAddItem ? AFTER_STARTY : BEFORE_STARTY;
            item.GetRoot().transform.localPosition = Vector3.up * (index * ITEM_INTERVAL + startY);
            
            item.SetActive(true);
            
            return item;
        }

        //隐藏不用的ITEM
        private void SetAddItemHide(int index)
        {
            // Items past the data count stay in the list but are hidden, so a shorter list shows
            // no stale rows.
            if (index < additionItems.Count)
            {
                for (int i = index; i < this.additionItems.Count; i++)
                {
                    additionItems[i].SetActive(false);
                }
            }
        }

        protected override void onHide()
        {
            ClearAllItem();

            base.onHide();
        }

        private void ClearAllItem()
        {
            for (int i = 0; i < this.additionItems.Count; i++)
            {
                // The item objects are destroyed, and the list is cleared below so GetAddItem
                // builds fresh items on the next show.
                GameObject.Destroy(additionItems[i].GetRoot());
            }
            additionItems.Clear();
        }
    }
}
