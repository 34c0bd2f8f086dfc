/*
 * Shows or hides a full-screen blocking panel, and opens the right detail popup when an item or
 * card object is clicked. SetShowItemTips registers OnItemClick, which reads the clicked object's
 * OnPressItem, or its BagItem if that is absent, and decides whether it is a card or an item.
 * Cards open the head tips panel, choose-gift items open the gift chooser, gems and gem souls open
 * the gem tips panel, and all other items open the item tips panel with the count held in the
 * player's bag.
 */
using UnityEngine;

/// <summary>
/// 处理datamanager数据，转换为其他数据
/// </summary>
public class BaseDataFun
{
    #region 不可操作层
    static UIEventListener.VoidDelegate ItemClick;

    /// <summary>
    /// 显示不可操作
    /// </summary>
    public static void ShowUnClickAction()
    {
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.UnClickPanel, null, true);
    }

    /// <summary>
    /// 隐藏不可操作
    /// </summary>
    public static void HideUnClickAction()
    {
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, UI.PanelID.UnClickPanel, null, true);
    }
    #endregion
    #region 点击物品显示道具详情
    public static void SetShowItemTips(GameObject go)
    {
        // Assigns rather than adds, so any earlier click handler on this object is replaced.
        UIEventListener.Get(go).onClick = OnItemClick;
    }

    public static void OnItemClick(GameObject go)
    {
        OnPressItem item = go.GetComponent<OnPressItem>();
        UI.UiItemTips itemtips = UI.PanelManage.me.GetPanel<UI.UiItemTips>(UI.PanelID.ItemTips);
        UI.UiHeadTips headtips = UI.PanelManage.me.GetPanel<UI.UiHeadTips>(UI.PanelID.HeadTips);

        ItemData itemData = null;
        CardTableData card = null;
        int star = 1;
        bool isCard = false;
        bool bShowCardInfo = false;
        if (item == null)
        {
            BagItem bagItem = go.GetComponent<BagItem>();
            Client.Data.Item data = bagItem.ItemData;
            itemData = data.item;
            bShowCardInfo = bagItem.m_bIsCardInfoTips;
        }
        else
        {
            bShowCardInfo = item.isShowCardInfo;
            if (item.isCard)
            {
                isCard = true;
                Client.Data.Card c = item.card;
                // With no card instance, the card row is looked up by the item id and the star
                // count stays at 1.
                if (c == null)
                {
                    itemData = item.itemData.item;
                    card = Singleton<Table<CardTableData>>.me.GetById(itemData.Id);
                    star = 1;
                }
                else
                {
                    card = c.data;
                    star = c.card.Level;
                }
            }
            else
            {
                itemData = item.itemData.item;
            }
        }
        //是卡片
        if (itemData != null && itemData.ItemType == 1)
        {
            // ItemType 1 marks a card on either path and replaces the star count with the table
            // Level. It is skipped when a card instance was given, because itemData stays null
            // there and the instance's own level is kept.
            isCard = true;
            card = Singleton<Table<CardTableData>>.me.GetById(itemData.Id);
            star = card.Level;
        }
        if (isCard)
        {
            // When card info is already shown, the click does nothing.
            if (bShowCardInfo)
            {
                return;
            }
            headtips.Display(card, star, go, 120);
        }
        else
        {
            // Owned count from the bag by item id, or 0 when the bag has no entry.
            long num = (Singleton<Client.Data.UserData>.me.player.Bag.Item.ContainsKey(itemData.Id) == true ? Singleton<Client.Data.UserData>.me.player.Bag.Item[itemData.Id] : 0);
            int x = 0;
            int y = 0;
            if (item != null)
            {
                x = item.x;
                y = item.y;
            }
            switch ((ItemTypeEnum)itemData.ItemType)
            {
                case ItemTypeEnum.ITEM_TYPE_CHOOSEGIFT:
                    {
                        Client.Data.Item t = new Client.Data.Item();
                        t.item = itemData;
                        // The chooser data is filled before the panel is switched on, so the panel
                        // opens with this gift.
                        DataMgr.DataManager.getUiChooseData().SetDate(t, true);
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.GiftChoose, null, true);
                    }
                    break;
                case ItemTypeEnum.ITEM_TYPE_GEM:
                case ItemTypeEnum.ITEM_TYPE_GEMSOUL:
                    {
                        UI.GemstoneTips gemtips = UI.PanelManage.me.GetPanel<UI.GemstoneTips>(UI.PanelID.GemTip);
                        // The gem id is set before the panel is shown, so it displays this gem.
                        gemtips.SetShowGemId(itemData.Id);
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.GemTip, null, true);
                    }
                    break;
                default:
                    // Offsets are used only when OnPressItem gives a non-zero one. A BagItem
                    // click, or x=0 and y=0, falls back to (0, 70).
                    if (x != 0 || y != 0)
                    {
                        itemtips.Display(num, itemData, go, x, y, false);
                    }
                    else
                    {
                        itemtips.Display(num, itemData, go, 0, 70, false);
                    }                 
                    break;
            }
        }
    }
    #endregion
}
