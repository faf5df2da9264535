/*
 * Holds either an error of type E or a success value of type T, built only through the implicit
 * conversions, so a method can return either kind directly. The extension methods check Ok first,
 * then Err. When neither is set they call the ok branch with default(T).
 */
using System;

namespace System {
    public class Result<E, T> {
        public readonly Optional<E> Err;
        public readonly Optional<T> Ok;

        protected Result(E value) {
            // Converting a null E leaves Err unset as well, giving a result that is neither Ok nor
            // Err; the extension methods then treat it as Ok holding default(T).
            Err = value;
            Ok = Optional.None;
        }

        protected Result(T value) {
            Err = Optional.None;
            Ok = value;
        }

        public bool IsErr {
            get {
                return Err.IsSet;
            }
        }

        public bool IsOk {
            get {
                return Ok.IsSet;
            }
        }

        public static implicit operator Result<E, T>(E value) {
            return new Result<E, T>(value);
        }

        public static implicit operator Result<E, T>(T value) {
            return new Result<E, T>(value);
        }
    }

    public static class Result {
        public static void Match<E, T>(this Result<E, T> result, Action<E> err, Action<T> ok) {
            if (result.IsOk) {
                ok(result.Ok.Value);
            } else if (result.IsErr) {
                err(result.Err.Value);
            } else {
                ok(default(T));
            }
        }

        // Standard functional-style result folding
        public static U Fold<E, T, U>(this Result<E, T> result, Func<E, U> err, Func<T, U> ok) {
            if (result.IsOk) {
                return ok(result.Ok.Value);
            } else if (result.IsErr) {
                return err(result.Err.Value);
            } else {
                return ok(default(T));
            }
        }

        // Produce a result in the Ok case, or propagate the Err
        public static Result<E, U> Map<E, T, U>(this Result<E, T> result, Func<T, U> ok) {
            if (result.IsOk) {
                // The returned U and the propagated E become a Result<E, U> through its implicit
                // conversions.
                return ok(result.Ok.Value);
            } else if (result.IsErr) {
                return result.Err.Value;
            } else {
                return ok(default(T));
            }
        }

        /// <summary>
        /// Maps both sides. err turns the error into U and ok turns the value into R, and either
        /// result is converted to Result&lt;U, R&gt;.
        /// </summary>
        public static Result<U, R> Map<E, T, U, R>(this Result<E, T> result, Func<E, U> err, Func<T, R> ok) {
            if (result.IsOk) {
                return ok(result.Ok.Value);
            } else if (result.IsErr) {
                return err(result.Err.Value);
            } else {
                return ok(default(T));
            }
        }
    }
}
