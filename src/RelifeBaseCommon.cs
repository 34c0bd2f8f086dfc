/*
 * Base panel for a relife screen that lets the player pick something, preview what it yields and
 * confirm. Initimp finds the child widgets by path and binds the four buttons, so it must run
 * before the other methods. UpdateUi asks the subclass through IsGetNull whether the selection is
 * empty and swaps between the select button and selectObj. Subclasses must assign selectObj,
 * because this class never does. The preview button calls PriviewDo, which can fill the popup
 * through UpdateGetItem from pooled BagItem prefabs. Confirming closes that popup and sends the
 * request through ReLifeData with UpdateUi as the reply callback.
 */
using BattleClient;
using Client.Data;
using Common;
using DataMgr;
using System.Collections.Generic;
using UI;
using UnityEngine;

public abstract class RelifeBaseCommon : UiCommon
{

    //需要的金额
    protected UILabel lbl_NeedCoin;
    //选择的对象
    protected GameObject selectObj;
    //选择按钮
    protected GameObject selectBtn;
    //金额
    protected GameObject coinObj;
    /// <summary>
    /// Backing field for ReLifeData; it stays null until first read.
    /// </summary>
    private UiRelifeData panelData;
//获得的物品
    protected GameObject getItems;
//获得的列表
    protected List<BagItem> bagItems = new List<BagItem>();
    public UILabel getLbl;
    protected UIScrollView mView;
    protected UIGrid mGrid;
    protected GameObject mtexture;
    private List<GameObject> objList = new List<GameObject>();
    protected GameObject bagItemPrefab;
    public RelifeMsgType relifeType;
    /// <summary>
    /// Lazily loads the relife data from DataManager and caches it once it is non-null.
    /// </summary>
    public UiRelifeData ReLifeData
    {
        get
        {
            if (panelData == null)
            {
                panelData = DataManager.getRelifiData();
            }
            return panelData;
        }
    }
    /// <summary>
    /// go is stored as bagItemPrefab, the template that UpdateGetItem pulls pooled preview entries
    /// from. Scroll View is looked up under Get, and Grid under Scroll View, so the prefab
    /// hierarchy must match these paths.
    /// </summary>
    public virtual void Initimp(GameObject go)
    {
        bagItemPrefab = go;
        coinObj = PanelTools.Find(gameObject, "Cost");
        lbl_NeedCoin = PanelTools.Find<UILabel>(gameObject, "Cost/Label");
        selectBtn = PanelTools.FindChild(gameObject, "ButtonSelect");
        getItems = PanelTools.Find(gameObject, "Get");
        mView = PanelTools.Find<UIScrollView>(getItems, "Scroll View");
        getLbl = PanelTools.Find<UILabel>(getItems, "Title/Label");
        mGrid = PanelTools.Find<UIGrid>(mView.gameObject, "Grid");
        mtexture = PanelTools.Find(gameObject, "Texture");

        UIEventListener.Get(PanelTools.FindChild(getItems, "QuXiao")).onClick = OnCloseClick;
        UIEventListener.Get(selectBtn).onClick = OnSelectClick;
        UIEventListener.Get(PanelTools.FindChild(getItems, "QueDing")).onClick = OnFenJieClick;
        UIEventListener.Get(PanelTools.FindChild(gameObject, "ButtonRelife")).onClick = OnGetItemOpen;
    }
    /// <summary>
    /// 选择框为空
    /// </summary>
    /// <returns></returns>
    public abstract bool IsGetNull();
    /// <summary>
    /// When isget is true (nothing selected), the select button and texture show and selectObj
    /// hides. The cost object is hidden in both cases, and UpdateItem runs only when something is
    /// selected.
    /// </summary>
    public override void UpdateUi()
    {
        bool isget = IsGetNull();
        coinObj.SetActive(false);
        selectBtn.SetActive(isget);
        selectObj.SetActive(!isget);
        mtexture.gameObject.SetActive(isget);
        if (!isget)
        {
            UpdateItem();
        }
    }
    public abstract void UpdateItem();
    //点击"查看预览"事件
    protected void OnGetItemOpen(GameObject go)
    {
        //是否等于0
        if (IsGetNull())
        {
            ShowNoTips();
            return;
        }
       
        if (!IsGetNull() )
        {
            PriviewDo();
        }
        
    }

    /// <summary>
    /// Does nothing by default; a subclass can override it to react to an empty selection on
    /// preview.
    /// </summary>
    protected virtual void ShowNoTips()
    {
        
    }
    protected abstract void PriviewDo();
    /// <summary>
    /// Returns each current preview entry to the pool; the list itself is emptied by the caller
    /// afterwards.
    /// </summary>
    private void ClearData()
    {
        for (int i = 0; i < bagItems.Count; i++)
        {
            Singleton<ObjectsPoolMgr>.me.RevoveryItemPrefabToPool(bagItems[i].gameObject);
        }
    }
    public void UpdateGetItem()
    {
        getItems.SetActive(true);
        Singleton<GameUIManager>.me.SetUIPanelDepth(getItems);
        Singleton<GameUIManager>.me.SetUIPanelDepth(mView.gameObject);
        var list = ReLifeData._previewList;
        // Entries go back to the pool before the list is cleared, so the old entries are not lost
        // before they are recycled.
        ClearData();
        bagItems.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            var oGo = Singleton<ObjectsPoolMgr>.me.GetItemPrefabInPool(bagItemPrefab);
            // Deactivating and then activating makes OnEnable run again on an object reused from
            // the pool.
            oGo.SetActive(false);
            oGo.SetActive(true);
            var bag = oGo.GetComponent<BagItem>();
            // Parenting under the grid lets Reposition lay the entry out. Scale is reset because
            // reparenting keeps the world scale, not the local one.
            oGo.transform.parent = mGrid.transform;
            oGo.transform.localScale = Vector3.one;
            bagItems.Add(bag);
            bag.InitShow(list[i], true, BagItem.BagItemPanelType.Default);
        }
        // Toggling the scroll view, then repositioning the grid and resetting the scroll, makes
        // the new children appear laid out from the start of the list.
        mView.gameObject.SetActive(false);
        mView.gameObject.SetActive(true);
        mGrid.Reposition();
        mView.ResetPosition();
    }

    private void OnFenJieClick(GameObject go)
    {
        // The popup is closed and its pooled objects recovered before the confirm request is sent.
        OnCloseClick(null);
        SureHandle();
    }
    //确定分解事件
    public void SureHandle()
    {
        // relifeType tells the data layer which kind of relife to send; UpdateUi is passed as the
        // callback to refresh this panel.
        ReLifeData.SendMsg(UpdateUi,relifeType);
    }
    private void OnSelectClick(GameObject go)
    {
        // The master panel is hidden before the subclass handles selection.
        PanelManage.me.getPanelById(PanelID.UIRelifeMaster).SetVisible(false);
        SelectHandel();
    }
    private void OnCloseClick(GameObject go)
    {
        Singleton<ObjectsPoolMgr>.me.RecoverTopool();
        getItems.SetActive(false);
    }
    protected abstract void SelectHandel();
    /// <summary>
    /// 取消按钮
    /// </summary>
    public virtual void QxHandle() { }

}
