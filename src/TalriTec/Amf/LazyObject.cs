/*
 * Holds a value that is either given outright or produced by a function on first read and kept
 * from then on. Implicit conversions in both directions let it stand in for T.
 */
using System;

namespace TalriTec.Amf {

	public class LazyAmfProperty<T> {
		bool parsed_;
		T value_;
		Func<T> retrivalFunc_;
		public LazyAmfProperty (Func<T> retrivalFunc) {
			if(retrivalFunc == null){
				throw new ArgumentNullException("retrivalFunc");
			}
			retrivalFunc_ = retrivalFunc;
		}

		/// <summary>
		/// Marks the value as already present, so no function is needed for this form.
		/// </summary>
		public LazyAmfProperty (T value) {
			value_ = value;
			parsed_ = true;
		}

		public T Value {
			get {
				// parsed_ is set only after the function returns, so a throwing function is called
				// again on the next read.
				if(!parsed_){
					value_ = retrivalFunc_();
					parsed_ = true;
				}
				return value_;
			}
			set {
				throw new NotSupportedException("readonly");
			}
		}

		public static implicit operator T(LazyAmfProperty<T> lazyT) {
			return lazyT.Value;
		}

		public static implicit operator LazyAmfProperty<T>(T t) {
			return new LazyAmfProperty<T>(t);
		}
	}	
}
