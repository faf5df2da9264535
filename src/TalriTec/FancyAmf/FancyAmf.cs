/*
 * Converts objects to and from AMF arrays by reflecting over their member descriptors, and renders
 * objects as indented text. Serialization walks each mapped member and hands it to object,
 * dictionary, list or plain-property handling, recursing through Serialize_ for members and
 * elements whose types carry AmfObjectAttribute. Deserialization mirrors this in Deserialize_,
 * building instances with parameterless constructors and filling each member from the array's
 * associative keys. Optional members are read through their IsSet and Value properties by
 * reflection, and generic helpers are looked up by name and closed with MakeGenericMethod, so
 * those helpers must stay public. Failures on a single member are logged and that member is
 * skipped instead of aborting the whole object.
 */
namespace TalriTec.FancyAmf
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using System.Text;
	using System.ComponentModel;
	using System.Reflection;
	using Interlace.Amf;
	using TalriTec.Extensions;

	public static partial class FancyAmf
	{
		/// <summary>
		/// Shared by both directions: every Serialize_ and Deserialize_ call asks it for the member
		/// descriptors of the type being processed.
		/// </summary>
		private static FancyAmfReflections reflects_ = new FancyAmfReflections ();

		/// <summary>
		/// Never called in the shown code; both arguments are null, so the generic call would
		/// return at once on its null guard.
		/// </summary>
		private static void CompilerHints_ ()
		{
			SerializeListEntries_<int> (null, null);
		}

		public static byte[] Serialize<T> (T obj)
		{
			Type type = typeof(T);
			// The AmfArray built by Serialize_ is then encoded to bytes; a null object yields a
			// null array here.
			return Serialize_ (obj, type).Serealize ();
		}

		public static AmfArray SerializeToAmfArray<T> (T obj)
		{
			Type type = typeof(T);
			return Serialize_ (obj, type);
		}

		/// <summary>
		/// The AmfArray check comes before the null check, so an AmfArray value, null or not, is
		/// returned as is. Any other null object gives null, which callers store as the member's
		/// value.
		/// </summary>
		private static AmfArray Serialize_ (object obj, Type type)
		{
			if (type == typeof(AmfArray)) {
				return (AmfArray)obj;
			} else if (obj == null) {
				return null;
			}

			var res = new AmfArray ();

			var members = reflects_.GetMemberDescriptors (type);
			foreach (var fieldDesc in members.Values) {
				if (fieldDesc.NotMapped) {
					continue;
				}

				try {
					// AmfObject members become nested arrays under their key through recursion.
					// Dictionaries, lists and plain values each have their own helper, and the
					// order of these checks decides which flag wins when a member has more than
					// one.
					if (fieldDesc.AmfObject) {
						res.AssociativeElements.Add (fieldDesc.AmfKey, Serialize_ (fieldDesc.GetValue (obj), fieldDesc.FieldType));
					} else if (fieldDesc.AmfDictionary) {
						SerializeDictionary_ (res, fieldDesc, obj);
					} else if (fieldDesc.AmfList) {
						SerializeList_ (res, fieldDesc, obj);
					} else {
						SerializeProperty_ (res, fieldDesc, obj);
					}
				} catch (Exception e) {
					// An exception on one member is logged and the loop goes on, so the returned
					// array can lack that member's key while holding all the others.
					Log.Error ("Unable to serialize {0} of type {1}:\n{2}",
										 fieldDesc.FileName, fieldDesc.FieldType.Name, Exceptions.FullMessage (e));
				}
			}
			return res;
		}

		public static byte[] Serialize (object obj, Type type)
		{
			return Serialize_ (obj, type).Serealize ();
		}

		/// <summary>
		/// Walks the public properties from TypeDescriptor rather than the AMF member descriptors,
		/// and writes one line per property, indented by tab spaces. A set Optional plain value
		/// prints as `Type Name = "value"`, a plain value prints as `Name = "value" (Type)`, and an
		/// unset Optional prints as `Name = not set (Type)`.
		/// </summary>
		public static string ToString (object obj, Type type, int tab = 4)
		{
			var res = new StringBuilder ();
			var props = TypeDescriptor.GetProperties (type);
			foreach (PropertyDescriptor propertyDesc in props) {
				var propertyType = propertyDesc.PropertyType;
				// A non-null result marks the property as an Optional wrapper, and the result is
				// its wrapped type; IsSet and Value are then read from the wrapper by reflection.
				var stringType = Optional.GetUnderlyingType (propertyType);
				if (stringType != null) {
					var opt = propertyDesc.GetValue (obj);
					var isSetProp = propertyType.GetProperty ("IsSet");
					var isSet = (bool)isSetProp.GetValue (opt, null);
					var valueProp = propertyType.GetProperty ("Value");

					if (isSet) {
						// The Value property's type decides the branch for Optionals, while the
						// attributes are read from the Optional property itself.
						if (valueProp.PropertyType == typeof(JsTreeMethod)) {
							res.AppendToStringBuilder (string.Format ("{0} : ({1})", propertyDesc.Name, propertyDesc.PropertyType.Name), tab);
							var method = (valueProp.GetValue (opt, null) as JsTreeMethod);
							res.AppendToStringBuilder (StringizeJsTreeMethod (method, tab + 4), 0);
						} else if (propertyDesc.Attributes [typeof(AmfObjectAttribute)] != null) {
							res.AppendToStringBuilder (string.Format ("{0} = ({1}) {{", propertyDesc.Name, propertyDesc.PropertyType.Name), tab);
							res.AppendToStringBuilder (ToString (valueProp.GetValue (opt, null), tab + 4), 0);
						} else if (propertyDesc.Attributes [typeof(AmfDictionaryAttribute)] != null) {
							res.AppendToStringBuilder (string.Format ("{0} = ({1}) {{", propertyDesc.Name, propertyDesc.PropertyType.GetGenericTypeDefinition ().FullName), tab);
							res.AppendToStringBuilder (DictionaryToString (opt, propertyDesc, tab + 4), 0);
						} else {
							res.AppendToStringBuilder (string.Format ("{1} {0} = \"{2}\"", propertyDesc.Name, propertyDesc.PropertyType.Name, valueProp.GetValue (opt, null)), tab);
						}
					} else {
						res.AppendToStringBuilder (string.Format ("{0} = not set ({1})", propertyDesc.Name, propertyDesc.PropertyType.Name), tab);
					}
				} else {
					if (propertyDesc.PropertyType == typeof(JsTreeMethod)) {
						var jmethod = propertyDesc.GetValue (obj);
						res.AppendToStringBuilder (string.Format ("{0} : ({1})", propertyDesc.Name, propertyDesc.PropertyType.Name), tab);
						res.AppendToStringBuilder (StringizeJsTreeMethod (jmethod as JsTreeMethod, tab + 4), 0);
					} else if (propertyDesc.Attributes [typeof(AmfObjectAttribute)] != null) {
						var structProp = propertyDesc.GetValue (obj);
						// Uses the runtime type of the value rather than the declared property
						// type, and indents nested members one step (4 spaces) deeper.
						res.AppendToStringBuilder (ToString (structProp, structProp.GetType (), tab + 4), 0);
					} else if (propertyDesc.Attributes [typeof(AmfDictionaryAttribute)] != null) {
						res.AppendToStringBuilder (string.Format ("{0} = ({1}) {{", propertyDesc.Name, propertyDesc.PropertyType.GetGenericTypeDefinition ().Name), tab);
						res.AppendToStringBuilder (DictionaryToString (propertyDesc.GetValue (obj), propertyDesc, tab + 4), 0);
						res.AppendToStringBuilder ("}", tab);
					} else {
						res.AppendToStringBuilder (string.Format ("{0} = \"{2}\" ({1})", propertyDesc.Name, propertyDesc.PropertyType.Name, propertyDesc.GetValue (obj)), tab);
					}
				}
			}
			return res.ToString ();
		}

		public static string ToString<T> (T obj, int tab = 4)
		{
			Type type = typeof(T);
			return ToString (obj, type, tab);
		}

		/// <summary>
		/// The last two path items are the key and the value to store, and every item before them
		/// is a key of an intermediate array. For example, AssocIn(a, "x", "y", 5) makes a["x"] a
		/// new AmfArray when it is null and then sets a["x"]["y"] = 5. The path needs at least two
		/// items, and the stored value is returned.
		/// </summary>
		public static object AssocIn (this AmfArray array, params object[] path)
		{
			var current = array;
			var key = path [path.Length - 2];
			var val = path [path.Length - 1];
			for (var i = 0; i < path.Length - 2; i++) {
				var pKey = path [i];
				// An existing non-array value at an intermediate key makes this direct cast throw
				// InvalidCastException instead of being replaced.
				current [pKey] = (AmfArray)current [pKey] ?? new AmfArray ();
				current = (AmfArray)current [pKey];
			}
			return current [key] = val;
		}

		/// <summary>
		/// Read-only counterpart of AssocIn: the last path item is the final key and the earlier
		/// ones select nested arrays. When an intermediate value is missing or not an AmfArray, it
		/// returns null instead of throwing. An empty path makes Last() throw.
		/// </summary>
		public static object GetIn (this AmfArray array, params object[] path)
		{
			var current = array;
			var key = path.Last ();
			for (var i = 0; i < path.Length - 1; i++) {
				var pKey = path [i];
				current = current [pKey] as AmfArray;
				if (current == null) {
					return null;
				}
			}
			return current [key];
		}

		private static string DictionaryToString (object dict, PropertyDescriptor propertyDesc, int tab)
		{
			// Unwraps an Optional to reach the dictionary type; only a closed Dictionary<,> is
			// accepted, and anything else throws ArgumentException.
			Type propertyType = Optional.GetUnderlyingType (propertyDesc.PropertyType) ?? propertyDesc.PropertyType;
			bool isDict = propertyType.IsGenericType && propertyType.GetGenericTypeDefinition () == typeof(Dictionary<,>);

			if (!isDict) {
				throw new ArgumentException ("Property with AmfDictoinary attribute must be of type that implements IDictionary<Key,Value>");
			}

			var stringType = Optional.GetUnderlyingType (propertyDesc.PropertyType);
			var res = new StringBuilder ();

			// GetMethod without binding flags only finds public methods, so
			// StringizeDictionaryEntries_ has to remain public for this lookup to succeed.
			var staticMethod = typeof(FancyAmf).GetMethod ("StringizeDictionaryEntries_").MakeGenericMethod (propertyType.GetGenericArguments ());
			if (stringType != null) {
				// Optional<Dictionary<TKey,TVal>> property
				var isSetProp = propertyDesc.PropertyType.GetProperty ("IsSet");
				var isSet = (bool)isSetProp.GetValue (dict, null);
				var valueProp = propertyDesc.PropertyType.GetProperty ("Value");

				// An unset Optional dictionary adds nothing, so the result is an empty string.
				if (isSet) {
					res.AppendToStringBuilder ((string)staticMethod.Invoke (null, new object[] { valueProp.GetValue (dict, null), tab + 4 }), 0);
				}
			} else {
				res.AppendToStringBuilder ((string)staticMethod.Invoke (null, new object[] { dict, tab + 4 }), 0);
			}
			// The trailing newline is trimmed because the caller appends this text through
			// AppendToStringBuilder, which adds its own newline.
			return res.ToString ().TrimEnd ('\n');
		}

		/// <summary>
		/// Indents with tab spaces and ends every entry with a newline. Callers pass 0 when the
		/// message is nested output that is already indented.
		/// </summary>
		private static void AppendToStringBuilder (this StringBuilder sb, string message, int tab)
		{
			sb.Append (' ', tab);
			sb.Append (message);
			sb.Append ('\n');
		}

		public static string StringizeJsTreeMethod (JsTreeMethod method, int tab)
		{
			var res = new StringBuilder ();
			// Prints the func name on one line, with the arguments below it at the same indent;
			// nested methods are indented 4 more spaces.
			res.AppendToStringBuilder (string.Format ("Name = \"{0}\":", method.func), tab);
			res.AppendToStringBuilder (StringizeJsTreeMethodArguments (method, tab), 0);
			return res.ToString ().TrimEnd ('\n');
		}

		private static string StringizeJsTreeMethodArguments (JsTreeMethod method, int tab)
		{
			var res = new StringBuilder ();
			foreach (var arg in method.Arguments) {
				if (arg.Value == null) {
					res.AppendToStringBuilder (string.Format ("[{0}] : null", arg.Key), tab);
				} else if (arg.Value.GetType () == typeof(JsTreeMethod)) {
					res.AppendToStringBuilder (string.Format ("[{0}] : ({1})", arg.Key, arg.Value.GetType ().Name), tab);
					res.AppendToStringBuilder (StringizeJsTreeMethod (arg.Value as JsTreeMethod, tab + 4), 0);
				} else if (arg.Value.GetType () == typeof(object[])) {
					object[] array = arg.Value as object[];
					for (var i = 0; i < array.Length; i++) {
						var val = array [i];
						if (val.GetType () == typeof(JsTreeMethod)) {
							res.AppendToStringBuilder (string.Format ("[{0}] : ({1})", i, val.GetType ().Name), tab);
							res.AppendToStringBuilder (StringizeJsTreeMethod (val as JsTreeMethod, tab + 4), 0);
						} else {
							res.AppendToStringBuilder (string.Format ("[{0}] = \"{1}\"", i, val.ToString ()), tab);
						}
					}
				} else {
					res.AppendToStringBuilder (string.Format ("[{0}] : {1}", arg.Key, arg.Value.ToString ()), tab);
				}
			}
			return res.ToString ();
		}

		public static string StringizeDictionaryEntries_<TKey, TValue> (Dictionary<TKey, TValue> dict, int tab)
		{
			var res = new StringBuilder ();

			// Checks the static value type for AmfObjectAttribute. Such values are expanded
			// through ToString<TValue>, and every other value is printed inline together with its
			// runtime type name.
			var objectType = TypeDescriptor.GetAttributes (typeof(TValue)) [typeof(AmfObjectAttribute)];
			if (objectType != null) {
				foreach (var kvp in dict) {
					res.AppendToStringBuilder (string.Format ("\"{0}\": ({1})", kvp.Key, kvp.Value.GetType ().Name), tab);
					res.AppendToStringBuilder (ToString (kvp.Value, tab + 4), 0);
				}
			} else {
				foreach (var kvp in dict) {
					res.AppendToStringBuilder (string.Format ("\"{0}\" = {1} ({2})", kvp.Key, kvp.Value, kvp.Value.GetType ().Name), tab);
				}
			}

			return res.ToString ();
		}

		private static void SerializeList_ (AmfArray array, AmfFieldDesc fieldDesc, object obj)
		{
			try {
				var fieldType = fieldDesc.FieldType;
				var amfKey = fieldDesc.AmfKey;

				var stringType = Optional.GetUnderlyingType (fieldDesc.FieldType);
				var list = fieldDesc.GetValue (obj);
				// A null member writes nothing at all, so on deserialization the key is missing.
				if (list == null) {
					return;
				}
				// The key gets its nested array before the Optional check. A non-null Optional
				// wrapper that is unset therefore still writes an empty AmfArray under the key.
				array.AssociativeElements.Add (amfKey, new AmfArray());
				var assocElements = (AmfArray)array.AssociativeElements [amfKey];
				// For a field such as Optional<List<int>> the underlying List<int> provides the
				// element type int, which closes the public SerializeListEntries_ looked up here.
				var staticMethod = typeof(FancyAmf).GetMethod ("SerializeListEntries_").MakeGenericMethod ((stringType ?? fieldType).GetGenericArguments ());

				if (stringType != null) {
					// Optional<List<TVal>> property
					var opt = fieldDesc.GetValue (obj);
					var isSetProp = fieldDesc.FieldType.GetProperty ("IsSet");
					var isSet = (bool)isSetProp.GetValue (opt, null);
					var valueProp = fieldDesc.FieldType.GetProperty ("Value");

					if (isSet) {
						staticMethod.Invoke (null, new object[] { valueProp.GetValue (opt, null), assocElements });
					}
				} else {
					// List<TVal> property
					staticMethod.Invoke (null, new object[] { list, assocElements });
				}
			} catch (Exception e) {
				// The format arguments are out of positional order: {3} is the object, {4} is the
				// target array and {2} is the exception text.
				Log.Error ("Unable to serialize list entries {0}.{1}\nObject - {3}, AmfArray - {4}:\n{2}",
						   fieldDesc.FieldType.DeclaringType.Name, fieldDesc.FieldInfo.Name, Exceptions.FullMessage (e), obj, array);
			}
		}


		/// <summary>
		/// Elements whose type has AmfObjectAttribute are serialized recursively into nested
		/// arrays, and all other elements are appended as they are to the dense part. A null list
		/// or a null array does nothing.
		/// </summary>
		public static void SerializeListEntries_<TVal> (ICollection<TVal> list, AmfArray array)
		{
			if (list == null || array == null) {
				return;
			}

			var valueType = typeof(TVal);
			var objectType = TypeDescriptor.GetAttributes (valueType) [typeof(AmfObjectAttribute)];

			if (objectType != null) {
				foreach (var elem in list) {
					array.DenseElements.Add (Serialize_ (elem, valueType));
				}
			} else {
				foreach (var elem in list) {
					array.DenseElements.Add (elem);
				}
			}
		}

		private static void SerializeDictionary_ (AmfArray array, AmfFieldDesc fieldDesc, object obj)
		{
			Type fieldType = fieldDesc.FieldInfo.FieldType;
			string amfKey = fieldDesc.AmfKey;
			// For a root dictionary the entries are merged straight into the parent array instead
			// of a nested array under AmfKey, so its keys share a namespace with the object's
			// other members.
			bool noKey = fieldDesc.IsRootDictionary;

			var stringType = Optional.GetUnderlyingType (fieldDesc.FieldInfo.FieldType);
			var dict = fieldDesc.FieldInfo.GetValue (obj) as IDictionary;

			// Returns only when a plain dictionary field is null. An Optional field goes on, and
			// it gets its nested array even when unset.
			if (dict == null && stringType == null) {
				return;
			}

			AmfArray assocArray;

			if (noKey) {
				assocArray = array;
			} else {
				array.AssociativeElements.Add (amfKey, new AmfArray());
				assocArray = (AmfArray)array.AssociativeElements [amfKey];
			}

			// Index 1 is the dictionary's value type, for example Person for a Dictionary<int,
			// Person>. It decides whether the entries are serialized recursively.
			Type typeArg2 = (stringType ?? fieldDesc.FieldType).GetGenericArguments () [1];

			if (stringType != null) {
				var opt = fieldDesc.FieldInfo.GetValue (obj);
				var isSetProp = fieldDesc.FieldInfo.FieldType.GetProperty ("IsSet");
				var isSet = (bool)isSetProp.GetValue (opt, null);
				var valueProp = fieldDesc.FieldInfo.FieldType.GetProperty ("Value");
				if (isSet) {
					SerializeDictionaryEntriesBoxing_ (valueProp.GetValue (opt, null) as IDictionary, assocArray, typeArg2);
				}
			} else {
				SerializeDictionaryEntriesBoxing_ (dict, assocArray, typeArg2);
			}
		}

		/// <summary>
		/// Each key is turned into its ToString text, so an int key 7 becomes "7". Values of an
		/// AmfObject type become nested arrays, and other values are stored unchanged. A null
		/// dictionary or a null array does nothing.
		/// </summary>
		public static void SerializeDictionaryEntriesBoxing_ (IDictionary dict, AmfArray array, Type valueType)
		{
			if (dict == null || array == null) {
				return;
			}

			var objectType = TypeDescriptor.GetAttributes (valueType) [typeof(AmfObjectAttribute)];

			if (objectType != null) {
				foreach (var key in dict.Keys) {
					array.AssociativeElements.Add (key.ToString (), Serialize_(dict[key], valueType));
				}
			} else {
				foreach (var key in dict.Keys) {
					array.AssociativeElements.Add (key.ToString (), dict[key]);
				}
			}
		}


		/// <summary>
		/// Generic form of the boxing helper with the same key and value rules. It has no null
		/// guard, so a null dictionary throws when it is enumerated.
		/// </summary>
		public static void SerializeDictionaryEntries_<TKey, TValue> (Dictionary<TKey, TValue> dict, AmfArray array)
		{
			var valueType = typeof(TValue);
			var objectType = TypeDescriptor.GetAttributes (valueType) [typeof(AmfObjectAttribute)];

			if (objectType != null) {
				foreach (var kvp in dict) {
					array.AssociativeElements.Add (kvp.Key.ToString (), Serialize_ (kvp.Value, valueType));
				}
			} else {
				foreach (var kvp in dict) {
					array.AssociativeElements.Add (kvp.Key.ToString (), kvp.Value);
				}
			}
		}

		private static void SerializeProperty_ (AmfArray array, AmfFieldDesc fieldDesc, object obj)
		{
			var stringType = Optional.GetUnderlyingType (fieldDesc.FieldType);

			// An unset Optional leaves its key out entirely. A plain member is always written,
			// even when its value is null.
			if (stringType != null) {
				var property = fieldDesc.GetValue (obj);
				var isSetProp = fieldDesc.FieldType.GetProperty ("IsSet");
				var isSet = (bool)isSetProp.GetValue (property, null);
				var valueProp = fieldDesc.FieldType.GetProperty ("Value");
				if (isSet) {
					array.AssociativeElements.Add (fieldDesc.AmfKey, valueProp.GetValue (property, null));
				}
			} else {
				array.AssociativeElements.Add (fieldDesc.AmfKey, fieldDesc.GetValue (obj));
			}
		}


		public static T Deserialize<T> (this byte[] bytes)
		{
			// Null or empty input yields a fresh instance from T's parameterless constructor
			// instead of an exception.
			if (bytes == null || bytes.Length == 0) {
				return Activator.CreateInstance<T> ();
			}

			object res = AmfReader.Read (bytes);
			// The decoded root must be an AmfArray, or this cast throws InvalidCastException.
			var amf = (AmfArray)res;
			return Deserialize<T> (amf);
		}

		public static T Deserialize<T> (this AmfArray array)
		{
			T res = (T)Deserialize_ (array, typeof(T));
			return res;
		}

		/// <summary>
		/// Key and value types come from the dictionary's runtime generic arguments. The AMF keys
		/// are converted with the key type's TypeConverter, so "7" becomes 7 for an int key, and
		/// each value is deserialized recursively as the value type.
		/// </summary>
		public static IDictionary DeserializeDictionaryBoxed (IDictionary dict, AmfArray array)
		{
			var args = dict.GetType ().GetGenericArguments ();
			Type keyType = args [0];
			Type valueType = args [1];
			var keyTypeConveter = TypeDescriptor.GetConverter (keyType);
			foreach (var val in array) {
				dict.Add (keyTypeConveter.ConvertFrom (val.Key), Deserialize_ (val.Value as AmfArray, valueType));
			}
			return dict;
		}

		/// <summary>
		/// Unlike the boxed version, the values are cast directly without recursion, so a value
		/// that is not already a TValue throws InvalidCastException.
		/// </summary>
		public static Dictionary<TKey, TValue> DeserializeDictionary<TKey, TValue> (Dictionary<TKey, TValue> dict, AmfArray array)
		{
			var args = dict.GetType ().GetGenericArguments ();
			Type keyType = args [0];
			var keyTypeConveter = TypeDescriptor.GetConverter (keyType);
			foreach (var val in array) {
				dict.Add ((TKey)keyTypeConveter.ConvertFrom (val.Key), (TValue)val.Value);
			}
			return dict;
		}

		private static void DeserializeList_ (object obj, AmfFieldDesc fieldDesc, AmfArray array)
		{
			Type fieldType = fieldDesc.FieldType;
			var stringType = Optional.GetUnderlyingType (fieldType);
			if (stringType != null) {
				fieldType = stringType;
			}
			// Works on the underlying list type of an Optional, creating it through its
			// parameterless constructor and filling it through its reflected Add method.
			Type genericArgType = fieldType.GetGenericArguments () [0];
			object res = Activator.CreateInstance (fieldType);
			MethodInfo	addMethod = fieldType.GetMethod ("Add");

			string name = fieldDesc.AmfKey;
			if (array.AssociativeElements.ContainsKey (name)) {
				var innerArray = array.AssociativeElements [name] as AmfArray;
				if (innerArray == null) {
					// When the key is present but holds something other than an AmfArray,
					// ArgumentException is thrown, and Deserialize_ logs it for this member.
					throw new ArgumentException (String.Format ("There is no AmfArray named {0}", name));
				}
				foreach (var val in innerArray.DenseElements) {
					AmfArray valArray = val as AmfArray;
					object convVal;

					// Nested arrays are deserialized as the element type, and scalars are added
					// unchanged; a scalar of the wrong type surfaces as the ArgumentException
					// rethrown below with the field name.
					if (valArray != null) {
						convVal = Deserialize_ (valArray, genericArgType);
					} else {
						convVal = val;
					}

					try {
						addMethod.Invoke (res, new object[] { convVal });
					} catch (ArgumentException ex) {
						throw new ArgumentException (String.Format ("Cannot add element to list {0}, Value type from {1} to {2}", fieldDesc.Name, convVal.GetType ().Name, genericArgType.Name), ex);
					}
				}
			} else if (stringType == null) {
				res = Activator.CreateInstance (fieldType);
			}
			if (stringType == null) {
				fieldDesc.SetValue (obj, res);
			} else {
				var list = res as ICollection;
				object optRes;
				// An Optional is set only when the list has items, so an empty or missing list
				// comes back as an unset Optional built by the wrapper's parameterless
				// constructor.
				if (list.Count > 0) {
					optRes = Activator.CreateInstance (fieldDesc.FieldType, new object[] { res });
				} else {
					optRes = Activator.CreateInstance (fieldDesc.FieldType);
				}
				fieldDesc.SetValue (obj, optRes);
			}
		}

		public static object Deserialize (this byte[] data, Type type)
		{
			var amf = (AmfArray)AmfReader.Read (data);
			return Deserialize (amf, type);
		}

		public static object Deserialize (this AmfArray array, Type objectType)
		{
			return Deserialize_ (array, objectType);
		}

		private static object Deserialize_ (AmfArray array, Type objectType)
		{
			Type type = objectType;
			// Asking for AmfArray returns the input unchanged, which lets AmfArray-typed members
			// pass through raw.
			if (type == typeof(AmfArray)) {
				return array;
			}

			object res = Activator.CreateInstance (type);
			var members = reflects_.GetMemberDescriptors (type);
			foreach (var fieldDesc in members.Values) {
				if (fieldDesc.NotMapped) {
					continue;
				}

				try {
					// AmfObject members are not tested here; they go to DeserializeProperty_,
					// which builds them. Members with a ForeignKey are skipped and keep the values
					// given by the constructor.
					if (fieldDesc.AmfDictionary) {
						DeserializeDictionary_ (res, fieldDesc, array);
					} else if (fieldDesc.AmfList) {
						DeserializeList_ (res, fieldDesc, array);
					} else if (fieldDesc.ForeignKey == null) {
						DeserializeProperty_ (res, fieldDesc, array);
					}
				} catch (Exception e) {
					// If the target has an "id" property, its value is put in the error message to
					// identify which record failed. Either way the loop continues with the next
					// member.
					var property = res.GetType ().GetProperty ("id");
					if (property != null) {
						UnityEngine.Debug.LogError (string.Format ("Unable to deserialize property [{3}] {2}.{0}: \n({1}",
							fieldDesc.Name, Exceptions.FullMessage (e), type.Name, property.GetValue (res, null)
						));
					} else {
						UnityEngine.Debug.LogError (string.Format ("Unable to deserialize property {2}.{0}: \n{1}",
							fieldDesc.Name, Exceptions.FullMessage (e), type.Name
						));
					}
				}
			}
			return res;
		}

		/// <summary>
		/// AMF arrays found inside an argument list are parsed as nested method calls, and every
		/// other value is returned unchanged.
		/// </summary>
		private static object ParseJsTreeFunctionAttribute (object obj)
		{
			if (obj.GetType () == typeof(AmfArray)) {
				return DeserializeJsTreeMethod (obj as AmfArray);
			} else {
				return obj;
			}
		}

		public static JsTreeMethod DeserializeJsTreeMethod (AmfArray array)
		{
			var method = new JsTreeMethod ();
			var props = TypeDescriptor.GetProperties (typeof(JsTreeMethod));
			var funcProp = props ["func"];

			// The "func" key is required; Expect fails with the formatted message when it is
			// missing.
			var funcAttribute = array.AssociativeElements.Find (funcProp.Name).Expect ("Unable to find {0}", funcProp.Name);

			funcProp.SetValue (method, funcAttribute);

			var argsProp = props ["Arguments"];
			var argsDictAttribute = argsProp.Attributes [typeof(AmfDictionaryAttribute)] as AmfDictionaryAttribute;
			AmfArray amfDict = null;
			// The key that holds the arguments comes from the AmfDictionaryAttribute on the
			// Arguments property, not from the property name.
			if (array.AssociativeElements.ContainsKey (argsDictAttribute.Key)) {
				amfDict = array.AssociativeElements [argsDictAttribute.Key] as AmfArray;
			}

			var addMethod = argsProp.PropertyType.GetMethod ("Add");
			object args = Activator.CreateInstance (argsProp.PropertyType);
			argsProp.SetValue (method, args);
			// Without an arguments array the method is returned with an empty arguments
			// collection.
			if (amfDict == null) {
				return method;
			}

			// Each dense element is added under its position as the key. For example, dense [5,
			// {func:"f"}, [1, 2]] gives 0 → 5, 1 → a JsTreeMethod named f and 2 → object[] {1, 2}.
			for (var i = 0; i < amfDict.DenseElements.Count; ++i) {
				var arg = amfDict.DenseElements [i];
				if (arg == null) {
					// A null element is logged but still added, under its index, by the last
					// branch.
					UnityEngine.Debug.LogWarning (string.Format ("Unable to parse attribute [{0}] for [{1}]", i, method.func));
				}
				if (arg != null && arg.GetType () == typeof(AmfArray)) {
					var innerArray = arg as AmfArray;
					// A nested array with dense items becomes an object[] of parsed items, and one
					// without dense items is treated as a nested method call.
					if (innerArray.DenseElements.Count > 0) {
						var manyArgs = new object[innerArray.DenseElements.Count];
						for (var j = 0; j < innerArray.DenseElements.Count; ++j) {
							manyArgs [j] = ParseJsTreeFunctionAttribute (innerArray.DenseElements [j]);
						}
						addMethod.Invoke (args, new object[]{ i, manyArgs });
					} else {
						addMethod.Invoke (args, new object[]{ i, DeserializeJsTreeMethod (innerArray) });
					}
				} else {
					addMethod.Invoke (args, new object[]{ i, arg });
				}
			}
			return method;
		}

		private static void DeserializeProperty_ (object obj, AmfFieldDesc fieldDesc, AmfArray array)
		{
			if (fieldDesc.NotMapped) {
				return;
			}

			var stringType = Optional.GetUnderlyingType (fieldDesc.FieldType);
			var realFieldType = stringType ?? fieldDesc.FieldType;
			object val = null;

			// When the key is missing and a DefaultValue exists, that value is used; a
			// JsTreeMethod is built by passing the default to its constructor.
			if (array.AssociativeElements.ContainsKey (fieldDesc.AmfKey)) {
				val = array.AssociativeElements [fieldDesc.AmfKey];
			} else {
				if (fieldDesc.DefaultValue != null) {
					object defVal = null;
					if (realFieldType == typeof(JsTreeMethod)) {
						defVal = Activator.CreateInstance (realFieldType, fieldDesc.DefaultValue);
					} else {
						defVal = fieldDesc.DefaultValue;
					}
					fieldDesc.SetValue (obj, defVal);
					return;
				} else if (stringType == null) {
					object objVal;
					if (realFieldType == typeof(string)) {
						objVal = string.Empty;
					} else {
						objVal = Activator.CreateInstance (realFieldType);
					}
					fieldDesc.SetValue (obj, objVal);
					return;
				}
			}

			if (val != null) {
				if (realFieldType == typeof(JsTreeMethod)) {
					var array_ = val as AmfArray;
					var method = DeserializeJsTreeMethod (array_);
					if (stringType != null) {
						var amfRes = Activator.CreateInstance (fieldDesc.FieldType, method);
						fieldDesc.SetValue (obj, amfRes);
					} else {
						fieldDesc.SetValue (obj, method);
					}
				} else if (!fieldDesc.AmfObject) {
					var conVal = val;
					try {
						// An Optional is built from the raw value through its constructor, while a
						// plain value is converted by Convert.ChangeType. For example, a double
						// 3.0 from AMF becomes 3 for an int field.
						if (stringType != null) {
							var res = Activator.CreateInstance (fieldDesc.FieldType, conVal);
							fieldDesc.SetValue (obj, Convert.ChangeType (res, fieldDesc.FieldType));
						} else {
							fieldDesc.SetValue (obj, Convert.ChangeType (conVal, fieldDesc.FieldType));
						}
					} catch (Exception ex) {
						// A failed conversion is only logged, and the member keeps its constructed
						// value.
						UnityEngine.Debug.LogError (string.Format ("Unable to convert {0} - {1} property, from {2} to {3}, error {4}", 
							fieldDesc.FieldType.Name, fieldDesc.Name, conVal.GetType (), fieldDesc.FieldType.Name, ex.ToString ())
						);
					}
				} else {
					var structDesc = reflects_.GetMemberDescriptors (realFieldType);
					object res = Activator.CreateInstance (realFieldType);
					// If the value under the key is not an AmfArray, the nested object's members
					// are read from the parent array at the same level.
					var structArray = val as AmfArray ?? array;

					// Nested members go only through dictionary or property handling here, and
					// DeserializeProperty_ itself skips NotMapped members.
					foreach (var fieldDesc_ in structDesc.Values) {
						if (fieldDesc_.AmfDictionary) {
							DeserializeDictionary_ (res, fieldDesc_, structArray);
						} else {
							DeserializeProperty_ (res, fieldDesc_, structArray);
						}								
					}
					fieldDesc.SetValue (obj, res);
				}
			} else if (stringType == null) {
				// Reached when the key exists with a null value on a non-Optional member; the
				// member keeps its constructed value.
				Log.Warning (string.Format ("{1}: {0} property is not Optional<T> and AmfArray doesn't have it", fieldDesc.Name, fieldDesc.FieldType.Name));
			}
		}
	}
}
