// Stand-in for the MiniJSON copy the PelraRel SDK expects (PelraRel.MiniJSON.Json): a small JSON reader.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace PelraRel.MiniJSON
{
    public static class Json
    {
        // Objects -> Dictionary<string, object>, arrays -> List<object>, integers -> long, other numbers -> double;
        // malformed text gives null.
        public static object Deserialize(string json)
        {
            if (json == null)
            {
                return null;
            }
            try
            {
                int pos = 0;
                object value = Parse(json, ref pos);
                Skip(json, ref pos);
                return pos == json.Length ? value : null;
            }
            catch (FormatException)
            {
                return null;
            }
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

        static void Expect(string s, ref int pos, char c)
        {
            if (Next(s, ref pos) != c)
            {
                throw new FormatException();
            }
            pos++;
        }

        static object Parse(string s, ref int pos)
        {
            char c = Next(s, ref pos);
            if (c == '{')
            {
                var dict = new Dictionary<string, object>();
                pos++;
                if (Next(s, ref pos) == '}')
                {
                    pos++;
                    return dict;
                }
                while (true)
                {
                    if (Next(s, ref pos) != '"')
                    {
                        throw new FormatException();
                    }
                    string key = Text(s, ref pos);
                    Expect(s, ref pos, ':');
                    dict[key] = Parse(s, ref pos);
                    c = Next(s, ref pos);
                    pos++;
                    if (c == '}')
                    {
                        return dict;
                    }
                    if (c != ',')
                    {
                        throw new FormatException();
                    }
                }
            }
            if (c == '[')
            {
                var list = new List<object>();
                pos++;
                if (Next(s, ref pos) == ']')
                {
                    pos++;
                    return list;
                }
                while (true)
                {
                    list.Add(Parse(s, ref pos));
                    c = Next(s, ref pos);
                    pos++;
                    if (c == ']')
                    {
                        return list;
                    }
                    if (c != ',')
                    {
                        throw new FormatException();
                    }
                }
            }
            if (c == '"')
            {
                return Text(s, ref pos);
            }
            int start = pos;
            while (pos < s.Length && "{}[],:\" \t\r\n".IndexOf(s[pos]) < 0)
            {
                pos++;
            }
            string word = s.Substring(start, pos - start);
            switch (word)
            {
                case "true": return true;
                case "false": return false;
                case "null": return null;
            }
            long l;
            if (word.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && long.TryParse(word, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l))
            {
                return l;
            }
            double d;
            if (double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                return d;
            }
            throw new FormatException();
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
}
