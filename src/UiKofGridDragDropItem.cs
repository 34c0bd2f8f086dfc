/*
 * Drag-and-drop behaviour for card slots in a grid, built on NGUI's UIDragDropItem. A click
 * removes the slot's card from the grid data and fires GridDragDrop. A drag, when enabled, can
 * clone the item and hand the touch to the clone, while storing the source item in
 * GameData.Ins.GridPressItem. Dropping onto an ExampleDragDropSurface reads that stored source and
 * swaps card ids between the two ReadyCards slots, so OnDragStart must have run before the
 * release.
 */
using UnityEngine;

public class UiKofGridDragDropItem :UIDragDropItem
{
    public GameObject prefab;
    /// <summary>
    /// 是否拖放	 鼠标拖动
    /// </summary>
    public bool IsDragDrop;
    /// <summary>
    /// 是否是点击
    /// </summary>
    public bool IsClick=false;
    //点击从锁阵去掉卡牌
    protected override void OnClick()
    {
        // When IsClick is true, clicks are ignored entirely, including the base handling.
        if (IsClick)
        {
            return;
        }
        base.OnClick();
        int CardID = 0;
        SLG.EventArgs arg = null;
        UIGrid1Item Node = gameObject.GetComponent<UIGrid1Item>();
        // An empty slot produces no removal and no event.
        if (Node.Card == null)
        {
            return;
        }
        // The id and type are read before Node.Card is cleared, because the event arguments still
        // need them afterward.
        CardID = Node.Card.data.Id;
        arg = new SLG.EventArgs(CardID);
        arg.m_type = Node.Card.data.Type;
        Node.Card = null;
        DataMgr.DataManager.getGridData().RemoveByCardId(CardID);
        SLG.GlobalEventSet.FireEvent(SLG.eEventType.GridDragDrop, arg);
    }

    /// <summary>
    /// 鼠标拖卡牌
    /// </summary>
    protected override void OnDragStart()
    {
        // With IsDragDrop false, no drag ever starts from this item.
        if (!IsDragDrop)
            return;
        // Constrain the dragging to be horizontal only or vertical only if needed.
        if (restriction != Restriction.None)
        {
            // For Horizontal, a drag whose delta is (3, 8) is rejected because the vertical
            // movement is larger. Vertical is the mirror case, and PressAndHold waits until
            // pressAndHoldDelay has passed since the press.
            if (restriction == Restriction.Horizontal)
            {
                Vector2 totalDelta = UICamera.currentTouch.totalDelta;
                if (Mathf.Abs(totalDelta.x) < Mathf.Abs(totalDelta.y)) return;
            }
            else if (restriction == Restriction.Vertical)
            {
                Vector2 totalDelta = UICamera.currentTouch.totalDelta;
                if (Mathf.Abs(totalDelta.x) > Mathf.Abs(totalDelta.y)) return;
            }
            else if (restriction == Restriction.PressAndHold)
            {
                if (mPressTime + pressAndHoldDelay > RealTime.time) return;
            }
        }
        if (cloneOnDrag)
        {
            // Records the original item so the release handler, which runs on the clone, can find
            // the source slot and its card.
            GameData.Ins.GridPressItem = gameObject;
            //创建一个道具 用于拖动用的
            GameObject clone = NGUITools.AddChild(transform.parent.gameObject, gameObject);
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            clone.transform.localScale = transform.localScale;
            UIButtonColor bc = clone.GetComponent<UIButtonColor>();
            if (bc != null)
            {
                bc.defaultColor = GetComponent<UIButtonColor>().defaultColor;
            }
            // Set the new object as the dragged object
            UICamera.currentTouch.dragged = clone;

            // Grab the reference to the drag and drop object and start the drag from there
            UiKofGridDragDropItem item = clone.GetComponent<UiKofGridDragDropItem>();
            // The clone takes over the touch and the pressed and dragging state. Start is called
            // by hand because the clone was created only this frame.
            item.mTouch = mTouch;
            item.mPressed = true;
            item.mDragging = true;
            item.Start();
            item.OnDragDropStart();

            // If mCurrentTouch is null, we're being dragged by the mouse
            if (UICamera.currentTouch == null) UICamera.currentTouch = mTouch;

            // Clear out the local touch field and disable the current object
            mTouch = null;
            // The original is told its press and hover ended, because its touch now belongs to the
            // clone.
            UICamera.Notify(gameObject, "OnPress", false);
            UICamera.Notify(gameObject, "OnHover", false);
        }
        else OnDragDropStart();
    }
    /// <summary>
    /// Handles a drop onto another grid slot; any other surface falls through to the base
    /// behaviour.
    /// </summary>
    protected override void OnDragDropRelease(GameObject surface)
    {
        //将锁阵页面的道具 拖动到上阵页面的道具上
        if (surface != null)
        {
            ExampleDragDropSurface gridSurface = surface.GetComponent<ExampleDragDropSurface>();
            if (gridSurface != null)
            {
                Client.Data.Card gridCard = null;
                int sourceSlot = 0;
                UIGrid1Item UIGridItem = (GameData.Ins.GridPressItem).GetComponent<UIGrid1Item>();
                SLG.EventArgs arg = new SLG.EventArgs(-1);
                arg.m_type = UIGridItem.Card.data.Type;
                arg.m_obj = 1;
                UIGrid1Item UIGridItemI = gridSurface.gameObject.GetComponent<UIGrid1Item>();
                gridCard = UIGridItemI.Card;
                // Dropping a card onto the slot that already holds it only removes the dragged
                // object, with no data change and no event.
                if (gridCard != null && UIGridItem.Card.card.Id == gridCard.card.Id)
                {
                    NGUITools.Destroy(gameObject);
                    return;
                }
                sourceSlot = UIGridItem.id;
                // This is a swap: if source slot 2 holds card 101 and target slot 4 holds card
                // 205, then ReadyCards[4] becomes 101 and ReadyCards[2] becomes 205. If the target
                // was empty, the source slot is set to 0.
                Singleton<Client.Data.UserData>.me.player.Kof.ReadyCards[UIGridItemI.id] = UIGridItem.Card.card.Id;
                if (gridCard == null)
                {
                    Singleton<Client.Data.UserData>.me.player.Kof.ReadyCards[sourceSlot] =0;
                }
                else
                {
                    Singleton<Client.Data.UserData>.me.player.Kof.ReadyCards[sourceSlot] = gridCard.card.Id;
                }
                SLG.GlobalEventSet.FireEvent(SLG.eEventType.GridDragDrop, arg);
                // The dragged object is destroyed once the ids are written and the event has
                // fired.
                NGUITools.Destroy(gameObject);
                return;
            }
        }
        base.OnDragDropRelease(surface);
    }
}
