/*
 * Counts caller-supplied delta time against a lifetime that Init copies from fLifeTime. OnUpdate
 * sets the end flag once that lifetime is reached, and ForceEnd sets it at once.
 */
using UnityEngine;

public class TitlePartCtrl : MonoBehaviour {

    bool m_bEnd = false;
    public float fLifeTime = 0;
    public float m_fElapseTime = 0;
    float m_fLifeTime = 0;

    /// <summary>
    /// 每帧更新
    /// </summary>
    /// <param name="fDeltaTime"></param>
    public void OnUpdate(float fDeltaTime)
    {
        m_fElapseTime += fDeltaTime;
        // A lifetime of 0 ends on the first OnUpdate, because the elapsed time is then at least 0.
        if (m_fElapseTime >= m_fLifeTime)
        {
            m_bEnd = true;
        }
    }

    public void Init()
    {
        m_bEnd = false;
        m_fElapseTime = 0;
        // Changes to fLifeTime after this point have no effect until Init is called again.
        m_fLifeTime = fLifeTime;
    }

    public bool IsEnd()
    {
        return m_bEnd;
    }

    public void ForceEnd()
    {
        m_bEnd = true;
    }
}
