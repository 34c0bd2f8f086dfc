using UnityEngine;
using Client.Data;

/// <summary>
/// The item cell (prefab UiBagItem) that rewards, shops and the bag show: the item's icon on the
/// background and frame of its quality, its count, and its name when the item asks for it. With
/// tips on, a click on it opens the item's details (BaseDataFun.OnItemClick).
/// </summary>
public class BagItem : MonoBehaviour
{
    public enum BagItemPanelType
    {
        Default,
        /// <summary>A cell of the bag screen, which handles its clicks itself.</summary>
        Bag,
    }

    /// <summary>Set on the cell of a god-animal card drop; its tip shows the card.</summary>
    public CardTableData godData;

    /// <summary>The row of the list the cell shows (the bag screen sets it).</summary>
    public int dataIndex;

    /// <summary>Set when the card details are shown elsewhere; a click then opens no card tip.</summary>
    public bool m_bIsCardInfoTips;

    public GameObject WhiteMask;
    public UILabel MyNameLabel;

    private Item m_item;
    private ItemData m_itemData;
    private Equip m_equip;
    private BagItemPanelType m_panelType;

    private UISprite m_icon;
    private UISprite m_kuang;
    private UISprite m_di;
    private UILabel m_num;
    private GameObject m_suiPian;
    private bool m_found;

    /// <summary>The item shown.</summary>
    public Item ItemData
    {
        get { return m_item; }
    }

    /// <summary>The item table row shown.</summary>
    public ItemData mItemData
    {
        get { return m_itemData; }
    }

    /// <summary>The item shown when it is an equipment, else null.</summary>
    public Equip m_EquipItem
    {
        get { return m_equip; }
    }

    /// <summary>The quality of the item shown.</summary>
    public int Quality
    {
        get { return m_itemData != null ? m_itemData.Quality : 1; }
    }

    private void FindParts()
    {
        if (m_found)
        {
            return;
        }
        m_found = true;
        m_icon = UI.PanelTools.FindChild<UISprite>(gameObject, "Icon");
        m_kuang = UI.PanelTools.FindChild<UISprite>(gameObject, "Kuang");
        m_di = UI.PanelTools.FindChild<UISprite>(gameObject, "Di");
        m_num = UI.PanelTools.FindChild<UILabel>(gameObject, "Num");
        m_suiPian = UI.PanelTools.FindChild(gameObject, "SuiPian");
        if (MyNameLabel == null)
        {
            MyNameLabel = UI.PanelTools.FindChild<UILabel>(gameObject, "Name");
        }
        if (WhiteMask == null)
        {
            WhiteMask = UI.PanelTools.FindChild(gameObject, "WhiteMask");
        }
    }

    /// <summary>
    /// Shows item: its icon (a card fragment shows the card's head), the background and frame of
    /// its quality, its count when it has one, its name when item.ShowName. With isShowTips a click
    /// opens its details.
    /// </summary>
    public void InitShow(Item item, bool isShowTips = true, BagItemPanelType type = BagItemPanelType.Default)
    {
        FindParts();
        m_item = item;
        m_itemData = item != null ? item.item : null;
        m_equip = item as Equip;
        m_panelType = type;
        if (m_itemData == null)
        {
            return;
        }

        if (item.IsCard)
        {
            ParameterDef.SetHeadAtlasAndIcon(m_icon, m_itemData.Icon);
        }
        else
        {
            ParameterDef.SetItemAtlasAndIcon(m_icon, m_itemData.Icon);
        }
        if (m_suiPian != null)
        {
            m_suiPian.SetActive(item.IsCard);
        }
        if (m_kuang != null)
        {
            m_kuang.spriteName = CardUtils.getQualityBoxName(m_itemData.Quality);
        }
        if (m_di != null)
        {
            m_di.spriteName = m_itemData.Quality <= 1
                ? "itemquality/pinzhi_bg"
                : GameData.m_BgQuality[GameData.GetQulaityInt(m_itemData.Quality) - 1];
        }
        if (m_num != null)
        {
            m_num.gameObject.SetActive(item.count > 0);
            m_num.text = item.count.ToString();
        }
        if (MyNameLabel != null)
        {
            MyNameLabel.gameObject.SetActive(item.ShowName);
            MyNameLabel.text = m_itemData.Name;
        }
        if (WhiteMask != null)
        {
            WhiteMask.SetActive(false);
        }

        // The bag screen wires the clicks of its cells itself.
        if (isShowTips && m_panelType != BagItemPanelType.Bag)
        {
            BaseDataFun.SetShowItemTips(gameObject);
        }
        else
        {
            ResetDelegete();
        }
    }

    /// <summary>Takes the cell's own click handler away, for a screen that handles it.</summary>
    public void ResetDelegete()
    {
        UIEventListener.Get(gameObject).onClick = null;
    }
}
