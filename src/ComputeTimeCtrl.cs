/*
 * Times one labelled section at a time. Start resets and restarts a shared stopwatch under that
 * label, and Stop logs the elapsed milliseconds with the label.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class ComputeTimeCtrl : Singleton<ComputeTimeCtrl> {
    Stopwatch m_StopWatch;
    string m_strMethod = string.Empty;

    public ComputeTimeCtrl() {
        m_StopWatch = new Stopwatch();
    }

    public void Start(string strName) {
        m_strMethod = strName;
        m_StopWatch.Reset();
        m_StopWatch.Start();
    }

    public void Stop() {
        m_StopWatch.Stop();
        Debug.Log("ElapsedMilliseconds(" + m_StopWatch.ElapsedMilliseconds + "),m_strMethod(" + m_strMethod + ")");
    }
}
