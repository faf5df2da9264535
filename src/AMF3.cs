/*
 * Serializes TypedValue trees to AMF3 bytes and parses them back. On encoding, EncodeValue
 * dispatches by TypedValue type to per-type writers. These share a 256-byte scratch buffer, two
 * reference tables (one for strings, one for other complex values) and a flag recording whether
 * the single object traits record has been written, all created fresh per top-level value.
 * Decoding mirrors this: DecodeValue reads a marker byte and calls per-type readers that return
 * the bytes consumed, sharing string, object and traits lists made fresh in the internal Decode.
 * Public overloads handle one value or a run of back-to-back values.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

public static class AMF3 {

    public static byte[] Encode(TypedValue val)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            Encode(ms, val);
            return ms.ToArray();
        }
    }

    /// <summary>
    /// Writes each element as an independent top-level value, one after another, with no array
    /// header; Decode(buf, pos) reads such a run back into a list. Each element gets its own
    /// reference tables, so no element refers back into an earlier one.
    /// </summary>
    public static byte[] Encode(TypedList list)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            for (int i = 0, c = list.Count; i < c; i++)
            {
                Encode(ms, list[i]);
            }

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Decodes one value starting at pos and reports the bytes consumed in size, so a caller can
    /// step to the next value. A pos equal to buf.Length passes this check, but the marker read
    /// then throws FormatException.
    /// </summary>
    public static TypedValue Decode(byte[] buf, int pos, out int size)
    {
        if (buf == null)
        {
            throw new ArgumentNullException("buf");
        }

        int ln = buf.Length;

        if (pos < 0 || pos > ln)
        {
            throw new ArgumentOutOfRangeException("pos");
        }

        TypedValue val;
        size = Decode(buf, pos, ln, out val);
        return val;
    }

    /// <summary>
    /// Reads values back to back from pos to the end of buf, each with fresh reference tables; a
    /// pos equal to buf.Length yields an empty list. A truncated or unknown value throws
    /// FormatException instead of returning a partial list.
    /// </summary>
    public static TypedList Decode(byte[] buf, int pos)
    {
        if (buf == null)
        {
            throw new ArgumentNullException("buf");
        }

        int ln = buf.Length;

        if (pos < 0 || pos > ln)
        {
            throw new ArgumentOutOfRangeException("pos");
        }

        TypedList lst = new TypedList();

        while (pos < ln)
        {
            TypedValue val;
            pos += Decode(buf, pos, ln, out val);
            lst.Add(val);
        }

        return lst;
    }

    /// <summary>
    /// Bounds of a signed 29-bit integer (2^28 - 1 and -2^28), the range an AMF3 integer marker can
    /// carry; MaxInt also caps lengths, counts and reference indexes.
    /// </summary>
    internal const int MaxInt = 268435455;
    internal const int MinInt = -268435456;

    /// <summary>
    /// AMF3 type markers: the numeric value of each member is the byte written before a value. Null
    /// also serves as the byte 0x01, which as a U29 is an inline empty string or trait reference 0.
    /// </summary>
    public enum ValueType
    {
        Undefined,
        Null,
        False,
        True,
        Integer,
        Double,
        String,
        XmlDoc,
        Date,
        Array,
        Object,
        Xml,
        ByteArray
    }

    /// <summary>
    /// Writes the low 29 bits of val as a variable-length U29: up to three 7-bit groups, each with
    /// the high bit as a continuation flag, then a fourth byte carrying a full 8 bits. Example: 300
    /// is over 0x7F, so it becomes 0x82 (300 &gt;&gt; 7 with the flag) then 0x2C (300 &amp; 0x7F).
    /// buf must hold at least four bytes.
    /// </summary>
    internal static void EncodeU29(MemoryStream ms, byte[] buf, int val)
    {
        // Masking turns a negative integer into its 29-bit two's complement, so -1 becomes
        // 0x1FFFFFFF and takes the four-byte form FF FF FF FF.
        val &= 0x1FFFFFFF;

        int pos;

        if (val <= 0x7F)
        {
            buf[0] = (byte)val;
            pos = 1;
        }
        else if (val <= 0x3FFF)
        {
            buf[0] = (byte)((val >> 7) | 0x80);
            buf[1] = (byte)(val & 0x7F);
            pos = 2;
        }
        else if (val <= 0x1FFFFF)
        {
            buf[0] = (byte)((val >> 14) | 0x80);
            buf[1] = (byte)((val >> 7) | 0x80);
            buf[2] = (byte)(val & 0x7F);
            pos = 3;
        }
        else
        {
            // In the four-byte form the first three bytes hold bits 28..8 in 7-bit groups and the
            // last byte holds bits 7..0 whole, which is why the shifts are 22, 15 and 8 rather
            // than multiples of 7.
            buf[0] = (byte)((val >> 22) | 0x80);
            buf[1] = (byte)((val >> 15) | 0x80);
            buf[2] = (byte)((val >> 8) | 0x80);
            buf[3] = (byte)val;
            pos = 4;
        }

        ms.Write(buf, 0, pos);
    }

    /// <summary>
    /// Writes the IEEE-754 bits of val most significant byte first (big-endian), whatever the
    /// machine byte order.
    /// </summary>
    internal static void EncodeDouble(MemoryStream ms, byte[] buf, double val)
    {
        long tmp = BitConverter.DoubleToInt64Bits(val);

        for (int i = 0; i < 8; i++)
        {
            buf[i] = (byte)(tmp >> (8 * (7 - i)));
        }

        ms.Write(buf, 0, 8);
    }

    /// <summary>
    /// Looks val up in the reference table. On a hit it writes the index shifted left with the low
    /// bit clear, which marks a reference, and returns true. On a miss it assigns the next index
    /// (the table's current count) so later equal values can refer to it, and returns false so the
    /// caller writes the value inline. Indexes past MaxInt are not recorded.
    /// </summary>
    internal static bool EncodeRef(MemoryStream ms, byte[] buf, object val, Dictionary<object, int> rm)
    {
        int num;

        if (rm.TryGetValue(val, out num))
        {
            EncodeU29(ms, buf, num << 1);
            return true;
        }

        num = rm.Count;

        if (num <= MaxInt)
        {
            rm.Add(val, num);
        }

        return false;
    }

    /// <summary>
    /// Writes a string body: either a reference, or a U29 of (UTF-8 byte length &lt;&lt; 1) | 1
    /// followed by the bytes. Empty strings skip the table, so they are written inline as the
    /// single byte 0x01 and never take an index, matching DecodeString.
    /// </summary>
    internal static void EncodeString(MemoryStream ms, byte[] buf, string val, Dictionary<object, int> rm)
    {
        int num = Encoding.UTF8.GetByteCount(val);

        if (num != 0 && EncodeRef(ms, buf, val, rm))
        {
            return;
        }

        if (num > MaxInt)
        {
            num = MaxInt;
        }

        EncodeU29(ms, buf, (num << 1) | 0x01);

        // Converts in slices of at most chunk characters, sized so that the UTF-8 bytes for any
        // slice fit in buf.
        int pos = 0, remains = val.Length, chunk = buf.Length / Encoding.UTF8.GetMaxByteCount(1);

        while (remains > 0)
        {
            int amt = Math.Min(remains, chunk);

            // A slice must not end between the two halves of a surrogate pair, so a trailing high
            // surrogate is left for the next slice.
            if (amt < remains && char.IsHighSurrogate(val[pos + amt - 1]))
            {
                amt--;
            }

            int cnt = Encoding.UTF8.GetBytes(val, pos, amt, buf, 0);
            ms.Write(buf, 0, cnt);
            pos += amt;
            remains -= amt;
        }
    }

    /// <summary>
    /// Byte arrays share the object reference table; on a miss the length header (len &lt;&lt; 1) |
    /// 1 is followed by the raw bytes.
    /// </summary>
    internal static void EncodeByteArray(MemoryStream ms, byte[] buf, byte[] val, Dictionary<object, int> rm)
    {
        if (EncodeRef(ms, buf, val, rm))
        {
            return;
        }

        int num = val.Length;

        if (num > MaxInt)
        {
            num = MaxInt;
        }

        EncodeU29(ms, buf, (num << 1) | 0x01);
        ms.Write(val, 0, num);
    }

    /// <summary>
    /// Writes a dense array: a count header, then 0x01 as the empty key that ends the associative
    /// part (always empty here), then each element through EncodeValue with the same tables and
    /// flag.
    /// </summary>
    internal static void EncodeArray(MemoryStream ms, byte[] buf, TypedList val,
        Dictionary<object, int> sm, Dictionary<object, int> om, ref bool tf)
    {
        if (EncodeRef(ms, buf, val, om))
        {
            return;
        }

        int num = val.Count;

        if (num > MaxInt)
        {
            num = MaxInt;
        }

        EncodeU29(ms, buf, (num << 1) | 0x01);

        ms.WriteByte((byte)ValueType.Null);

        for (int i = 0; i < num; i++)
        {
            EncodeValue(ms, buf, val[i], sm, om, ref tf);
        }
    }

    /// <summary>
    /// Writes an anonymous dynamic object. The first object in an encode call writes its traits
    /// inline as 0x0B (inline object, inline traits, dynamic, no sealed members) plus an empty
    /// class name. tf then stays true, so every later object writes 0x01, a reference to traits
    /// index 0. Members follow as key and value pairs, and a final 0x01 ends them.
    /// </summary>
    internal static void EncodeObject(MemoryStream ms, byte[] buf, TypedMap val,
        Dictionary<object, int> sm, Dictionary<object, int> om, ref bool tf)
    {
        if (EncodeRef(ms, buf, val, om))
        {
            return;
        }

        if (tf)
        {
            ms.WriteByte((byte)ValueType.Null);
        }
        else
        {
            tf = true;
            ms.WriteByte(0x0B);
            ms.WriteByte((byte)ValueType.Null);
        }

        foreach (KeyValuePair<TypedValue, TypedValue> kvp in val)
        {
            // Only non-empty string keys are written: an empty key would be read back as the end
            // of the members.
            if (!kvp.Key.IsString)
            {
                continue;
            }

            string key = kvp.Key.String;

            if (key == string.Empty)
            {
                continue;
            }

            EncodeString(ms, buf, key, sm);
            EncodeValue(ms, buf, kvp.Value, sm, om, ref tf);
        }

        ms.WriteByte((byte)ValueType.Null);
    }

    /// <summary>
    /// Writes the marker byte for val's type and then its body; unknown types fall back to the
    /// Undefined marker with no body.
    /// </summary>
    internal static void EncodeValue(MemoryStream ms, byte[] buf, TypedValue val,
        Dictionary<object, int> sm, Dictionary<object, int> om, ref bool tf)
    {
        switch (val.Type)
        {
        case TypedValue.ValueType.Undefined:
        default:
            ms.WriteByte((byte)ValueType.Undefined);
            break;

        case TypedValue.ValueType.Boolean:
            ms.WriteByte((byte)(val.Boolean ? ValueType.True : ValueType.False));
            break;

        case TypedValue.ValueType.Integer:
            long l = val.Integer;

            // Integers outside the 29-bit signed range are sent as doubles; for example 268435456
            // (MaxInt + 1) gets the Double marker and eight bytes.
            if (l >= MinInt && l <= MaxInt)
            {
                ms.WriteByte((byte)ValueType.Integer);
                EncodeU29(ms, buf, (int)l);
            }
            else
            {
                ms.WriteByte((byte)ValueType.Double);
                EncodeDouble(ms, buf, l);
            }

            break;

        case TypedValue.ValueType.Double:
            ms.WriteByte((byte)ValueType.Double);
            EncodeDouble(ms, buf, val.Double);
            break;

        case TypedValue.ValueType.String:
            ms.WriteByte((byte)ValueType.String);
            EncodeString(ms, buf, val.String, sm);
            break;
        
        case TypedValue.ValueType.Blob:
            ms.WriteByte((byte)ValueType.ByteArray);
            // Blobs use the object table om, not the string table, so they share indexes with
            // arrays and objects, as DecodeValue expects.
            EncodeByteArray(ms, buf, val.Blob, om);
            break;

        case TypedValue.ValueType.List:
            ms.WriteByte((byte)ValueType.Array);
            EncodeArray(ms, buf, val.List, sm, om, ref tf);
            break;

        case TypedValue.ValueType.Map:
            ms.WriteByte((byte)ValueType.Object);
            EncodeObject(ms, buf, val.Map, sm, om, ref tf);
            break;
        }
    }

    /// <summary>
    /// Each top-level value gets its own scratch buffer, reference tables and traits flag, so
    /// references never span separate Encode calls.
    /// </summary>
    internal static void Encode(MemoryStream ms, TypedValue val)
    {
        byte[] buf = new byte[256];
        Dictionary<object, int> sm = new Dictionary<object, int>(), om = new Dictionary<object, int>();
        bool tf = false;
        EncodeValue(ms, buf, val, sm, om, ref tf);
    }

    /// <summary>
    /// Reads a U29 at pos without reading past size and returns its byte count (1 to 4). The loop
    /// stops on a byte without the continuation bit, or after the fourth byte, whose eight bits are
    /// all data. Throws FormatException when the data ends first.
    /// </summary>
    internal static int DecodeU29(byte[] buf, int pos, int size, out int val)
    {
        val = 0;

        int ln = 0;

        byte b;

        do
        {
            if (pos + ln >= size)
            {
                throw new FormatException(string.Format("Insufficient U29 data at position {0}", pos));
            }

            b = buf[pos + (ln++)];

            if (ln == 4)
            {
                val <<= 8;
                val |= b;
                break;
            }

            val <<= 7;
            val |= (b & 0x7F);
        }
        while ((b & 0x80) != 0);

        return ln;
    }

    /// <summary>
    /// Sign-extends the 29-bit value: if bit 28 is set, subtracting 2^29 restores the negative
    /// number, so 0x1FFFFFFF decodes to -1.
    /// </summary>
    internal static int DecodeInteger(byte[] buf, int pos, int size, out TypedValue val)
    {
        int num;

        int ln = DecodeU29(buf, pos, size, out num);

        if ((num & 0x10000000) != 0)
        {
            num -= 0x20000000;
        }

        val = (long)num;

        return ln;
    }

    /// <summary>
    /// Reads eight big-endian bytes into a double, the inverse of EncodeDouble; it always consumes
    /// 8.
    /// </summary>
    internal static int DecodeDouble(byte[] buf, int pos, int size, out TypedValue val)
    {
        if (pos + 8 > size)
        {
            throw new FormatException(string.Format("Insufficient IEEE-754 data at position {0}", pos));
        }

        long tmp = 0;

        for (int i = 0; i < 8; i ++)
        {
            tmp <<= 8;
            tmp |= (byte)buf[pos + i];
        }

        val = BitConverter.Int64BitsToDouble(tmp);

        return 8;
    }

    /// <summary>
    /// Reads a U29 header whose low bit distinguishes an inline value from a reference. Inline: num
    /// gets the remaining bits (a length or count, never negative) and val is Undefined. Reference:
    /// num is -1 and val is the entry at that index in rl, which must already exist. Callers test
    /// num against -1 to decide whether to read a body.
    /// </summary>
    internal static int DecodeRef(byte[] buf, int pos, int size, out int num, out TypedValue val, TypedList rl)
    {
        int start = pos, len;
        pos += DecodeU29(buf, pos, size, out len);
        bool flag = (len & 1) != 0;
        len >>= 1;

        if (flag)
        {
            num = len;
            val = TypedValue.Undefined;
        }
        else
        {
            if (len >= rl.Count)
            {
                throw new FormatException(string.Format("Invalid reference {0} at position {1}", len, start));
            }

            num = -1;
            val = rl[len];
        }

        return pos - start;
    }

    /// <summary>
    /// Inline strings are decoded from len UTF-8 bytes and, unless empty, appended to rl, so later
    /// references find them at the index the encoder gave.
    /// </summary>
    internal static int DecodeString(byte[] buf, int pos, int size, out TypedValue val, TypedList rl)
    {
        int start = pos, len;
        pos += DecodeRef(buf, pos, size, out len, out val, rl);

        if (len != -1)
        {
            if (pos + len > size)
            {
                throw new FormatException(string.Format("Invalid length {0} at position {1}", len, start));
            }

            val = Encoding.UTF8.GetString(buf, pos, len);
            pos += len;

            if (len != 0)
            {
                rl.Add(val);
            }
        }

        return pos - start;
    }

    /// <summary>
    /// A date body is read as a plain double and returned as such; header bits beyond the inline
    /// flag are ignored. The result joins the object table, as arrays and objects do.
    /// </summary>
    internal static int DecodeDate(byte[] buf, int pos, int size, out TypedValue val, TypedList rl)
    {
        int start = pos, len;

        pos += DecodeRef(buf, pos, size, out len, out val, rl);

        if (len != -1)
        {
            pos += DecodeDouble(buf, pos, size, out val);
            rl.Add(val);
        }

        return pos - start;
    }

    /// <summary>
    /// Also handles the two XML markers, so XML content comes back as raw bytes. Each inline array
    /// is copied out of buf and appended to the object table.
    /// </summary>
    internal static int DecodeByteArray(byte[] buf, int pos, int size, out TypedValue val, TypedList rl)
    {
        int start = pos, len;

        pos += DecodeRef(buf, pos, size, out len, out val, rl);

        if (len != -1)
        {
            if (pos + len > size)
            {
                throw new FormatException(string.Format("Invalid length {0} at position {1}", len, start));
            }

            byte[] arr = new byte[len];
            Buffer.BlockCopy(buf, pos, arr, 0, len);
            val = arr;
            pos += len;
            rl.Add(val);
        }

        return pos - start;
    }

    /// <summary>
    /// Reads an array: after the count header comes the associative part as key and value pairs
    /// ending with an empty key, then count dense values. With no associative keys the result is a
    /// list; otherwise it is a map, and any dense values are stored under the key "_list".
    /// </summary>
    internal static int DecodeArray(byte[] buf, int pos, int size, out TypedValue val, TypedList sl, TypedList ol, TypedList tl)
    {
        int start = pos, len;

        pos += DecodeRef(buf, pos, size, out len, out val, ol);

        if (len != -1)
        {
            TypedValue key, cur;
            pos += DecodeString(buf, pos, size, out key, sl);

            if (key.String != string.Empty)
            {
                val = new TypedMap();
                // Registered before its members are read, so that members referring back to this
                // array resolve to it.
                ol.Add(val);

                do
                {
                    pos += DecodeValue(buf, pos, size, out cur, sl, ol, tl);
                    val.Map[key] = cur;
                    pos += DecodeString(buf, pos, size, out key, sl);
                }
                while (key.String != string.Empty);

                if (len > 0)
                {
                    TypedList lst = new TypedList();

                    for (int i = 0; i < len; i++)
                    {
                        pos += DecodeValue(buf, pos, size, out cur, sl, ol, tl);
                        lst.Add(cur);
                    }

                    val.Map["_list"] = lst;
                }
            }
            else
            {
                val = new TypedList();
                ol.Add(val);

                for (int i = 0; i < len; i++)
                {
                    pos += DecodeValue(buf, pos, size, out cur, sl, ol, tl);
                    val.List.Add(cur);
                }
            }
        }

        return pos - start;
    }

    /// <summary>
    /// Reads an object. After the inline bit is removed, bit 0 of len says whether the traits are
    /// inline; after a second shift, bit 0 is externalizable, bit 1 is dynamic and the rest is the
    /// sealed member count. Example: 0x0B gives len 5, meaning inline traits, then len 2: dynamic
    /// with no sealed members, which is what EncodeObject writes first. Traits are kept in tl as a
    /// list of the shifted header, the class name and the sealed names.
    /// </summary>
    internal static int DecodeObject(byte[] buf, int pos, int size, out TypedValue val, TypedList sl, TypedList ol, TypedList tl)
    {
        int start = pos, len;

        pos += DecodeRef(buf, pos, size, out len, out val, ol);

        if (len != -1)
        {
            val = new TypedMap();
            // Added to the object table before its members are read, so nested references to this
            // object resolve.
            ol.Add(val);
            TypedList cls;
            TypedValue itm, key;
            bool flag = (len & 1) != 0;
            len >>= 1;

            if (flag)
            {
                cls = new TypedList();
                cls.Add(len);
                pos += DecodeString(buf, pos, size, out itm, sl);
                cls.Add(itm);

                for (int i = 0, c = (len >> 2); i < c; i++)
                {
                    pos += DecodeString(buf, pos, size, out key, sl);
                    cls.Add(key);
                }

                tl.Add(cls);
            }
            else
            {
                // For a trait reference, len is an index into tl, and the stored header replaces
                // it so the bit tests below see the referenced traits.
                if (len >= tl.Count)
                {
                    throw new FormatException(string.Format("Invalid class reference {0} at position {1}", len, start));
                }

                cls = (TypedList)tl[len];
                len = (int)cls[0];
            }

            // An externalizable object is read as the one following value, stored under "_data".
            if ((len & 1) != 0)
            {
                pos += DecodeValue(buf, pos, size, out itm, sl, ol, tl);
                val.Map["_data"] = itm;
            }
            else
            {
                // Sealed member values arrive in the order of the names stored after the class
                // name, at positions 2 and up in cls.
                for (int i = 0, c = (len >> 2); i < c; i++)
                {
                    key = cls[i + 2];
                    pos += DecodeValue(buf, pos, size, out itm, sl, ol, tl);
                    val.Map[key] = itm;
                }

                if ((len & 2) != 0)
                {
                    while (true)
                    {
                        pos += DecodeString(buf, pos, size, out key, sl);

                        if (key.String == string.Empty)
                        {
                            break;
                        }

                        pos += DecodeValue(buf, pos, size, out itm, sl, ol, tl);
                        val.Map[key] = itm;
                    }
                }
            }

            itm = cls[1];

            // A non-empty class name is recorded under "_class"; anonymous objects get no such
            // key.
            if (itm.String != string.Empty)
            {
                val.Map["_class"] = itm;
            }
        }

        return pos - start;
    }

    /// <summary>
    /// Reads one marker byte and dispatches on it; the returned count includes the marker.
    /// Undefined and Null both decode to Undefined, and any marker outside the listed ones throws
    /// FormatException.
    /// </summary>
    internal static int DecodeValue(byte[] buf, int pos, int size, out TypedValue val,
        TypedList sl, TypedList ol, TypedList tl)
    {
        int start = pos;

        if (pos >= size)
        {
            throw new FormatException(string.Format("Insufficient type data at position {0}", pos));
        }

        switch ((ValueType)buf[pos ++])
        {
        case ValueType.Undefined:
        case ValueType.Null:
            val = TypedValue.Undefined;
            break;

        case ValueType.False:
            val = false;
            break;

        case ValueType.True:
            val = true;
            break;

        case ValueType.Integer:
            pos += DecodeInteger(buf, pos, size, out val);
            break;

        case ValueType.Double:
            pos += DecodeDouble(buf, pos, size, out val);
            break;

        case ValueType.String:
            pos += DecodeString(buf, pos, size, out val, sl);
            break;

        case ValueType.Date:
            pos += DecodeDate(buf, pos, size, out val, ol);
            break;

        case ValueType.XmlDoc:
        case ValueType.Xml:
        case ValueType.ByteArray:
            pos += DecodeByteArray(buf, pos, size, out val, ol);
            break;

        case ValueType.Array:
            pos += DecodeArray(buf, pos, size, out val, sl, ol, tl);
            break;

        case ValueType.Object:
            pos += DecodeObject(buf, pos, size, out val, sl, ol, tl);
            break;

        default:
            throw new FormatException(string.Format("Unsupported value type {0} at position {1}", buf[start], start));
        }

        return pos - start;
    }

    /// <summary>
    /// Starts a value with empty string, object and traits tables, so references in buf resolve
    /// only within this one value.
    /// </summary>
    internal static int Decode(byte[] buf, int pos, int size, out TypedValue val)
    {
        TypedList sl = new TypedList(), ol = new TypedList(), tl = new TypedList();
        return DecodeValue(buf, pos, size, out val, sl, ol, tl);
    }

}
