// Stand-in for HOTween's Holoville.HOTween.HOTween, its enums, TweenEvent and IHOTweenComponent (no engine; see README).
using System;
using System.Collections.Generic;
using Holoville.HOTween.Core;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Holoville.HOTween
{
    public enum EaseType
    {
        /// <summary>
        /// Only seven of HOTween's ease types; the others it has, such as EaseInQuad or
        /// EaseInElastic, do not exist in this stub.
        /// </summary>
        Linear, EaseOutQuad, EaseInOutQuad, EaseInOutCubic, EaseInOutSine, EaseOutQuint, EaseOutBack
    }

    public enum LoopType
    {
        /// <summary>
        /// HOTween also has Incremental, which adds each loop's change on top of the last; this
        /// stub has no such loop type.
        /// </summary>
        Restart, Yoyo, YoyoInverse
    }

    public enum CallbackType
    {
        /// <summary>
        /// Only OnComplete; HOTween's CallbackType also names OnStart, OnUpdate and other
        /// callbacks.
        /// </summary>
        OnComplete
    }

    public interface IHOTweenComponent
    {
        void Play();
        void Pause();
        void Kill();
        void Complete();
    }

    public class TweenEvent
    {
        internal TweenEvent(object[] parms)
        {
            this.parms = parms;
        }

        /// <summary>
        /// Only the parms given with the callback; HOTween's TweenEvent also gives the tween that
        /// fired it.
        /// </summary>
        public object[] parms { get; private set; }
    }

    // The engine: top-level tweens and sequences, advanced each frame by a hidden GameObject.
    public static class HOTween
    {
        static readonly List<ABSTweenComponent> running = new List<ABSTweenComponent>();
        static GameObject host;
        static bool permanent = true, rename, overwrite, logOverwrite;

        public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowOverwriteManager)
        {
            permanent = permanentInstance;
            rename = renameInstanceToCountTweens;
            overwrite = allowOverwriteManager;
            Host();
        }

        public static void EnableOverwriteManager(bool logWarnings)
        {
            overwrite = true;
            logOverwrite = logWarnings;
        }

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            var t = new Tweener(target, duration, parms);
            Add(t);
            return t;
        }

        public static Tweener To(object target, float duration, string propName, object endVal)
        {
            return To(target, duration, new TweenParms().Prop(propName, endVal));
        }

        internal static void Add(ABSTweenComponent c)
        {
            Host();
            running.Add(c);
        }

        internal static void Remove(ABSTweenComponent c)
        {
            running.Remove(c);
        }

        static void Host()
        {
            if (host != null)
            {
                return;
            }
            host = new GameObject("HOTween");
            host.AddComponent<HOTweenRunner>();
            if (permanent)
            {
                Object.DontDestroyOnLoad(host);
            }
        }

        internal static void Step(float dt)
        {
            foreach (var c in running.ToArray())
            {
                if (c.killed || c.paused || c.complete)
                {
                    continue;
                }
                try
                {
                    c.Goto(c.elapsed + dt, false);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                if (c.complete && c.autoKill)
                {
                    c.Kill();
                }
            }
            if (rename && host != null)
            {
                host.name = "HOTween : " + running.Count;
            }
        }

        internal static void Lost(HOTweenRunner runner)
        {
            if (host != null && host != runner.gameObject)
            {
                return;
            }
            host = null;
            foreach (var c in running.ToArray())
            {
                c.Kill();
            }
        }

        // The overwrite manager: a tweener that starts takes its properties away from older tweeners of the same target.
        internal static void Overwrite(Tweener t)
        {
            if (!overwrite)
            {
                return;
            }
            foreach (var old in running.ToArray())
            {
                var o = old as Tweener;
                if (o == null || o == t || o.killed || !ReferenceEquals(o.target, t.target))
                {
                    continue;
                }
                int gone = o.props.RemoveAll(p => t.props.Exists(q => q.name == p.name));
                if (gone > 0 && logOverwrite)
                {
                    Debug.LogWarning("HOTween : " + gone + " tweened properties of " + t.target + " overwritten by a newer tween");
                }
                if (o.props.Count == 0)
                {
                    o.Kill();
                }
            }
        }
    }

    sealed class HOTweenRunner : MonoBehaviour
    {
        void Update()
        {
            HOTween.Step(Time.deltaTime);
        }

        void OnDestroy()
        {
            HOTween.Lost(this);
        }
    }
}
