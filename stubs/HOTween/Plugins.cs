// Stand-in for HOTween's plugins: Holoville.HOTween.Plugins.Core.ABSTweenPlugin, Plugins.PlugQuaternion and PlugColor (see README).
using System;
using Holoville.HOTween.Plugins.Core;
using UnityEngine;

namespace Holoville.HOTween.Plugins.Core
{
    // How one property moves: its start as read, its end, and its value at an eased fraction.
    public abstract class ABSTweenPlugin
    {
        internal readonly object end;
        internal readonly bool relative;

        protected ABSTweenPlugin(object end, bool relative)
        {
            this.end = end;
            this.relative = relative;
        }

        internal virtual object Start(object current)
        {
            return current;
        }

        internal virtual object End(object start, Type type)
        {
            var e = To(end, type);
            return relative ? Add(start, e) : e;
        }

        internal virtual object Value(object from, object to, float t)
        {
            return Lerp(from, to, t);
        }

        static object To(object v, Type type)
        {
            if (v == null || type.IsInstanceOfType(v))
            {
                return v;
            }
            if (type == typeof(float) || type == typeof(int))
            {
                return Convert.ChangeType(v, type);
            }
            if (type == typeof(Vector2) && v is Vector3)
            {
                return (Vector2)(Vector3)v;
            }
            if (type == typeof(Vector3) && v is Vector2)
            {
                return (Vector3)(Vector2)v;
            }
            throw new ArgumentException("HOTween : can't tween a " + type.Name + " to a " + v.GetType().Name);
        }

        internal static object Add(object a, object b)
        {
            if (a is float) return (float)a + (float)b;
            if (a is int) return (int)a + (int)b;
            if (a is Vector2) return (Vector2)a + (Vector2)b;
            if (a is Vector3) return (Vector3)a + (Vector3)b;
            if (a is Color) return (Color)a + (Color)b;
            if (a is Quaternion) return (Quaternion)a * (Quaternion)b;
            throw new ArgumentException("HOTween : can't tween a " + a.GetType().Name);
        }

        internal static object Lerp(object a, object b, float t)
        {
            if (a is float) return (float)a + ((float)b - (float)a) * t;
            if (a is int) return (int)Math.Round((int)a + ((int)b - (int)a) * t);
            if (a is Vector2) return (Vector2)a + ((Vector2)b - (Vector2)a) * t;
            if (a is Vector3) return (Vector3)a + ((Vector3)b - (Vector3)a) * t;
            if (a is Color) return (Color)a + ((Color)b - (Color)a) * t;
            if (a is Quaternion)
            {
                Quaternion p = (Quaternion)a, q = (Quaternion)b;
                float s = p.x * q.x + p.y * q.y + p.z * q.z + p.w * q.w < 0f ? -1f : 1f;
                var r = new Quaternion(p.x + (s * q.x - p.x) * t, p.y + (s * q.y - p.y) * t, p.z + (s * q.z - p.z) * t, p.w + (s * q.w - p.w) * t);
                float n = Mathf.Sqrt(r.x * r.x + r.y * r.y + r.z * r.z + r.w * r.w);
                return new Quaternion(r.x / n, r.y / n, r.z / n, r.w / n);
            }
            throw new ArgumentException("HOTween : can't tween a " + a.GetType().Name);
        }
    }

    sealed class PlugValue : ABSTweenPlugin
    {
        internal PlugValue(object end, bool relative) : base(end, relative)
        {
        }
    }
}

namespace Holoville.HOTween.Plugins
{
    // Rotates through Euler angles, so a turn of 360 degrees or more really goes round.
    public class PlugQuaternion : ABSTweenPlugin
    {
        public PlugQuaternion(Vector3 p_endVal, bool p_isRelative) : base(p_endVal, p_isRelative)
        {
        }

        internal override object Start(object current)
        {
            return ((Quaternion)current).eulerAngles;
        }

        internal override object End(object start, Type type)
        {
            return relative ? (Vector3)start + (Vector3)end : (Vector3)end;
        }

        internal override object Value(object from, object to, float t)
        {
            return Quaternion.Euler((Vector3)Lerp(from, to, t));
        }
    }

    public class PlugColor : ABSTweenPlugin
    {
        public PlugColor(Color p_endVal) : base(p_endVal, false)
        {
        }
    }
}
