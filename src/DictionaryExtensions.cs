using System.Collections.Generic;
using System;
using System.Text;

/// <summary>
/// Dictionary extensions.
/// </summary>
public static class DictionaryExtensions
{
    /// <summary>
    /// Merge the specified me and merge.
    /// </summary>
    /// <param name="me">Me.</param>
    /// <param name="merge">Merge.</param>
    /// <typeparam name="TKey">The 1st type parameter.</typeparam>
    /// <typeparam name="TValue">The 2nd type parameter.</typeparam>
    public static void Merge<TKey, TValue>(
            this IDictionary<TKey, TValue> me,
            IDictionary<TKey, TValue> merge)
    {
        // Later values win: a key already in me is overwritten from merge, and keys only in me are
        // kept.
        foreach (var item in merge)
        {
            me[item.Key] = item.Value;
        }
    }

    /// <summary>
    /// Dumps to string.
    /// </summary>
    /// <returns>The to string.</returns>
    /// <param name="dictionary">Dictionary.</param>
    /// <typeparam name="TKey">The 1st type parameter.</typeparam>
    /// <typeparam name="TValue">The 2nd type parameter.</typeparam>
    public static string DumpToString<TKey, TValue>(
            this IDictionary<TKey, TValue> dictionary)
    {
        var str = new StringBuilder();

        var i = 0;
        foreach (var pair in dictionary)
        {
            var key = pair.Key.ToString();
            // A null value prints as an empty string rather than throwing.
            var val = (pair.Value != null) ? pair.Value.ToString() : string.Empty;

            str.AppendFormat("[{0}] : {1}", key, val);

            // The separator goes only between entries, so keys a and b with values 1 and 2 give
            // "[a] : 1,\n[b] : 2", and an empty dictionary gives "".
            if (++i < dictionary.Count)
            {
                str.Append(",\n");
            }
        }

        return str.ToString();
    }
}
