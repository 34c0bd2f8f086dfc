using UnityEngine;

/// <summary>
/// Rolls the number a label shows from one value to another over a time (a reward counting up),
/// then calls back. Reset stops the rolling, so that the label keeps what it is given next.
/// </summary>
public class NumberRolling : MonoBehaviour
{
    private UILabel m_label;
    private float m_from;
    private float m_to;
    private float m_time;
    private float m_elapsed;
    private bool m_rolling;
    private System.Action m_onFinish;

    /// <summary>Rolls the label on labelObj from startNum to endNum in time seconds.</summary>
    public void ItweenValueTo(GameObject labelObj, float endNum, float startNum, float time, System.Action onFinish = null)
    {
        m_label = labelObj != null ? labelObj.GetComponent<UILabel>() : null;
        m_from = startNum;
        m_to = endNum;
        m_time = time;
        m_elapsed = 0f;
        m_onFinish = onFinish;
        m_rolling = true;
        Show(m_time > 0f ? m_from : m_to);
    }

    public void Reset()
    {
        m_rolling = false;
        m_onFinish = null;
    }

    void Update()
    {
        if (!m_rolling)
        {
            return;
        }
        m_elapsed += Time.deltaTime;
        if (m_elapsed >= m_time)
        {
            m_rolling = false;
            Show(m_to);
            if (m_onFinish != null)
            {
                System.Action onFinish = m_onFinish;
                m_onFinish = null;
                onFinish();
            }
            return;
        }
        Show(Mathf.Lerp(m_from, m_to, m_elapsed / m_time));
    }

    private void Show(float value)
    {
        if (m_label != null)
        {
            m_label.text = Mathf.RoundToInt(value).ToString();
        }
    }
}
