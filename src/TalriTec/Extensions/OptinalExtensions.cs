/*
 * Adds map, fold and fallback helpers on Optional<T> that run a callback only for the matching
 * state, plus conversions from plain values.
 */
using System;
using System.Linq;

namespace TalriTec.Extensions {
    public static class OptinalExtensions {
        public static Optional<U> Select<T, U>(this Optional<T> dict, Func<T, U> selector) {
            if (dict.IsSet) {
                // The U result passes through the implicit conversion, so a null result becomes an
                // unset optional.
                return selector(dict.Value);
            } else {
                return Optional.None;
            }
        }

        public static Optional<U> Select<T, U>(this Optional<T> dict, Func<T, Optional<U>> selector) {
            if (dict.IsSet) {
                // This overload returns the selector's optional as it is, flattening rather than
                // nesting Optional<Optional<U>>.
                return selector(dict.Value);
            } else {
                return Optional.None;
            }
        }

        public static Optional<U> Map<T, U>(this Optional<T> dict, Func<T, U> selector) {
            return dict.Select(selector);
        }

        public static Optional<U> Map<T, U>(this Optional<T> dict, Func<T, Optional<U>> selector) {
            return dict.Select(selector);
        }

        public static U Fold<T, U>(this Optional<T> self, Func<T, U> value, Func<U> none) {
            return self.IsSet ? value(self.Value) : none();
        }

        /// <summary>
        /// Runs fn for its side effect only when set and returns the same optional, so calls can be
        /// chained.
        /// </summary>
        public static Optional<T> AndThen<T>(this Optional<T> self, Action<T> fn) {
            if (self.IsSet) {
                fn(self.Value);
            }
            return self;
        }

        public static Optional<T> OrElse<T>(this Optional<T> self, Func<Optional<T>> fn) {
            return self.IsSet ? self : fn();
        }

        public static Optional<T> OrElse<T>(this Optional<T> self, Action fn) {
            if (!self.IsSet) {
                fn();
            }
            return self;
        }

        public static T Expect<T>(this Optional<T> self, string msg, params object[] args) {
            if (self.IsSet) {
                return self.Value;
            }
            // msg is a String.Format pattern filled from args.
            throw new InvalidOperationException(String.Format(msg, args));
        }

        public static Optional<T> ToOptional<T>(this T self) {
            return new Optional<T>(self);
        }

        public static Optional<T> As<T>(this object obj) where T : class {
            // A failed cast gives null, which converts to an unset optional.
            return obj as T;
        }
    }
}
