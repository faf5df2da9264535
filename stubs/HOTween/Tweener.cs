// Stand-in for HOTween's Holoville.HOTween.Tweener, Sequence, TweenParms and SequenceParms (no engine; see README).
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;
using UnityEngine;

namespace Holoville.HOTween
{
    public class TweenParms : ABSTweenComponentParms<TweenParms>
    {
        internal readonly List<KeyValuePair<string, ABSTweenPlugin>> props = new List<KeyValuePair<string, ABSTweenPlugin>>();
        internal EaseType ease = EaseType.EaseOutQuad;

        public TweenParms Prop(string p_propName, object p_endVal)
        {
            return Prop(p_propName, p_endVal, false);
        }

        public TweenParms Prop(string p_propName, object p_endVal, bool p_isRelative)
        {
            var plug = p_endVal as ABSTweenPlugin ?? new PlugValue(p_endVal, p_isRelative);
            props.Add(new KeyValuePair<string, ABSTweenPlugin>(p_propName, plug));
            return this;
        }

        public TweenParms NewProp(string p_propName, object p_endVal)
        {
            props.Clear();
            return Prop(p_propName, p_endVal);
        }

        public TweenParms Ease(EaseType p_easeType)
        {
            ease = p_easeType;
            return this;
        }
    }

    public class SequenceParms : ABSTweenComponentParms<SequenceParms>
    {
    }

    public class Tweener : ABSTweenComponent
    {
        internal sealed class Prop
        {
            internal string name;
            internal MemberInfo member;
            internal ABSTweenPlugin plug;
            internal object from, to;

            internal Type Type
            {
                get { var p = member as PropertyInfo; return p != null ? p.PropertyType : ((FieldInfo)member).FieldType; }
            }

            internal object Get(object target)
            {
                var p = member as PropertyInfo;
                return p != null ? p.GetValue(target, null) : ((FieldInfo)member).GetValue(target);
            }

            internal void Set(object target, object value)
            {
                var p = member as PropertyInfo;
                if (p != null)
                {
                    p.SetValue(target, value, null);
                }
                else
                {
                    ((FieldInfo)member).SetValue(target, value);
                }
            }
        }

        internal readonly object target;
        internal readonly List<Prop> props = new List<Prop>();
        readonly float duration;
        readonly EaseType ease;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            ease = parms.ease;
            parms.CopyTo(this);
            foreach (var kv in parms.props)
            {
                var member = Find(target, kv.Key);
                if (member == null)
                {
                    Debug.LogWarning("HOTween : property or field \"" + kv.Key + "\" not found on " + target);
                    continue;
                }
                props.Add(new Prop { name = kv.Key, member = member, plug = kv.Value });
            }
        }

        static MemberInfo Find(object target, string name)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            for (var t = target == null ? null : target.GetType(); t != null; t = t.BaseType)
            {
                var p = t.GetProperty(name, flags);
                if (p != null && p.CanRead && p.CanWrite)
                {
                    return p;
                }
                var f = t.GetField(name, flags);
                if (f != null && !f.IsInitOnly)
                {
                    return f;
                }
            }
            return null;
        }

        internal override float Duration
        {
            get { return duration; }
        }

        internal override void Startup()
        {
            if (!inSequence)
            {
                HOTween.Overwrite(this);
            }
            foreach (var p in props)
            {
                p.from = p.plug.Start(p.Get(target));
                p.to = p.plug.End(p.from, p.Type);
            }
        }

        internal override void ApplyAt(float time, bool backwards)
        {
            var unity = target as UnityEngine.Object;
            if (!ReferenceEquals(unity, null) && unity == null)
            {
                Kill();
                return;
            }
            float f = duration > 0f ? Mathf.Clamp01(time / duration) : 1f;
            float e = !backwards ? Easing.Apply(ease, f) : loopType == LoopType.Yoyo ? Easing.Apply(ease, 1f - f) : 1f - Easing.Apply(ease, f);
            foreach (var p in props.ToArray())
            {
                p.Set(target, p.plug.Value(p.from, p.to, e));
            }
        }
    }

    public class Sequence : ABSTweenComponent
    {
        readonly List<KeyValuePair<float, ABSTweenComponent>> items = new List<KeyValuePair<float, ABSTweenComponent>>();
        float length;

        public Sequence(SequenceParms p_parms)
        {
            (p_parms ?? new SequenceParms()).CopyTo(this);
            paused = true;
            HOTween.Add(this);
        }

        internal override float Duration
        {
            get { return length; }
        }

        public void Append(IHOTweenComponent p_twMember)
        {
            Insert(length, p_twMember);
        }

        public void AppendInterval(float p_duration)
        {
            length += p_duration;
        }

        public void Insert(float p_time, IHOTweenComponent p_twMember)
        {
            var c = (ABSTweenComponent)p_twMember;
            HOTween.Remove(c);
            c.inSequence = true;
            int i = items.FindLastIndex(kv => kv.Key <= p_time) + 1;
            items.Insert(i, new KeyValuePair<float, ABSTweenComponent>(p_time, c));
            length = Math.Max(length, p_time + c.FullDuration);
        }

        public override void Kill()
        {
            base.Kill();
            foreach (var kv in items)
            {
                kv.Value.Kill();
            }
        }

        internal override void ApplyAt(float time, bool backwards)
        {
            if (backwards)
            {
                time = length - time;
            }
            for (int n = 0; n < items.Count; n++)
            {
                var kv = items[backwards ? items.Count - 1 - n : n];
                var c = kv.Value;
                if (c.killed || (time < kv.Key && !c.started))
                {
                    continue;
                }
                float t = Mathf.Clamp(time - kv.Key, 0f, c.FullDuration);
                if (!c.started || t != c.elapsed)
                {
                    c.Goto(t, false);
                }
            }
        }
    }
}
