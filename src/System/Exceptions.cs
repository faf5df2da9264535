/*
 * TryFilterCatch runs an action, and when it throws, asks the filter: false rethrows the
 * exception, true passes it to the handler. All accepts every exception. NotFatal rejects out of
 * memory, stack overflow, access violation and thread abort. TryLogOnError logs every other
 * exception through Log.Error, giving its own message or a default line followed by the
 * exception's full text.
 */
namespace System
{
    /// <summary>
    /// Helpers to run code and catch what it throws.
    /// </summary>
    public static class Exceptions
    {
        public static string FullMessage(this Exception exception)
        {
            return exception == null ? string.Empty : exception.ToString();
        }

        public static bool All(Exception exception)
        {
            return true;
        }

        public static bool NotFatal(Exception exception)
        {
            return !(exception is OutOfMemoryException || exception is StackOverflowException
                || exception is AccessViolationException || exception is Threading.ThreadAbortException);
        }

        public static void TryFilterCatch(Action action, Func<Exception, bool> filter, Action<Exception> handler)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (!filter(e))
                {
                    // A bare throw keeps the original stack trace.
                    throw;
                }
                handler(e);
            }
        }

        public static void TryLogOnError(Action action, string message = null)
        {
            TryFilterCatch(action, NotFatal, e => Log.Error("{0}\n{1}", message ?? "Unexpected error", e.FullMessage()));
        }
    }
}
