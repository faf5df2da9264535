/*
 * Keeps string-keyed values in a dictionary that is filled from, and written to, the associative
 * part of an AMF array; ToBytes serializes that array. Setting, Add and parseAMF all overwrite a
 * value under an existing key instead of adding another.
 */
using System.Collections.Generic;
using System.Text;
using Interlace.Amf;

namespace TalriTec.Collections
{
    /// <summary>
    /// String-keyed values that go to and come from AMF maps (server keys, cache tables).
    /// </summary>
    public class Indexer
    {
        public Dictionary<string, object> table = new Dictionary<string, object>();

        public Indexer()
        {
        }

        public Indexer(AmfArray amf)
        {
            parseAMF(amf);
        }

        public object this[string key]
        {
            // A missing key gives null rather than throwing.
            get
            {
                object value;
                table.TryGetValue(key, out value);
                return value;
            }
            set { table[key] = value; }
        }

        public void Add(string key, object value)
        {
            table[key] = value;
        }

        /// <summary>
        /// Merges rather than replaces: keys already in the table and absent from amf stay. Only
        /// associative elements are read.
        /// </summary>
        public void parseAMF(AmfArray amf)
        {
            foreach (KeyValuePair<string, object> pair in amf.AssociativeElements)
            {
                table[pair.Key] = pair.Value;
            }
        }

        public AmfArray toAMF()
        {
            AmfArray amf = new AmfArray();
            foreach (KeyValuePair<string, object> pair in table)
            {
                amf.AssociativeElements[pair.Key] = pair.Value;
            }
            return amf;
        }

        public byte[] ToBytes()
        {
            return toAMF().Serealize();
        }

        /// <summary>
        /// Lists the pairs in dictionary order, for example table {a: 1, b: x} gives "a=1;b=x;".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in table)
            {
                sb.Append(pair.Key).Append('=').Append(pair.Value).Append(';');
            }
            return sb.ToString();
        }
    }
}
