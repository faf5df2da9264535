using System;
using System.Diagnostics;


/// <summary>
/// static so as to be accessible from all classes (even those not derivng from MonoBehaviour, et sic)
/// </summary>
public static class DebugService
{
    private static Stopwatch stopWatch_;

    /// <summary>
    /// The first measured span runs from this constructor to the first LogTime call.
    /// </summary>
    static DebugService()
    {
        stopWatch_ = Stopwatch.StartNew();
        LogTime("Debug setup complete");
    }

    public static void LogTime(string formatMessage, params object[] vars)
    {
        string tMessage = String.Format(formatMessage, vars) + String.Format(" took {0} ms", stopWatch_.ElapsedMilliseconds); ;
        // Restarting here makes each figure the gap since the previous call. For example, calls at
        // 0 ms and 120 ms log 120.
        stopWatch_ = Stopwatch.StartNew();
        Log.Info(tMessage);
    }


    /// <summary>
    /// Braces in msg are kept literally, unlike in the format overload.
    /// </summary>
    public static void LogTime(string msg)
    {
        string tMessage = msg + String.Format(" took {0} ms", stopWatch_.ElapsedMilliseconds);
        stopWatch_ = Stopwatch.StartNew();
        Log.Info(tMessage);
    }

}
