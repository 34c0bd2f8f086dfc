// Stand-in for CameraPath's CameraPathBezierAnimator (moves a target along a bezier path): it keeps what
// is set and moves nothing, but runs the path's time once played and raises AnimationFinished when the
// path would end (the callers go on from there).
using UnityEngine;

public class CameraPathBezierAnimator : MonoBehaviour
{
    public delegate void AnimationStartedEventHandler();
    public delegate void AnimationPausedEventHandler();
    public delegate void AnimationStoppedEventHandler();
    public delegate void AnimationFinishedEventHandler();
    public delegate void AnimationLoopedEventHandler();
    public delegate void AnimationPingPongEventHandler();
    public delegate void AnimationPointReachedEventHandler();
    public delegate void AnimationPointReachedWithNumberEventHandler(int pointNumber);

    public event AnimationStartedEventHandler AnimationStarted;
    public event AnimationPausedEventHandler AnimationPaused;
    public event AnimationStoppedEventHandler AnimationStopped;
    public event AnimationFinishedEventHandler AnimationFinished;
    public event AnimationLoopedEventHandler AnimationLooped;
    public event AnimationPingPongEventHandler AnimationPingPong;
    public event AnimationPointReachedEventHandler AnimationPointReached;
    public event AnimationPointReachedWithNumberEventHandler AnimationPointReachedWithNumber;

    public Transform animationTarget;
    /// <summary>Seconds the whole path takes.</summary>
    public float pathTime = 10;

    float m_percent;
    bool m_playing;

    public void Play()
    {
        m_playing = true;
    }

    /// <summary>Stops and goes back to the path's start.</summary>
    public void Stop()
    {
        m_playing = false;
        m_percent = 0;
    }

    /// <summary>Where on the path the animation stands, in seconds of pathTime, as the game's one call gives it
    /// (ShipItem: the seconds since the boat sailed, on a path of 900).</summary>
    public void SetPercent(float percent)
    {
        m_percent = pathTime > 0 ? Mathf.Clamp01(percent / pathTime) : 1;
    }

    public void ClearAnimationFinished()
    {
        AnimationFinished = null;
    }

    void Update()
    {
        if (!m_playing)
            return;
        m_percent = pathTime > 0 ? Mathf.Clamp01(m_percent + Time.deltaTime / pathTime) : 1;
        if (m_percent >= 1)
        {
            m_playing = false;
            if (AnimationFinished != null)
                AnimationFinished();
        }
    }
}
