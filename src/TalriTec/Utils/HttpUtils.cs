/*
 * Joins the pairs of every non-null dictionary with &, escaping keys and values; a null value is
 * written empty, and {a: "x y"} gives a=x%20y.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriTec.Utils
{
    /// <summary>
    /// Builds url-encoded query strings.
    /// </summary>
    public static class HttpUtils
    {
        public static string BuildHttpQuery(params IDictionary<string, string>[] parts)
        {
            return string.Join("&", parts.Where(p => p != null).SelectMany(p => p)
                .Select(kv => Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value ?? string.Empty)).ToArray());
        }
    }
}
