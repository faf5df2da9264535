/*
 * String helpers. Transliteration uses Unidecode and removes apostrophes, title-casing strips
 * characters that are not word characters, and null-or-empty checks are provided as extensions.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using TalriTec.Utils;
using UnidecodeSharpFork;
using UnityEngine;

namespace Zallanex.Utils
{
    public static class StringExtensions
    {
        public static string Transliterate(this String text)
        {
            return Unidecoder.Unidecode(text).Replace("'", string.Empty);
        }

        /// <summary>
        /// Title-cases with the current culture, then keeps only word characters, dots, @ and
        /// hyphens. Example: "hello world!" becomes "Hello World!" and then "HelloWorld".
        /// </summary>
        public static string ToCamelCase(this String text)
        {
            return Regex.Replace(
                CultureInfo.CurrentCulture.TextInfo.ToTitleCase(text),
                @"[^\w.@-]",
                string.Empty
                );
        }
        public static bool NotEmpty(this String text)
        {
            return !string.IsNullOrEmpty(text);
        }

        public static bool IsNullOrEmpty(this String text)
        {
            return string.IsNullOrEmpty(text);
        }
    }
}
