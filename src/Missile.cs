using UnityEngine;

/// <summary>
/// An effect MissileLauncher fires: it flies at speed to the target's anchor child (the target itself
/// when it has none) and is destroyed disappearDelay seconds after it arrives.
/// </summary>
public class Missile : MonoBehaviour
{
    public float speed;
    public float disappearDelay;

    private Transform m_target;
    private bool m_arrived;

    public void SetTarget(Transform target, string anchor)
    {
        m_target = target;
        if (target != null && !string.IsNullOrEmpty(anchor))
        {
            Transform child = target.Find(anchor);
            if (child != null)
            {
                m_target = child;
            }
        }
        m_arrived = false;
    }

    void Update()
    {
        if (m_target == null || m_arrived)
        {
            return;
        }
        transform.position = Vector3.MoveTowards(transform.position, m_target.position, speed * Time.deltaTime);
        if (transform.position == m_target.position)
        {
            m_arrived = true;
            Destroy(gameObject, disappearDelay);
        }
    }
}
