/*
 * Builds a modal confirm dialog from a prefab stored in Resources and parents it under the UI
 * root. It fills in the labels and wires the two buttons to OnConfirmClick and OnCancelClick.
 * Either click runs its callback, if one was given, and then destroys the dialog object, so each
 * dialog answers one click. The caller gets the component back and can keep or ignore it.
 */
using UnityEngine;
using System;

public class UiConfirmDialog : MonoBehaviour
{

    public UILabel labelTitle;
    public UILabel labelContent;
    public UILabel labelConfirm;
    public UILabel labelCancel;

    public UIButton btnConfirm;
    public UIButton btnCancel;

    private Action confirmCallBack;
    private Action cancelCallBack;

    public static UiConfirmDialog Begin(string title, string content, Action confirmCallBack, Action cancelCallBack=null)
    {
        // Passing null for both button texts keeps whatever the prefab's confirm and cancel labels
        // already show.
        return UiConfirmDialog.Begin(title, content, null, null, confirmCallBack, cancelCallBack);
    }
    public static UiConfirmDialog Begin(string title, string content, string confirm, string cancel, Action confirmCallBack, Action cancelCallBack = null)
    {
        GameObject prefab = Resources.Load<GameObject>("UiPrefab/UiConfirmDialog");
        GameObject go = GameObject.Instantiate(prefab);
        go.transform.parent = UI.PanelManage.me.getRoot().transform;
        go.transform.localScale = Vector3.one;
        // Scale and position are reset after reparenting so the dialog sits at the root's origin
        // at unit scale.
        go.transform.localPosition = Vector3.zero;

        UiConfirmDialog item = go.GetComponent<UiConfirmDialog>();
        item.labelTitle.text = title;
        item.labelContent.text = content;
        item.confirmCallBack = confirmCallBack;
        item.cancelCallBack = cancelCallBack;

        if (confirm != null) item.labelConfirm.text = confirm;
        if (cancel != null) item.labelCancel.text = cancel;

        // Assigning with = replaces any click handler already on these buttons instead of adding
        // to it.
        UIEventListener.Get(item.btnConfirm.gameObject).onClick = item.OnConfirmClick;
        UIEventListener.Get(item.btnCancel.gameObject).onClick = item.OnCancelClick;

        return item;
    }

    public void OnConfirmClick(GameObject go)
    {
        if(confirmCallBack!=null) confirmCallBack();
        // The callback runs before Destroy is called. Unity destroys the object at the end of the
        // frame, so the callback can still use the dialog.
        Destroy(this.gameObject);
    }
    public void OnCancelClick(GameObject go)
    {
        if (cancelCallBack != null) cancelCallBack();
        Destroy(this.gameObject);
        
    }
}
