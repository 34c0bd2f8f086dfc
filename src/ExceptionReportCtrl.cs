using System;
using System.Collections.Generic;
using Client.Data;
using Net;

/// <summary>
/// Collects the errors the client meets (ParameterDef.ReportError, and exceptions no code caught)
/// and, in a final package, uploads each once to the server (ReqURL.CRASH_REPORT), one a frame
/// once the player is logged in. Other builds only write them to the log.
/// </summary>
public class ExceptionReportCtrl
{
    private readonly object m_lock = new object();
    private readonly Queue<string> m_reports = new Queue<string>();
    private readonly HashSet<string> m_reported = new HashSet<string>();

    public void Init()
    {
        AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
    }

    private void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        Report(e.ExceptionObject.ToString(), string.Empty);
    }

    /// <summary>Queues an error for upload, unless the same one was queued before.</summary>
    public void Report(string message, string stackTrace)
    {
        string report = string.IsNullOrEmpty(stackTrace) ? message : message + "\n" + stackTrace;
        lock (m_lock)
        {
            if (m_reported.Add(report))
            {
                m_reports.Enqueue(report);
            }
        }
    }

    /// <summary>Each frame: uploads the next queued error (a final package, logged in).</summary>
    public void OnUpdate()
    {
        string report;
        lock (m_lock)
        {
            if (m_reports.Count == 0)
            {
                return;
            }
            report = m_reports.Dequeue();
        }
        if (!Game.Ins.IsFinalPackage || HttpMgr.me == null || Singleton<UserData>.me.sid == null)
        {
            return;
        }
        HttpMgr.me.SendMsg(ReqURL.CRASH_REPORT, null, false, UrlParam.GenParams("msg", report));
    }
}
