/*
 * Caches values through a dictionary index over a linked list ordered by last access, oldest
 * first. Put replaces any entry for the key and evicts the oldest entry when a capacity is set and
 * reached. It then prunes expired entries from the oldest end and adds the new entry at the newest
 * end. Get moves a hit to the newest end and refreshes its time. Each public method locks one
 * mutex.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace TalriTec.Runtime.Caching {
    /// <summary>
    /// A cache that evicts entries after a given amount of time(`entrylifetime`)
    /// </summary>
    public class TimedCache<TKey, TValue> : ICache<TKey, TValue> {
        /// <summary>
        /// A struct, so changing LastAccess needs a copy written back to the list node, as Get
        /// does.
        /// </summary>
        private struct CacheEntry {
            public TKey Key {
                get; private set;
            }
            public TValue Value {
                get; private set;
            }
            public DateTime LastAccess {
                get; private set;
            }

            public CacheEntry(TKey key, TValue value) : this() {
                Key = key;
                Value = value;
                LastAccess = DateTime.Now;
            }

            public void Touch() {
                LastAccess = DateTime.Now;
            }
        }

        private TimeSpan entryLifetime_;
        /// <summary>
        /// Upper bound on the entries one Prune call may remove.
        /// </summary>
        private int maximumRemoved_;
        /// <summary>
        /// 0 means unlimited, because CheckCapacity_ then skips the check.
        /// </summary>
        private int capacity_;

        /// <summary>
        /// E.g. capacity 50 lets each prune remove up to 10 entries; capacity 7 gives 7 / 5 = 1,
        /// raised to the minimum of 2.
        /// </summary>
        public TimedCache(TimeSpan entryLifetime, int capacity)
            : this(entryLifetime, Mathf.Max(2, capacity / 5), capacity) {

        }

        /// <summary>
        /// No capacity limit, and each prune removes at most 10 entries.
        /// </summary>
        public TimedCache(TimeSpan entryLifetime)
            : this(entryLifetime, 10, 0) {

        }

        private Dictionary<TKey, LinkedListNode<CacheEntry>> index_ =
            new Dictionary<TKey, LinkedListNode<CacheEntry>>();
        private LinkedList<CacheEntry> entries_ =
            new LinkedList<CacheEntry>();

        private object mutex_ = new object();


        public TimedCache(TimeSpan entryLifetime, int maximumRemoved, int capacity) {
            entryLifetime_ = entryLifetime;
            maximumRemoved_ = maximumRemoved;
            capacity_ = capacity;
        }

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

        public void Put(TKey key, TValue val) {
            lock (mutex_) {
                LinkedListNode<CacheEntry> existing;
                if (index_.TryGetValue(key, out existing)) {
                    entries_.Remove(existing);
                    index_.Remove(key);
                }
                // Evicts before adding, so Put keeps the count at or below a set capacity; e.g. at
                // capacity 3 with 3 entries, the oldest goes first.
                CheckCapacity_();
                // Prune takes the same lock again, which Monitor allows on the same thread.
                Prune();
                var entry = entries_.AddLast(new CacheEntry(key, val));
                index_[key] = entry;
            }
        }

        private void CheckCapacity_() {
            if (capacity_ != 0 && index_.Count == capacity_) {
                var first = entries_.First;
                index_.Remove(first.Value.Key);
                entries_.RemoveFirst();
            }
        }


        public TValue Get(TKey key) {
            lock (mutex_) {
                LinkedListNode<CacheEntry> entry;
                if (index_.TryGetValue(key, out entry)) {
                    entries_.Remove(entry);
                    //update last access
                    var touched = entry.Value;
                    // Calling Touch on entry.Value directly would change a temporary copy, so a
                    // local copy is touched and stored back.
                    touched.Touch();
                    entry.Value = touched;
                    //Re-add
                    entries_.AddLast(entry);
                    // Get does not check the lifetime, so an expired entry that has not been
                    // pruned is still returned and refreshed.
                    return entry.Value.Value;
                }

                return default(TValue);
            }
        }

        public void Remove(TKey key) {
            lock (mutex_) {
                LinkedListNode<CacheEntry> entry;
                if (index_.TryGetValue(key, out entry)) {
                    index_.Remove(key);
                    entries_.Remove(entry);
                }
            }
        }

        public void Prune() {
            lock (mutex_) {
                var removeMax = Mathf.Min(maximumRemoved_, entries_.Count);
                // examine the least recently used items:
                var expireTime = DateTime.Now - entryLifetime_;
                // Stops at the first entry that has not expired: the list is ordered by last
                // access, so every newer entry is at least as recent.
                while (removeMax-- > 0) {
                    var lastNode = entries_.First;
                    if (DateTime.Compare(lastNode.Value.LastAccess,
                                        expireTime) <= 0) {
                        index_.Remove(lastNode.Value.Key);
                        entries_.Remove(lastNode);

                        Log.Info("Pruned cache entry [{0}] - {1}",
                                lastNode.Value.Key.ToString(),
                                Convert.ToString(lastNode.Value.Value));
                    } else {
                        break;
                    }
                }
            }
        }
    }
}
