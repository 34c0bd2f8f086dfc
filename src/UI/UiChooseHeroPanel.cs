/*
 * Plays a three-card intro and lets the player pick one card. On show, the cards one at a time
 * move from their parent's origin to their slot while scaling up; then each spins in turn; then
 * the choice buttons appear. Both chains share the index field: each animation component's
 * completion callback calls back into the panel to start the next card, and index is reset between
 * the phases. A click sends the card id, stored in the button's name, to the server. The reply
 * grants rewards, records the guide step and opens the talk panel, whose back action then opens
 * the hero-call panel.
 */
using UnityEngine;
using System.Collections;
using Client.Data;
using Client;
using System.Collections.Generic;
using Net;
using DataMgr;
using Common; 

namespace UI
{

    public class UiChooseHeroPanel : PanelBase
    {
        private const PanelID id = PanelID.ChooseHeroPanel;

        private GameObject btns;

        /// <summary>
        /// The order here, not the child names, sets the animation order: Card2 animates first and
        /// goes to CardPos1, then Card1 to CardPos2, then Card3 to CardPos3.
        /// </summary>
        private GameObject[] cards = new GameObject[3];

        private GameObject[] cardsPos = new GameObject[3];

        /// <summary>
        /// Button i is renamed to cardids[i], so Button1 becomes "1004" and OnBtnClick parses that
        /// name back into the id.
        /// </summary>
        private int[] cardids = new int[] { 1004, 1038, 1040 };

        /// <summary>
        /// Shared cursor for both animation chains; after each start it points one past the card
        /// being animated, which is why ChangeBg reads index-1.
        /// </summary>
        private int index;

        private UITexture m_tex;
        private UITexture m_tex1;
        private UITexture m_tex2;
        private UITexture m_tex3;

        public override PanelID GetPanelID()
        {
            return PanelID.ChooseHeroPanel;
        }

        public override string GetResPath()
        {
        	return string.Empty;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
        	m_tex = PanelTools.Find<UITexture>(Root, "Bg");
        	m_tex1 = PanelTools.Find<UITexture>(Root, "Card1/Texture");
        	m_tex2 = PanelTools.Find<UITexture>(Root, "Card2/Texture");
        	m_tex3 = PanelTools.Find<UITexture>(Root, "Card3/Texture");

            ResourceManager.me.SetTexture(m_tex, "UiTexUseCode/Card/Bg1", "Bg1");
            ResourceManager.me.SetTexture(m_tex1, "UiTexUseCode/Card/SanXuanYi", "SanXuanYi");
            ResourceManager.me.SetTexture(m_tex2, "UiTexUseCode/Card/SanXuanYi", "SanXuanYi");
            ResourceManager.me.SetTexture(m_tex3, "UiTexUseCode/Card/SanXuanYi", "SanXuanYi");

            btns = PanelTools.Find(Root, "Buttons");
            cards[0] = PanelTools.Find(Root, "Card2");
            cards[1] = PanelTools.Find(Root, "Card1");
            cards[2] = PanelTools.Find(Root, "Card3");

            for (var i = 0; i < 3; i++)
            {
                // Cards stay invisible at zero scale until their AnimationScrol grows them.
                cards[i].transform.localScale = Vector3.zero;

                cardsPos[i] = PanelTools.Find(Root, "CardPos" + (i + 1));

                // Both lookups use the original "ButtonN" name, so they must run before the rename
                // on the next line.
                UIEventListener.Get(PanelTools.Find(btns, "Button" + (i + 1))).onClick = OnBtnClick;
                PanelTools.Find(btns, "Button" + (i + 1)).name = cardids[i].ToString();
            }

            btns.SetActive(false);

            SetVisible(false);
        }

        private void OnBtnClick(GameObject go)
        {
            // Ignores the click unless instance 10202 is present and the one-time guide selection
            // has not been done.
            if (!UserData.me.player.Instance.Instances.ContainsKey(10202) || UserData.me.player.OneTime.GuideSelectRollDone) return;
            // The button's name holds the card id, for example "1038" for the second button.
            HttpMgr.me.SendMsg("card/guideroll", CallBack, false, UrlParam.GenParams("id", int.Parse(go.name)));
        }

        private void CallBack(List<MsgData> jsonData)
        {
            SetVisible(false);
            DataManager.getCallRewardData().OnGetReward(jsonData);

            //引导到这里已经结束;
            Utils.setGuideValue(27);

            GuideManager.me.SendToSeverSave(false);

            // The back action is set before switching, so it is in place when the talk panel
            // opens.
            PanelManage.me.GetPanel<UiAccquireTalk>(PanelID.AccquireTalkPanel).m_actionBackFun = onBackFun;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.AccquireTalkPanel, null, true);
            AudioManager.me.Play("Audios/ui/U_0015");
        }

        private void onBackFun(ActionObject aobj)
        {
             Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CallHeroPanel, null, true);
             // Clears the hook so later uses of the talk panel do not reopen the hero-call panel.
             PanelManage.me.GetPanel<UiAccquireTalk>(PanelID.AccquireTalkPanel).m_actionBackFun = null;
        }

        protected override void onShow()
        {
            base.onShow();
            // Resets each card, including the depths that ChangeBg lowered on an earlier showing,
            // so the texture (50) draws over the sprite (49) again.
            for (var i = 0; i < 3; i++)
            {
                cards[i].transform.localScale = Vector3.zero;
                PanelTools.Find<UITexture>(cards[i], "Texture").depth = 50; 
                PanelTools.Find<UISprite>(cards[i], "XinXi/Sprite").depth = 49; 
            }
            btns.SetActive(false);
            index = 0;
            PlayEffectAnimation();
        }

        /// <summary>
        /// Starts one card per call and is re-entered from AnimationPos.EndDo. With index 0 it
        /// animates cards[0] and sets index to 1; when the move ends it runs again for cards[1],
        /// and so on. At 3 it hands over to the rotation chain.
        /// </summary>
        private void PlayEffectAnimation()
        {
            if (index == 3)
            {
                index = 0;
                PlayRotateAanimation();

                return;
            }

            AnimationPos tempAP = cards[index].AddComponent<AnimationPos>();
            tempAP.EndDo = AddAction;
            cards[index].AddComponent<AnimationScrol>();
            // AnimationScrol starts its own scale tween in Start, so move and scale run together.
            tempAP.Init(cardsPos[index].transform.localPosition);

            index++;
        }


        private void AddAction()
        {
            PlayEffectAnimation();
        }

        /// <summary>
        /// Same one-card-per-call pattern as the move chain, driven by AnimationRotate.EndDo; after
        /// the third card it shows the buttons.
        /// </summary>
        private void PlayRotateAanimation()
        {
            if (index == 3)
            {
                ShowBtn();

                return;
            }
            AnimationRotate tempAP = cards[index].AddComponent<AnimationRotate>();
            tempAP.EndDo = OnRotateEnd;
            tempAP.ChangeBg = ChangeBg;

            index++;
        }

        private void ShowBtn()
        {
            btns.SetActive(true);
        }

        private void OnRotateEnd()
        {
            PlayRotateAanimation();
        }
        
        /// <summary>
        /// Called halfway through a card's spin. It drops the texture to depth 2 under the sprite
        /// at 3, so the sprite now draws on top.
        /// </summary>
        private void ChangeBg()
        {
            PanelTools.Find<UITexture>(cards[index-1], "Texture").depth = 2; 
            PanelTools.Find<UISprite>(cards[index-1], "XinXi/Sprite").depth = 3; 

        }

    }
}



/// <summary>
/// Grows the object from zero to full scale over 0.5 s with iTween, snaps to exactly one at the
/// end, then removes this component.
/// </summary>
public class AnimationScrol : MonoBehaviour
{
    void Start()
    {
        gameObject.transform.localScale = Vector3.zero;

        Hashtable shakeParams = new Hashtable();
        shakeParams.Add("time", 0.5f);
        shakeParams.Add("x", 1);
        shakeParams.Add("y", 1);
        shakeParams.Add("z", 1);

        shakeParams.Add("islocal", true);

        shakeParams.Add("oncomplete", new System.Action<object>(AnimationEnd));
        shakeParams.Add("oncompleteparams", "end");
        shakeParams.Add("oncompletetarget", gameObject);

        iTween.ScaleTo(gameObject, shakeParams);
    }

    void AnimationEnd(object o)
    {
        gameObject.transform.localScale = Vector3.one;

        DestroySelf();
    }

    public void DestroySelf()
    {
        Destroy(this);
    }
}

/// <summary>
/// Moves the object from its local origin to a target over 0.5 s, runs EndDo when it arrives, then
/// removes itself.
/// </summary>
public class AnimationPos : MonoBehaviour
{
    public System.Action EndDo;

    /// <summary>
    /// The move starts at once, so EndDo must be set before the tween finishes; the panel sets it
    /// before calling Init.
    /// </summary>
    public void Init(Vector3 v)
    {
        gameObject.transform.localPosition = Vector3.zero;
        Hashtable hash = new Hashtable();
        hash.Add("time", 0.5f);

        hash.Add("islocal", true);
        hash.Add("position", v);

        hash.Add("oncomplete", new System.Action<object>(AnimationEnd));
        hash.Add("oncompleteparams", "end");
        hash.Add("oncompletetarget", gameObject);

        iTween.MoveTo(gameObject, hash);

    }

    void AnimationEnd(object o)
    {
        if (EndDo != null)
        {
            EndDo();
        }

        DestroySelf();

    }

    public void DestroySelf()
    {
        Destroy(this);
    }

}

/// <summary>
/// Spins a card in two stages: first to y = -90 in 0.3 s, then back to 0. ChangeBg fires between
/// the stages and EndDo fires after the second.
/// </summary>
public class AnimationRotate : MonoBehaviour
{
    public System.Action EndDo;
    public System.Action ChangeBg;
    private int value = -90;
    void Start()
    {
        Hashtable hash = new Hashtable();
        hash.Add("time", 0.3f);

        hash.Add("y", value);
        hash.Add("islocal", true);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("oncomplete", new System.Action<object>(AnimationEnd));
        hash.Add("oncompleteparams", "end");
        hash.Add("oncompletetarget", gameObject);

        iTween.RotateTo(gameObject, hash);

    }

    void AnimationEnd(object o)
    {
        // Unity reports -90 as 270, so the first completion takes this branch. The second tween
        // ends near 0 and falls to the else branch.
        if (gameObject.transform.eulerAngles.y > 265)
        {
            value = 0;
            
            // Starts the second tween by hand, now aimed at 0.
            Start();

            if (ChangeBg != null)
            {
                ChangeBg();
            }
        }
        else
        {
            if (EndDo != null)
            {
                EndDo();
            }

            DestroySelf();
        }
    }

    public void DestroySelf()
    {
        Destroy(this);
    }
}
