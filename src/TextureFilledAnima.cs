/*
 * Plays a two-stage effect. First a horizontally filled sprite grows from empty to full over
 * successive frames, then its first child is shown and the first UITweener under this object plays
 * forward. Init must run before Reset or Play, because it caches the sprite, child, tweens and
 * panel that they use. When the tween ends, onFinished runs and then Play is called on nextPlay,
 * so several instances can be chained into a sequence.
 */
using System;
using Client;
using UI;
using UnityEngine;
using Random = UnityEngine.Random;


public class TextureFilledAnima : MonoBehaviour
{
    UISprite spr;
    UITweener[] tween;
    bool isbegin;
    GameObject obj;
    UIPanel panelobj;
    public Action onFinished;
    private TextureFilledAnima nextPlay;

    //初始化
    public void Init(bool b, Action finishDo, TextureFilledAnima _nextPlay)
    {
        spr = transform.FindChild("Xian").GetComponent<UISprite>();
        obj = spr.transform.GetChild(0).gameObject;
        spr.type = UIBasicSprite.Type.Filled;
        spr.fillDirection = UIBasicSprite.FillDirection.Horizontal;
        // b reverses the horizontal fill direction of the sprite.
        spr.invert = b;

        tween = GetComponentsInChildren<UITweener>();
        panelobj = GetComponentInChildren<UIPanel>();
        onFinished = finishDo;
        nextPlay = _nextPlay;
        if (tween != null)
        {
            // These are added in this order, so the finish callback runs before the next animation
            // in the chain starts.
            tween[0].onFinished.Add(new EventDelegate(OnFinishedDo));
            tween[0].onFinished.Add(new EventDelegate(PlayNext));
        }
        Reset();
    }

    private void PlayNext()
    {
        if (nextPlay != null)
        {
            nextPlay.Play();
        }
    }

    private void OnFinishedDo()
    {
        if (onFinished != null)
        {
            onFinished();
        }
    }

    //复位
    public void Reset()
    {
        tween[0].enabled = false;
        obj.SetActive(false);
        spr.fillAmount = 0.0f;
        isbegin = false;
        tween[0].ResetToBeginning();
    }

    public void playAnimation()
    {

        // Each Update call adds 0.05, so a fill from 0 takes about twenty frames; reaching 1 stops
        // the fill and starts the tween stage.
        spr.fillAmount = spr.fillAmount + 0.05f;
        if (spr.fillAmount >= 1)
        {
            isbegin = false;
            playNextAnimation();
        }
    }

    public void Play()
    {
        Reset();
        if (panelobj != null)
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(panelobj.gameObject);
        isbegin = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isbegin)
        {
            playAnimation();
        }
    }

    void playNextAnimation()
    {
        obj.SetActive(true);
        if (tween != null)
        {
            tween[0].PlayForward();
        }
    }

}
