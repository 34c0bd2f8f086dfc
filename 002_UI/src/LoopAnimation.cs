using UnityEngine;

/// <summary>
/// Keeps a model's Animation looping one state: whenever nothing plays, m_state is played again.
/// SetAnimNow switches the state and plays it at once. Disabling the component stops the loop
/// (QianCengTaScene does so before an enemy's death animation).
/// </summary>
public class LoopAnimation : MonoBehaviour
{
    public string m_state = "idle";

    private Animation m_anim;

    void Start()
    {
        m_anim = GetComponent<Animation>();
    }

    void Update()
    {
        if (m_anim != null && !m_anim.isPlaying && m_anim[m_state] != null)
        {
            m_anim.Play(m_state);
        }
    }

    public void SetAnimNow(string state)
    {
        m_state = state;
        if (m_anim == null)
        {
            m_anim = GetComponent<Animation>();
        }
        if (m_anim != null && m_anim[m_state] != null)
        {
            m_anim.Play(m_state);
        }
    }
}
