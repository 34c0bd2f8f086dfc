/*
 * Shows the player's counts of items 6001, 6002 and 6003 and lets one be picked, then used or
 * bought. The button child names double as item ids: OnItemPress parses them for the item table
 * and tooltip, and OnItemClick matches on them to set itemid. OnUseVigourClick needs itemid to be
 * set before it switches to the use panel. onShow clears the selection and highlight, then
 * UpdateUI redraws the counts from the player's bag dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using UI;
using Client.Data;

namespace UI
{
    public class UiVigourGoodsBuyPanel : PanelBase
    {
        UILabel num1;
        UILabel num2;
        UILabel num3;
        /// <summary>
        /// Initimp pairs these names in order with num1, num2 and num3, so num1 shows 6003 and num3
        /// shows 6001.
        /// </summary>
        string[] vigourBtnName = { "6003", "6002", "6001" };
        GameObject[] itemBtn = new GameObject[3];
        int itemid = -1;
        const PanelID id = PanelID.VigourGoodsBuy;
        UiItemTips tips;
        public override string GetResPath()
        {
            return "UiVigourGoodsBuy.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.VigourGoodsBuy;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            mIsCanEase = true;
            num1 = PanelTools.Find<UILabel>(Root, "6003/Label");
            num2 = PanelTools.Find<UILabel>(Root, "6002/Label");
            num3 = PanelTools.Find<UILabel>(Root, "6001/Label");
            for (int i = 0; i < vigourBtnName.Length; i++)
            {
                itemBtn[i] = PanelTools.Find(Root, vigourBtnName[i]);
                UIEventListener.Get(itemBtn[i]).onClick = OnItemClick;
                UIEventListener.Get(itemBtn[i]).onPress = OnItemPress;
            }
            m_clostBtn = PanelTools.Find(Root, "ButtonClose");
                UIEventListener.Get(PanelTools.Find(Root, "GouMaiButton")).onClick = OnBuyClick;
                UIEventListener.Get(PanelTools.Find(Root, "ShiYongButton")).onClick = OnUseVigourClick;

            
            Root.SetActive(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            ResBtn();
            // The selection is cleared before the counts are drawn, so a reopened panel does not
            // keep an earlier choice.
            itemid = -1;
            UpdateUI();
        }

        void UpdateUI()
        {
            num1.text = "0";
            num2.text = "0";
            num3.text = "0";

            if (Singleton<UserData>.me.player.Bag.Item.ContainsKey(6001))
            {
                num3.text = Singleton<UserData>.me.player.Bag.Item[6001].ToString();
            }
            if (Singleton<UserData>.me.player.Bag.Item.ContainsKey(6002))
            {
                num2.text = Singleton<UserData>.me.player.Bag.Item[6002].ToString();
            }
            if (Singleton<UserData>.me.player.Bag.Item.ContainsKey(6003))
            {
                num1.text = Singleton<UserData>.me.player.Bag.Item[6003].ToString();
            }
        }

        void OnUseVigourClick(GameObject go)
        {
            // itemid stays -1 when nothing is selected or the chosen item's count label reads "0";
            // in that case a tip is shown instead of the use panel.
            if (itemid < 0)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name710), ErrorID.Def);
                return;
            }
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VigourGoodsUsePanel, null, true);
            // The use panel receives the first bag entry with the selected id, or null if none is
            // found.
            PanelManage.me.GetPanel<UiVigourGoodsUsePanel>(PanelID.VigourGoodsUsePanel).UpdateUI(_item(itemid), true);
        }


        void OnItemClick(GameObject go)
        {

            switch (go.name)
            {
                case "6003":
                    itemid = _itemid(num1.text, 6003);
                    break;
                case "6002":
                    itemid = _itemid(num2.text, 6002);
                    break;
                case "6001":
                    itemid = _itemid(num3.text, 6001);
                    break;
                default:
                    break;
            }
            ResBtn();
            // Every highlight is reset first, so only the clicked button ends up marked.
            PanelTools.Find(go, "XuanZhong").SetActive(true);
        }
        void ResBtn()
        {
            for (int i = 0; i < itemBtn.Length; i++)
            {
                PanelTools.Find(itemBtn[i], "XuanZhong").SetActive(false);
            }
        }
        /// <summary>
        /// Returns the given id only when its count label is not "0"; for example, label "4" for
        /// 6002 gives 6002, while "0" gives -1.
        /// </summary>
        int _itemid(string str, int num)
        {
            int id = -1;
            if (str != "0")
            {
                id = num;
            }
            return id;
        }
        Item _item(int id)
        {
            Item item = null;
            List<Item> bag = Singleton<BagList>.me.mBags;
            for (int i = 0; i < bag.Count; i++)
            {
                if (bag[i].item.Id == id)
                {
                    item = bag[i];
                    break;
                }
            }
            return item;
        }
        void OnBuyClick(GameObject go)
        {
            GameData.Ins.ShowVigourPanel();
            SetVisible(false);
        }

        void OnItemPress(GameObject go, bool boolen)
        {
            Item item = new Item();
            // The button name is parsed as the item id, so each button's name must be a numeric id
            // present in the item table.
            item.item = Singleton<Table<ItemData>>.me.GetById(int.Parse(go.name));
            tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            if (boolen)
            {

                // A missing bag entry shows as a count of 0 in the tooltip.
                int num = Singleton<UserData>.me.player.Bag.Item.ContainsKey(item.item.Id) ? Singleton<UserData>.me.player.Bag.Item[item.item.Id] : 0;
                tips.Display(num, item.item, go, 0, 40, false);

            }
            else
            {
                tips.Hide();
            }

        }
    }
}
