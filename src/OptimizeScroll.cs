/*
 * Keeps a fixed pool of NGUI grid rows under a scroll view and recycles them as the panel scrolls,
 * so a long list is shown with only enough lines to fill the clipped area plus two. SetData copies
 * the items into an object list; the first call runs Init, which builds the pool from the
 * template, hooks the panel's onClipMove to OnMove and lays out the grid, while later calls rebind
 * the existing rows and reset the view. WrapItem reads the row names to find the first and last
 * data index on show, moves one line of rows from one end of the pool to the other, renames and
 * rebinds them, then re-sorts the list. Only vertical movement recycles rows.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[RequireComponent(typeof(UIGrid))]
public class OptimizeScroll : MonoBehaviour
{
    /// <summary>
    /// Called with the row object, its data index and the item at that index, each time a row is
    /// bound to data.
    /// </summary>
    private System.Action<GameObject, int, object> _onItemSet = null;
    private UIGrid _grid = null;
    private UIScrollView _scrollView = null;
    private UIPanel _panel = null;
    /// <summary>
    /// Row transforms in data-index order, so slot 0 is the lowest index shown and the last slot
    /// the highest; WrapItem keeps this order by sorting on the names.
    /// </summary>
    private List<Transform> _childrenList = null;
    private Vector3[] _panelCorners = null;
    /// <summary>
    /// Also used as the line size for horizontal movement when the line count is worked out.
    /// </summary>
    private float _cellHeight = 0;
    private int _perLine = 0;
    private GameObject _template = null;
    /// <summary>
    /// Pool lines; the pool holds _perLine * _lineNum rows.
    /// </summary>
    private int _lineNum = 0;
    /// <summary>
    /// Clip offset at the previous wrap, compared with the current offset to tell the scroll
    /// direction.
    /// </summary>
    private Vector2 _panelOffset;

    private int _dataCnt = 0;
    private List<object> _dataList = null;

    /// <summary>
    /// Stays true until Init has built the pool; ClearChildList sets it back.
    /// </summary>
    public bool _firstSet = true;

    public UIScrollView getScrollView
    {
        get { return _scrollView; }
    }

    /// <summary>
    /// Takes a pool slot, which equals the data index only until the first wrap renames rows.
    /// </summary>
    public GameObject getIndexObj(int index)
    {
        return _childrenList[index].gameObject;
    }

    /// <summary>
    /// Reads _template, _dataCnt and _dataList, so SetData must store them before calling this.
    /// </summary>
    private void Init()
    {
        _grid = transform.GetComponent<UIGrid>();
        // Sorting by name follows the zero-padded indices, which matches numeric order while they
        // stay within three digits.
        _grid.sorting = UIGrid.Sorting.Alphabetic;
        _scrollView = NGUITools.FindInParents<UIScrollView>(transform);
        _panel = NGUITools.FindInParents<UIPanel>(transform);
        _panel.onClipMove = OnMove;
        _childrenList = new List<Transform>();
        _panelCorners = _panel.localCorners;
        _cellHeight = _grid.cellHeight;
        _perLine = _grid.maxPerLine;
        // A maxPerLine of 0 is treated as one row per line, so the pool never has zero rows.
        if (_perLine == 0)
        {
            _perLine = 1;
        }
        // Turned off so the view can scroll past the pooled rows; WrapItem turns it back on at the
        // ends of the data.
        _scrollView.restrictWithinPanel = false;
        switch (_scrollView.movement)
        {
            case UIScrollView.Movement.Vertical:
                // Example: a 600-high panel with 100-high cells gives ceil(6) + 2 = 8 lines; with
                // 2 per line the pool holds 16 rows.
                _lineNum = Mathf.CeilToInt((_panelCorners[2].y - _panelCorners[0].y) / _cellHeight) + 2;
                break;
            case UIScrollView.Movement.Horizontal:
                _lineNum = Mathf.CeilToInt((_panelCorners[2].x - _panelCorners[0].x) / _cellHeight) + 2;
                break;
            // Any other movement leaves _lineNum at 0, so no rows are built.
            default:
                break;
        }
        int wrapNum = _perLine * _lineNum;
        for (int i = 0; i < wrapNum; i++)
        {
            GameObject tempObj = NGUITools.AddChild(gameObject, _template);
            // Names hold the data index. WrapItem parses it back and sorts the rows by its numeric
            // value, so list order stays equal to index order.
            tempObj.name = string.Format("{0:D3}", i);
            if (i < _dataCnt)
            {
                if (_onItemSet != null)
                {
                    _onItemSet(tempObj, i, _dataList[i]);
                }
            }
            else
            {
                // Rows past the end of the data are still built, so the pool size depends only on
                // the panel, not on the item count.
                tempObj.SetActive(false);
            }
            _childrenList.Add(tempObj.transform);
        }
        _panelOffset = _panel.clipOffset;
        _grid.Reposition();
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    public void SetData<T>(System.Action<GameObject, int, object> itemSet, List<T> dataList, GameObject addItem)
    {
        // The template and callback are stored first because Init creates rows from the template
        // and binds them.
        _template = addItem;
        _onItemSet = itemSet;
        _dataCnt = dataList.Count;
        // A fresh list is made, so later adds or removals in the caller's list don't reach the
        // rows.
        _dataList = new List<object>();
        for (int i = 0; i < dataList.Count; i++)
        {
            _dataList.Add(dataList[i]);
        }
        // The pool is sized once, on the first call; later calls reuse it whatever the new item
        // count is.
        if (_firstSet)
        {
            Init();
            _firstSet = false;
        }
        else
        {
            for (int i = 0; i < _childrenList.Count; i++)
            {
                GameObject tempObj = _childrenList[i].gameObject;
                // Wraps may have renamed rows, so names are reset to 000, 001, … to match the
                // reset scroll position.
                tempObj.name = string.Format("{0:D3}", i);
                if (i < _dataCnt)
                {
                    tempObj.SetActive(true);
                    if (_onItemSet != null)
                    {
                        _onItemSet(tempObj, i, _dataList[i]);
                    }
                }
                else
                {
                    tempObj.SetActive(false);
                }
            }
            _grid.Reposition();
            _scrollView.ResetPosition();
        }
    }

    /// <summary>
    /// 用于滚动，当UIPanel移动时会调用此函数
    /// </summary>
    private void OnMove(UIPanel panel)
    {
        // The panel argument is ignored; WrapItem reads the stored panel.
        WrapItem();
    }

    /// <summary>
    /// 重排物体
    /// </summary>
    private void WrapItem()
    {
        _panelCorners = _panel.localCorners;
        //panel移动到左下角时,panel.localCorners[0]是左下角的坐标,panel.localCorners[2]是右上角
        //使用panel中心点作为判断移动的点，panel一半的宽、高值作为移动距离
        Vector3 panelCenterPos = Vector3.Lerp(_panelCorners[0], _panelCorners[2], 0.5f);
        float moveDis;
        Vector2 offsetPos = _panel.clipOffset;
        int wrapMaxNum = _perLine * _lineNum;
        switch (_scrollView.movement)
        {
            case UIScrollView.Movement.Vertical:
                // True when clipOffset.y has dropped since the previous call.
                bool scrollUp = offsetPos.y - _panelOffset.y < 0;
                // The last slot's name is the highest index in the pool and the first slot's name
                // the lowest.
                string childName = _childrenList[wrapMaxNum - 1].name;
                int childNameInt = int.Parse(childName);
                string firstChildName = _childrenList[0].name;
                int firstChildNameInt = int.Parse(firstChildName);
                // Restriction is turned on when the first row holds index 0 and the offset hasn't
                // dropped, or when the pool already reaches past the last item and it has, so the
                // view springs back at either end.
                _scrollView.restrictWithinPanel = firstChildNameInt <= 0 && scrollUp == false
                    || (childNameInt >= _dataCnt && scrollUp == true);

                // Half the pool's height; moving a line by twice this puts it just beyond the
                // other end. Example: cells of 100 and 8 lines give 400, and a line moves by 800.
                moveDis = _cellHeight * _lineNum * 0.5f;
                // The first row's height above the panel centre, counting the grid's own offset.
                float distance = _childrenList[0].localPosition.y + transform.localPosition.y - panelCenterPos.y;
                if (distance > moveDis && childNameInt < _dataCnt)
                {
                    for (int i = 0; i < _perLine; i++)
                    {
                        // New indices follow the current last one: with last 015 and 2 per line,
                        // the moved rows become 016 and 017.
                        int newTempIndex = int.Parse(childName) + i + 1;
                        Transform tempTran = _childrenList[i];
                        Vector3 tempPos = tempTran.localPosition;
                        tempTran.localPosition = new Vector3(tempPos.x, tempPos.y - moveDis * 2, tempPos.z);
                        tempTran.name = string.Format("{0:D3}", newTempIndex);
                        if (newTempIndex >= 0 && newTempIndex <= _dataCnt - 1)
                        {
                            tempTran.gameObject.SetActive(true);
                            if (_onItemSet != null)
                            {
                                _onItemSet(tempTran.gameObject, newTempIndex, _dataList[newTempIndex]);
                            }
                        }
                        else
                        {
                            tempTran.gameObject.SetActive(false);
                        }
                    }
                    // After the sort the moved rows sit at the end of the list, keeping slot order
                    // equal to index order.
                    _childrenList.Sort((Transform trans1, Transform trans2) => int.Parse(trans1.name).CompareTo(int.Parse(trans2.name)));
                }
                else
                {
                    // The mirror case: the last row has dropped more than half the pool below the
                    // centre and lower indices remain.
                    distance = _childrenList[wrapMaxNum - 1].localPosition.y + transform.localPosition.y - panelCenterPos.y;
                    if (distance < -moveDis && firstChildNameInt > 0)
                    {
                        for (int i = 0; i < _perLine; i++)
                        {
                            // The last slots take the indices just below the first: with first
                            // 016, the last slot becomes 015 and the one before it 014.
                            int newTempIndex = int.Parse(firstChildName) - i - 1;
                            Transform tempTran = _childrenList[wrapMaxNum - 1 - i];
                            Vector3 tempPos = tempTran.localPosition;
                            tempTran.localPosition = new Vector3(tempPos.x, tempPos.y + moveDis * 2, tempPos.z);
                            tempTran.name = string.Format("{0:D3}", newTempIndex);
                            // Negative indices from the first line of data are hidden rather than
                            // bound.
                            if (newTempIndex >= 0 && newTempIndex <= _dataCnt - 1)
                            {
                                tempTran.gameObject.SetActive(true);
                                if (_onItemSet != null)
                                {
                                    _onItemSet(tempTran.gameObject, newTempIndex, _dataList[newTempIndex]);
                                }
                            }
                            else
                            {
                                tempTran.gameObject.SetActive(false);
                            }
                        }
                        _childrenList.Sort((Transform trans1, Transform trans2) => int.Parse(trans1.name).CompareTo(int.Parse(trans2.name)));
                    }
                }
                break;
            // Horizontal lists are laid out but never recycled.
            case UIScrollView.Movement.Horizontal: break;
            default: break;
        }
        _panelOffset = _panel.clipOffset; //保存下当前点，用以计算滚动的方向
    }

    /// <summary>
    /// Destroys the rows, empties the list and sets _firstSet so the next SetData builds them again.
    /// </summary>
    public void ClearChildList()
    {
        if (_childrenList != null && _childrenList.Count > 0)
        {
            for (int i = 0; i < _childrenList.Count; i++)
            {
                // Destroyed objects go away after the current frame; the list is cleared right
                // away, so nothing here reaches them again.
                GameObject.Destroy(_childrenList[i].gameObject);
            }
            _childrenList.Clear();
            _firstSet = true;
        }
    }
}
