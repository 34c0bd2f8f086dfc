/*
 * Shows short-lived UI effects over the screen: floating text, crit text, defeat labels, staggered
 * numbers and the recruit card animation. Most Show methods spawn an object under Root and add it
 * to mGameObjectList. When its tween, label callback or timer finishes, OnBack or
 * onAnimationFlyFinish removes and destroys it, and the panel hides itself once the list is empty.
 * ShowEffectNum instead uses a shared counter so that numbers queued together appear half a second
 * apart.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;
using Client;

namespace UI
{
    //一部弹板的UI
    public class UIEffectCommon : PanelBase
    {
        public delegate void BackHandle();

        public BackHandle OnBackHandle;

        private EffectExecuteType mCurrentType;

        private Dictionary<EffectExecuteType, GameObject> mParticlePool;
        //数字
        private GameObject mEffectItem;
        //标签
        private GameObject mEffectItemTag;
        //图片数字
        private GameObject mEffectItemNum;
        //动态文字描述
        private GameObject mEffectLabel;
        //召唤卡牌动画
        private GameObject mEffectCallCard;

        private GameObject mEffectCallCardPool;

        private GameObject mEffectCallCardBg;

        private GameObject mEffectCoinFlyText;

        private GameObject mBgParent;

        /// <summary>
        /// Live effect objects; the panel stays visible while this list holds any entry.
        /// </summary>
        private List<GameObject> mGameObjectList;

        private List<UiEffectItem> mGameObjectDelayList;

        private const PanelID id = PanelID.EffectCommonPanel;

        public override string GetResPath()
        {
            return "ShengJiTiShi.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.EffectCommonPanel;
        }

        /// <summary>
        /// Prefabs are read by fixed index 1 to 6, so the list must hold at least seven entries;
        /// index 0 is not read here.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            mGameObjectList = new List<GameObject>();
            mGameObjectDelayList = new List<UiEffectItem>();
            mParticlePool = new Dictionary<EffectExecuteType, GameObject>();
            mEffectItem = prefabs[1];
            mEffectItemTag = prefabs[2];
            mEffectItemNum = prefabs[3];
            mEffectLabel = prefabs[4];
            mEffectCallCard = prefabs[5];
            mEffectCallCardBg = prefabs[6];
            m_IsCanSetDepth = true;
            // Background holder: the recruit animation turns it on, and the text effects and
            // OnBack turn it off.
            mBgParent = PanelTools.FindChild(Root, "bg");
            if(mParticlePool!=null)
            { }
            if (mEffectItemTag != null) { }
            if (mEffectItemNum != null) { }
            SetVisible(false);
        }
        //显示文字
        public void ShowEffect()
        {
            mCurrentType = EffectExecuteType.Def;
            mBgParent.SetActive(false);
            // The fixed offset places the text below and left of the panel centre; the coroutine
            // removes it after one second by handing it to OnBack.
            GameObject go = PanelTools.AddChild(Root, mEffectItem);
            go.transform.localPosition = new Vector3(-350, -285, 0);
            mGameObjectList.Add(go);
            Game.Ins.starupStartCoroutine(des(1f, go));
        }
        IEnumerator des(float _time,GameObject go)
        {
            yield return new WaitForSeconds(_time);
            OnBack(go);
        }
        /// <summary>
        /// 远征战败
        /// </summary>
        public void ShowEffectCrusadeDead(string text)
        {
            mCurrentType = EffectExecuteType.Def;
            mBgParent.SetActive(false);
            GameObject go = PanelTools.AddChild(Root, mEffectLabel);
            UILabel txt = go.GetComponent<UILabel>();
            txt.text = text;
            EffectTween et = go.AddComponent<EffectTween>();
            mGameObjectList.Add(go);
            // OnBack is handed to the tween as its completion callback, so finishing removes and
            // destroys the label.
            et.Onback = OnBack;
        }
        /// <summary>
        /// 招募动画
        /// </summary>
        public void ShowEffectCallCard(BackHandle back)
        {
            mBgParent.SetActive(true);
            // Stored for OnBack, which runs it once after the next effect ends and then clears it.
            OnBackHandle = back;
            mCurrentType = EffectExecuteType.CallCard;
            PanelTools.DestroyGameObject(mBgParent);
            PanelTools.AddChild(mBgParent, mEffectCallCardBg);
            GameObject go = PanelTools.AddChild(Root, mEffectCallCard);
  
            // EffectDelayTween scales the card over four seconds, then calls OnBack with the card
            // object.
            EffectDelayTween edt = go.AddComponent<EffectDelayTween>();
            mGameObjectList.Add(go);
          
            edt.Onback = OnBack;
        }
        //万魔鉴消除公开
        public void ShowEffectFlyText(string text)
        {
            mBgParent.SetActive(false);
            // The prefab is loaded on every call; mEffectCoinFlyText refers only to the most
            // recent copy, while mGameObjectList tracks all of them.
            GameObject prefab = Singleton<ResourceManager>.me.Load<GameObject>("UIPrefab/Effect/EffectLabel");
            mEffectCoinFlyText = PanelTools.AddChild(Root, prefab);
            mGameObjectList.Add(mEffectCoinFlyText);
            // The handler is set on the anchor child, and onAnimationFlyFinish removes the parent
            // of the object it receives, so the callback must pass that anchor.
            PanelTools.Find(mEffectCoinFlyText, "anchor").GetComponent<EffectLabel>().OnBackHandle = onAnimationFlyFinish;
            PanelTools.Find(mEffectCoinFlyText, "anchor/GameObject").GetComponent<UILabel>().text = text;
        }
        //显示暴击
        public void ShowEffectCritFlyText(string text)
        {
            mBgParent.SetActive(false);
            GameObject prefab = Singleton<ResourceManager>.me.Load<GameObject>("UIPrefab/Effect/EffectLabelCrite");
            mEffectCoinFlyText = PanelTools.AddChild(Root, prefab);
            // Raised 50 units, whereas the plain fly text keeps the prefab's own position.
            mEffectCoinFlyText.transform.localPosition = new Vector3(0,50,0);
            mGameObjectList.Add(mEffectCoinFlyText);
            PanelTools.Find(mEffectCoinFlyText, "anchor/GameObject").GetComponent<UILabel>().text = text;
            PanelTools.Find(mEffectCoinFlyText, "anchor").GetComponent<EffectLabel>().OnBackHandle = onAnimationFlyFinish;
        }
        //万魔鉴消除结束
        private void onAnimationFlyFinish(GameObject go)
        {
            // Removes the whole spawned prefab, which is the anchor's parent, not just the anchor.
            mGameObjectList.Remove(go.transform.parent.gameObject);
            PanelTools.DestroyGameObjectItem(go.transform.parent.gameObject);
            if (mGameObjectList.Count == 0)
            {
                SetVisible(false);
            }
        }

        private void OnBack(GameObject go)
        {
            if (mCurrentType == EffectExecuteType.CallCard)
            {
                mCurrentType = EffectExecuteType.Def;
            }

            mGameObjectList.Remove(go);
            PanelTools.DestroyGameObjectItem(go);
            if (mGameObjectList.Count == 0)
            {
                SetVisible(false);
            }
            // Only the recruit animation sets this here; it is cleared after the call so it fires
            // only once.
            if (OnBackHandle != null)
            {
                mBgParent.SetActive(false);
                OnBackHandle();
                OnBackHandle = null;
            }
        }

        //显示数字浮动加血
        public void ShowEffectNum(EffectType type, string num)
        {
            // Calls the base show directly, skipping this class's depth reset in onShow.
            base.onShow();
            UiEffectItem item = null;

            switch (type)
            {
                case EffectType.LevelUpCard:
                    item = UiEffectItem.Begin(UiEffectItem.EffectTextType.TextType1, UiEffectItem.EffectAnimationType.AnimationType1,
                        UiEffectItem.EffectAnimationDirection.AnimationDirectionLeft, Vector3.zero, num, Root, OnCallBack, count * 0.5f);
                    break;
                case EffectType.LoveReward:
                    item = UiEffectItem.Begin(UiEffectItem.EffectTextType.TextType2, UiEffectItem.EffectAnimationType.AnimationType1,
                        UiEffectItem.EffectAnimationDirection.AnimationDirectionLeft, Vector3.zero, num, Root, OnCallBack, count * 0.5f);
                    break;
                case EffectType.CrusadeGridDeadTips:
                    item = UiEffectItem.Begin(UiEffectItem.EffectTextType.TextType2, UiEffectItem.EffectAnimationType.AnimationType1,
                        UiEffectItem.EffectAnimationDirection.AnimationDirectionLeft, Vector3.zero, num, Root, OnCallBack, count * 0.5f);
                    break;
            }
            item.SetDelay(count * 0.5f);
            count++;
        }

        private int count = 0;

        private void OnCallBack()
        {
            count--;
            if (mGameObjectDelayList.Count == 0)
            {
            }
        }

        /// <summary>
        /// Once initialised, resets the depth counter and sets the panel's root to top panel depth
        /// 0.
        /// </summary>
        protected override void onShow() 
        {
            if (isInit)
            {
                mDepthCount = 0;
                Singleton<GameUIManager>.me.SetTopPanelDepth(Root, 0);
            }
        }
    }
    /// <summary>
    /// Scales its object with iTween over four seconds and reports it through Onback when iTween
    /// invokes AnimationEnd on completion. Onback must be set before then, because it is called
    /// without a null check.
    /// </summary>
    class EffectDelayTween : MonoBehaviour
    {
        public EffectDelayTween.DelegateBack Onback;

        void Start()
        {
            Hashtable args = new Hashtable();
            args.Add("time", 4f);
            args.Add("oncomplete", "AnimationEnd");
            args.Add("oncompleteparams", "end");
            args.Add("oncompletetarget", gameObject);
            iTween.ScaleBy(gameObject, args);
        }

        void AnimationEnd(string str)
        {
            Onback(gameObject);
        }
        public delegate void DelegateBack(GameObject go);
    }
}
