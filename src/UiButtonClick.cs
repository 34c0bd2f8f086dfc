/*
 * Gives a button press feedback: pressing shrinks it to 0.95 and releasing restores full size.
 * Each click alternates which of NormalSprite and OnClickSprite is shown, starting with
 * NormalSprite on the first click.
 */
using UnityEngine;

using Common;
using Client.Data;

public class UiButtonClick : MonoBehaviour
{
    public GameObject NormalSprite;
    public GameObject OnClickSprite;
    private bool IsFirstClick;

    // Use this for initialization
    void Start()
    {
        IsFirstClick = false;
    }

    private void Update()
    {
    }

    void OnClick()
    {
        // Objects tagged "TaskItem", or whose parent is, skip the sprite toggle. The parent check
        // needs a parent to exist unless the object itself carries the tag.
        if (gameObject.tag == "TaskItem" || this.transform.parent.gameObject.tag == "TaskItem")
        {
            return;
        }
        if (IsFirstClick == false)
        {
            NormalSprite.SetActive(true);
            OnClickSprite.SetActive(false);
            IsFirstClick = true;

        }
        else
        {
            OnClickSprite.SetActive(true);
            NormalSprite.SetActive(false);
            IsFirstClick = false;
        }
    }

    void OnPress(bool IsPress)
    {
        if (IsPress)
            gameObject.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
        if(!IsPress)
            gameObject.transform.localScale = Vector3.one;
    }

    void OnDrag(Vector2 delta)
    {

    }

    /// <summary>
    /// Adds a TweenScale from 0.95 to 1 over 0.05 seconds. When it finishes, Delete removes every
    /// UITweener on the object, not only this one.
    /// </summary>
    void back()
    {
        TweenScale item = gameObject.AddComponent<TweenScale>();
        item.from = new Vector3(0.95f, 0.95f, 0.95f);
        item.to = new Vector3(1f, 1f, 1f);
        item.duration = 0.05f;
        item.AddOnFinished(new EventDelegate(Delete));
    }
    void Delete()
    {
        UITweener[] items = gameObject.GetComponents<UITweener>();
        foreach (UITweener it in items)
        {
            Destroy(it);
        }
    }
}
