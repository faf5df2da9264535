/*
 * Wraps a value that may be absent. A null argument or the default struct means unset. Value
 * throws when unset, while ValueOr, ValueOrDefault and enumeration give access without throwing.
 * Implicit conversions from T and from None let code return a plain value or Optional.None where
 * an Optional<T> is expected. The static Optional class adds equality and an ordering that puts
 * unset before any set value.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace System {
    public struct Optional<T> : IEnumerable, IEnumerable<T> {
        private T value_;
        private bool isSet_;

        public Optional(T value) {
            value_ = value;
            // For a non-nullable value type T this test is always true, so only a null reference
            // or an empty Nullable gives an unset optional; e.g. new Optional<string>(null).IsSet
            // is false.
            isSet_ = value != null;
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator() {
            // Yields zero or one item, so the optional works in foreach or LINQ as an empty or
            // single-element sequence.
            if (IsSet) {
                yield return Value;
            }
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return ((IEnumerable<T>)this).GetEnumerator();
        }

        public bool IsSet {
            get {
                return isSet_;
            }
        }

        public T Value {
            get {
                if (!IsSet) {
                    throw new InvalidOperationException("Optional value is not set");
                }
                return value_;
            }
        }

        public T ValueOr(T other) {
            return IsSet ? Value : other;
        }

        public T ValueOrDefault() {
            return IsSet ? Value : default(T);
        }

        public override bool Equals(object other) {
            // Another Optional<T> compares by state and value. Any other object is compared with
            // the wrapped value, so an unset optional equals null and a set one equals its raw
            // value.
            if (other is Optional<T>) {
                return Optional.Equals(this, (Optional<T>)other);
            }
            if (!IsSet) {
                return other == null;
            }
            if (other == null) {
                return false;
            }
            return Value.Equals(other);
        }

        public override int GetHashCode() {
            return IsSet ? Value.GetHashCode() : 0;
        }

        public override string ToString() {
            return IsSet ? Value.ToString() : string.Empty;
        }

        public static implicit operator Optional<T>(T value) {
            return new Optional<T>(value);
        }

        public static implicit operator Optional<T>(None none) {
            // None carries no data; the default struct has isSet_ false, which is the unset state.
            return default(Optional<T>);
        }

        public static explicit operator T(Optional<T> value) {
            return value.Value;
        }
    }

    public static class Optional {
        public static readonly None None;

        /// <summary>
        /// Unset sorts before set: Compare(None, 5) is -1, Compare(5, None) is 1 and two unset give
        /// 0. Otherwise Comparer&lt;T&gt;.Default decides.
        /// </summary>
        public static int Compare<T>(Optional<T> o1, Optional<T> o2) {
            if (o1.IsSet) {
                if (o2.IsSet) {
                    return Comparer<T>.Default.Compare(o1.Value, o2.Value);
                }
                return 1;
            }
            if (o2.IsSet) {
                return -1;
            }
            return 0;
        }

        public static bool Equals<T>(Optional<T> o1, Optional<T> o2) {
            if (o1.IsSet) {
                if (o2.IsSet) {
                    return EqualityComparer<T>.Default.Equals(o1.Value, o2.Value);
                }
                return false;
            }
            if (o2.IsSet) {
                return false;
            }
            return true;
        }

        public static Type GetUnderlyingType(Type optionalType) {
            if (optionalType == null) {
                throw new ArgumentNullException("optionalType");
            }
            Type result = null;
            // Gives the T of an Optional<T> type, or null for any other type; e.g.
            // typeof(Optional<int>) gives typeof(int).
            if (optionalType.IsGenericType && optionalType.GetGenericTypeDefinition() == typeof(Optional<>)) {
                result = optionalType.GetGenericArguments()[0];
            }
            return result;
        }

        public static Optional<T> FromNullable<T>(Nullable<T> obj) where T : struct {
            if (obj.HasValue) {
                return obj.Value;
            }
            return None;
        }

        public static Optional<T> From<T>(T obj) {
            return obj;
        }
    }
}
