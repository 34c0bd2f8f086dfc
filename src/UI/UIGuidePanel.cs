/*
 * Drives a tutorial overlay made of a pointing hand, a see-through button laid over the target, a
 * full-screen background that catches other clicks, and a talk bubble with a model. Callers pick
 * one of three setups. updatePosAlpha tweens the hand to one target. updateFromeGotoGo clones two
 * items, draws an arrow between them and repeats the hand's move from one to the other.
 * updatePosAlphaGuid leads with the tip and lets a background click stand for the target. Each
 * setup resets the shared flags and stores the step callback; the first background click
 * afterwards reveals the hand or finishes the step, and onClickHandle sends the save request, runs
 * the callback and plays the target's sound.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Client.Data;

namespace UI
{
    /// <summary>
    /// 引导界面
    /// </summary>
    public class UIGuidePanel : PanelBase
    {
        private const PanelID id = PanelID.GuidePanel;
        GameObject HandSp;
        GameObject HandReal;
        GameObject TipsGo;
        UILabel TipsLabel;
        /// <summary>
        /// Step callback run by onClickHandle. Each setup method sets it, and onHide clears it.
        /// </summary>
        Action onBackHandler;
        UIPlaySound uiPlaySound;
        /// <summary>
        /// Go and Go1 are the clones made by updateFromeGotoGo. Every setup method destroys them
        /// before building its own view.
        /// </summary>
        GameObject Go;
        GameObject Go1;
        GameObject HandAnimation;
        GameObject Bg;
        GameObject m_alphaBtn;
        /// <summary>
        /// Set to true only by updatePosAlphaGuid; it makes the first background click count as
        /// clicking the target.
        /// </summary>
        bool IsClickBg = false;
        UiGuideModel cardModel;
        /// <summary>
        /// Target followed by ReLocationHandSp. Only updatePosAlpha sets it; the other setups clear
        /// it, so the hand is not moved to a target in those modes.
        /// </summary>
        GameObject m_objDest;
        GameObject ObjJianTou;
        /// <summary>
        /// When true at the target click, onClickHandle skips the save request. Each setup resets
        /// it to false.
        /// </summary>
        public bool IsSendSave = false;
        /// <summary>
        /// Armed by each setup so that only the first background click afterwards changes the view.
        /// </summary>
        bool LockClick;
        GameObject m_objDuiWeiGongJi;
        GameObject buZhenTips;
        ParticleAndAnimation handTip;
        /// <summary>
        /// Becomes true when the hand's move tween finishes. Until then, background clicks do not
        /// replay the hand effect.
        /// </summary>
        bool isShowEffect = false;
        /// <summary>
        /// Read by the first background click: if set, the panel hides itself unless the pointer is
        /// over the target button. Setup methods clear it, so callers must set it after calling
        /// them.
        /// </summary>
        public bool IsAutoHideSelf = false;
        /// <summary>
        /// 1 in updateFromeGotoGo's two-item mode and 0 otherwise. HideShow keeps the target button
        /// hidden when it is 1.
        /// </summary>
        int mIntoType = 0;

        public override string GetResPath() { return "GuidePanel.prefab"; }
        public override PanelID GetPanelID() { return PanelID.GuidePanel; }

        protected override void Initimp(List<GameObject> prefabs)
        {
            HandSp = PanelTools.FindChild(Root, "hand");
            HandReal = PanelTools.FindChild(HandSp, "Sprite");
            HandAnimation = PanelTools.FindChild(HandSp, "UiHandTip");
            TipsGo = PanelTools.FindChild(Root, "iconTalk");
            TipsLabel = PanelTools.FindChild<UILabel>(TipsGo, "Label");
            Bg = PanelTools.FindChild(Root, "bg");
            UIEventListener.Get(Bg).onClick = OnBgClickhandle;
            m_alphaBtn = PanelTools.FindChild(Root, "Btn");
            cardModel = PanelTools.Find<UiGuideModel>(Root, "iconTalk/cardModel");
            ObjJianTou = PanelTools.FindChild(Root, "JianTou");
            buZhenTips = PanelTools.FindChild(Root, "BuZhenTiShi");
            // Sets the model camera's local x to 10000 and keeps its y and z.
            if (cardModel != null && cardModel.caModelCamera != null)
            {
                var cameraTrans = cardModel.caModelCamera.transform.localPosition;
                cameraTrans.x = 10000;
                cardModel.caModelCamera.transform.localPosition = cameraTrans;
            }
            // prefabs[1] is the hand effect. It is created under the hand, stopped and centred, so
            // it stays still until a background click replays it.
            handTip = PanelTools.AddChild(HandSp, prefabs[1]).GetComponentInChildren<ParticleAndAnimation>();
            handTip.playOnAwake = false;
            handTip.Stop();
            handTip.gameObject.transform.localPosition = Vector3.zero;

            m_objDuiWeiGongJi = PanelTools.FindChild(Root, "DuiWeiGongJi");

            SetVisible(false);
        }


        void OnHandTweenEndDo()
        {
            Debuger.Log("Show  Hand Tip");
            isShowEffect = true;
        }


        protected override void onShow()
        {
            handTip.Stop();
            
            ObjJianTou.SetActive(false);
            buZhenTips.SetActive(false);

            // Runs only after initialisation. It resets the depth counter, puts the panel on top,
            // sets the model camera to a 50-degree field of view and loads the named guide model.
            if (isInit)
            {
                mDepthCount = 0;
                Singleton<Common.GameUIManager>.me.SetTopPanelDepth(Root, 0);
                cardModel.caModelCamera.fieldOfView = 50;
                UpdateTheModel("xinshouzhidaoyuan");
            }
        }

        private void HideShow(bool b)
        {
            HandSp.SetActive(b);
            if (!b) handTip.Stop();
            // In the two-item mode the target button stays hidden whatever b is, because the
            // cloned items' own colliders take the clicks there.
            if (mIntoType == 1)
            {
                m_alphaBtn.SetActive(false);
            }
            else
            {
                m_alphaBtn.SetActive(b);
            }
        }

        void UpdateTheModel(string cardModelName)
        {
            cardModel.SwitchModel(cardModelName);
        }

        public void HideEffect()
        {
            HandAnimation.SetActive(false);
        }

        /// <summary>
        /// 隐藏手
        /// </summary>
        public void HideHand()
        {
            HandReal.SetActive(false);
        }

        /// <summary>
        /// 隐藏碰撞器
        /// </summary>
        public void HideCollider()
        {
            Bg.SetActive(false);
        }

        /// <summary>
        /// 偏移指引手
        /// </summary>
        /// <param name="offset">偏移</param>
        public void AdjustHandPosition(Vector2 offset)
        {
            // Sets the hand's local x and y to the offset and keeps z. A hand at (10, 20) given
            // offset (5, -5) ends at (5, -5).
            var handLocalPostion = HandSp.transform.localPosition;
            handLocalPostion.x = offset.x;
            handLocalPostion.y = offset.y;
            HandSp.transform.localPosition = handLocalPostion;
        }

        public void AdjustHandPosition1(Vector2 offset)
        {
            // Unlike AdjustHandPosition, this adds the offset. A hand at (10, 20) moved by (5, -5)
            // ends at (15, 15).
            var handLocalPostion = HandSp.transform.localPosition;
            handLocalPostion.x += offset.x;
            handLocalPostion.y += offset.y;
            HandSp.transform.localPosition = handLocalPostion;
        }


        /// <summary>
        /// 偏移碰撞器
        /// </summary>
        /// <param name="offset">偏移</param>
        public void AdjustBoxcolliderPosition(Vector2 offset)
        {
            // Places the target button at the offset in local x and y, keeping z.
            var boxcoliderLocalPosition = m_alphaBtn.transform.localPosition;
            {
                boxcoliderLocalPosition.x = offset.x;
                boxcoliderLocalPosition.y = offset.y;
            }
            m_alphaBtn.transform.localPosition = boxcoliderLocalPosition;
        }



        public void AdjsutTipsAndRolePosition(Vector2 offset, bool isRight = false)
        {
        }



        void onClickHandle(GameObject go)
        {
            // Unless a caller has marked the save as done, the progress save is requested before
            // the callback runs.
            if (IsSendSave == false)
            {
                Singleton<GuideManager>.me.SendToSeverSave(false);
            }

            if (null != onBackHandler)
            {
                onBackHandler();
                // The target's click sound plays only when a callback ran, the target had a
                // UIPlaySound, no battle debug instance exists and sound is enabled.
                if (uiPlaySound != null &&//播放声音
                    BattleClient.BattleClientDebug.GetInstance() == null &&
                    GameData.Ins.canSoundPlay)
                {
                    uiPlaySound.Play();
                }
            }
        }
 

        public void updatePosAlpha(Vector3 handPos, GameObject go, Action back, string tipsText = null)
        {
            Debuger.Log("-----------------------------------------------------------guide start  updatePosAlpha:handPos(" + handPos.ToString()+")");
            if (go != null)
            {
                uiPlaySound = go.GetComponent<UIPlaySound>();
            }
            else
            {
                uiPlaySound = null;
            }
            // Resets every per-step flag so nothing from the previous step carries over; LockClick
            // re-arms handling of the first background click.
            mIntoType = 0;
            LockClick = true;
            IsClickBg = false;
            isShowEffect = false;

            HandSp.SetActive(true);
            HandReal.SetActive(true);
            IsSendSave = false;
            IsAutoHideSelf = false;
            HandAnimation.SetActive(true);
            m_alphaBtn.SetActive(true);
            Bg.SetActive(true);

            onBackHandler = back;
            // Routes the see-through button's click to onClickHandle, so pressing over the target
            // finishes the step.
            UIEventListener.Get(m_alphaBtn).onClick = onClickHandle;

            // Removes any clones left by an earlier two-item step.
            if (Go != null)
            {
                destroyGo();
            }

            BoxCollider boxcollider = go != null ? go.GetComponent<BoxCollider>() : null;
            UISprite alphasprite = m_alphaBtn.GetComponent<UISprite>();
            // The button takes the target collider's size, made positive and truncated to whole
            // units: a size of (-120.7, 48.2) gives 120 by 48. If there is no collider, the button
            // keeps its previous size.
            if (boxcollider != null)
            {
                alphasprite.width = (int)Mathf.Abs(boxcollider.size.x);
                alphasprite.height = (int)Mathf.Abs(boxcollider.size.y);
            }
            else
            {
                Debuger.LogWarning("updatePosAlpha:colliderGo is null!");
            }
                
            m_objDest = go;
            m_alphaBtn.transform.position = handPos;
            // Tweens the hand in world space over 0.6 s to the target. The finish callbacks are
            // then replaced so that OnHandTweenEndDo is the only one left.
            TweenPosition.Begin(HandSp, 0.6f, handPos,true);

            HandSp.GetComponent<TweenPosition>().onFinished.Clear();
            HandSp.GetComponent<TweenPosition>().AddOnFinished(new EventDelegate(OnHandTweenEndDo));

            // With no tip, the hand and button show at once. With a tip, they stay hidden and the
            // first background click reveals them.
            if (string.IsNullOrEmpty(tipsText))
            {
                TipsGo.SetActive(false);
                HideShow(true);
            }
            else
            {
                TipsGo.SetActive(true);
                HideShow(false);
                TipsLabel.text = tipsText;
            }
        }

        public override void SetVisible(bool value)
        {
            base.SetVisible(value);
        }

        protected override void onHide()
        {
            Debuger.Log("-----------------------------------------------------------guide panel hide");
            base.onHide();
            // Drops the callback so a hidden panel cannot run an old step's action.
            onBackHandler = null;

        }

        void destroyGo()
        {
            GameObject.Destroy(Go);
            Go = null;
            GameObject.Destroy(Go1);
            Go1 = null;
        }
        void OnBgClickhandle(GameObject go)
        {
            Debuger.Log(HandSp.activeSelf + "//" + isShowEffect);
            // Any background click replays the hand effect once the hand is visible and has
            // reached its target.
            if (HandSp.activeSelf && isShowEffect)
            {   Debuger.Log("播放特效");
                handTip.Stop();
                handTip.PlayOnce();
            }

            // Only the first background click after a setup goes further. LockClick then stays
            // false until the next setup.
            if (LockClick)
            {
                Debuger.Log("IsClickBg "+ IsClickBg);
                LockClick = false;
                if (IsAutoHideSelf)
                {
                    IsAutoHideSelf = false;
                    // The panel stays up if the pointer is over the target button, so that click
                    // can still reach the button.
                    if (UICamera.hoveredObject != m_alphaBtn)
                    {
                        SetVisible(false);
                    }
                }else if (true == IsClickBg)
                {
                    Debuger.Log("IsClickBg");
                    onClickHandle(null);
                }
                else
                {
                    // Reveal path: re-enables the clones' colliders, hides the tip, shows the hand
                    // and moves it to the target's current position.
                    if (Go != null) {
                        Go.GetComponent<BoxCollider>().enabled = true;
                    }
                    
                    if (Go1 != null) {
                        Go1.GetComponent<BoxCollider>().enabled = true;
                    }
                   
                    TipsGo.SetActive(false);
                    HideShow(true);
                    ReLocationHandSp();
                }
            }
        }

        /// <summary>
        /// 刷新手指位置
        /// </summary>
        void ReLocationHandSp()
        {
            // Acts only in updatePosAlpha's mode. It asks GuideManager for the target's current
            // position and moves both the tween's end point and the button there, so they follow
            // the target even if it moved while the tip was showing.
            if ((null != m_objDest) && (null != HandSp))
            {
                Vector3 worldpos = Singleton<GuideManager>.me.uiPositionTranslate(m_objDest);
                TweenPosition tp = HandSp.GetComponent<TweenPosition>();
                if (null != tp)
                {
                    tp.to = worldpos;
                    m_alphaBtn.transform.position = worldpos;
                }
            }
        }

        public void ShowBuZhenTip(string decs)
        {
            buZhenTips.SetActive(true);

            // The label is looked up on each call and given the text as passed.
            var label = PanelTools.FindChild<UILabel>(buZhenTips, "Label");
            label.text = decs;
        }

        public void HideBuZhenTip()
        {
            buZhenTips.SetActive(false);
        }

        public void HideJianTou()
        {
            ObjJianTou.SetActive(false);
        }

        public void updateFromeGotoGo(Vector3 handPos, GameObject go, Vector3 handPos1, GameObject go1, Action back, string tipsText = null)
        {
            if (go != null)
            {
                uiPlaySound = go.GetComponent<UIPlaySound>();
            }
            else
            {
                uiPlaySound = null;
            }
            mIntoType = 1;
            LockClick = true;
            IsClickBg = false;
            isShowEffect = false;

            HandSp.SetActive(true);
            HandReal.SetActive(true);
            IsSendSave = false;
            IsAutoHideSelf = false;
            HandAnimation.SetActive(true);
            Bg.SetActive(true);
           // The see-through button is not used here; the cloned items take the clicks instead.
           m_alphaBtn.SetActive(false);

            onBackHandler = back;
            
            if (Go != null)
            {
                destroyGo();
            }
            // Each item is cloned under the panel at 0.8 scale at its world position, with its
            // collider off. The source item's Card is copied so the clone shows the same card, so
            // go and go1 must both carry a BoxCollider and a UIGrid1Item.
            Go = PanelTools.AddChild(Root, go);
            Go.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            Go.transform.position = handPos;
            Go.GetComponent<BoxCollider>().enabled = false;
            Go.GetComponent<UIGrid1Item>().Card = go.GetComponent<UIGrid1Item>().Card;
            Go1 = PanelTools.AddChild(Root, go1);
            Go1.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            Go1.transform.position = handPos1;
            Go1.GetComponent<BoxCollider>().enabled = false;
            Go1.GetComponent<UIGrid1Item>().Card = go1.GetComponent<UIGrid1Item>().Card;

            ObjJianTou.SetActive(true);
            // The arrow sits on the first clone and is turned so its local up axis points at the
            // second. Vector2.Angle gives 0 to 180 degrees from +x; then 90 is subtracted, with
            // the sign mirrored when dy is 0 or less. For example, dir (0, 100) gives 0, so the
            // arrow is not turned; (100, 0) gives -90, so up turns to +x; (0, -100) gives -180.
            // Its height is the distance between the clones, for example 100.
            var dir = Go1.transform.localPosition - Go.transform.localPosition;
            float angle = Vector2.Angle(Vector2.right, new Vector2(dir.x, dir.y));
            angle = dir.y <= 0 ? -angle - 90 : angle - 90;
            ObjJianTou.transform.localPosition = Go.transform.localPosition;
            ObjJianTou.transform.eulerAngles = new Vector3(0, 0, angle);
            ObjJianTou.GetComponent<UIWidget>().height = (int)Vector3.Distance(Go1.transform.localPosition, Go.transform.localPosition);

            HandSp.transform.position = handPos;
            // Clearing m_objDest keeps ReLocationHandSp from moving the hand in this mode.
            m_objDest = null;
            TweenPosition tp = HandSp.GetComponent<TweenPosition>();
            if (tp == null)
            {
                tp = HandSp.AddComponent<TweenPosition>();
                tp.onFinished.Clear();
                tp.AddOnFinished(new EventDelegate(OnHandTweenEndDo));
            }

            // In Loop style the hand repeats its move from the first item to the second,
            // restarting at the first, taking 1.2 s each time, in world space.
            tp.onFinished.Clear();
            tp.worldSpace = true;
            tp.from = handPos;
            tp.to = handPos1;
            tp.style = UITweener.Style.Loop;
            tp.duration = 1.2f;
            tp.PlayForward();

            // With no tip, the clones are clickable at once. Otherwise their colliders stay off
            // until the background click re-enables them.
            if (string.IsNullOrEmpty(tipsText))
            {
                TipsGo.SetActive(false);
                HideShow(true);
                Go.GetComponent<BoxCollider>().enabled = true;
                Go1.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                TipsGo.SetActive(true);
                HideShow(false);
                TipsLabel.text = tipsText;
            }
        }

        public void updatePosAlphaGuid(Vector3 handPos, GameObject go, Action back, bool isShowView1, bool isShowView2, string tipsText = null)
        {
            Debuger.Log("-----------------------------------------------------------guide start  updatePosAlphaGuid");
            if (go != null)
            {
                uiPlaySound = go.GetComponent<UIPlaySound>();
            }
            else
            {
                uiPlaySound = null;
            }

            mIntoType = 0;
            LockClick = true;
            // IsClickBg makes the first background click act as the target click, calling
            // onClickHandle with no object.
            IsClickBg = true;
            IsSendSave = false;
            IsAutoHideSelf = false;
            HandAnimation.SetActive(true);
            m_alphaBtn.SetActive(true);
            Bg.SetActive(true);

            onBackHandler = back;
            HandReal.SetActive(true);
            // The hand stays hidden in this mode. HideShow is not called, so the tween below moves
            // the hand out of sight.
            HandSp.SetActive(false);
            isShowEffect = false;
            m_objDest = null;
            if (Go != null)
            {
                destroyGo();
            }
            // With a target, which must carry a BoxCollider, the button is sized and placed over
            // it as in updatePosAlpha. Without a target, the button is hidden and only the
            // background click can finish the step.
            if (go != null)
            {
                UIEventListener.Get(m_alphaBtn).onClick = onClickHandle;
                m_alphaBtn.GetComponent<UISprite>().width = (int)Mathf.Abs(go.GetComponent<BoxCollider>().size.x);
                m_alphaBtn.GetComponent<UISprite>().height = (int)Mathf.Abs(go.GetComponent<BoxCollider>().size.y);
                m_alphaBtn.transform.position = handPos;
                TweenPosition.Begin(HandSp, 0.6f, handPos,true);

                HandSp.GetComponent<TweenPosition>().onFinished.Clear();
                HandSp.GetComponent<TweenPosition>().AddOnFinished(new EventDelegate(OnHandTweenEndDo));
            }
            else
            {
                m_alphaBtn.SetActive(false);
            }
            if (string.IsNullOrEmpty(tipsText))
            {
                TipsGo.SetActive(false);
            }
            else
            {
                TipsGo.SetActive(true);
                TipsLabel.text = tipsText;
            }
        }

        public void HideDuiWeiGongJi()
        {
            m_objDuiWeiGongJi.SetActive(false);
        }

        public void ShowDuiWeiGongJi()
        {
            m_objDuiWeiGongJi.SetActive(true);
        }
    }
}
