/*
 * Plays a start clip through the object's Animation component, then switches to the loop clip once
 * the start clip's length has elapsed and nothing is playing. Set StartAnim and LoopAnim before
 * calling Init; until Init runs, m_bStart is false and Update does nothing.
 */
using UnityEngine;

public class AnimPlayCtrl : MonoBehaviour {

    private string m_strStartAnim;
    public string StartAnim
    {
        get { return m_strStartAnim; }
        set { m_strStartAnim = value; }
    }

    private string m_strLoopAnim;
    public string LoopAnim
    {
        get { return m_strLoopAnim; }
        set { m_strLoopAnim = value; }
    }


    public void Init()
    {
        m_bStart = true;
        m_Animation = GetComponent<Animation>();

        m_fStartAnimLength = 0;
        m_fElapseTime = 0;

        if (m_Animation != null)
        {
            AnimationState state =  m_Animation[StartAnim];
            if (state != null)
            {

                m_Animation.CrossFade(StartAnim);
                // With no state for StartAnim, the length stays 0, so Update goes straight to the
                // loop check.
                m_fStartAnimLength = state.length;
               

            }
        }
    }

    // Use this for initialization
    void Start () 
    {
   
    }

    private bool m_bStart;
    private Animation m_Animation;
    private float m_fStartAnimLength;
    private float m_fElapseTime;
	// Update is called once per frame
	void Update () 
    {
        if (m_bStart == true)
        {
            if (m_fElapseTime >=  m_fStartAnimLength)
            {
                //播放循环动画

                if (m_Animation.isPlaying == false)
                {
                    // This is checked every frame, so if the loop clip ever stops it is started
                    // again on the next frame.
                    m_Animation.Play(m_strLoopAnim);
                }

            }
            else
            {
                m_fElapseTime += Time.deltaTime;
            }
      
        }
	}
}
