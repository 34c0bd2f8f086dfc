/*
 * Manages a 3D mine scene so the mine panels can show models and map them onto UI positions. Init
 * searches the root passed in for a camera anchor, its camera, 36 cave item anchors, 5
 * after-mining item anchors, 8 cave backgrounds and one after-mining background, and it must run
 * before any other call. SetPanelType shows either the cave set or the after-mining set and moves
 * the camera back to its start point. SetIcon and SetAfterIcon take pooled models, attach them to
 * anchors and record them, so the Clear methods can give them back to the pool. Hide clears Root,
 * so Init must get a new root before the scene is used again.
 */
using UnityEngine;
using System.Collections.Generic;
using UI;

/// <summary>
/// 封装矿洞3D模型的类
/// </summary>
public class MineModelMgr
{
    /// <summary>
    /// Scene root given to Init; every child lookup in Init searches under it, and Hide sets it to
    /// null after handing it to the pool.
    /// </summary>
    public GameObject Root;

    public Transform trItemParent;
    public Transform afterItemParent;
    /// <summary>
    /// Index i holds the child named "Item" + (i + 1), so index 0 is "Item1"; GetItemUIPos and
    /// SetIcon index into it directly.
    /// </summary>
    public Transform[] trItemAnchor;
    public Transform[] afterItemAnchor;

    //鉴于世界坐标可变，增加一个中间节点，用于移动
    private Transform cameraAnchor;
    /// <summary>
    /// Camera under the camera anchor that GetUIPos uses to turn a model's world position into
    /// screen coordinates.
    /// </summary>
    private Camera mainCamera;

    private Transform caveBgParent;
    private Transform afterBgParent;
    private Transform[] caveBgTrans;
    private Transform afterBgTrans;
    private Vector3 bgScale;
    /// <summary>
    /// Set through SetBgProportion; SetBg multiplies it by the base width of 10 to get both the
    /// page spacing and the background y scale.
    /// </summary>
    private float bgProportion;//背景每页间距占其宽度的比例

    /// <summary>
    /// These counts fix the array sizes, and Init looks up one child for each slot, so the scene
    /// must contain at least this many matching children.
    /// </summary>
    private const int CAVE_BG_COUNT = 8;
    private const int ITEM_COUNT = 36;
    private const int AFTER_ITEM_COUNT = 5;

    //图标的缩放比例
    private const float ICON_SCALE = 4f;
    /// <summary>
    /// Scale for cave models, used by SetIcon; SetAfterIcon uses ICON_SCALE instead.
    /// </summary>
    private const float CAVE_SCALE = 7f;

    //模型名
    private const string RESOURCES_MINE = "ResourcesMine{0}";
    /// <summary>
    /// Format strings that take the quality as the only argument, so quality 3 gives "SeaMine3" for
    /// the cave and "ResourcesMine3" after mining.
    /// </summary>
    private const string SEA_MINE = "SeaMine{0}";

    /// <summary>
    /// Records every model spawned by SetIcon and SetAfterIcon, so ClearCaveIcon and ClearMineIcon
    /// can hand each one back to the pool.
    /// </summary>
    private List<GameObject> caveIconList;
    private List<GameObject> mineIconList;
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="go"></param>
    public void Init(GameObject go)
    {
        Root = go;
        cameraAnchor = Utils.FindGameObjectInChildren("CameraAnchor", Root.transform).transform;
        mainCamera = Utils.FindGameObjectInChildren("Main Camera", cameraAnchor).GetComponent<Camera>();
        trItemParent = Utils.FindGameObjectInChildren("ItemPos",Root.transform).transform;
        afterItemParent = Utils.FindGameObjectInChildren("AfterPos",Root.transform).transform;

        trItemAnchor = new Transform[ITEM_COUNT];
        for (int i = 0; i < ITEM_COUNT; i++)
        {
            // Names are one-based while the array is zero-based: slot 0 looks up "Item1" and slot
            // 35 looks up "Item36".
            trItemAnchor[i] = Utils.FindGameObjectInChildren((("Item" + (i + 1)).ToString()), trItemParent).transform;
        }
        afterItemAnchor = new Transform[AFTER_ITEM_COUNT];
        for (int i = 0; i < AFTER_ITEM_COUNT; i++)
        {
            afterItemAnchor[i] = Utils.FindGameObjectInChildren(("Item" + (i + 1)).ToString(), afterItemParent).transform;
        }
        caveBgParent = Utils.FindGameObjectInChildren("MineCaveBg", Root.transform).transform;
        afterBgParent = Utils.FindGameObjectInChildren("MineAfterBg", Root.transform).transform;
        caveBgTrans = new Transform[CAVE_BG_COUNT];
        // The loop runs from 1 to 8 so it can match the names "BG1" to "BG8", and it stores each
        // one at i-1.
        for (int i = 1; i <= CAVE_BG_COUNT; i++)
        {
            caveBgTrans[i-1] = Utils.FindGameObjectInChildren(("BG"+i.ToString()),caveBgParent).transform;
        }
        afterBgTrans = Utils.FindGameObjectInChildren("BG1", afterBgParent).transform;
        caveIconList=new List<GameObject>();
        mineIconList=new List<GameObject>();
    }

    //设定CameraAnchor的x轴，主要用于矿洞分页
    public void SetCameraAnchor(float newPosX)
    {
        // Only x changes, so paging slides the camera sideways and keeps its height and depth;
        // SetPanelType and Hide move it back to x 0 through ResetCamera.
        cameraAnchor.localPosition = new Vector3(newPosX, this.cameraAnchor.transform.localPosition.y, this.cameraAnchor.transform.localPosition.z);
    }

    //设定矿洞中显示的模型
    public void SetIcon(int index, int quality)
    {
        // Quality 0 marks a slot with nothing in it, so no model is created and nothing is added
        // to caveIconList.
        if (quality == 0) return;

        GameObject go = GetIconGo(SEA_MINE, quality, this.trItemAnchor[index],CAVE_SCALE);
        caveIconList.Add(go);
    }

    //设定被开采后矿洞内的模型
    public void SetAfterIcon(int index, int quality)
    {
        // Unlike SetIcon, a quality of 0 is not skipped here, so every call requests a model and
        // records it in mineIconList.
        GameObject go = GetIconGo(RESOURCES_MINE, quality, afterItemAnchor[index], ICON_SCALE);
        mineIconList.Add(go);
    }

    //根据质量，索引获取模型
    private GameObject GetIconGo(string formatStr, int quality, Transform parent,  float scale)
    {
        string goName = string.Format(formatStr, quality);
        // The model is loaded from the "Model/" path, and the Clear methods return it under that
        // same path.
        GameObject go = Singleton<ObjectsPoolMgr>.me.CreateEffectObject("Model/", goName, true);
        // The parent is set before SetIconTrans runs, so the scale, position and rotation that
        // follow are relative to the anchor: the model sits exactly on it.
        go.transform.parent=parent;
        SetIconTrans(go, scale);
        return go;
    }

    //根据比例设定模型的缩放比例
    private void SetIconTrans(GameObject go, float scale)
    {
        Transform tr = go.transform;
        tr.localScale = Vector3.one * scale;
        tr.localPosition = Vector3.zero;
        // Every icon gets the same fixed orientation, tipped -90 degrees on x and turned 180
        // degrees on y.
        tr.localRotation = Quaternion.Euler(-90f, 180f, 0f);
        go.SetActive(true);
    }

    //分页使用的方法
    public void SetPanelType(MinePanelType type)
    {
        // Each branch compares against one panel type, so Main shows only the cave set and
        // MainAfter shows only the after set; any other type hides all four parents.
        this.caveBgParent.gameObject.SetActive(type == MinePanelType.Main);
        afterBgParent.gameObject.SetActive(type == MinePanelType.MainAfter);

        this.trItemParent.gameObject.SetActive(type == MinePanelType.Main);
        afterItemParent.gameObject.SetActive(type == MinePanelType.MainAfter);

        ResetCamera();
    }

    //摄像机重置
    private void ResetCamera()
    {
        // The start position sits at the same height, 300, as every background, and 100 units in
        // front of them on z (-50 against 50).
        cameraAnchor.localPosition = new Vector3(0f, 300f, -50f);
    }

    //根据UI索引获取模型位置
    public Vector3 GetItemUIPos(int index)
    {
        Vector3 modelPos = this.trItemAnchor[index].transform.position;
        return GetUIPos(modelPos );
    }

    //根据UI索引获取模型位置
    public Vector3 GetAfterItemUIPos(int index)
    {
        Vector3 modelPos = this.afterItemAnchor[index].transform.position;
        return GetUIPos(modelPos);
    }

    //根据模型位置获取UI位置
    private Vector3 GetUIPos(Vector3 modelPos)
    {
        Vector3 uiPos = Vector3.zero;
        // The point goes from world space to screen pixels through the 3D camera, then back into
        // the UI camera's world space. Setting z to 0 puts it on the UI plane; without a UI camera
        // the method logs an error and returns the zero vector.
        Vector3 screenPos =this.mainCamera.WorldToScreenPoint(modelPos );
        if (UICamera.currentCamera!=null)
        {
            uiPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
            uiPos.z = 0;
        }
        else
        {
            Debuger.LogError("Error!UICamera.currentCamera not found");
        }
        return uiPos;
    }

    //设置背景的比例
    public void SetBgProportion(float proportion)
    {
        this.bgProportion = proportion;
        SetBg();
    }

    //设置背景
    private void SetBg()
    {
        // Example with proportion 0.5: width = 10 * 0.5 = 5 and the scale becomes (10, 5, 1), so
        // the eight cave backgrounds sit at x 0, 5, 10 … 35, one page apart.
        bgScale = new Vector3(10f , 0, 1f);
        float width = bgScale.x * bgProportion;
        bgScale += Vector3.up*width;
        for (int i = 0; i < CAVE_BG_COUNT; i++)
        {
            caveBgTrans[i].localScale = bgScale;
            caveBgTrans[i].localPosition = new Vector3(width * i, 300f, 50f);
        }
        afterBgTrans.localScale = bgScale;
        afterBgTrans.localPosition = new Vector3(0f, 300f, 50f);
    }

    public void Show()
    {
        Root.SetActive(true);
    }

    //3D模型的隐藏调用外层的通用方法
    public void Hide()
    {
        // The camera is reset and every icon is returned to the pool before the root is handed to
        // the pool's scene collect, and only then is Root set to null.
        ResetCamera();
        ClearModel();
        Singleton<ObjectsPoolMgr>.me.ProcessSceneModelCollect(Root);
        Root = null;
    }

    //清理矿洞中icon
    public void ClearCaveIcon()
    {
        for (int i = 0; i < caveIconList.Count; i++)
        {
            Singleton<ObjectsPoolMgr>.me.ProcessEffectObjectDead(caveIconList[i], "Model/", true, true);
        }
        // The list is emptied after the return loop, so a second clear call does not hand the same
        // objects to the pool again.
        caveIconList.Clear();

    }

    //清理矿洞内的icon
    public void ClearMineIcon()
    {
        for (int i = 0; i < mineIconList.Count; i++)
        {
            Singleton<ObjectsPoolMgr>.me.ProcessEffectObjectDead(mineIconList[i], "Model/", true, true);
        }
        mineIconList.Clear();
    }

    //分页使用的方法
    public void ClearModel()
    {
        ClearCaveIcon();
        this.ClearMineIcon();
    }
}
