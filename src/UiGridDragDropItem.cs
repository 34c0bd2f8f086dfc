/*
 * Extends NGUI's drag-and-drop item for formation grid slots that each carry a UIGrid1Item. A
 * click removes the slot's card from the grid data and announces it with a GridDragDrop event. A
 * drag, when enabled and allowed for the slot, clones the slot if cloneOnDrag is set and remembers
 * the source in GameData.Ins.GridPressItem. Dropping on another slot swaps the two slots' cards,
 * mirrors the swap into GameData.Ins.m_gridTempArr and fires GridDragDrop; check-panel drags also
 * send start and finish events.
 */
using UnityEngine;
using SLG;
using Client.Data;
using DataMgr;

[AddComponentMenu("NGUI/Examples/Drag and Drop Item (Example)")]
public class UiGridDragDropItem : UIDragDropItem
{
    public GameObject prefab;

    /// <summary>
    /// Drags start only when this is true, and it defaults to false.
    /// </summary>
    public bool IsDragDrop = false;

    /// <summary>
    /// 点击
    /// </summary>
    protected override void OnClick()
    {
        base.OnClick();

        int cardId = 0;
        SLG.EventArgs args = null;
        // While the team-check grid flag is set, clicks change nothing.
        if (DataManager.getCheckTeamData().isCheckGrid == true)
        {
            return;
        }

        //地图布阵
        GridType type = DataManager.getGridData().m_gridType;
        // On the crusade grid a missing UIGrid1Item or an empty slot ends the click; the other
        // branch only checks the card.
        if (type == GridType.CrusadeGrid)
        {
            UIGrid1Item item = base.gameObject.GetComponent<UIGrid1Item>();
            if (item == null)
            {
                UIGrid1Item item1 = base.gameObject.GetComponent<UIGrid1Item>();
                if (item1 == null || item1.Card == null)
                {
                    return;
                }
                cardId = item1.Card.data.Id;

                args = new SLG.EventArgs(cardId);
                args.m_type = item1.Card.data.Type;
                item1.Card = null;
                DataManager.getGridData().RemoveByCardId(cardId);
            }
            else
            {
                if (item.Card == null)
                {
                    return;
                }
                cardId = item.Card.data.Id;

                args = new SLG.EventArgs(cardId);
                args.m_type = item.Card.data.Type;
                item.Card = null;
                DataManager.getGridData().RemoveByCardId(cardId);
            }
        }
        else
        {

            UIGrid1Item item = base.gameObject.GetComponent<UIGrid1Item>();
            if (item.Card == null)
            {
                return;
            }
            cardId = item.Card.data.Id;

            args = new SLG.EventArgs(cardId);
            args.m_type = item.Card.data.Type;
            // Emptying the slot and removing the card id from grid data keep view and data in
            // step, while args keeps the id and type for listeners.
            item.Card = null;
            DataManager.getGridData().RemoveByCardId(cardId);
        }
        // Reached only after a card was removed, so args is never null here.
        SLG.GlobalEventSet.FireEvent(SLG.eEventType.GridDragDrop, args);        
    }
	protected override void OnDragStart()
	{
        if (IsDragDrop == false)
            return;

        if (DataManager.getGridData().m_gridType == GridType.CrusadeGrid)
        {
            if (null == gameObject.GetComponent<UIGrid1Item>())            
                return;
            
            // Empty slots and cards of Type 2 can't be dragged on the crusade grid; elsewhere the
            // slot's own Type 2 blocks the drag.
            if (gameObject.GetComponent<UIGrid1Item>().Card == null || gameObject.GetComponent<UIGrid1Item>().Card.card.Type == 2)
                return;            
        }
        else
        {            
            if (gameObject.GetComponent<UIGrid1Item>().Type == 2)
                return;
        }
        if (restriction != Restriction.None)
        {
            if (restriction == Restriction.Horizontal)
            {
                Vector2 totalDelta = UICamera.currentTouch.totalDelta;
                // With Horizontal, a total delta of (3, 5) is more vertical than horizontal, so no
                // drag starts; Vertical is the mirror case.
                if (Mathf.Abs(totalDelta.x) < Mathf.Abs(totalDelta.y)) return;
            }
            else if (restriction == Restriction.Vertical)
            {
                Vector2 totalDelta = UICamera.currentTouch.totalDelta;
                if (Mathf.Abs(totalDelta.x) > Mathf.Abs(totalDelta.y)) return;
            }
            else if (restriction == Restriction.PressAndHold)
            {
                // Press-and-hold needs pressAndHoldDelay seconds since the press.
                if (mPressTime + pressAndHoldDelay > RealTime.time) return;
            }
        }

        if (cloneOnDrag)
        {           
            // The source slot is remembered here because the release runs on the clone and reads
            // the source from this field.
            GameData.Ins.GridPressItem = gameObject;
            GameObject clone = NGUITools.AddChild(transform.parent.gameObject, gameObject);
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            clone.transform.localScale = transform.localScale;
            UIButtonColor bc = clone.GetComponent<UIButtonColor>();
            if (bc != null) bc.defaultColor = GetComponent<UIButtonColor>().defaultColor;
            UICamera.currentTouch.dragged = clone;
            UiGridDragDropItem item = clone.GetComponent<UiGridDragDropItem>();
            // The touch and pressed and dragging state move to the clone, and the original gets
            // OnPress and OnHover false, so only the clone follows the finger.
            item.mTouch = mTouch;
            item.mPressed = true;
            item.mDragging = true;
            item.Start();
            item.OnDragDropStart();
            if (UICamera.currentTouch == null)
            {
                UICamera.currentTouch = mTouch;
            }
            mTouch = null;
            UICamera.Notify(gameObject, "OnPress", false);
            UICamera.Notify(gameObject, "OnHover", false);            
            // On the check panel, listeners hear that a drag began; release fires the matching
            // finish event.
            if (DataManager.getGridData().pDragPanelType == DragPanelType.CheckPanel)
            {                
                SLG.GlobalEventSet.FireEvent(SLG.eEventType.GridDragDropStart, null);
            }
        }
        else
        {
            OnDragDropStart();
        }
	}
    //UIDragDropItem
    protected override void OnDragDropRelease(GameObject surface)
    {
        if (surface != null)
        {
            // Only a surface with ExampleDragDropSurface triggers a swap; any other drop goes to
            // the base handler.
            ExampleDragDropSurface drag = surface.GetComponent<ExampleDragDropSurface>();
            if (drag != null)
            {               
                Card tmpCard = null;
                int tmpId = 0;
                if (DataManager.getGridData().m_gridType == GridType.CrusadeGrid)
                {					
                    UIGrid1Item grabItem = GameData.Ins.GridPressItem.GetComponent<UIGrid1Item>();
                    // The id is -1 because two slots trade cards instead of one card entering or
                    // leaving.
                    SLG.EventArgs args = new SLG.EventArgs(-1);                        
                    args.m_type = grabItem.Card.data.Type;
                    
                    UIGrid1Item placeItem = surface.gameObject.GetComponent<UIGrid1Item>();
					if (placeItem.Card != null)
					{
						tmpCard = placeItem.Card;	

					}

                    tmpId = grabItem.id;
                    placeItem.Card = grabItem.Card;
                    int[] arr = GameData.Ins.m_gridTempArr;
                    // m_gridTempArr is indexed by slot id and holds card ids, with 0 for empty:
                    // moving card 105 from slot 2 onto slot 4 holding 201 sets arr[4] = 105 and
                    // arr[2] = 201, or arr[2] = 0 if slot 4 was empty.
                    arr[placeItem.id] = grabItem.Card.card.Id;
                    grabItem.Card = tmpCard;

                    if (tmpCard == null)
                    {
                        arr[tmpId] = 0;
                    }
                    else
                    {
                        arr[tmpId] = tmpCard.card.Id;
                    }
                    SLG.GlobalEventSet.FireEvent(SLG.eEventType.GridDragDrop, args);
                }
                else
                {
                    UIGrid1Item grabItem = GameData.Ins.GridPressItem.GetComponent<UIGrid1Item>();
                    SLG.EventArgs args = new SLG.EventArgs(-1);

                    args.m_type = grabItem.Card.data.Type;
                    // Only this non-crusade branch sets m_obj to 1.
                    args.m_obj = 1;

                    UIGrid1Item placeItem = surface.gameObject.GetComponent<UIGrid1Item>();
                    if (placeItem.Card != null)
                    {
                        tmpCard = placeItem.Card;

                    }
                    if (tmpCard != null)
                    {
                        // Dropping a card onto a slot with the same card id swaps nothing and
                        // fires no GridDragDrop, only the finish event.
                        if (grabItem.Card.card.Id == tmpCard.card.Id)
                        {
                            NGUITools.Destroy(gameObject);
                            if (DataManager.getGridData().pDragPanelType == DragPanelType.CheckPanel)
                            {                                
                                SLG.GlobalEventSet.FireEvent(SLG.eEventType.GridDragDropFinish, null);
                            }
                            return;
                        }
                    }
                    tmpId = grabItem.id;
                    placeItem.Card = grabItem.Card;                    
                    int[] arr = GameData.Ins.m_gridTempArr;
                    arr[placeItem.id] = grabItem.Card.card.Id;
                    grabItem.Card = tmpCard;
                    if (tmpCard == null)
                    {
                        arr[tmpId] = 0;
                    }
                    else
                    {
                        arr[tmpId] = tmpCard.card.Id;
                    }
                    SLG.GlobalEventSet.FireEvent(SLG.eEventType.GridDragDrop, args);
                }                               
                // The dragged object is destroyed once the slots hold their new cards.
                NGUITools.Destroy(gameObject);                
                if (DataManager.getGridData().pDragPanelType == DragPanelType.CheckPanel)
                {                                      
                    SLG.GlobalEventSet.FireEvent(SLG.eEventType.GridDragDropFinish, null);           
                }
                return;
            }
        }        
        base.OnDragDropRelease(surface);
        // Drops that miss a swap surface still send the finish event on the check panel.
        if (DataManager.getGridData().pDragPanelType == DragPanelType.CheckPanel)
        {                               
            SLG.GlobalEventSet.FireEvent(SLG.eEventType.GridDragDropFinish, null);            
        }
    }	
}
