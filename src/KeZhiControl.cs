/*
 * Shows and animates two kinds of indicator sets. UpdateUi sets the background sprites and arrows,
 * stores the tweens of each shown arrow child in three lists, and then starts a loop that blinks
 * pParent. Each time pParent turns visible, the loop rewinds those tweens. UpdateDrag stops that
 * loop and the coroutines on Game.Ins, keeps pParent visible, hides the backgrounds and arrows,
 * and shows one of the two enemy background objects for each slot. The tween lists are the only
 * state shared between UpdateUi and the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KeZhiControl : MonoBehaviour
{
    /// <summary>
    /// pParent is toggled every 3 seconds by ChangeShowOrNot while the loop runs; UpdateDrag forces
    /// it active.
    /// </summary>
    public GameObject pParent;
    /// <summary>
    /// 箭头父物体
    /// </summary>
    public GameObject[] pFPbjs;
    /// <summary>
    /// 底
    /// </summary>
    public UISprite[] pBeiJings;
    /// <summary>
    /// 放置敌人处的底
    /// </summary>
    public GameObject[] pEnemyBg;
      /// <summary>
      /// pEnemyBgBk runs parallel to pEnemyBg by index; UpdateDrag shows at most one object of each
      /// pair.
      /// </summary>
      public GameObject[] pEnemyBgBk;
    /// <summary>
    /// Filled by UpdateUi with the tweens of the arrow child it shows, and rewound by
    /// ChangeShowOrNot each time pParent becomes visible.
    /// </summary>
    List<TweenAlpha> pTweenAlphas = new List<TweenAlpha>();
    List<TweenScale> pTweenScales = new List<TweenScale>();
    List<TweenPosition> pTweenPositions = new List<TweenPosition>();
    void Start()
    {
    }
    /// <summary>
    /// Needs at least 6 pEnemyBg and pEnemyBgBk entries, at least 3 pJianTou and pFPbjs entries,
    /// and as many pBeiJings as pIndexs. For pIndexs, 0 hides the slot, 1 shows sprite Word209 and
    /// any other value shows Word208. For example, {0,1,5} gives hidden, Word209, Word208.
    /// </summary>
    public void UpdateUi(int[] pIndexs, int[] pJianTou)
    {
        for (int i = 0; i < 6; i++)
        {
            pEnemyBg[i].SetActive(false);
            pEnemyBgBk[i].SetActive(false);
        }
        // Without clearing, the tweens from an earlier call would keep being rewound alongside the
        // new ones.
        pTweenAlphas.Clear();
        pTweenPositions.Clear();
        pTweenScales.Clear();
        for (int i = 0; i < pIndexs.Length; i++)
        {
            if (pIndexs[i] == 0)
            {
                pBeiJings[i].gameObject.SetActive(false);
            }
            else if (pIndexs[i] == 1)
            {
                pBeiJings[i].gameObject.SetActive(true);
                pBeiJings[i].spriteName = "Word/Word209";
            }
            else
            {
                pBeiJings[i].gameObject.SetActive(true);
                pBeiJings[i].spriteName = "Word/Word208";
            }
        }
        for (int i = 0; i < 3; i++)
        {
            // For pJianTou, 0 hides the arrow, 1 shows child "k" and any other value shows child
            // "bk". Only the visible child's tweens are collected, so each list holds one entry
            // per shown arrow.
            if (pJianTou[i] == 0)
            {
                this.pFPbjs[i].SetActive(false);
            }
            else if (pJianTou[i] == 1)
            {
                this.pFPbjs[i].SetActive(true);
                this.pFPbjs[i].transform.FindChild("bk").gameObject.SetActive(false);
                this.pFPbjs[i].transform.FindChild("k").gameObject.SetActive(true);
                pTweenAlphas.Add(this.pFPbjs[i].transform.FindChild("k").gameObject.GetComponent<TweenAlpha>());
                pTweenPositions.Add(this.pFPbjs[i].transform.FindChild("k").gameObject.GetComponent<TweenPosition>());
                pTweenScales.Add(this.pFPbjs[i].transform.FindChild("k").gameObject.GetComponent<TweenScale>());
            }
            else
            {

                this.pFPbjs[i].SetActive(true);
                this.pFPbjs[i].transform.FindChild("bk").gameObject.SetActive(true);
                this.pFPbjs[i].transform.FindChild("k").gameObject.SetActive(false);
                pTweenAlphas.Add(this.pFPbjs[i].transform.FindChild("bk").gameObject.GetComponent<TweenAlpha>());
                pTweenPositions.Add(this.pFPbjs[i].transform.FindChild("bk").gameObject.GetComponent<TweenPosition>());
                pTweenScales.Add(this.pFPbjs[i].transform.FindChild("bk").gameObject.GetComponent<TweenScale>());
            }
        }
        // Stopping first keeps a single blink loop alive; two loops would flip pParent against
        // each other.
        StopAllCoroutines();
        StartCoroutine(ChangeShowOrNot());
    }
    /// <summary>
    /// pParent is set inactive and then flipped at once, so it appears immediately. It then
    /// alternates visible and hidden every 3 seconds until the coroutines are stopped.
    /// </summary>
    IEnumerator ChangeShowOrNot()
    {
        pParent.SetActive(false);
        while (true)
        {
            pParent.SetActive(!pParent.activeSelf);
            if (pParent.activeSelf)
            {
                for (int i = 0; i < pTweenAlphas.Count; i++)
                {
                    // Rewinding on every appearance makes the arrow animations replay from their
                    // start each blink.
                    pTweenAlphas[i].ResetToBeginning();
                }
                for (int i = 0; i < pTweenScales.Count; i++)
                {
                    pTweenScales[i].ResetToBeginning();
                }
                for (int i = 0; i < pTweenPositions.Count; i++)
                {
                    pTweenPositions[i].ResetToBeginning();
                }
            }
            yield return new WaitForSeconds(3);
        }
    }
    public void UpdateDrag(int[] pIndexs)
    {
        // The blink loop on this component is stopped as well as the coroutines on Game.Ins, and
        // pParent is forced visible below.
        StopAllCoroutines();
        Game.Ins.StopAllCoroutines();
        this.pParent.SetActive(true);
        // All 6 backgrounds and 3 arrows are hidden whatever the length of pIndexs.
        for (int i = 0; i < 6; i++)
        {
            this.pBeiJings[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < 3; i++)
        {
            this.pFPbjs[i].SetActive(false);
        }
        // For pIndexs, 0 shows neither object, 1 shows pEnemyBg and any other value shows
        // pEnemyBgBk. Slots past pIndexs.Length keep whatever state UpdateUi left, which is
        // hidden.
        for (int i = 0; i < pIndexs.Length; i++)
        {
            if (pIndexs[i] == 0)
            {
                pEnemyBg[i].SetActive(false);
                pEnemyBgBk[i].SetActive(false);
            }
            else if (pIndexs[i] == 1)
            {
                pEnemyBg[i].SetActive(true);
                pEnemyBgBk[i].SetActive(false);
            }
            else
            {
                pEnemyBg[i].SetActive(false);
                pEnemyBgBk[i].SetActive(true);
            }
        }
        // Only the objects just shown get their fade restarted; each must carry a TweenAlpha.
        for(int i =0;i<6;i++)
        {
            if (pEnemyBg[i].activeSelf)
            {
                pEnemyBg[i].GetComponent<TweenAlpha>().ResetToBeginning();
            }
            if (pEnemyBgBk[i].activeSelf)
            {
                pEnemyBgBk[i].GetComponent<TweenAlpha>().ResetToBeginning();
            }
        }
    }
}
