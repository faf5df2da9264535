// Stand-in for UnidecodeSharpFork's Unidecoder: Cyrillic (Russian, Ukrainian) and Latin-1 letters to ASCII, other chars unchanged.
using System.Text;

namespace UnidecodeSharpFork
{
    public static class Unidecoder
    {
        // а..я (U+0430..U+044F); capitals U+0410..U+042F take the same with the first letter upper.
        static readonly string[] Cyrillic =
        {
            "a", "b", "v", "g", "d", "e", "zh", "z", "i", "i", "k", "l", "m", "n", "o", "p",
            "r", "s", "t", "u", "f", "kh", "ts", "ch", "sh", "shch", "'", "y", "'", "e", "yu", "ya"
        };

        // U+00C0..U+00FF; null passes the char through.
        static readonly string[] Latin1 =
        {
            "A", "A", "A", "A", "A", "A", "AE", "C", "E", "E", "E", "E", "I", "I", "I", "I",
            "D", "N", "O", "O", "O", "O", "O", null, "O", "U", "U", "U", "U", "Y", "Th", "ss",
            "a", "a", "a", "a", "a", "a", "ae", "c", "e", "e", "e", "e", "i", "i", "i", "i",
            "d", "n", "o", "o", "o", "o", "o", null, "o", "u", "u", "u", "u", "y", "th", "y"
        };

        public static string Unidecode(this string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }
            var sb = new StringBuilder(input.Length);
            foreach (char c in input)
            {
                string s = Lower(char.ToLowerInvariant(c));
                if (s == null && c >= '\u00C0' && c <= '\u00FF')
                {
                    s = Latin1[c - 0xC0];
                }
                else if (s != null && c != char.ToLowerInvariant(c))
                {
                    s = char.ToUpperInvariant(s[0]) + s.Substring(1);
                }
                if (s == null)
                {
                    // Characters outside Cyrillic and Latin-1 are kept as they are here, whereas
                    // the library turns most other Unicode scripts into ASCII too.
                    sb.Append(c);
                }
                else
                {
                    sb.Append(s);
                }
            }
            return sb.ToString();
        }

        static string Lower(char c)
        {
            if (c >= '\u0430' && c <= '\u044F')
            {
                return Cyrillic[c - 0x430];
            }
            switch (c)
            {
                case '\u0451': return "yo";
                case '\u0454': return "ye";
                case '\u0456': return "i";
                case '\u0457': return "yi";
                case '\u0491': return "g";
            }
            return null;
        }
    }
}
