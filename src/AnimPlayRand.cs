/*
 * Keeps the object's Animation component playing clips picked at random from m_listAnimNames, one
 * after another. Start plays the first; Update adds frame time and picks the next once the current
 * clip's length has passed.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AnimPlayRand : MonoBehaviour {


    public List<string> m_listAnimNames = new List<string>();
	// Use this for initialization
	void Start () 
    {
        m_Animation = GetComponent<Animation>();
        PlayRandAnim();
	}
    private Animation m_Animation;


    private bool m_bStart;
    private float m_fAnimLength;
    private float m_fElapseTime;
	// Update is called once per frame
	void Update () 
    {
        if (m_bStart == true)
        {
            if (m_fElapseTime >= m_fAnimLength)
            {
                PlayRandAnim();
            }
            else
            {
                m_fElapseTime += Time.deltaTime;
            }
        }
	}


    void PlayRandAnim()
    {
        // These are cleared first, so an empty list, a missing component or a name with no state
        // leaves m_bStart false, and Update stops picking clips for good.
        m_bStart = false;
        m_fAnimLength = 0;
        m_fElapseTime = 0;
        if (m_Animation != null && m_listAnimNames.Count > 0)
        {
            // The int overload of Range excludes its max, so three names give 0, 1 or 2.
            int iRand = UnityEngine.Random.Range(0, m_listAnimNames.Count);


            string strRandAnim = m_listAnimNames[iRand];
            AnimationState state = m_Animation[strRandAnim];
            if (state != null)
            {
               

                state.time = 0f;
                m_Animation.CrossFade(state.name);
                m_fAnimLength = state.length;
                m_bStart = true;
            }
            else
            {
                Debug.LogWarning("Warning PlayRandAnim:iRand("+iRand + "),strAnim("+ strRandAnim+")");
            }
        }
    }
}
