/*
 * Adds a stored offset, learned from one server timestamp, to the local Unix time in seconds to
 * estimate the server's current time.
 */
using System;

namespace TalriTec.Utils
{
    /// <summary>
    /// Unix timestamps in seconds, local and corrected to the server's clock.
    /// </summary>
    public static class TimeUtils
    {
        private static readonly DateTime epoch_ = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private static double serverOffset_;

        public static int TimeZoneOffset { get; set; }

        public static double GetLocalTimestamp()
        {
            return (DateTime.UtcNow - epoch_).TotalSeconds;
        }

        public static double GetCurrentTimestamp()
        {
            return GetLocalTimestamp() + serverOffset_;
        }

        public static void UpdateServerTime(double serverTimestamp)
        {
            // Example: the server sends 1000 while the local clock reads 990, so the offset is 10
            // and later readings are raised by 10.
            serverOffset_ = serverTimestamp - GetLocalTimestamp();
        }

        public static DateTime ServerTimestampToLocalDateTime(double timestamp)
        {
            return epoch_.AddSeconds(timestamp).ToLocalTime();
        }
    }
}
