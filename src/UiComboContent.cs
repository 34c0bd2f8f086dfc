/*
 * Plays a three-icon combo banner. ShowComboIcon resets the state, sets the sprite names under the
 * Buff2 prefix and starts the position, alpha and scale tweens. Update then polls the timers each
 * frame: after 1 s the left and right icons hide, and after 3 s the middle icon and the whole
 * object hide.
 */
using UnityEngine;
using BattleClient;

public class UiComboContent: MonoBehaviour 
{
    public GameObject pEffectBoung;
    public UISprite spriteLeft;
    public UISprite spriteRight;
    public UISprite spriteMid;

    /// <summary>
    /// Each timer is armed in ResetToBegin and polled in CheckShowOrHideIcon.
    /// </summary>
    TimePoint timeToHide = new TimePoint();
    TimePoint timeToShowEffect = new TimePoint();
    TimePoint timeToHideIconBegin = new TimePoint();
    TimePoint timeToHideIconEnd = new TimePoint();

    void Update()
    {
        CheckShowOrHideIcon();
    }
	
    public void ShowComboIcon( string strLeftIcon, string strRightIcon, string strMidIcon)
    {
        // The reset runs first so that a banner still playing restarts cleanly, and it activates
        // the object so Update runs.
        ResetToBegin();

        spriteLeft.spriteName = "Buff2/" + strLeftIcon;
        spriteRight.spriteName = "Buff2/" + strRightIcon;
        spriteMid.spriteName = "Buff2/" + strMidIcon;
        spriteLeft.GetComponent<TweenPosition>().PlayForward();
        spriteRight.GetComponent<TweenPosition>().PlayForward();
        spriteMid.GetComponent<TweenPosition>().PlayForward();
        spriteLeft.GetComponent<TweenAlpha>().PlayForward();
        spriteRight.GetComponent<TweenAlpha>().PlayForward();
        spriteMid.GetComponent<TweenAlpha>().PlayForward();
        spriteMid.GetComponent<TweenScale>().PlayForward();
    }

    void ResetToBegin()
    {
        gameObject.SetActive(true);
        pEffectBoung.SetActive(false);
        spriteLeft.gameObject.SetActive(true);
        spriteRight.gameObject.SetActive(true);
        spriteMid.gameObject.SetActive(true);
        timeToHide.Reset(3.0f);
        timeToShowEffect.Reset(0.5f);
        timeToHideIconBegin.Reset(1.0f);
        timeToHideIconEnd.Reset(3.0f);

        // Tweens are rewound so PlayForward starts from their first frame.
        spriteLeft.GetComponent<TweenPosition>().ResetToBeginning();
        spriteRight.GetComponent<TweenPosition>().ResetToBeginning();
        spriteMid.GetComponent<TweenPosition>().ResetToBeginning();
        spriteLeft.GetComponent<TweenAlpha>().ResetToBeginning();
        spriteRight.GetComponent<TweenAlpha>().ResetToBeginning();
        spriteMid.GetComponent<TweenAlpha>().ResetToBeginning();
        spriteMid.GetComponent<TweenScale>().ResetToBeginning();
    }

    void CheckShowOrHideIcon()
    {
        // Deactivating the object stops Update, so no further polling happens until the next
        // ShowComboIcon.
        if (timeToHide.Try())
        {
            gameObject.SetActive(false);
        }

        if (timeToShowEffect.Try())
        {
        }

        if (timeToHideIconBegin.Try())
        {
            spriteLeft.gameObject.SetActive(false);
            spriteRight.gameObject.SetActive(false);
        }

        if (timeToHideIconEnd.Try())
        {
            spriteMid.gameObject.SetActive(false);
        }
    }
}
