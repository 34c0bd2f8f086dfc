/*
 * Routes messages to UnityEngine.Debug at three severities and drops all of them while the static
 * EnableLog flag is false, which is its default. Each one-argument overload passes a null context
 * to its two-argument twin, which adds a millisecond timestamp before forwarding.
 */
using System;
using UnityEngine;

public class Debuger
{
    public static bool EnableLog = false;

    public static bool isEditor = false;
    public static void Log(object message)
    {
        Debuger.Log(message, null);
    }

    public static void Log(object message, UnityEngine.Object context)
    {
        if (Debuger.EnableLog)
        {
            // With isEditor set, the stamp is wrapped in a rich-text color tag (green here, red
            // for errors, yellow for warnings); otherwise the plain stamp is used.
            if (Debuger.isEditor)
                message = Debuger.GetCurTimeLog() + message;
            else
                message = Debuger.GetCurTime() + message;
            UnityEngine.Debug.Log(message, context);
        }
    }

    public static void LogError(object message)
    {
        Debuger.LogError(message, null);
    }

    public static void LogError(object message, UnityEngine.Object context)
    {
        if (Debuger.EnableLog)
        {
            if (Debuger.isEditor)
                message = Debuger.GetCurTimeError() + message;
            else
                message = Debuger.GetCurTime() + message;
            UnityEngine.Debug.LogError(message, context);
        }
    }

    public static void LogWarning(object message)
    {
        Debuger.LogWarning(message, null);
    }

    public static void LogWarning(object message, UnityEngine.Object context)
    {
        if (Debuger.EnableLog)
        {
            if (Debuger.isEditor)
                message = Debuger.GetCurTimeWarning() + message;
            else
                message = Debuger.GetCurTime() + message;
            UnityEngine.Debug.LogWarning(message, context);
        }
    }

    static string GetCurTime()
    {
        // The full-width colons are literal characters, not format specifiers, so they pass
        // through unchanged; the trailing space separates the stamp from the message.
        return System.DateTime.Now.ToString("[yyyy-MM-dd HH：mm：ss：fff] ");
    }

    static string GetCurTimeError()
    {
        // The space comes after the closing tag, so it stays outside the colored text.
        return "<color=red>" + System.DateTime.Now.ToString("[yyyy-MM-dd HH：mm：ss：fff]") + "</color> ";
    }

    static string GetCurTimeWarning()
    {
        return "<color=yellow>" + System.DateTime.Now.ToString("[yyyy-MM-dd HH：mm：ss：fff]") + "</color> ";
    }

    static string GetCurTimeLog()
    {
        return "<color=green>" + System.DateTime.Now.ToString("[yyyy-MM-dd HH：mm：ss：fff]") + "</color> ";
    }
}
