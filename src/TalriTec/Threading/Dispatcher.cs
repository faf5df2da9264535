/*
 * Queues actions with a due time on a shared stopwatch and runs the due ones when Update is
 * called, treating the thread that calls Update as the main thread. The first instance made
 * becomes Current, and Current makes one if none exists. Dispose runs one last Update, stops all
 * later ones and frees Current.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace TalriTec.Threading
{
    /// <summary>
    /// Runs posted actions on the main thread, in Update; delayed ones once they are due.
    /// </summary>
    public class Dispatcher : IDispatcher
    {
        private static Dispatcher current_;
        private static Thread mainThread_;
        private static readonly Stopwatch clock_ = Stopwatch.StartNew();

        private readonly List<KeyValuePair<TimeSpan, Action>> tasks_ = new List<KeyValuePair<TimeSpan, Action>>();
        private bool disposed_;

        public Dispatcher()
        {
            if (mainThread_ == null)
            {
                mainThread_ = Thread.CurrentThread;
            }
            if (current_ == null)
            {
                current_ = this;
            }
        }

        public static Dispatcher Current
        {
            // A new Dispatcher sets itself as current_ in its constructor, so the first read
            // creates the instance that later reads share.
            get { return current_ ?? new Dispatcher(); }
        }

        public void InvokeOnMainThread(Action action)
        {
            if (Thread.CurrentThread == mainThread_)
            {
                action();
            }
            else
            {
                PostTask(action);
            }
        }

        public void PostBackgroundTask(Action action)
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Log.Error("Background task failed: {0}", e.FullMessage());
                }
            });
        }

        public void PostTask(Action action)
        {
            PostTask(action, TimeSpan.Zero);
        }

        public void PostTask(Action action, TimeSpan delay)
        {
            lock (tasks_)
            {
                // The due time is the clock's elapsed time plus the delay: posted at 10 s with a 2
                // s delay, it runs at the first Update at or after 12 s.
                tasks_.Add(new KeyValuePair<TimeSpan, Action>(clock_.Elapsed + delay, action));
            }
        }

        public void Update()
        {
            mainThread_ = Thread.CurrentThread;
            if (disposed_)
            {
                return;
            }
            List<Action> due = new List<Action>();
            TimeSpan now = clock_.Elapsed;
            lock (tasks_)
            {
                // Due tasks are taken out under the lock and run after it, so an action can post
                // new tasks, which run in a later Update. Taken tasks keep the order they were
                // posted in, not their due order.
                tasks_.RemoveAll(task =>
                {
                    if (task.Key > now)
                    {
                        return false;
                    }
                    due.Add(task.Value);
                    return true;
                });
            }
            foreach (Action action in due)
            {
                try
                {
                    // A failing action is logged and the rest still run.
                    action();
                }
                catch (Exception e)
                {
                    Log.Error("Dispatched task failed: {0}", e.FullMessage());
                }
            }
        }

        // What was already posted runs once more (the save's upload at quit), then nothing does.
        public void Dispose()
        {
            Update();
            // Once disposed, Update returns at once; tasks not yet due are dropped by the Clear
            // below.
            disposed_ = true;
            lock (tasks_)
            {
                tasks_.Clear();
            }
            if (current_ == this)
            {
                current_ = null;
            }
        }
    }
}
