// Stand-in for Unity's UnityEngine.Transform and RectTransform (no engine; see README).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform par;
        [NonSerialized] internal List<Transform> kids = new List<Transform>();
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;

        internal Transform()
        {
        }

        public virtual Vector3 localPosition
        {
            get { return lp; }
            set { lp = value; }
        }

        public Quaternion localRotation
        {
            get { return lr; }
            set { lr = value; }
        }

        public Vector3 localScale
        {
            get { return ls; }
            set { ls = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return lr.eulerAngles; }
            set { lr = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return par == null ? localPosition : par.TransformPoint(localPosition); }
            set { localPosition = par == null ? value : par.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return par == null ? lr : par.rotation * lr; }
            set { lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return par == null ? ls : Vector3.Scale(par.lossyScale, ls); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            var q = localPosition + lr * Vector3.Scale(ls, p);
            return par == null ? q : par.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var q = Quaternion.Inverse(lr) * ((par == null ? p : par.InverseTransformPoint(p)) - localPosition);
            return new Vector3(Div(q.x, ls.x), Div(q.y, ls.y), Div(q.z, ls.z));
        }

        static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        public void Translate(float x, float y, float z)
        {
            position += rotation * new Vector3(x, y, z);
        }

        public void Rotate(Vector3 eulers)
        {
            lr = lr * Quaternion.Euler(eulers);
        }

        public void Rotate(float x, float y, float z)
        {
            Rotate(new Vector3(x, y, z));
        }

        public Transform parent
        {
            get { return par; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return par == null ? this : par.root; }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (par == p || (p != null && p.IsChildOf(this)))
            {
                return;
            }
            Vector3 pos = position, scale = lossyScale;
            var rot = rotation;
            if (par != null)
            {
                par.kids.Remove(this);
            }
            par = p;
            if (p != null)
            {
                p.kids.Add(this);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var ps = p == null ? Vector3.one : p.lossyScale;
                ls = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            UnityPlayer.RefreshTree(this);
        }

        internal void SwapTo(Transform t)
        {
            var pos = localPosition;
            t.par = par;
            t.kids = kids;
            t.lr = lr;
            t.ls = ls;
            if (par != null)
            {
                par.kids[par.kids.IndexOf(this)] = t;
            }
            foreach (var k in kids)
            {
                k.par = t;
            }
            go.comps.Remove(this);
            go.Attach(t);
            t.localPosition = pos;
            kids = new List<Transform>();
            par = null;
            destroyed = true;
        }

        public bool IsChildOf(Transform p)
        {
            for (var t = this; t != null; t = t.par)
            {
                if (t == (object)p)
                {
                    return true;
                }
            }
            return false;
        }

        public int childCount
        {
            get { return kids.Count; }
        }

        public Transform GetChild(int index)
        {
            return kids[index];
        }

        public Transform Find(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
            {
                t = t.kids.Find(k => k.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public void SetSiblingIndex(int index)
        {
            // A root transform keeps its place here, whereas Unity reorders the root objects of
            // the scene.
            if (par != null)
            {
                par.kids.Remove(this);
                par.kids.Insert(Mathf.Clamp(index, 0, par.kids.Count), this);
            }
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public IEnumerator GetEnumerator()
        {
            return kids.ToArray().GetEnumerator();
        }
    }

    public sealed class RectTransform : Transform
    {
        float z;

        internal RectTransform()
        {
            anchorMin = anchorMax = pivot = new Vector2(0.5f, 0.5f);
            sizeDelta = new Vector2(100f, 100f);
        }

        public Vector2 anchoredPosition { get; set; }
        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; }
        public Vector2 pivot { get; set; }
        public Vector2 sizeDelta { get; set; }

        Vector2 AnchorRef()
        {
            var p = par as RectTransform;
            if (p == null)
            {
                return Vector2.zero;
            }
            var r = p.rect;
            var at = anchorMin + Vector2.Scale(anchorMax - anchorMin, pivot);
            return r.min + Vector2.Scale(r.size, at);
        }

        public override Vector3 localPosition
        {
            get { var r = AnchorRef() + anchoredPosition; return new Vector3(r.x, r.y, z); }
            set { anchoredPosition = (Vector2)value - AnchorRef(); z = value.z; }
        }

        public Vector3 anchoredPosition3D
        {
            get { return new Vector3(anchoredPosition.x, anchoredPosition.y, z); }
            set { anchoredPosition = value; z = value.z; }
        }

        public Rect rect
        {
            get
            {
                var p = par as RectTransform;
                var size = Vector2.Scale(p == null ? Vector2.zero : p.rect.size, anchorMax - anchorMin) + sizeDelta;
                // Any root that holds a Canvas takes the screen size here, whereas in Unity only
                // screen-space canvases do and a world-space canvas keeps its own size.
                if (par == null && go != null && go.GetComponent<Canvas>() != null)
                {
                    size = new Vector2(Screen.width, Screen.height);
                }
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set
            {
                var d = value - offsetMin;
                sizeDelta -= d;
                anchoredPosition += Vector2.Scale(d, Vector2.one - pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set
            {
                var d = value - offsetMax;
                sizeDelta += d;
                anchoredPosition += Vector2.Scale(d, pivot);
            }
        }

        public void GetLocalCorners(Vector3[] corners)
        {
            var r = rect;
            corners[0] = new Vector3(r.xMin, r.yMin);
            corners[1] = new Vector3(r.xMin, r.yMax);
            corners[2] = new Vector3(r.xMax, r.yMax);
            corners[3] = new Vector3(r.xMax, r.yMin);
        }

        public void GetWorldCorners(Vector3[] corners)
        {
            GetLocalCorners(corners);
            for (int i = 0; i < 4; i++)
            {
                corners[i] = TransformPoint(corners[i]);
            }
        }
    }
}
