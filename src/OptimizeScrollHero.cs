/*
 * Recycles a fixed set of NGUI item objects under a vertical UIScrollView so a long data list is
 * shown with only a few rows of live objects. SetData stores the data and, on its first call, runs
 * Init, which builds perLine × lineNum items from the template and hooks the panel's clip-move
 * event. Later SetData calls rebind the existing items from index 0. While the panel scrolls,
 * WrapItem moves a whole row from one end of the block to the other, renames it with its new data
 * index and rebinds it. The items' names are the shared state: each holds a data index, and
 * _childrenList is kept sorted by it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 优化列表滑动
/// </summary>
public class OptimizeScrollHero : MonoBehaviour
{
    /// <summary>
    /// Fills one item from the item object, its data index and the element at that index. When it
    /// is null, items are still shown or hidden, but nothing is bound.
    /// </summary>
    private Action<GameObject,int,object> _onItemSet;

    private UIScrollView _scrollView;
    private UIPanel _panel;
    private List<Transform> _childrenList;
    private Vector3[] _panelCorners;
    /// <summary>
    /// Row pitch in local units. Init fixes it at 240, and WrapItem moves rows by multiples of it.
    /// </summary>
    private float _cellHeight;
	private int _perLine;
	private GameObject _template;
    private int _lineNum;      //滑动框内能显示的行数
    private Vector2 _panelOffset;   //panel的偏移值
    private int _dataCnt;
    private List<object> _dataList;

    /// <summary>
    /// While true, the next SetData runs Init. ClearChildList sets it back to true to force a
    /// rebuild.
    /// </summary>
    public bool _firstSet = true;

    void Init()
    {
        _scrollView = NGUITools.FindInParents<UIScrollView>(transform);
        _panel = NGUITools.FindInParents<UIPanel>(transform);
        // Plain assignment replaces any handler already on this panel, so this becomes the only
        // clip-move listener.
        _panel.onClipMove = OnMove;
        _childrenList = new List<Transform>();
        _panelCorners = _panel.localCorners;
        
        _cellHeight = 240;
        _perLine = 4;
        
        // 每列个数, 至少为1
        if (_perLine == 0)
        {
            _perLine = 1;
        }

        // This stays off while rows are being recycled. WrapItem turns it back on only at either
        // end of the data.
        _scrollView.restrictWithinPanel = false;
        switch (_scrollView.movement)
        {
            case UIScrollView.Movement.Vertical:
                // This is the number of visible rows plus two spare rows. Example: a panel 600
                // high gives ceil(600/240) + 2 = 5 rows, so 4 × 5 = 20 items. With any other
                // movement, _lineNum stays 0 and no items are built.
                _lineNum = Mathf.CeilToInt((_panelCorners[2].y - _panelCorners[0].y) / _cellHeight) + 2;
                break;
            case UIScrollView.Movement.Horizontal:
                _lineNum = Mathf.CeilToInt((_panelCorners[2].x - _panelCorners[0].x) / _cellHeight) + 2;
                break;
            default:
                break;
        }
        int len = _perLine * _lineNum;
        GameObject go;
        
        for (int i = 0; i < len; i++)
        {
            go = NGUITools.AddChild(this.gameObject, _template);
            // The name holds the data index. WrapItem parses it back and sorts the items by its
            // numeric value, so list order stays equal to index order.
            go.name = string.Format("{0:D3}", i);
            // Items past the end of the data are created but hidden, so a short list still owns a
            // full block of items.
            if (i < _dataCnt)
            {
                if (_onItemSet != null)
                {
                    _onItemSet(go, i, _dataList[i]);
                }
            }
            else
            {
                go.SetActive(false);
            }
            _childrenList.Add(go.transform);
        }

        // Baseline for WrapItem's direction test, which compares the next clip offset against it.
        _panelOffset = _panel.clipOffset;
    }

    /// <summary>
    /// 设置显示的数据
    /// </summary>
    /// <param name="itemSet">每一列游戏物体设置数据方法</param>
    /// <param name="dataList">数据集合</param>
	/// <param name="addItem">子项的游戏物体</param>
	public void SetData<T>(Action<GameObject,int,object> itemSet,List<T> dataList,GameObject addItem)
    {
		// These must be stored before Init, which instantiates from _template and binds from
		// _dataList.
		_template = addItem;
        _onItemSet = itemSet;
        _dataCnt = dataList.Count;
        // The elements are copied into a new list of object, so later changes to the caller's list
        // are not seen until SetData runs again.
        _dataList = new List<object>();
        for(int i = 0;i< dataList.Count;i++)
        {
            _dataList.Add(dataList[i]);
        }

        if (_firstSet)
        {
            Init();
            _firstSet = false;
        }
        else
        {
            // On this rebind path, items keep their current positions and are renamed 0, 1, 2… in
            // list order.
            GameObject go;
            for (int i = 0; i < _childrenList.Count; i++ )
            {
                go = _childrenList[i].gameObject;
                go.name = string.Format("{0:D3}", i);
                if (i < _dataCnt)
                {
                    go.SetActive(true);
                    if (_onItemSet != null)
                    {
                        _onItemSet(go, i, _dataList[i]);
                    }
                }
                else
                {
                    go.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 移动监听
    /// </summary>
	void OnMove(UIPanel panel)
	{
       WrapItem();
    }

    /// <summary>
    /// 滑动框的移动方法
    /// </summary>
	void WrapItem()
	{
        // Re-read on every call because the panel's clip region moves while scrolling.
        _panelCorners = _panel.localCorners;
        Vector3 panelCenter = Vector3.Lerp(_panelCorners[0], _panelCorners[2], 0.5f);
        float dirOffset;

        Vector2 nowPanelOffset = _panel.clipOffset;

        //滑动框总显示数
        int totalShowNum = _perLine * _lineNum;

        switch (_scrollView.movement)
        {
            case UIScrollView.Movement.Vertical:
		        bool moveUp = (nowPanelOffset.y - _panelOffset.y) < 0;      //向上滑动，panel的偏移值会变小

		        //最后一个Item的id
		        int lastItemId = int.Parse(_childrenList[totalShowNum-1].name);
		        //最前一个Item的id
		        int firstItemId = int.Parse(_childrenList[0].name);

                // Spring-back is re-enabled at the top when scrolling back toward index 0. It is
                // also re-enabled at the bottom when the last item is past the data and scrolling
                // continues. In between it stays off so recycled rows can move freely.
                if (firstItemId <= 0 && !moveUp)
                {
                    _scrollView.restrictWithinPanel = true;
		        }
		        else if((lastItemId >= (_dataCnt))&&(moveUp))
		        {
			        _scrollView.restrictWithinPanel = true;
		        }
		        else
		        {
			        _scrollView.restrictWithinPanel = false;
		        }

		        // Half the height of the whole item block. Example: 5 rows × 240 × 0.5 = 600, so a
		        // row that drifts more than 600 above the panel centre is moved down by 1200, one
		        // block height.
		        dirOffset = _cellHeight * _lineNum * 0.5f;
		        // The first item's y in panel space, measured from the panel centre.
		        float childContent = _childrenList[0].localPosition.y + transform.localPosition.y - panelCenter.y;

                // 判断列表往上走    满足条件 1:超出指定边界 2:最后一个Item的id小于总数
		        if ((childContent > dirOffset) && (lastItemId < _dataCnt))
		        {
			        //往上走
			        for (int i = 0; i < _perLine; i++)
			        {
                        // New indices continue after the current last one. Example: last = 19 with
                        // perLine 4 gives 20, 21, 22, 23.
                        int childIdx = int.Parse(_childrenList[totalShowNum - 1].name) + i + 1;
				        Transform go = _childrenList[i];
				        Vector3 goPos = go.localPosition;
				        go.localPosition = new Vector3(goPos.x, goPos.y - dirOffset * 2, goPos.z);
				
				        go.name = string.Format("{0:D3}", childIdx);
				        if (childIdx >= 0 && childIdx <= (_dataCnt -1))
				        {
					        go.gameObject.SetActive(true);
					        if (_onItemSet !=null)
					        {
						        _onItemSet(go.gameObject, childIdx, _dataList[childIdx]);
					        }
				        }
				        else
				        {
					        go.gameObject.SetActive(false);
				        }
			        }
			        // The moved items now hold the highest indices, so sorting puts them at the
			        // end and list entry 0 is again the top row.
			        _childrenList.Sort(SortByIndex);
		        }
		        else
		        {
			        // Same test for the last item, this time below the centre.
			        childContent = _childrenList[totalShowNum - 1].localPosition.y + transform.localPosition.y - panelCenter.y;
			        //判断列表往下走
			        if (childContent < -dirOffset && firstItemId > 0)
			        {
                        for (int i = 0; i < _perLine; i++)
                        {
					        // Indices count down from the current first one. Example: first = 20
					        // gives 19, 18, 17, 16 on the last four list entries. If first is not
					        // a multiple of perLine, the result can drop below 0. Such items get
					        // names like -001, which int.Parse still reads, and the range check
					        // below hides them.
					        int childIdx = int.Parse(_childrenList[0].name) - i - 1;
					        Transform go = _childrenList[totalShowNum - 1 - i];
					        Vector3 goPos = go.localPosition;
					        go.localPosition = new Vector3(goPos.x, goPos.y + dirOffset * 2, goPos.z);
                    
					        go.name = string.Format("{0:D3}", childIdx);
					        if (childIdx >= 0 && childIdx <= _dataCnt-1)
					        {
						        go.gameObject.SetActive(true);
						        if (_onItemSet != null)
						        {
							        _onItemSet(go.gameObject, childIdx, _dataList[childIdx]);
						        }
					        }
					        else
					        {
						        go.gameObject.SetActive(false);
					        }
                        }
				        _childrenList.Sort(SortByIndex);
                    }
                }
                break;
            case UIScrollView.Movement.Horizontal:
                // Horizontal panels get their items from Init, but their rows are not recycled
                // here.
                break;
            default:
                break;
        }
        // Stored so the next call measures direction from this position.
        _panelOffset = _panel.clipOffset;
    }

    /// <summary>
    /// 清除所有item
    /// </summary>
    public void ClearChildList()
    {
        // Destroys every item and empties the list. Resetting _firstSet makes the next SetData
        // rebuild through Init.
        if (_childrenList != null)
		{
			if (_childrenList.Count>0)
			{
				for (int i = 0; i < _childrenList.Count; i++)
				{
					Destroy(_childrenList[i].gameObject);
				}
			}
			_childrenList.Clear();
			_firstSet = true;
		}
    }

    private static int SortByIndex(Transform a, Transform b)
    {
        // Parsed numbers are compared, not strings, so 1000 sorts after 999 and -001 before 000.
        return int.Parse(a.name).CompareTo(int.Parse(b.name));
    }

    /// <summary>
    /// 根据id获取某个游戏物体
    /// </summary>
    /// <returns>The game object by identifier.</returns>
    /// <param name="id">Identifier.</param>
    public GameObject GetGameObjectById(int id)
    {
        // Matches on the HeroCard's CardId, not on the data index in the name. Hidden items are
        // searched too, and the first match wins.
        for (int i = 0; i < _childrenList.Count; i++)
        {
            HeroCard ctrlCard = _childrenList[i].GetComponent<HeroCard>();
            if (ctrlCard.CardId == id)
            {
                return _childrenList[i].gameObject;
            }
        }
        return null;
    }
}
