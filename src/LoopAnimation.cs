using UnityEngine;

/// <summary>
/// Keeps a model's legacy Animation in its standing clip m_state: whenever no clip plays (a
/// clicked clip has ended, or a clip that does not loop by itself), m_state plays again.
/// </summary>
public class LoopAnimation : MonoBehaviour
{
    public string m_state = "idle";

    private Animation m_anim;

    /// <summary>Makes state the standing clip and plays it at once.</summary>
    public void SetAnimNow(string state)
    {
        m_state = state;
        Animation anim = GetAnim();
        if (anim != null)
        {
            anim.Play(m_state);
        }
    }

    void Update()
    {
        Animation anim = GetAnim();
        if (anim != null && !anim.isPlaying && !string.IsNullOrEmpty(m_state))
        {
            anim.Play(m_state);
        }
    }

    private Animation GetAnim()
    {
        if (m_anim == null)
        {
            m_anim = GetComponent<Animation>();
        }
        return m_anim;
    }
}
