using UnityEngine;

/// <summary>
/// Plays the object's Animation delay seconds after it is enabled; disabling stops it and cancels a
/// pending start (ParticleAndAnimation toggles it off and on to replay an effect).
/// </summary>
public class DelayPlayAnimation : MonoBehaviour
{
    public float delay;

    private float m_elapsed;
    private bool m_waiting;

    void OnEnable()
    {
        m_elapsed = 0f;
        m_waiting = true;
    }

    void OnDisable()
    {
        m_waiting = false;
        Animation anim = GetComponent<Animation>();
        if (anim != null)
        {
            anim.Stop();
        }
    }

    void Update()
    {
        if (!m_waiting)
        {
            return;
        }
        m_elapsed += Time.deltaTime;
        if (m_elapsed >= delay)
        {
            m_waiting = false;
            Animation anim = GetComponent<Animation>();
            if (anim != null)
            {
                anim.Play();
            }
        }
    }
}
