// Stand-in for Interlace's Interlace.Amf.AmfReader: decodes one AMF3 value (no Interlace; see README).
// Arrays and anonymous objects come back as AmfArray, objects of a named class as AmfObject,
// dates as UTC DateTime, XML as string, ByteArray as byte[].
using System;
using System.Collections.Generic;
using System.Text;

namespace Interlace.Amf
{
    public static class AmfReader
    {
        public static object Read(byte[] data)
        {
            return new Decoder(data).Value();
        }

        class Decoder
        {
            readonly byte[] buf;
            int pos;
            readonly List<string> strings = new List<string>();
            readonly List<object> objects = new List<object>();
            readonly List<AmfTraits> traits = new List<AmfTraits>();

            public Decoder(byte[] data)
            {
                buf = data;
            }

            byte Byte()
            {
                if (pos >= buf.Length)
                {
                    throw new FormatException("AMF3 data ends early");
                }
                return buf[pos++];
            }

            int U29()
            {
                int v = 0;
                for (int i = 0; i < 3; i++)
                {
                    byte b = Byte();
                    v = (v << 7) | (b & 0x7F);
                    if ((b & 0x80) == 0)
                    {
                        return v;
                    }
                }
                return (v << 8) | Byte();
            }

            double Double()
            {
                var bytes = new byte[8];
                for (int i = 7; i >= 0; i--)
                {
                    bytes[i] = Byte();
                }
                return BitConverter.ToDouble(bytes, 0);
            }

            string Utf8(int len)
            {
                if (pos + len > buf.Length)
                {
                    throw new FormatException("AMF3 data ends early");
                }
                string s = Encoding.UTF8.GetString(buf, pos, len);
                pos += len;
                return s;
            }

            string String()
            {
                int u = U29();
                if ((u & 1) == 0)
                {
                    return strings[u >> 1];
                }
                string s = Utf8(u >> 1);
                if (s.Length > 0)
                {
                    strings.Add(s);
                }
                return s;
            }

            // The header of a value kept in the object table: returns -1 for an inline value, else the reference.
            int Header(out int u)
            {
                u = U29();
                return (u & 1) == 0 ? u >> 1 : -1;
            }

            public object Value()
            {
                byte marker = Byte();
                int u, r;
                switch (marker)
                {
                    case 0x00:
                    case 0x01:
                        return null;
                    case 0x02:
                        return false;
                    case 0x03:
                        return true;
                    case 0x04:
                        u = U29();
                        return (u & 0x10000000) != 0 ? u - 0x20000000 : u;
                    case 0x05:
                        return Double();
                    case 0x06:
                        return String();
                    case 0x07:
                    case 0x0B:
                        if ((r = Header(out u)) >= 0)
                        {
                            return objects[r];
                        }
                        string xml = Utf8(u >> 1);
                        objects.Add(xml);
                        return xml;
                    case 0x08:
                        if ((r = Header(out u)) >= 0)
                        {
                            return objects[r];
                        }
                        object date = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(Double());
                        objects.Add(date);
                        return date;
                    case 0x09:
                        return Array();
                    case 0x0A:
                        return Object();
                    case 0x0C:
                        if ((r = Header(out u)) >= 0)
                        {
                            return objects[r];
                        }
                        int len = u >> 1;
                        if (pos + len > buf.Length)
                        {
                            throw new FormatException("AMF3 data ends early");
                        }
                        var bytes = new byte[len];
                        System.Array.Copy(buf, pos, bytes, 0, len);
                        pos += len;
                        objects.Add(bytes);
                        return bytes;
                    default:
                        throw new NotSupportedException(string.Format("AMF3 marker 0x{0:X2} at {1} is not supported", marker, pos - 1));
                }
            }

            object Array()
            {
                int u, r;
                if ((r = Header(out u)) >= 0)
                {
                    return objects[r];
                }
                var array = new AmfArray();
                objects.Add(array);
                for (string key = String(); key.Length > 0; key = String())
                {
                    array.AssociativeElements[key] = Value();
                }
                for (int i = u >> 1; i > 0; i--)
                {
                    array.DenseElements.Add(Value());
                }
                return array;
            }

            object Object()
            {
                int u, r;
                if ((r = Header(out u)) >= 0)
                {
                    return objects[r];
                }
                AmfTraits t;
                if ((u & 2) == 0)
                {
                    t = traits[u >> 2];
                }
                else
                {
                    if ((u & 4) != 0)
                    {
                        throw new NotSupportedException("AMF3 externalizable objects are not supported");
                    }
                    string className = String();
                    var names = new string[u >> 4];
                    for (int i = 0; i < names.Length; i++)
                    {
                        names[i] = String();
                    }
                    t = new AmfTraits(className, (u & 8) != 0, names);
                    traits.Add(t);
                }
                object result;
                Dictionary<string, object> members;
                if (t.ClassName.Length == 0)
                {
                    var array = new AmfArray();
                    result = array;
                    members = array.AssociativeElements;
                }
                else
                {
                    var obj = new AmfObject();
                    result = obj;
                    members = obj.Properties;
                }
                objects.Add(result);
                foreach (string name in t.MemberNames)
                {
                    members[name] = Value();
                }
                if (t.IsDynamic)
                {
                    for (string key = String(); key.Length > 0; key = String())
                    {
                        members[key] = Value();
                    }
                }
                return result;
            }
        }
    }
}
