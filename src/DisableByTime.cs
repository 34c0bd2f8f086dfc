using UnityEngine;

/// <summary>
/// Deactivates its object time seconds after it is enabled; Reset starts the count again
/// (ParticleAndAnimation calls it before replaying or stopping an effect).
/// </summary>
public class DisableByTime : MonoBehaviour
{
    public float time;

    private float m_elapsed;

    void OnEnable()
    {
        m_elapsed = 0f;
    }

    public void Reset()
    {
        m_elapsed = 0f;
    }

    void Update()
    {
        m_elapsed += Time.deltaTime;
        if (m_elapsed >= time)
        {
            gameObject.SetActive(false);
        }
    }
}
