/*
 * Replays the UI_Effect_KOF_LiuGuang clip on this object's Animation component each time more than
 * five unscaled seconds have passed.
 */
using UnityEngine;
using UI;
using Client.Data;

//此脚本用于播高级UI的流光动作因为它在Animation中必须单播才能有种一个动画播2秒休息5秒流光
public class KofAnimationDelay : MonoBehaviour
{
    private float m_initTime;
    Animation m_animator;
    // Use this for initialization
    void Start()
    {
        m_animator = gameObject.GetComponent<Animation>();
        m_initTime = Time.unscaledTime;
    }

    // Update is called once per frame
    void Update()
    {

        // Unscaled time keeps the cycle running even when Time.timeScale is zero, for example
        // while the game is paused.
        if (Time.unscaledTime - m_initTime > 5)
        {
            m_initTime = Time.unscaledTime;
            if (m_animator["UI_Effect_KOF_LiuGuang"] != null)
            {
                m_animator.Play("UI_Effect_KOF_LiuGuang");
            }
        }
    }
}
