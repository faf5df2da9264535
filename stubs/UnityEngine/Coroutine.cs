// Stand-in for Unity's coroutine types: YieldInstruction, Coroutine, WaitFor*, AsyncOperation (no engine; see README).
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        internal Action finish;

        public AsyncOperation()
        {
            allowSceneActivation = true;
        }

        internal AsyncOperation(Action finish) : this()
        {
            this.finish = finish;
            UnityPlayer.pending.Add(this);
        }

        public bool isDone
        {
            get { return done; }
        }

        public float progress
        {
            // Holds at 0.9 until finish has run, with no climb from 0 while loading as in Unity.
            get { return done ? 1f : 0.9f; }
        }

        public bool allowSceneActivation { get; set; }

        internal void Tick()
        {
            if (allowSceneActivation)
            {
                UnityPlayer.pending.Remove(this);
                if (finish != null)
                {
                    finish();
                }
                done = true;
            }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        object wait;
        int frame;
        float until;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            UnityPlayer.routines.Add(c);
            c.Step();
            return c;
        }

        internal void Stop()
        {
            done = true;
            UnityPlayer.routines.Remove(this);
        }

        internal bool Ready(int phase)
        {
            if (wait is WaitForEndOfFrame || wait is WaitForFixedUpdate)
            {
                return phase == (wait is WaitForFixedUpdate ? 1 : 2);
            }
            if (phase != 0)
            {
                return false;
            }
            if (wait is Coroutine || wait is WWW || wait is AsyncOperation)
            {
                return wait is Coroutine ? ((Coroutine)wait).done : wait is WWW ? ((WWW)wait).isDone : ((AsyncOperation)wait).isDone;
            }
            return Time.frameCount > frame && Time.time >= until;
        }

        internal void Step()
        {
            while (!done)
            {
                bool more;
                try
                {
                    more = routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                }
                if (!more || done)
                {
                    Stop();
                    foreach (var c in UnityPlayer.routines.Where(c => c.wait == this).ToArray())
                    {
                        c.Step();
                    }
                    return;
                }
                wait = routine.Current;
                frame = Time.frameCount;
                until = Time.time + (wait is WaitForSeconds ? ((WaitForSeconds)wait).seconds : 0f);
                if (wait is IEnumerator)
                {
                    wait = owner.StartCoroutine((IEnumerator)wait);
                }
                if (!(wait is Coroutine) || !((Coroutine)wait).done)
                {
                    return;
                }
            }
        }
    }
}
