// Stand-in for the JSONObject Unity asset's global JSONObject class: a small JSON tree, parser and printer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

public class JSONObject
{
    public enum Type
    {
        NULL,
        STRING,
        NUMBER,
        OBJECT,
        ARRAY,
        BOOL
    }

    public delegate void FieldNotFound(string name);

    Type type;
    float n;
    bool b;
    List<string> keys;
    public List<JSONObject> list;
    public string str;

    public JSONObject(Type t)
    {
        type = t;
        if (t == Type.ARRAY || t == Type.OBJECT)
        {
            list = new List<JSONObject>();
        }
        if (t == Type.OBJECT)
        {
            keys = new List<string>();
        }
    }

    // Text that is empty or not JSON gives a NULL object; strict also wants an object or array at the top.
    public JSONObject(string text, bool strict = false)
    {
        text = text == null ? string.Empty : text.Trim();
        if (text.Length == 0 || (strict && text[0] != '{' && text[0] != '['))
        {
            return;
        }
        try
        {
            int pos = 0;
            JSONObject parsed = Parse(text, ref pos);
            Skip(text, ref pos);
            if (pos == text.Length)
            {
                type = parsed.type;
                n = parsed.n;
                b = parsed.b;
                str = parsed.str;
                list = parsed.list;
                keys = parsed.keys;
            }
        }
        catch (FormatException)
        {
        }
    }

    JSONObject()
    {
    }

    public float f
    {
        get { return n; }
    }

    public JSONObject this[string name]
    {
        get { return GetField(name); }
    }

    public void Add(float value)
    {
        Add(new JSONObject { type = Type.NUMBER, n = value });
    }

    public void Add(JSONObject value)
    {
        Become(Type.ARRAY);
        list.Add(value);
    }

    public void AddField(string name, float value)
    {
        AddField(name, new JSONObject { type = Type.NUMBER, n = value });
    }

    public void AddField(string name, string value)
    {
        AddField(name, new JSONObject { type = Type.STRING, str = value });
    }

    public void AddField(string name, JSONObject value)
    {
        Become(Type.OBJECT);
        keys.Add(name);
        list.Add(value);
    }

    public JSONObject GetField(string name)
    {
        int i = keys == null ? -1 : keys.IndexOf(name);
        return i < 0 ? null : list[i];
    }

    public bool GetField(ref int field, string name, FieldNotFound fail = null)
    {
        JSONObject value = GetField(name);
        if (value != null && value.type == Type.NUMBER)
        {
            field = (int)value.n;
            return true;
        }
        if (fail != null)
        {
            fail(name);
        }
        return false;
    }

    public bool HasField(string name)
    {
        return GetField(name) != null;
    }

    public string print()
    {
        var sb = new StringBuilder();
        Print(sb);
        return sb.ToString();
    }

    // A NULL object turns into an empty array or object on its first Add or AddField.
    void Become(Type t)
    {
        if (type == Type.NULL)
        {
            type = t;
            list = new List<JSONObject>();
            keys = t == Type.OBJECT ? new List<string>() : null;
        }
        if (type != t)
        {
            throw new InvalidOperationException("JSONObject is a " + type + ", not a " + t);
        }
    }

    void Print(StringBuilder sb)
    {
        switch (type)
        {
            case Type.STRING:
                Quote(sb, str);
                break;
            case Type.NUMBER:
                sb.Append(n.ToString("R", CultureInfo.InvariantCulture));
                break;
            case Type.BOOL:
                sb.Append(b ? "true" : "false");
                break;
            case Type.ARRAY:
            case Type.OBJECT:
                sb.Append(type == Type.ARRAY ? '[' : '{');
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(',');
                    }
                    if (type == Type.OBJECT)
                    {
                        Quote(sb, keys[i]);
                        sb.Append(':');
                    }
                    if (list[i] == null)
                    {
                        sb.Append("null");
                    }
                    else
                    {
                        list[i].Print(sb);
                    }
                }
                sb.Append(type == Type.ARRAY ? ']' : '}');
                break;
            default:
                sb.Append("null");
                break;
        }
    }

    static void Quote(StringBuilder sb, string s)
    {
        sb.Append('"');
        foreach (char c in s ?? string.Empty)
        {
            int k = "\"\\\n\r\t".IndexOf(c);
            if (k >= 0)
            {
                sb.Append('\\').Append("\"\\nrt"[k]);
            }
            else if (c < ' ')
            {
                sb.AppendFormat("\\u{0:x4}", (int)c);
            }
            else
            {
                sb.Append(c);
            }
        }
        sb.Append('"');
    }

    static void Skip(string s, ref int pos)
    {
        while (pos < s.Length && char.IsWhiteSpace(s[pos]))
        {
            pos++;
        }
    }

    static char Next(string s, ref int pos)
    {
        Skip(s, ref pos);
        if (pos >= s.Length)
        {
            throw new FormatException();
        }
        return s[pos];
    }

    static JSONObject Parse(string s, ref int pos)
    {
        char c = Next(s, ref pos);
        if (c == '{' || c == '[')
        {
            var node = new JSONObject(c == '{' ? Type.OBJECT : Type.ARRAY);
            char close = c == '{' ? '}' : ']';
            pos++;
            if (Next(s, ref pos) == close)
            {
                pos++;
                return node;
            }
            while (true)
            {
                if (node.type == Type.OBJECT)
                {
                    if (Next(s, ref pos) != '"')
                    {
                        throw new FormatException();
                    }
                    node.keys.Add(Text(s, ref pos));
                    if (Next(s, ref pos) != ':')
                    {
                        throw new FormatException();
                    }
                    pos++;
                }
                node.list.Add(Parse(s, ref pos));
                c = Next(s, ref pos);
                pos++;
                if (c == close)
                {
                    return node;
                }
                if (c != ',')
                {
                    throw new FormatException();
                }
            }
        }
        if (c == '"')
        {
            return new JSONObject { type = Type.STRING, str = Text(s, ref pos) };
        }
        int start = pos;
        while (pos < s.Length && "{}[],:\" \t\r\n".IndexOf(s[pos]) < 0)
        {
            pos++;
        }
        string word = s.Substring(start, pos - start);
        switch (word)
        {
            case "true":
            case "false":
                return new JSONObject { type = Type.BOOL, b = word == "true" };
            case "null":
                return new JSONObject();
        }
        float value;
        if (!float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
        {
            throw new FormatException();
        }
        return new JSONObject { type = Type.NUMBER, n = value };
    }

    static string Text(string s, ref int pos)
    {
        var sb = new StringBuilder();
        pos++;
        while (true)
        {
            if (pos >= s.Length)
            {
                throw new FormatException();
            }
            char c = s[pos++];
            if (c == '"')
            {
                return sb.ToString();
            }
            if (c != '\\')
            {
                sb.Append(c);
                continue;
            }
            if (pos >= s.Length)
            {
                throw new FormatException();
            }
            c = s[pos++];
            int k = "bfnrt".IndexOf(c);
            if (k >= 0)
            {
                sb.Append("\b\f\n\r\t"[k]);
            }
            else if (c == 'u')
            {
                if (pos + 4 > s.Length)
                {
                    throw new FormatException();
                }
                sb.Append((char)int.Parse(s.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                pos += 4;
            }
            else
            {
                sb.Append(c);
            }
        }
    }
}
