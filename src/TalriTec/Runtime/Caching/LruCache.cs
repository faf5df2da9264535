using System.Collections.Generic;
using System.Linq;

namespace TalriTec.Runtime.Caching {
    /// <summary>
    /// A cache that evicts entries based on the least recently used (LRU) entry
    /// alghorithm
    /// </summary>
    public class LruCache<TKey, TVal> : ICache<TKey, TVal> {
        /// <summary>
        /// Invariant: index_ and entries_ hold the same keys. The list runs from least recently
        /// used (First) to most recently used (Last).
        /// </summary>
        private readonly int maxEntries_;
        private readonly LinkedList<KeyValuePair<TKey, TVal>> entries_
            = new LinkedList<KeyValuePair<TKey, TVal>>();
        private readonly Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TVal>>> index_
            = new Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TVal>>>();
        /// <summary>
        /// Every public member locks mutex_. CheckCapacity_ relies on the caller already holding
        /// it.
        /// </summary>
        private readonly object mutex_ = new object();

        public LruCache(int capacity) {
            maxEntries_ = capacity;
        }

        /// <summary>
        /// Add the new value to the cache with the given key
        /// </summary>
        public void Put(TKey key, TVal val) {
            lock (mutex_) {
                LinkedListNode<KeyValuePair<TKey, TVal>> existing;
                if (index_.TryGetValue(key, out existing)) {
                    // Dropping an existing key first moves it to the end and keeps it from
                    // counting twice against capacity.
                    entries_.Remove(existing);
                    index_.Remove(key);
                }
                // Evicting before adding keeps the count at most capacity. Example: capacity 2
                // holding a, b; Put(c) evicts a, leaving b, c.
                CheckCapacity_();
                var entry = entries_.AddLast(new KeyValuePair<TKey, TVal>(key, val));
                index_[key] = entry;
            }
        }

        /// <summary>
        /// Retrieves the value in the store, or the default value if it is not available
        /// </summary>
        public TVal Get(TKey key) {
            lock (mutex_) {
                LinkedListNode<KeyValuePair<TKey, TVal>> entry;
                if (index_.TryGetValue(key, out entry)) {
                    // A hit moves the entry to the end, making it most recent. A miss returns
                    // default(TVal), which cannot be told apart from a stored default.
                    entries_.Remove(entry);
                    entries_.AddLast(entry);
                    return entry.Value.Value;
                }
                return default(TVal);
            }
        }

        /// <summary>
        /// Unlike Get, this does not refresh recency.
        /// </summary>
        public bool ContainsKey(TKey key) {
            lock (mutex_) {
                return index_.ContainsKey(key);
            }
        }

        public void Clear() {
            lock (mutex_) {
                index_.Clear();
                entries_.Clear();
            }
        }

        /// <summary>
        /// Remove the value with the given key from the cache
        /// </summary>
        public void Remove(TKey key) {
            lock (mutex_) {
                LinkedListNode<KeyValuePair<TKey, TVal>> entry;
                if (index_.TryGetValue(key, out entry)) {
                    entries_.Remove(entry);
                    index_.Remove(key);
                }
            }
        }

        /// <summary>
        /// Drops the least recently used entry only when the cache is exactly full.
        /// </summary>
        public void Prune() {
            lock (mutex_) {
                CheckCapacity_();
            }
        }
        

        private void CheckCapacity_() {
            // Removes at most one entry, the head of the list, and only when the count equals
            // maxEntries_.
            if (index_.Count == maxEntries_) {
                var first = entries_.First;
                index_.Remove(first.Value.Key);
                entries_.RemoveFirst();
            }
        }
    }
}
