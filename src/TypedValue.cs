/*
 * A tagged value: a type tag paired with a boxed object, built through implicit conversions from
 * bool, long, double, string, byte arrays, TypedList and TypedMap. The typed getters and the
 * reverse conversions give a default value (false, 0 or null) on a mismatch instead of throwing.
 * TypedList and TypedMap hold further TypedValues, so values nest into trees. ToString prints that
 * tree in a JSON-like form and guards against a container that contains itself.
 */
using System;
using System.Collections.Generic;
using System.Text;

public struct TypedValue
{
    public enum ValueType
    {
        Undefined,
        Boolean,
        Integer,
        Double,
        String,
        Blob,
        List,
        Map
    }

    /// <summary>
    /// The default struct already has type Undefined (the enum's first member) and a null value.
    /// </summary>
    public static readonly TypedValue Undefined = new TypedValue();

    private readonly ValueType type_;
    private readonly object value_;

    private TypedValue(ValueType type, object value)
    {
        // A null value always becomes Undefined, so a null string or list converts to a value
        // equal to Undefined.
        type_ = value == null ? ValueType.Undefined : type;
        value_ = value;
    }

    public ValueType Type { get { return type_; } }
    public object Value { get { return value_; } }

    public bool IsString { get { return type_ == ValueType.String; } }
    public bool IsBlob { get { return type_ == ValueType.Blob; } }
    public bool IsList { get { return type_ == ValueType.List; } }
    public bool IsMap { get { return type_ == ValueType.Map; } }

    /// <summary>
    /// A non-Boolean value reads as false rather than throwing.
    /// </summary>
    public bool Boolean { get { return type_ == ValueType.Boolean && (bool)value_; } }

    public long Integer
    {
        get
        {
            switch (type_)
            {
            case ValueType.Integer: return (long)value_;
            // The cast truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
            case ValueType.Double: return (long)(double)value_;
            default: return 0;
            }
        }
    }

    /// <summary>
    /// Integers widen to double, and every non-numeric type gives 0 through Integer.
    /// </summary>
    public double Double { get { return type_ == ValueType.Double ? (double)value_ : Integer; } }
    /// <summary>
    /// The as-casts yield null for any other type, including Undefined.
    /// </summary>
    public string String { get { return value_ as string; } }
    public byte[] Blob { get { return value_ as byte[]; } }
    public TypedList List { get { return value_ as TypedList; } }
    public TypedMap Map { get { return value_ as TypedMap; } }

    public TypedValue this[string key]
    {
        get
        {
            TypedValue val;
            // Both a non-map value and a missing key give Undefined, so lookups can be chained, as
            // in v["a"]["b"], without checks.
            return IsMap && Map.TryGetValue(key, out val) ? val : Undefined;
        }
    }

    public static implicit operator TypedValue(bool val) { return new TypedValue(ValueType.Boolean, val); }
    public static implicit operator TypedValue(long val) { return new TypedValue(ValueType.Integer, val); }
    public static implicit operator TypedValue(double val) { return new TypedValue(ValueType.Double, val); }
    public static implicit operator TypedValue(string val) { return new TypedValue(ValueType.String, val); }
    public static implicit operator TypedValue(byte[] val) { return new TypedValue(ValueType.Blob, val); }
    public static implicit operator TypedValue(TypedList val) { return new TypedValue(ValueType.List, val); }
    public static implicit operator TypedValue(TypedMap val) { return new TypedValue(ValueType.Map, val); }

    public static implicit operator bool(TypedValue val) { return val.Boolean; }
    public static implicit operator long(TypedValue val) { return val.Integer; }
    public static implicit operator double(TypedValue val) { return val.Double; }
    public static implicit operator string(TypedValue val) { return val.String; }
    public static implicit operator byte[](TypedValue val) { return val.Blob; }
    public static implicit operator TypedList(TypedValue val) { return val.List; }
    public static implicit operator TypedMap(TypedValue val) { return val.Map; }

    public override bool Equals(object obj)
    {
        if (!(obj is TypedValue))
        {
            return false;
        }

        TypedValue other = (TypedValue)obj;
        // The tags must match, so the long 1 and the double 1.0 are unequal. Blobs, lists and maps
        // compare by reference, because arrays and these collections do not override Equals.
        return type_ == other.type_ && object.Equals(value_, other.value_);
    }

    public override int GetHashCode()
    {
        // The hash ignores the tag, which stays consistent with Equals: equal values have equal
        // payloads.
        return value_ == null ? 0 : value_.GetHashCode();
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        Print(sb, new HashSet<object>());
        return sb.ToString();
    }

    private void Print(StringBuilder sb, HashSet<object> path)
    {
        switch (type_)
        {
        case ValueType.Undefined:
            sb.Append("undefined");
            return;
        case ValueType.Boolean:
            sb.Append((bool)value_ ? "true" : "false");
            return;
        case ValueType.Double:
            sb.Append(((double)value_).ToString(System.Globalization.CultureInfo.InvariantCulture));
            return;
        case ValueType.String:
            sb.Append('"').Append(value_).Append('"');
            return;
        case ValueType.Blob:
            // BitConverter writes hyphen-separated hex pairs, so the bytes {1, 171} print as
            // <01-AB>.
            sb.Append("<").Append(BitConverter.ToString(Blob)).Append(">");
            return;
        case ValueType.List:
        case ValueType.Map:
            break;
        // Integer values reach this branch and print through the payload's own ToString.
        default:
            sb.Append(value_);
            return;
        }

        // The path holds only the containers on the current recursion path. A container met again
        // inside itself prints as [...] or {...} instead of recursing without end.
        if (!path.Add(value_))
        {
            sb.Append(IsList ? "[...]" : "{...}");
            return;
        }

        bool first = true;

        if (IsList)
        {
            sb.Append('[');

            foreach (TypedValue item in List)
            {
                sb.Append(first ? "" : ", ");
                item.Print(sb, path);
                first = false;
            }

            sb.Append(']');
        }
        else
        {
            sb.Append('{');

            foreach (KeyValuePair<TypedValue, TypedValue> kvp in Map)
            {
                sb.Append(first ? "" : ", ");
                kvp.Key.Print(sb, path);
                sb.Append(": ");
                kvp.Value.Print(sb, path);
                first = false;
            }

            sb.Append('}');
        }

        // Removing the container on the way out lets a container shared by two siblings, but not
        // cyclic, print in full both times.
        path.Remove(value_);
    }
}

/// <summary>
/// These are subclasses rather than the generic types themselves, which gives each implicit
/// conversion a distinct source type.
/// </summary>
public class TypedList : List<TypedValue>
{
}

public class TypedMap : Dictionary<TypedValue, TypedValue>
{
}
