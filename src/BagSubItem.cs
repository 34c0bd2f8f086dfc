/*
 * Shows one required item as a bag icon with an owned/required counter, and forwards clicks on the
 * icon as the item's id. Init finds the icon child, reads the owned count from the player's bag,
 * colours the counter, draws the icon through BagItem and hooks the click. It can be called again
 * to bind another item.
 */
using UnityEngine;
using System;

using UI;
using Client.Data;

/// <summary>
/// Widget data object.
/// </summary>
[System.Serializable]
public class BagItemObject
{
	public UIWidget widget;
	/// <summary>
	/// Starts at -1 until a caller assigns an index.
	/// </summary>
	public int dataIndex = -1;

	public BagItemObject ()
	{
	}
}
public class BagSubItem : MonoBehaviour
{
    public UILabel m_label;
    public Item m_itemData;
    GameObject mItem;
    Action < int > mClickHandle;

    void Awake()
    {
    }

    int tmpCount;
    public void Init(Item itemData, Action < int > clickHandle)
    {
        mClickHandle = clickHandle;
        m_itemData = itemData;
        if (mItem == null)
        {
            mItem = PanelTools.FindChild(this.gameObject, "UiBagItem(Clone)");
        }
        if (mItem != null)
        {
            int todayCount = 0;
            // An item missing from the bag counts as zero owned. For example, 3 owned of 5 needed
            // shows "3/5" in red, and 5 of 5 shows white.
            if (UserData.me.player.Bag.Item.ContainsKey(itemData.item.Id))
            {
                todayCount = UserData.me.player.Bag.Item[itemData.item.Id];
            }
            m_label.text = todayCount + "/" + itemData.count;
            if (todayCount < itemData.count)
            {
                m_label.color = Utils.getRedColor();
            }
            else
            {
                m_label.color = Color.white;
            }
            tmpCount = itemData.count;
            // InitShow receives a zero count. The original count is put back right after, so the
            // caller's Item keeps its value.
            itemData.count = 0;
            mItem.GetComponent<BagItem>().InitShow(itemData, true, BagItem.BagItemPanelType.Default);
            itemData.count = tmpCount;
            UIEventListener.Get(mItem).onClick = onItemClickHandle;
        }
    }

    void onItemClickHandle(GameObject go)
    {
        mClickHandle(m_itemData.item.Id);
    }
}
