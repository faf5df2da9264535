/*
 * Two console routines exercise an AMF3 encoder and decoder over TypedValue trees. The first
 * builds one map holding each scalar kind, a blob and self-containing containers, round-trips it
 * and reads fields back through conversions. The second checks a fixed byte sequence against a
 * hand-built tree. It then stress-tests by generating random trees, encoding and decoding each,
 * and comparing results structurally. The generators share the static rand and refs fields, and
 * Spawn resets refs before each tree.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Random = System.Random;

static class Program {
    /// <summary>
    /// Round-trips one sample tree and prints the values read back, including reads of keys
    /// ("test", "blob2") that are never set in obj.
    /// </summary>
    static void Main() {
 	    TypedValue blob = new byte[]
        {
           0x01, 0x02, 0x03, 0x04
        };

        // After construction the list is appended to itself, so the value passed to AMF3.Encode
        // contains a cycle.
        TypedValue list = new TypedList { 
            TypedValue.Undefined, 
            false,
            true,
            123456,
            -123.456,
            "Hello!",
            blob
        };

        (list.List).Add(list);
        
        TypedValue obj = new TypedMap
        {
            { "undef", TypedValue.Undefined },
            { "false", false },
            { "true", true },
            { "integer", 123456 },
            { "double", -123.456 },
            { "string", "Hello!" },
            { "blob", blob },
            { "list", list },
        };

        obj.Map["self"] = obj;
        
        byte[] enc = AMF3.Encode(obj);

        Console.WriteLine("Source value: {0}", obj);
        Console.WriteLine("Encoded data: ({0} bytes) {1}", enc.Length, BitConverter.ToString(enc));

        int ds;
        // ds receives the number of bytes consumed when decoding from offset 0.
        TypedValue dec = AMF3.Decode(enc, 0, out ds);

        Console.WriteLine("Decoded size: {0}", ds);
        Console.WriteLine("Decoded value: {0}", dec);

        long i1 = dec["integer"];
        // The double entry -123.456 is read here through the long conversion.
        long i2 = dec["double"];

        Console.WriteLine("i1 = {0}", i1);
        Console.WriteLine("i2 = {0}", i2);

        string s1 = dec["string"];
        string s2 = dec["test"];

        Console.WriteLine("s1 = {0}", s1);
        Console.WriteLine("s2 = {0}", s2 ?? "[NULL]");
        Console.WriteLine("v1 = {0}", dec["test"]);
        Console.WriteLine("v2 = {0}", dec["blob"]);

        byte[] b1 = dec["blob"];
        byte[] b2 = dec["blob2"];

        Console.WriteLine("b1 = {0}", b1 == null ? -1 : b1.Length);
        Console.WriteLine("b2 = {0}", b2 == null ? -1 : b2.Length);

        Console.WriteLine("Self: {0}", object.ReferenceEquals(dec.Value, dec["self"].Value));
    }
}

static class Program2 {
    static Random rand = new Random();
    /// <summary>
    /// Holds every list and map finished so far in the current tree, so generator objs[0] can reuse
    /// one and produce shared references.
    /// </summary>
    static TypedList refs = new TypedList();

    /// <summary>
    /// Leaf generators by index: 0 undefined, 1 bool, 2 integer, 3 double, 4 string, 5 blob; index
    /// 4 is also used for map keys.
    /// </summary>
    static Func<TypedValue>[] vals = {
        () => TypedValue.Undefined,
        () => rand.NextDouble() < 0.5,
        () => (long)rand.Next(int.MinValue >> 3, (int.MaxValue >> 3) + 1),
        () => (rand.NextDouble() - 0.5) * 123456789.0,
        () => {
            // rand.Next(31) gives lengths 0 to 30, so empty strings occur.
            int sz = rand.Next(32 - 1);
            char[] tmp = new char[sz];

            for (int i = 0; i < sz; i ++)
            {
                // Code points 0 to 1023 include non-ASCII characters.
                tmp[i] = (char)rand.Next(128 * 8);
            }

            return new string(tmp);
        },
        () => {
            int sz = rand.Next(32 - 1);
            byte[] tmp = new byte[sz];

            for (int i = 0; i < sz; i ++)
            {
                tmp[i] = (byte)rand.Next(256);
            }

            return tmp;
        },
    };

    /// <summary>
    /// Container generators take the current depth d; index 0 returns a random finished container
    /// from refs, or Undefined while refs is empty.
    /// </summary>
    static Func<int, TypedValue>[] objs = {
        (d) => {
            int num = (int)(refs.Count);
            return num > 0 ? refs[rand.Next(num)] : TypedValue.Undefined;
        },
        (d) => {
            TypedList lst = new TypedList ();

            for (int i = 0, f = rand.Next(10 + 1); i < f; i ++)
            {
                lst.Add(Any(d + 1));
            }

            // The list joins refs only after its children are generated, so reuse yields shared
            // subtrees, not cycles back to an unfinished ancestor.
            refs.Add(lst);

            return lst;
        },
        (d) => {
            TypedMap map = new TypedMap();

            for (int i = 0, f = rand.Next(10 + 1); i < f; i ++)
            {
                // Empty keys are skipped and repeated keys overwrite, so a map can end up with
                // fewer than f entries.
                TypedValue key = vals[4]();

                if ((string)key != string.Empty)
                {
                    map[key] = Any(d + 1);
                }
            }

            refs.Add(map);

            return map;
        },
    };

    /// <summary>
    /// Below depth 6 there is a 70% chance of a container; from depth 6 on, only leaves are
    /// produced, which bounds the tree depth.
    /// </summary>
    static TypedValue Any(int d)
    {
        return d < 6 && rand.NextDouble() < 0.7 ? objs[rand.Next(objs.Length)](d)
                               : vals[rand.Next(vals.Length)]();
    }

    static TypedValue Spawn()
    {
        // Clearing refs keeps one tree from reusing containers built for an earlier tree.
        refs.Clear();
        return Any(0);
    }

    static bool Compare(TypedValue v1, TypedValue v2)
    {
        return Compare(v1, v2, new HashSet<object>());
    }

    /// <summary>
    /// Types must match; blobs compare bytewise and other scalars through Equals. Maps compare keys
    /// and then values in enumeration order, so the same entries in a different order compare
    /// unequal.
    /// </summary>
    static bool Compare(TypedValue v1, TypedValue v2, HashSet<object> hs)
    {
        if (v1.Type != v2.Type)
        {
            return false;
        }

        if (v1.IsBlob)
        {
            return v1.Blob.SequenceEqual(v2.Blob);
        }

        if (!v1.IsList && !v1.IsMap)
        {
            return v1.Equals(v2);
        }

        // Containers seen on both sides are treated as equal, which stops recursion on cycles and
        // repeated shared containers.
        if (hs.Contains(v1.Value) && hs.Contains(v2.Value))
        {
            return true;
        }
        
        hs.Add(v1.Value);
        hs.Add(v2.Value);
        
        return v1.IsList ? CompareCollection(v1.List, v2.List, hs)
             : v1.IsMap ? CompareCollection(v1.Map.Keys, v2.Map.Keys, hs) && CompareCollection(v1.Map.Values, v2.Map.Values, hs)
                        : false;
    }

    /// <summary>
    /// Compares element pairs in enumeration order after the count check, failing on the first
    /// mismatch.
    /// </summary>
    static bool CompareCollection(ICollection<TypedValue> v1, ICollection<TypedValue> v2, HashSet<object> hs)
    {
        if (v1.Count != v2.Count)
        {
            return false;
        }

        using (IEnumerator<TypedValue> e1 = v1.GetEnumerator(), e2 = v2.GetEnumerator())
        {
            while (e1.MoveNext())
            {
                if (!e2.MoveNext())
                {
                    return false;
                }

                if (!Compare(e1.Current, e2.Current, hs))
                {
                    return false;
                }
            }

            return !e2.MoveNext();
        }
    }

    static void Assert(bool cond)
    {
        if (!cond)
        {
            throw new ArgumentException("Assertion failed!");
        }
    }

    /// <summary>
    /// Runs 50 batches of 20 trees, 1000 in all. Each tree must decode to exactly the encoded
    /// length and compare equal to its source, then its size is recorded for the summary.
    /// </summary>
    static void Stress() {
        int tot = 0, num = 0, max = 0;
        var lst = new List<int>();
        var s = DateTime.Now;
        
        for (int j = 0; j < 50; j ++)
        {
            for (int k = 0; k < 20; k ++)
            {
                TypedValue val = Spawn();

                byte[] enc = AMF3.Encode(val);
                int enclen = enc.Length;

                int declen;
                TypedValue dec = AMF3.Decode(enc, 0, out declen);

                Assert(enclen == declen);
                Assert(Compare(val, dec));

                tot += enclen;
                num ++;

                if (max < enclen)
                {
                    max = enclen;
                }

                lst.Add(enclen);
            }
            Console.Write(".");
            Console.Out.Flush();
        }
    
        Console.WriteLine();
        // Divides total bytes by elapsed milliseconds.
        Console.WriteLine("Processed {0} bytes in {1} chunks ({2:F2} Mb/sec)", tot, num, tot / (DateTime.Now - s).TotalMilliseconds);
        Console.WriteLine("Max chunk size: {0} bytes", max);
        Console.WriteLine("Size distribution:");
        Console.WriteLine("% of max size\t% of chunks");

        // Bucket i counts sizes in (i*max/10, (i+1)*max/10]; for example, with max 500, bucket 0
        // covers sizes above 0 up to 50.
        for (int i = 0; i < 10; i ++)
        {
            double x1 = (i / 10.0) * max;
            double x2 = ((i + 1) / 10.0) * max;
            int c = 0;

            foreach (int v in lst)
            {
                if (v > x1 && v <= x2)
                {
                    ++ c;
                }
            }

            Console.WriteLine("{0,2}...{1} \t{2,5:F1}", i * 10, (i + 1) * 10, (c * 1.0 / num) * 100.0);
        }
    }

    static void Main() {
        try {
            byte[] src = { 0x09, 0x09, 0x01, 0x08, 0x01, 0xC0, 0x24, 0x66, 0x66, 0x66, 0x66, 
            0x66, 0x66, 0x08, 0x01, 0x40, 0x34, 0x19, 0x99, 0x99, 0x99, 0x99, 0x9A, 0x08, 0x02, 
            0x08, 0x04, 0x09, 0x07, 0x03, 0x41, 0x04, 0x01, 0x03, 0x42, 0x04, 0x02, 0x01, 0x06, 
            0x01, 0x03, 0x02, 0x09, 0x09, 0x01, 0x0A, 0x3B, 0x07, 0x41, 0x42, 0x43, 0x03, 0x41, 
            0x03, 0x42, 0x03, 0x43, 0x04, 0x01, 0x04, 0x02, 0x04, 0x03, 0x03, 0x44, 0x04, 0x04, 
            0x03, 0x45, 0x04, 0x05, 0x01, 0x0A, 0x01, 0x01, 0x02, 0x03, 0x03, 0x46, 0x02, 0x03, 
            0x46, 0x03, 0x01, 0x0A, 0x07, 0x07, 0x44, 0x45, 0x46, 0x02, 0x0A, 0x05, 0x03 };

            var exp = new TypedList 
            {
                new TypedList { -10.2, 20.1, -10.2, 20.1 },
                
                new TypedMap 
                {
                    { "A", 1L },
                    { "B", 2L },
                    { "_list", new TypedList {
                        string.Empty,
                        true,
                        false
                    } }
                },

                new TypedList
                {
                    new TypedMap
                    {
                        { "A", 1L },
                        { "B", 2L },
                        { "C", 3L },
                        { "D", 4L },
                        { "E", 5L },
                        { "_class", "ABC" }
                    },
                    
                    new TypedMap
                    {
                        { "A", TypedValue.Undefined },
                        { "B", false },
                        { "C", true },
                        { "F", true },
                        { "_class", "ABC" }
                    },

                    new TypedMap
                    {
                        { "_data", false },
                        { "_class", "DEF" }
                    },
                    
                    new TypedMap
                    {
                        { "_data", true },
                        { "_class", "DEF" }
                    }
                }
            };

            // The fixed bytes must decode to a tree equal to exp under Compare.
            Assert(Compare(exp, AMF3.Decode(src, 0)));

            Stress();

        } catch (Exception e) {
            // Prints any exception, including a failed Assert from Compare or Stress.
            Console.WriteLine(e.ToString());
        }
     }

}
