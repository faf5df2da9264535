/*
 * Measures wall-clock time from construction to Stop and logs it in seconds. The log also shows
 * the time since the first DebugTimer in the process started.
 */
using System;
using TalriTec.Utils;

namespace TalriTec.Utils
{
    public class DebugTimer
    {
        /// <summary>
        /// Static and shared by every instance. The first Start to run sets it, and later timers
        /// never change it.
        /// </summary>
        private static long applicationStart;

        private long start;
        private string message;

        public DebugTimer(string message, bool logMessageOnStart)
        {
            this.message = message;
            Start();
            if (logMessageOnStart)
            {
                Log.Info("DebugTimer: start {0}", this.message);
            }
        }

        /// <summary>
        /// This overload formats the message with the given arguments and never logs on start.
        /// </summary>
        public DebugTimer(string message, params object[] stringParams)
        {
            this.message = string.Format(message, stringParams);
            Start();
        }

        private void Start()
        {
            start = DateTime.Now.Ticks;
            if (applicationStart == 0)
            {
                applicationStart = start;
            }
        }

        /// <summary>
        /// Can be called more than once, and each call measures from the same start.
        /// </summary>
        public void Stop()
        {
            long end = DateTime.Now.Ticks;
            long delta = end - start;
            TimeSpan span = TimeSpan.FromTicks(delta);
            // Ticks become seconds through milliseconds, then are rounded to two places. Example:
            // 15,000,000 ticks is 1500 ms, which logs as 1.5.
            double deltaSec = span.TotalMilliseconds / 1000.0;
            delta = end - applicationStart;
            span = TimeSpan.FromTicks(delta);
            double appDelta = span.TotalMilliseconds / 1000.0;
            Log.Info("DebugTimer: {0} took {1} seconds\n({2} since start)", message, Math.Round(deltaSec, 2), Math.Round(appDelta,2));
        }

    }
}
