/*
 * Rebuilds a dictionary member from AMF data. Keys go through the key type's TypeDescriptor
 * converter, and values are either deserialized as AMF objects or converted to the value type. The
 * filled dictionary is set on the field, wrapped when Optional.GetUnderlyingType gives the
 * dictionary type.
 */
namespace TalriTec.FancyAmf
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using Interlace.Amf;

	public static partial class FancyAmf
	{
		// Reads a dictionary member back: the counterpart of SerializeDictionary_.
		private static void DeserializeDictionary_ (object obj, AmfFieldDesc fieldDesc, AmfArray array)
		{
			var stringType = Optional.GetUnderlyingType (fieldDesc.FieldType);
			var dictType = stringType ?? fieldDesc.FieldType;
			AmfArray dictArray = fieldDesc.IsRootDictionary ? array : array [fieldDesc.AmfKey] as AmfArray;

			// With no data, a plain field gets an empty dictionary and a wrapped field is left as
			// it is.
			if (dictArray == null) {
				if (stringType == null) {
					fieldDesc.SetValue (obj, Activator.CreateInstance (dictType));
				}
				return;
			}

			var args = dictType.GetGenericArguments ();
			var keyConverter = TypeDescriptor.GetConverter (args [0]);
			var isObject = TypeDescriptor.GetAttributes (args [1]) [typeof(AmfObjectAttribute)] != null;
			var dict = (IDictionary)Activator.CreateInstance (dictType);

			foreach (var pair in dictArray) {
				var value = pair.Value;
				if (isObject) {
					value = Deserialize_ (value as AmfArray, args [1]);
				} else if (value != null && !args [1].IsInstanceOfType (value)) {
					var targetType = Nullable.GetUnderlyingType (args [1]) ?? args [1];
					// Enums go through their underlying type: for an int-based enum a double 2.0
					// becomes 2, then the enum value 2.
					value = targetType.IsEnum
						? Enum.ToObject (targetType, Convert.ChangeType (value, Enum.GetUnderlyingType (targetType)))
						: Convert.ChangeType (value, targetType);
				}
				dict [keyConverter.ConvertFrom (pair.Key)] = value;
			}

			fieldDesc.SetValue (obj, stringType == null ? dict : Activator.CreateInstance (fieldDesc.FieldType, dict));
		}
	}
}
