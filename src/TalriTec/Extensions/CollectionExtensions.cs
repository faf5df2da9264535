/*
 * Lookups over dictionaries and sequences that give an Optional, None when nothing is found,
 * instead of throwing or returning a default.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriTec.Extensions {
    public static class CollectionExtensions {
        public static Optional<V> Find<K, V>(this IDictionary<K, V> dict, K key) {
            V value;
            return dict.TryGetValue(key, out value) ? value : (Optional<V>)Optional.None;
        }

        public static bool IsEmpty<T>(this IEnumerable<T> items) {
            return !items.Any();
        }

        public static Optional<T> FirstOpt<T>(this IEnumerable<T> items) {
            // A predicate that accepts everything makes this the first element, or None on an
            // empty sequence.
            return items.FirstOpt(item => true);
        }

        public static Optional<T> FirstOpt<T>(this IEnumerable<T> items, Func<T, bool> predicate) {
            foreach (var item in items) {
                if (predicate(item)) {
                    return item;
                }
            }
            return Optional.None;
        }
    }
}
