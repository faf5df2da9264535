/*
 * Converts between Color32 and RRGGBB hex strings. Alpha is dropped when writing hex and set to
 * 255 when reading it.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace TalriTec.Utils
{
    public static class ColorConverter
    {
        public static string ColorToHex(Color32 color)
        {
            string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
            return hex;
        }

        public static Color HexToColor(string hex)
        {
            if (hex.Length < 6)
            {
                throw new ArgumentOutOfRangeException("hex");
            }
            int start = 0;
            if (hex.Substring(0, 1) == "#")
            {
                start = 1;
            }
            // Example: "#FF8000" sets start to 1 and parses FF, 80 and 00 to 255, 128 and 0.
            // Characters after the sixth digit are ignored.
            byte r = byte.Parse(hex.Substring(start, 2), NumberStyles.HexNumber);
            byte g = byte.Parse(hex.Substring(2 + start, 2), NumberStyles.HexNumber);
            byte b = byte.Parse(hex.Substring(4 + start, 2), NumberStyles.HexNumber);
            // The Color32 is converted implicitly to a Color on return.
            return new Color32(r, g, b, 255);
        }
    }
}
