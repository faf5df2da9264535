// Stand-in for HOTween's Holoville.HOTween.Core: TweenDelegate and the shared base of tweeners, sequences and their parms (see README).
using System;
using UnityEngine;

namespace Holoville.HOTween.Core
{
    public static class TweenDelegate
    {
        public delegate void TweenCallback();

        public delegate void TweenCallbackWParms(TweenEvent p_callbackData);
    }

    sealed class Callback
    {
        readonly TweenDelegate.TweenCallback plain;
        readonly TweenDelegate.TweenCallbackWParms withParms;
        readonly object[] parms;

        internal Callback(TweenDelegate.TweenCallback plain, TweenDelegate.TweenCallbackWParms withParms, object[] parms)
        {
            this.plain = plain;
            this.withParms = withParms;
            this.parms = parms ?? new object[0];
        }

        internal static void Fire(Callback c)
        {
            if (c == null)
            {
                return;
            }
            if (c.plain != null)
            {
                c.plain();
            }
            else if (c.withParms != null)
            {
                c.withParms(new TweenEvent(c.parms));
            }
        }
    }

    // The callbacks that take a TweenEvent live in this base class and the plain ones in the class derived from it: C# then
    // picks the plain one for `delegate { }` (which fits both delegate types) and the TweenEvent one for a method taking it.
    public abstract class ABSTweenComponentParmsBase<T> where T : ABSTweenComponentParmsBase<T>
    {
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool autoKill = true;
        internal Callback onStart, onUpdate, onComplete, onPlay;

        public T Loops(int count)
        {
            loops = count;
            return (T)this;
        }

        public T Loops(int count, LoopType type)
        {
            loopType = type;
            return Loops(count);
        }

        public T AutoKill(bool active)
        {
            autoKill = active;
            return (T)this;
        }

        public T OnStart(TweenDelegate.TweenCallbackWParms f, params object[] parms)
        {
            onStart = new Callback(null, f, parms);
            return (T)this;
        }

        public T OnUpdate(TweenDelegate.TweenCallbackWParms f, params object[] parms)
        {
            onUpdate = new Callback(null, f, parms);
            return (T)this;
        }

        public T OnComplete(TweenDelegate.TweenCallbackWParms f, params object[] parms)
        {
            onComplete = new Callback(null, f, parms);
            return (T)this;
        }

        public T OnPlay(TweenDelegate.TweenCallbackWParms f, params object[] parms)
        {
            onPlay = new Callback(null, f, parms);
            return (T)this;
        }

        internal void CopyTo(ABSTweenComponent c)
        {
            c.loops = loops == 0 ? 1 : loops;
            c.loopType = loopType;
            c.autoKill = autoKill;
            c.onStart = onStart;
            c.onUpdate = onUpdate;
            c.onComplete = onComplete;
            c.onPlay = onPlay;
        }
    }

    public abstract class ABSTweenComponentParms<T> : ABSTweenComponentParmsBase<T> where T : ABSTweenComponentParms<T>
    {
        public T OnStart(TweenDelegate.TweenCallback f)
        {
            onStart = new Callback(f, null, null);
            return (T)this;
        }

        public T OnUpdate(TweenDelegate.TweenCallback f)
        {
            onUpdate = new Callback(f, null, null);
            return (T)this;
        }

        public T OnComplete(TweenDelegate.TweenCallback f)
        {
            onComplete = new Callback(f, null, null);
            return (T)this;
        }

        public T OnPlay(TweenDelegate.TweenCallback f)
        {
            onPlay = new Callback(f, null, null);
            return (T)this;
        }
    }

    // Time, loops and callbacks shared by Tweener and Sequence; a subclass only says what its state is at a time of one loop.
    public abstract class ABSTweenComponent : IHOTweenComponent
    {
        internal int loops = 1, loop;
        internal LoopType loopType;
        internal bool autoKill = true, paused, killed, started, complete, inSequence;
        internal float elapsed;
        internal Callback onStart, onUpdate, onComplete, onPlay;

        internal abstract float Duration { get; }

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : Duration * loops; }
        }

        internal virtual void Startup()
        {
        }

        internal abstract void ApplyAt(float time, bool backwards);

        public void Play()
        {
            if (killed || !paused)
            {
                return;
            }
            paused = false;
            Callback.Fire(onPlay);
        }

        public void Pause()
        {
            paused = true;
        }

        /// <summary>
        /// The callback type is not read, so the callback always becomes the one fired on
        /// completion; HOTween sets the callback of the type given, and since the stub's
        /// CallbackType has only OnComplete, the two agree for every value it can name.
        /// </summary>
        public void ApplyCallback(CallbackType p_callbackType, TweenDelegate.TweenCallbackWParms p_callback, params object[] p_callbackParms)
        {
            onComplete = new Callback(null, p_callback, p_callbackParms);
        }

        public virtual void Kill()
        {
            killed = true;
            HOTween.Remove(this);
        }

        public void Complete()
        {
            if (killed)
            {
                return;
            }
            Goto(loops < 0 ? (loop + 1) * Duration : FullDuration, true);
            if (autoKill && !inSequence)
            {
                Kill();
            }
        }

        // Moves to a time counted over all loops: applies the state, fires the callbacks.
        internal void Goto(float t, bool finish)
        {
            if (!started)
            {
                started = true;
                Startup();
                Callback.Fire(onStart);
            }
            float d = Duration;
            bool done = finish || t >= FullDuration;
            if (done && loops >= 0)
            {
                t = FullDuration;
            }
            t = Math.Max(t, 0f);
            int at = d > 0f ? (int)(t / d) : Math.Max(loops - 1, 0);
            if (done && at > 0 && at * d >= t)
            {
                at--;
            }
            if (at > loop)
            {
                ApplyAt(d, Backwards(loop));
            }
            loop = at;
            elapsed = t;
            ApplyAt(t - at * d, Backwards(at));
            if (killed)
            {
                return;
            }
            Callback.Fire(onUpdate);
            if (done && !complete)
            {
                complete = true;
                Callback.Fire(onComplete);
            }
            complete = done;
        }

        bool Backwards(int n)
        {
            // YoyoInverse runs back here exactly as Yoyo does, with the same ease; in HOTween
            // YoyoInverse also inverts the ease on the way back.
            return loopType != LoopType.Restart && n % 2 == 1;
        }
    }

    static class Easing
    {
        internal static float Apply(EaseType ease, float t)
        {
            switch (ease)
            {
                case EaseType.Linear:
                    return t;
                case EaseType.EaseOutQuad:
                    return t * (2f - t);
                case EaseType.EaseInOutQuad:
                    return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case EaseType.EaseInOutCubic:
                    return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
                case EaseType.EaseInOutSine:
                    return 0.5f * (1f - Mathf.Cos(Mathf.PI * t));
                case EaseType.EaseOutQuint:
                    return 1f - Mathf.Pow(1f - t, 5f);
                case EaseType.EaseOutBack:
                    const float s = 1.70158f;
                    float u = t - 1f;
                    return 1f + u * u * ((s + 1f) * u + s);
            }
            throw new ArgumentOutOfRangeException("ease");
        }
    }
}
