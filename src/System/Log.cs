/*
 * Each level method formats its message and hands it to the matching UnityEngine.Debug call;
 * Exception logs the exception's full text as an error.
 */
namespace System
{
    /// <summary>
    /// The game's log: formats its message and hands it to Unity's log.
    /// </summary>
    public static class Log
    {
        public static void Info(string format, params object[] args)
        {
            UnityEngine.Debug.Log(Format_(format, args));
        }

        public static void Warning(string format, params object[] args)
        {
            UnityEngine.Debug.LogWarning(Format_(format, args));
        }

        public static void Error(string format, params object[] args)
        {
            UnityEngine.Debug.LogError(Format_(format, args));
        }

        public static void Exception(Exception exception)
        {
            UnityEngine.Debug.LogError(exception.FullMessage());
        }

        private static string Format_(string format, object[] args)
        {
            // With no args the format goes out as it stands, so braces in a plain message such as
            // "a {b}" are not parsed and cannot make string.Format throw.
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }
    }
}
