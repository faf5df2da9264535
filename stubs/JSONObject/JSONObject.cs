// Stand-in for the JSONObject Unity asset's global JSONObject class: a small JSON tree, read with System.Text.Json, and its printer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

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
            using (var document = JsonDocument.Parse(text))
            {
                JSONObject parsed = Node(document.RootElement);
                type = parsed.type;
                n = parsed.n;
                b = parsed.b;
                str = parsed.str;
                list = parsed.list;
                keys = parsed.keys;
            }
        }
        catch (JsonException)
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
        // A null value is appended here and prints as null; the JSONObject asset's Add skips a
        // null value.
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
        // Throws when the object already holds another type; the JSONObject asset's Add and
        // AddField switch it to the new type instead.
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
        sb.Append(JsonSerializer.Serialize(s ?? string.Empty, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
    }

    static JSONObject Node(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                var node = new JSONObject(Type.OBJECT);
                foreach (var p in e.EnumerateObject())
                {
                    node.keys.Add(p.Name);
                    node.list.Add(Node(p.Value));
                }
                return node;
            case JsonValueKind.Array:
                var array = new JSONObject(Type.ARRAY);
                foreach (var item in e.EnumerateArray())
                {
                    array.list.Add(Node(item));
                }
                return array;
            case JsonValueKind.String:
                return new JSONObject { type = Type.STRING, str = e.GetString() };
            case JsonValueKind.Number:
                return new JSONObject { type = Type.NUMBER, n = e.GetSingle() };
            case JsonValueKind.True:
            case JsonValueKind.False:
                return new JSONObject { type = Type.BOOL, b = e.GetBoolean() };
            default:
                return new JSONObject();
        }
    }
}
