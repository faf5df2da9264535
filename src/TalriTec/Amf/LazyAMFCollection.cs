/*
 * Wraps an AmfArray handed in at construction behind the generic ICollection interface and reports
 * itself read-only, so it can stand wherever a typed collection is expected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TalriTec.FancyAmf;
using Interlace.Amf;

namespace TalriTec.Amf {
	public class LazyAmfCollection<TVal> : ICollection<TVal> {
		AmfArray internalStorage_;

		public LazyAmfCollection( AmfArray internalStorage ) {
			this.internalStorage_ = internalStorage;
		}

		#region IEnumerable implementation

		IEnumerator IEnumerable.GetEnumerator() {
			throw new System.NotImplementedException();
		}

		#endregion

		#region ICollection implementation

		public void Add(TVal item) {
			throw new System.NotImplementedException();
		}

		public void Clear() {
			throw new System.NotImplementedException();
		}

		/// <summary>
		/// Answers false for every item without looking at the wrapped array, so a membership test
		/// on this collection never succeeds.
		/// </summary>
		public bool Contains(TVal item) {
			return false;
		}

		public void CopyTo(TVal[] array, int arrayIndex) {
			throw new System.NotImplementedException();
		}

		public bool Remove(TVal item) {
			throw new System.NotImplementedException();
		}

		public int Count {
			get {
				throw new System.NotImplementedException();
			}
		}

		/// <summary>
		/// Read-only is reported unconditionally, whatever the wrapped array holds.
		/// </summary>
		public bool IsReadOnly {
			get {
				return true;
			}
		}

		#endregion

		#region IEnumerable implementation

		public IEnumerator<TVal> GetEnumerator() {
			throw new System.NotImplementedException();
		}

		#endregion
	}
}
