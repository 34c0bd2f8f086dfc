/*
 * Drives the enchant tab for the selected step of the shown card. UpdateUi refreshes the before
 * and after stat items and shows the coin cost held by EnchantData. It also resizes a pooled list
 * of rows to the materials of the next enchant level, or shows the max hint when there is no next
 * level. The button sends the request through EnchantData, and each refresh also runs the
 * non-forced enchant guide when its condition fits.
 */
using System.Collections.Generic;
using UnityEngine;
using Client;
using Client.Data;
using Common;
using UI;
/// <summary>
/// 卡牌附模公共类
/// </summary>
public class UiCardFuMoCommon : UiCommon
{
    /// <summary>
    /// Shows enchant stats before and after the next level, plus the materials for that level.
    /// </summary>
    private FuMoTianFuItem beforeItem;//祭练之前的类
    private FuMoTianFuItem afterItem;//祭炼之后
    //祭炼消耗
    private UILabel lblCoin;
    /// <summary>
    /// This is the prefab for material rows; setPrefab must be called before the first UpdateUi
    /// that adds rows.
    /// </summary>
    private GameObject itemprefab;
    private List<AdvancedCaiLiaoItem> items;
    private UIGrid mGrid;
    private GameObject maxTiShi;
    public UiCardFuMoCommon()
    {
    }
    public override void Init()
    {
        base.Init();
        beforeItem = new FuMoTianFuItem();
        beforeItem.Init(PanelTools.FindChild(gameObject, "Before"), false);
        afterItem = new FuMoTianFuItem();
        afterItem.Init(PanelTools.FindChild(gameObject, "After"), true);
        lblCoin = PanelTools.Find<UILabel>(gameObject, "Gold/Num");
        items = new List<AdvancedCaiLiaoItem>();
        mGrid = PanelTools.Find<UIGrid>(gameObject, "ScrollViewList/grid");
        UIEventListener.Get(PanelTools.Find(gameObject, "FuMoButton")).onClick = OnClickFmBtn;
        maxTiShi = PanelTools.FindChild(gameObject, "HuoDeShuXing");
    }
    public void OnClickFmBtn(GameObject go)
    {
        // No local cost or material check is made; the request is left to EnchantData.
        DataMgr.DataManager.getUiCardAdvancedData().getEnchantData().SendNetMsg();
    }

    public GameObject getObjGuide()
    {
        return PanelTools.Find(gameObject, "FuMoButton");
    }

    public void setPrefab(GameObject pre)
    {
        itemprefab = pre;
    }

    public override void UpdateUi()
    {
        beforeItem.UpdateShow();
        afterItem.UpdateShow();
        // The coin cost is read from EnchantData.needCoin, not from the level entry used for the
        // materials.
        lblCoin.text = DataMgr.DataManager.getUiCardAdvancedData().getEnchantData().needCoin.ToString();
        UpdateItem();
        GuideBase guide = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.GuideEnchant);
        if (guide.IsFitCondition())
        {
            guide.ProcessGuide();    
        }
    }

    public override void Show()
    {
        base.Show();
        // The depth is set on the grid's parent each time the tab appears.
        Singleton<GameUIManager>.me.SetUIPanelDepth(mGrid.transform.parent.gameObject);
    }

    private void UpdateItem()
    {
        UiCardAdvancedData data = DataMgr.DataManager.getUiCardAdvancedData();
        Card card = data.m_showCard;
        int index = data.ItemIndex;
        int level = card.card.StepEnchantLevel[index - 1];
        // A null result for level + 1 means there is no next enchant level, and the max hint is
        // shown instead of materials.
        CardEnchantData ce = EnchantData.getEnchantData(card.data.Id, index,level+1);
        if (ce != null)
        {
            // Resizes the pooled material rows to match the entry's item count, dropping from the
            // front or adding at the end, so UpdateItemShow can index both arrays together.
            if (items.Count > ce.Item.Length)
            {
                // For example, 4 rows and an entry with 2 items remove 2 rows from the front. With
                // 1 row and 3 items, 2 are added at the end, and equal counts add none.
                deleteItem(Mathf.Abs(items.Count - ce.Item.Length));
            }
            else
            {
                AddItem(Mathf.Abs(items.Count - ce.Item.Length));
            }
            UpdateItemShow(ce);
            mGrid.Reposition();
            mGrid.gameObject.SetActive(true);
            maxTiShi.SetActive(false);
        }
        else
        {
            mGrid.gameObject.SetActive(false);
            maxTiShi.SetActive(true);
        }
    }

    private void AddItem(int _num)
    {
        for (int i = 0; i < _num; i++)
        {
            AdvancedCaiLiaoItem ite = new AdvancedCaiLiaoItem();
            ite.Init(PanelTools.AddChild(mGrid.gameObject, itemprefab));
            items.Add(ite);
        }
    }

    private void deleteItem(int _num)
    {
        for (int i = 0; i < _num; i++)
        {
            // DeleteThis is called on the row before it is removed from the list.
            items[0].DeleteThis();
            items.RemoveAt(0);
        }
    }

    private void UpdateItemShow(CardEnchantData data)
    {
        for (int i = 0; i < items.Count; i++)
        {
            // Item and ItemNum are read at the same index, so the entry's ItemNum array must be at
            // least as long as its Item array.
            items[i].UpdateItem(data.Item[i], data.ItemNum[i]);
        }
    }
}
