/*
 * Specializes Result so the error side is an Exception. Try.Invoke runs a function and captures
 * either its return value or any exception it throws.
 */
using System;

namespace System {
    public class Try<T> : Result<Exception, T> {
        private Try(Exception value) : base(value) { }
        private Try(T value) : base(value) { }

        public T Value {
            get {
                if (IsErr) {
                    // Reading Value rethrows the captured exception; otherwise it returns the
                    // value, or default(T) when the Ok side is unset.
                    throw Err.Value;
                }
                return Ok.ValueOrDefault();
            }
        }

        public static implicit operator Try<T>(Exception value) {
            return new Try<T>(value);
        }

        public static implicit operator Try<T>(T value) {
            return new Try<T>(value);
        }
    }

    public static class Try {
        public static Try<TValue> Invoke<TValue>(Func<TValue> action) {
            try {
                return action();
            }
            catch (Exception e) {
                return e;
            }
        }
    }
}
