/*
 * Turns an AmfArray into AMF3 bytes and reads typed values out of one. Serealize hands the array
 * to WriteValue_, which picks a type marker from the value's runtime type and then writes its
 * payload. Arrays, objects, dictionaries and sequences go through WriteArray_, which calls
 * WriteValue_ again for each entry, so nested data is written depth-first. Lengths, counts and
 * small integers go through WriteU29_, and doubles go through WriteDoubleBits_. Every string and
 * array is written inline, with no reference tables.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Interlace.Amf
{
    /// <summary>
    /// The game's helpers on AMF arrays: AMF3 bytes for the server and the save, typed lookups.
    /// </summary>
    public static class AmfArrayExtensions
    {
        public static byte[] Serealize(this AmfArray array)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                WriteValue_(stream, array);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// A stored value that is not already a T is converted with Convert.ChangeType, so an int
        /// entry can be read as a long; a value that cannot be converted throws rather than giving
        /// None.
        /// </summary>
        public static Optional<T> Find<T>(this AmfArray array, string key)
        {
            object value = array[key];
            if (value == null)
            {
                return Optional.None;
            }
            return value is T ? (T)value : (T)Convert.ChangeType(value, typeof(T));
        }

        private static void WriteValue_(Stream stream, object value)
        {
            if (value == null)
            {
                stream.WriteByte(0x01);
            }
            else if (value is bool)
            {
                stream.WriteByte((bool)value ? (byte)0x03 : (byte)0x02);
            }
            else if (value is Enum || value is int || value is long || value is short || value is byte || value is sbyte || value is ushort || value is uint)
            {
                // An integer that fits in 29 signed bits becomes an AMF3 integer masked to its low
                // 29 bits, so -1 becomes 0x1FFFFFFF and is written as FF FF FF FF. Anything wider
                // is written as a double.
                long number = Convert.ToInt64(value);
                if (number >= -0x10000000 && number <= 0x0FFFFFFF)
                {
                    stream.WriteByte(0x04);
                    WriteU29_(stream, (int)number & 0x1FFFFFFF);
                }
                else
                {
                    WriteDouble_(stream, number);
                }
            }
            else if (value is float || value is double || value is decimal || value is ulong)
            {
                WriteDouble_(stream, Convert.ToDouble(value));
            }
            else if (value is string)
            {
                stream.WriteByte(0x06);
                WriteString_(stream, (string)value);
            }
            else if (value is DateTime)
            {
                // The date marker, then 0x01 (the inline flag with no reference), then the
                // milliseconds since the Unix epoch in UTC.
                stream.WriteByte(0x08);
                stream.WriteByte(0x01);
                WriteDoubleBits_(stream, (((DateTime)value).ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds);
            }
            else if (value is byte[])
            {
                byte[] bytes = (byte[])value;
                stream.WriteByte(0x0C);
                WriteU29_(stream, (bytes.Length << 1) | 1);
                stream.Write(bytes, 0, bytes.Length);
            }
            else if (value is AmfArray)
            {
                AmfArray array = (AmfArray)value;
                WriteArray_(stream, array.AssociativeElements, array.DenseElements);
            }
            else if (value is AmfObject)
            {
                WriteArray_(stream, ((AmfObject)value).Properties, new object[0]);
            }
            else if (value is IDictionary)
            {
                WriteArray_(stream, (IDictionary)value, new object[0]);
            }
            else if (value is IEnumerable)
            {
                // Strings and byte arrays are also enumerable but are caught by the checks above,
                // so only other sequences reach this branch and become dense-only arrays.
                ArrayList items = new ArrayList();
                foreach (object item in (IEnumerable)value)
                {
                    items.Add(item);
                }
                WriteArray_(stream, new Hashtable(), items);
            }
            else
            {
                // Any other type is written as its ToString text.
                stream.WriteByte(0x06);
                WriteString_(stream, value.ToString());
            }
        }

        private static void WriteArray_(Stream stream, IDictionary associative, ICollection dense)
        {
            stream.WriteByte(0x09);
            // The dense count is shifted left and its low bit is set as the inline flag: 3 items
            // give 7.
            WriteU29_(stream, (dense.Count << 1) | 1);
            foreach (DictionaryEntry entry in associative)
            {
                WriteString_(stream, entry.Key.ToString());
                WriteValue_(stream, entry.Value);
            }
            // An empty string, the single byte 0x01, ends the key/value part before the dense
            // items.
            stream.WriteByte(0x01);
            foreach (object item in dense)
            {
                WriteValue_(stream, item);
            }
        }

        private static void WriteString_(Stream stream, string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            // The length counts UTF-8 bytes, not characters, and is shifted left with the inline
            // flag set.
            WriteU29_(stream, (bytes.Length << 1) | 1);
            stream.Write(bytes, 0, bytes.Length);
        }

        private static void WriteDouble_(Stream stream, double value)
        {
            stream.WriteByte(0x05);
            WriteDoubleBits_(stream, value);
        }

        private static void WriteDoubleBits_(Stream stream, double value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            // AMF stores doubles big-endian, so the bytes are reversed on little-endian machines.
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Each of the first three bytes holds 7 bits, with the high bit set when more bytes
        /// follow; a fourth byte holds 8 bits. For example, 300 is written as 0x82 0x2C.
        /// </summary>
        private static void WriteU29_(Stream stream, int value)
        {
            if (value < 0x80)
            {
                stream.WriteByte((byte)value);
            }
            else if (value < 0x4000)
            {
                stream.WriteByte((byte)((value >> 7) | 0x80));
                stream.WriteByte((byte)(value & 0x7F));
            }
            else if (value < 0x200000)
            {
                stream.WriteByte((byte)((value >> 14) | 0x80));
                stream.WriteByte((byte)((value >> 7) | 0x80));
                stream.WriteByte((byte)(value & 0x7F));
            }
            else
            {
                stream.WriteByte((byte)((value >> 22) | 0x80));
                stream.WriteByte((byte)((value >> 15) | 0x80));
                stream.WriteByte((byte)((value >> 8) | 0x80));
                stream.WriteByte((byte)value);
            }
        }
    }
}
