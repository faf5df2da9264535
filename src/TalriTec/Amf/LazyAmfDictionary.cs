/*
 * Presents an AmfArray's associative elements as a read-only typed dictionary, deserializing each
 * value only when it is asked for. Lookups use the key's ToString form against the string-keyed
 * storage, and each deserialized value is put in a TimedCache, which the indexer checks before
 * deserializing. Keys, Values and whole-dictionary enumeration all walk the storage's entries,
 * turn each string key back into TKey through a TypeConverter, and fetch the value through the
 * indexer. Enumerating the keys alone therefore still deserializes every uncached value. Every
 * mutating member throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TalriTec.FancyAmf;
using TalriTec.Runtime.Caching;
using Interlace.Amf;

namespace TalriTec.Amf {
	public class LazyAmfDictionary<TKey, TVal> : IDictionary<TKey, TVal> {
		AmfContext context_;
		/// <summary>
		/// Source of every answer: ContainsKey, Count and all three enumerators read its
		/// AssociativeElements directly.
		/// </summary>
		AmfArray internalStorage_;
		/// <summary>
		/// Holds values already deserialized by the indexer, keyed by TKey rather than by string.
		/// </summary>
		TimedCache<TKey, TVal> cache_;

		public LazyAmfDictionary( AmfArray array, AmfContext context ) {
			internalStorage_ = array;
			// The cache is built with a 30-second span.
			cache_ = new TimedCache<TKey, TVal>(TimeSpan.FromSeconds(30));
			context_ = context;
		}

		#region IEnumerable implementation

		/// <summary>
		/// Non-generic enumeration uses the same enumerator as the generic one.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator() {
			return new LazyDictionaryEnumerator( this );
		}

		#endregion

		#region IDictionary implementation

		public void Add(TKey key, TVal value) {
			throw new NotSupportedException();
		}

		/// <summary>
		/// Storage is string-keyed, so the key's ToString form decides membership; an int key 5 is
		/// looked up as "5", and a null key fails on ToString.
		/// </summary>
		public bool ContainsKey(TKey key) {
			return internalStorage_.AssociativeElements.ContainsKey( key.ToString() );
		}

		public bool Remove(TKey key) {
			throw new NotSupportedException();
		}

		/// <summary>
		/// A key that exists but holds something other than an AmfArray passes ContainsKey, so the
		/// indexer then throws instead of this returning false.
		/// </summary>
		public bool TryGetValue(TKey key, out TVal value) {
			if(ContainsKey( key )){
				value = this[key];
				return true;
			}
			value = default(TVal);
			return false;

		}

		/// <summary>
		/// The cache is consulted first, so a cached key is returned without touching the storage
		/// at all.
		/// </summary>
		public TVal this[TKey key] {
			get {
				TVal ret;
				if(cache_.ContainsKey(key)){
					ret = cache_.Get(key);
				}
				else if(ContainsKey( key )){
					// The as-cast yields null for any entry that is not an AmfArray, including a
					// null entry.
					var arr = internalStorage_.AssociativeElements[key.ToString()] as AmfArray;
					if(arr == null){
						// The inner exception tells a present-but-wrong-type entry apart from the
						// plain missing key thrown below.
						throw new KeyNotFoundException( key.ToString(), new InvalidOperationException("internal storage has the key, but it is not an AmfArray") );
					}
					// Deserializes only on a cache miss and stores the result, so a repeated read
					// of the same key reuses it.
					ret = FancyAmf.FancyAmf.Deserialize<TVal>(arr);
					cache_.Put(key, ret);
				}
				else{
					throw new KeyNotFoundException(key.ToString());
				}
				return ret;
			}
			set {
				throw new NotImplementedException ();
			}
		}

		/// <summary>
		/// Each call returns a fresh view over this dictionary rather than a copy, so it reflects
		/// the storage when it is enumerated.
		/// </summary>
		public ICollection<TKey> Keys {
			get {
				return new LazyKeysCollection(this);
			}
		}

		public ICollection<TVal> Values {
			get {
				return new LazyValuesCollection(this);
			}
		}

		#endregion

		#region ICollection implementation

		public void Add(KeyValuePair<TKey, TVal> item) {
			throw new NotSupportedException();
		}

		public void Clear() {
			throw new NotSupportedException();
		}

		/// <summary>
		/// Only the pair's key is tested; its value is not compared.
		/// </summary>
		public bool Contains(KeyValuePair<TKey, TVal> item) {
			return ContainsKey( item.Key );
		}

		/// <summary>
		/// The room check uses Count; with an array of length 5, index 2 and Count 3, 5 - 2 = 3
		/// passes and slots 2, 3 and 4 are filled. Each value comes from the enumerator, so
		/// uncached entries are deserialized.
		/// </summary>
		public void CopyTo(KeyValuePair<TKey, TVal>[] array, int index) {
			if(array == null){
				throw new NullReferenceException("array");
			}
			if(index < 0 || index > array.Length){
				throw new ArgumentOutOfRangeException("arrayIndex");
			}
			if( (array.Length - index) < Count){
				throw new ArgumentOutOfRangeException("array plus offset index too small");
			}
			foreach(var val in this){
				array[index++] = new KeyValuePair<TKey, TVal>(val.Key, val.Value);
			}
		}

		public bool Remove(KeyValuePair<TKey, TVal> item) {
			throw new NotSupportedException();
		}

		/// <summary>
		/// Counts every associative entry, including any that the indexer would reject as not being
		/// an AmfArray.
		/// </summary>
		public int Count {
			get {
				return internalStorage_.AssociativeElements.Count;
			}
		}

		public bool IsReadOnly {
			get {
				return true;
			}
		}

		#endregion

		#region IEnumerable implementation

		public IEnumerator<KeyValuePair<TKey, TVal>> GetEnumerator() {
			return new LazyDictionaryEnumerator( this );
		}

		#endregion

		/// <summary>
		/// Live read-only view whose members all go back to the owning dictionary.
		/// </summary>
		public class LazyValuesCollection : ICollection<TVal> {

			LazyAmfDictionary<TKey, TVal> dictionary_;
			#region IEnumerable implementation
			IEnumerator IEnumerable.GetEnumerator() {
				return new LazyValueEnumerator(dictionary_);
			}
			public void Add(TVal item) {
				throw new NotSupportedException();
			}

			#endregion

			#region IEnumerable implementation

			public IEnumerator<TVal> GetEnumerator() {
				return new LazyValueEnumerator(dictionary_);
			}

			#endregion


			#region IEnumerable implementation

			public void Clear() {
				throw new NotSupportedException();
			}
			#endregion

			#region ICollection implementation


			/// <summary>
			/// Linear scan with the default comparer that stops at the first match; each value
			/// reached is deserialized if it isn't cached.
			/// </summary>
			public bool Contains(TVal item) {
				var comparer = EqualityComparer<TVal>.Default;
				foreach(var val in dictionary_){
					if(comparer.Equals(val.Value, item)){
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Same bounds checks as the dictionary's CopyTo, filling only the values in storage
			/// order.
			/// </summary>
			public void CopyTo(TVal[] array, int index) {
				if(array == null){
					throw new NullReferenceException("array");
				}
				if(index < 0 || index > array.Length){
					throw new ArgumentOutOfRangeException("arrayIndex");
				}
				if( (array.Length - index) < Count){
					throw new ArgumentOutOfRangeException("array plus offset index too small");
				}
				foreach(var val in dictionary_){
					array[index++] = val.Value;
				}
			}

			public bool Remove(TVal item) {
				throw new NotSupportedException();
			}

			public int Count {
				get {
					return dictionary_.Count;
				}
			}

			public bool IsReadOnly {
				get {
					return true;
				}
			}

			#endregion

			public LazyValuesCollection( LazyAmfDictionary<TKey, TVal> dictionary ) {
				this.dictionary_ = dictionary;
			}

			/// <summary>
			/// Steps exactly as the dictionary enumerator does, but its typed Current yields only
			/// the value.
			/// </summary>
			public class LazyValueEnumerator : IEnumerator<TVal> {
				LazyAmfDictionary<TKey, TVal> dictionary_;
				KeyValuePair<TKey, TVal> current_;
				IEnumerator<KeyValuePair<string, object>> internalEnumerator_;
				/// <summary>
				/// 0 before the first MoveNext, Count + 1 after the end, and the 1-based position
				/// in between.
				/// </summary>
				int index_;
				/// <summary>
				/// Turns the storage's string keys back into TKey on each step.
				/// </summary>
				System.ComponentModel.TypeConverter keyConverter_;
				public LazyValueEnumerator( LazyAmfDictionary<TKey, TVal> dictionary ){
					// Checked at construction, so a TKey with no string conversion fails as soon
					// as enumeration is requested rather than on the first step.
					keyConverter_ = System.ComponentModel.TypeDescriptor.GetConverter(typeof(TKey));
					if(!keyConverter_.CanConvertFrom(typeof(string))){
						throw new InvalidOperationException(string.Format("Cannot convert string to collaction key type {0}", typeof(TKey).Name));
					}
					dictionary_ = dictionary;
					internalEnumerator_ = dictionary.internalStorage_.AssociativeElements.GetEnumerator();
					current_ = default(KeyValuePair<TKey, TVal>);
				}
				#region IEnumerator implementation
				object IEnumerator.Current {
					get {
						// Rejects reads before the first MoveNext or after the end; the typed
						// Current has no such guard.
						if(index_ == 0 || index_ == dictionary_.Count + 1){
							throw new InvalidOperationException("Operation can't happen");
						}
						// The non-generic Current yields a DictionaryEntry of key and value, not
						// the bare TVal.
						return new System.Collections.DictionaryEntry(current_.Key, current_.Value);
					}
				}
				/// <summary>
				/// Each step converts the string key and reads the value through the indexer, which
				/// may deserialize it or throw for a non-AmfArray entry.
				/// </summary>
				public bool MoveNext () {
					var ret = internalEnumerator_.MoveNext();
					if(ret){
						++index_;
						var key = (TKey)keyConverter_.ConvertFrom(internalEnumerator_.Current.Key);
						var val = dictionary_[key];
						current_ = new KeyValuePair<TKey, TVal>(key, val);
						return true;
					}
					// Marks the end; with 3 entries index_ becomes 4, matching the Count + 1
					// check.
					index_ = dictionary_.Count + 1;
					current_ = default(KeyValuePair<TKey, TVal>);
					return false;
				}
				public void Reset () {
					index_ = 0;
					current_ = default(KeyValuePair<TKey, TVal>);
					// Restarting depends on the storage enumerator supporting Reset.
					internalEnumerator_.Reset();
				}
				#endregion

				#region IDisposable implementation

				public void Dispose () {
				}

				#endregion

				#region IEnumerator implementation

				/// <summary>
				/// Returns default(TVal) before the first step and after the end instead of
				/// throwing.
				/// </summary>
				public TVal Current {
					get {
						return current_.Value;
					}
				}
				#endregion
			}
		}
		/// <summary>
		/// Live read-only key view; Contains asks the dictionary without deserializing, while
		/// CopyTo and enumeration go through value lookups.
		/// </summary>
		public class LazyKeysCollection : ICollection<TKey> {

			LazyAmfDictionary<TKey, TVal> dictionary_;
			#region IEnumerable implementation
			IEnumerator IEnumerable.GetEnumerator() {
				return new LazyKeyEnumerator(dictionary_);
			}
			public void Add(TKey item) {
				throw new NotSupportedException();
			}
			#endregion

			#region IEnumerable implementation

			public IEnumerator<TKey> GetEnumerator() {
				return new LazyKeyEnumerator(dictionary_);
			}

			#endregion


			#region IEnumerable implementation

			public void Clear() {
				throw new NotSupportedException();
			}
			#endregion

			#region ICollection implementation


			/// <summary>
			/// Uses the dictionary's string-form lookup, so no value is deserialized.
			/// </summary>
			public bool Contains(TKey key) {
				return dictionary_.ContainsKey(key);
			}

			public void CopyTo(TKey[] array, int index) {
				if(array == null){
					throw new NullReferenceException("array");
				}
				if(index < 0 || index > array.Length){
					throw new ArgumentOutOfRangeException("arrayIndex");
				}
				if( (array.Length - index) < Count){
					throw new ArgumentOutOfRangeException("array plus offset index too small");
				}
				// Iterates whole pairs, so every uncached value is deserialized even though only
				// keys are written.
				foreach(var val in dictionary_){
					array[index++] = val.Key;
				}
			}

			public bool Remove(TKey item) {
				throw new NotSupportedException();
			}

			public int Count {
				get {
					return dictionary_.Count;
				}
			}

			public bool IsReadOnly {
				get {
					return true;
				}
			}

			#endregion

			public LazyKeysCollection( LazyAmfDictionary<TKey, TVal> dictionary ) {
				this.dictionary_ = dictionary;
			}

			/// <summary>
			/// Fetches each value through the indexer as it steps, even though the typed Current
			/// exposes only the key.
			/// </summary>
			public class LazyKeyEnumerator : IEnumerator<TKey> {
				LazyAmfDictionary<TKey, TVal> dictionary_;
				KeyValuePair<TKey, TVal> current_;
				IEnumerator<KeyValuePair<string, object>> internalEnumerator_;
				int index_;
				System.ComponentModel.TypeConverter keyConverter_;
				public LazyKeyEnumerator( LazyAmfDictionary<TKey, TVal> dictionary ){
					keyConverter_ = System.ComponentModel.TypeDescriptor.GetConverter(typeof(TKey));
					if(!keyConverter_.CanConvertFrom(typeof(string))){
						throw new InvalidOperationException(string.Format("Cannot convert string to collaction key type {0}", typeof(TKey).Name));
					}
					dictionary_ = dictionary;
					internalEnumerator_ = dictionary.internalStorage_.AssociativeElements.GetEnumerator();
					current_ = default(KeyValuePair<TKey, TVal>);
				}
				#region IEnumerator implementation
				object IEnumerator.Current {
					get {
						if(index_ == 0 || index_ == dictionary_.Count + 1){
							throw new InvalidOperationException("Operation can't happen");
						}
						return new System.Collections.DictionaryEntry(current_.Key, current_.Value);
					}
				}
				public bool MoveNext () {
					var ret = internalEnumerator_.MoveNext();
					if(ret){
						++index_;
						var key = (TKey)keyConverter_.ConvertFrom(internalEnumerator_.Current.Key);
						// This lookup also makes key enumeration throw on a key whose entry is not
						// an AmfArray.
						var val = dictionary_[key];
						current_ = new KeyValuePair<TKey, TVal>(key, val);
						return true;
					}
					index_ = dictionary_.Count + 1;
					current_ = default(KeyValuePair<TKey, TVal>);
					return false;
				}
				public void Reset () {
					index_ = 0;
					current_ = default(KeyValuePair<TKey, TVal>);
					internalEnumerator_.Reset();
				}
				#endregion

				#region IDisposable implementation

				public void Dispose () {
				}

				#endregion

				#region IEnumerator implementation

				/// <summary>
				/// Yields default(TKey) before the first step and after the end.
				/// </summary>
				public TKey Current {
					get {
						return current_.Key;
					}
				}
				#endregion
			}
		}
		/// <summary>
		/// Walks the storage's entries in their own order, building each pair from the converted
		/// key and the indexer's value.
		/// </summary>
		public class LazyDictionaryEnumerator : IEnumerator<KeyValuePair<TKey, TVal>> {
			LazyAmfDictionary<TKey, TVal> dictionary_;
			KeyValuePair<TKey, TVal> current_;
			IEnumerator<KeyValuePair<string, object>> internalEnumerator_;
			int index_;
			System.ComponentModel.TypeConverter keyConverter_;
			public LazyDictionaryEnumerator( LazyAmfDictionary<TKey, TVal> dictionary ){
				keyConverter_ = System.ComponentModel.TypeDescriptor.GetConverter(typeof(TKey));
				if(!keyConverter_.CanConvertFrom(typeof(string))){
					throw new InvalidOperationException(string.Format("Cannot convert string to collaction key type {0}", typeof(TKey).Name));
				}
				dictionary_ = dictionary;
				internalEnumerator_ = dictionary.internalStorage_.AssociativeElements.GetEnumerator();
				current_ = default(KeyValuePair<TKey, TVal>);
			}
			#region IEnumerator implementation
			object IEnumerator.Current {
				get {
					if(index_ == 0 || index_ == dictionary_.Count + 1){
						throw new InvalidOperationException("Operation can't happen");
					}
					return new System.Collections.DictionaryEntry(current_.Key, current_.Value);
				}
			}
			/// <summary>
			/// The step count in index_ only feeds the non-generic Current guard.
			/// </summary>
			public bool MoveNext () {
				var ret = internalEnumerator_.MoveNext();
				if(ret){
					++index_;
					var key = (TKey)keyConverter_.ConvertFrom(internalEnumerator_.Current.Key);
					var val = dictionary_[key];
					current_ = new KeyValuePair<TKey, TVal>(key, val);
					return true;
				}
				// Count + 1 is the end marker that the non-generic Current rejects.
				index_ = dictionary_.Count + 1;
				current_ = default(KeyValuePair<TKey, TVal>);
				return false;
			}
			public void Reset () {
				index_ = 0;
				current_ = default(KeyValuePair<TKey, TVal>);
				internalEnumerator_.Reset();
			}
			#endregion

			#region IDisposable implementation

			public void Dispose () {
			}

			#endregion

			#region IEnumerator implementation

			/// <summary>
			/// Returns the default pair outside a valid position instead of throwing.
			/// </summary>
			public KeyValuePair<TKey, TVal> Current {
				get {
					return current_;
				}
			}
			#endregion
		}
	}
}
