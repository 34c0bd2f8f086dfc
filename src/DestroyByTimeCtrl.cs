using UnityEngine;

/// <summary>
/// Ends an effect object duation seconds (plus the delay given to Init) after Init: it goes back
/// to the effect pool under its path (ObjectsPoolMgr), or is destroyed. The pool hands a pooled
/// object out again only after GetDeadTime.
/// </summary>
public class DestroyByTimeCtrl : MonoBehaviour
{
    /// <summary>How long the effect lives, in seconds.</summary>
    public float duation;

    private bool m_toPool;
    private string m_strPath = string.Empty;
    private float m_delay;
    private float m_startTime;
    private bool m_dead;

    /// <summary>Starts the count now; toPool returns the object to the pool under strPath at the end.</summary>
    public void Init(bool toPool, string strPath, float delay)
    {
        m_toPool = toPool;
        m_strPath = strPath;
        m_delay = delay;
        m_startTime = Time.time;
        m_dead = false;
    }

    /// <summary>The time at which the effect ends.</summary>
    public float GetDeadTime()
    {
        return m_startTime + m_delay + duation;
    }

    void Update()
    {
        if (m_dead || Time.time < GetDeadTime())
        {
            return;
        }
        m_dead = true;
        if (m_toPool)
        {
            Singleton<ObjectsPoolMgr>.me.ProcessEffectObjectDead(gameObject, m_strPath);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
