// Stand-in for Unity's UnityEngine.Debug (no engine; see README): prints to standard output and feeds the log callbacks.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum LogType
    {
        Error, Assert, Warning, Log, Exception
    }

    public static class Debug
    {
        static readonly List<Application.LogCallback> onMain = new List<Application.LogCallback>(), onAny = new List<Application.LogCallback>();
        static readonly Queue<Action> later = new Queue<Action>();
        [ThreadStatic] static bool inside;

        public static bool isDebugBuild
        {
            // Always true in this stub, unlike Unity, where players that are not development
            // builds give false.
            get { return true; }
        }

        public static void Log(object message)
        {
            Write(LogType.Log, message, null);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message, null);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message, null);
        }

        public static void LogError(object message, Object context)
        {
            // The context object is ignored here, while Unity uses it to point at that object in
            // the editor.
            Write(LogType.Error, message, null);
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
        }

        internal static void Listen(Application.LogCallback handler, bool threaded, bool add)
        {
            var list = threaded ? onAny : onMain;
            lock (later)
            {
                list.Remove(handler);
                if (add && handler != null)
                {
                    list.Add(handler);
                }
            }
        }

        internal static void Reset()
        {
            lock (later)
            {
                onMain.Clear();
                onAny.Clear();
                later.Clear();
            }
        }

        internal static void Flush()
        {
            while (true)
            {
                Action a;
                lock (later)
                {
                    if (later.Count == 0)
                    {
                        return;
                    }
                    a = later.Dequeue();
                }
                a();
            }
        }

        static void Write(LogType type, object message, string stack)
        {
            var text = message == null ? "Null" : message.ToString();
            UnityPlayer.LastLogTime = Time.realtimeSinceStartup;
            var prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : "Error: ";
            Console.WriteLine(prefix + text + (type == LogType.Exception && !string.IsNullOrEmpty(stack) ? "\n" + stack : ""));
            Application.LogCallback[] main, any;
            lock (later)
            {
                main = onMain.ToArray();
                any = onAny.ToArray();
            }
            if (inside || main.Length + any.Length == 0)
            {
                return;
            }
            stack = stack ?? new System.Diagnostics.StackTrace(2, false).ToString();
            Call(any, text, stack, type);
            if (UnityPlayer.OnMainThread)
            {
                Call(main, text, stack, type);
            }
            else if (main.Length > 0)
            {
                lock (later)
                {
                    later.Enqueue(() => Call(main, text, stack, type));
                }
            }
        }

        static void Call(Application.LogCallback[] handlers, string text, string stack, LogType type)
        {
            inside = true;
            try
            {
                foreach (var h in handlers)
                {
                    try
                    {
                        h(text, stack, type);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Error: log callback failed: " + e.Message);
                    }
                }
            }
            finally
            {
                inside = false;
            }
        }
    }
}
