// Stand-in for Interlace's Interlace.Amf.AmfArray (an AMF3 array: dense part and string-keyed part; no Interlace; see README).
using System.Collections;
using System.Collections.Generic;

namespace Interlace.Amf
{
    public class AmfArray : IEnumerable<KeyValuePair<string, object>>
    {
        readonly List<object> dense = new List<object>();
        readonly Dictionary<string, object> associative = new Dictionary<string, object>();

        public List<object> DenseElements
        {
            get { return dense; }
        }

        public Dictionary<string, object> AssociativeElements
        {
            get { return associative; }
        }

        // An int key in range reaches the dense part, any other key the associative part; a missing key reads as null.
        public object this[object key]
        {
            get
            {
                if (key is int && (int)key >= 0 && (int)key < dense.Count)
                {
                    return dense[(int)key];
                }
                object value;
                return associative.TryGetValue(key.ToString(), out value) ? value : null;
            }
            set
            {
                if (key is int && (int)key >= 0 && (int)key <= dense.Count)
                {
                    if ((int)key == dense.Count)
                    {
                        dense.Add(value);
                    }
                    else
                    {
                        dense[(int)key] = value;
                    }
                    return;
                }
                associative[key.ToString()] = value;
            }
        }

        // Dense elements first (keyed by their index), then the associative ones.
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            for (int i = 0; i < dense.Count; i++)
            {
                yield return new KeyValuePair<string, object>(i.ToString(), dense[i]);
            }
            foreach (var pair in associative)
            {
                yield return pair;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
