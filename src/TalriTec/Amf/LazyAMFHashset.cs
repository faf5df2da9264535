/*
 * Defers building a HashSet until something first reads it, then reuses that set for every later
 * read. The supplied function runs on the first access to Values, and every read member goes
 * through Values. The mutating members throw NotSupportedException, so the set is only ever
 * changed by whoever holds a reference to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Interlace.Amf;

namespace TalriTec.Amf {
	public class LazyAmfHashset<T> : ICollection<T> {
		HashSet<T> values_;
		Func<HashSet<T>> retrivalFunc_;
		/// <summary>
		/// A null function is rejected here, so the first Values read can't fail on a missing
		/// delegate.
		/// </summary>
		public LazyAmfHashset(Func<HashSet<T>> retrivalFunc) {
			if(retrivalFunc == null){
				throw new ArgumentNullException("retrivalFunc");
			}
			retrivalFunc_ = retrivalFunc;
		}

		#region IEnumerable implementation

		IEnumerator IEnumerable.GetEnumerator() {
			return Values.GetEnumerator();
		}

		#endregion

		#region ICollection implementation

		public HashSet<T> Values {
			get {
				// The function runs only while no set has been stored; a null result throws and
				// leaves values_ null, so the next access calls the function again.
				if(values_ == null){
					values_ = retrivalFunc_();
					if(values_ == null){
						throw new InvalidOperationException();
					}
				}
				return values_;
			}
		}

		public void Add(T item) {
			throw new NotSupportedException();
		}

		public void Clear() {
			throw new NotSupportedException();

		}

		public bool Contains(T item) {
			return Values.Contains(item);
		}

		public void CopyTo(T[] array, int arrayIndex) {
			Values.CopyTo(array, arrayIndex);
		}

		public bool Remove(T item) {
			throw new NotSupportedException();
		}

		public int Count {
			get {
				return Values.Count;
			}
		}

		public bool IsReadOnly {
			get {
				return true;
			}
		}

		#endregion

		#region IEnumerable implementation

		public IEnumerator<T> GetEnumerator() {
			return Values.GetEnumerator();
		}

		#endregion
	}

}
