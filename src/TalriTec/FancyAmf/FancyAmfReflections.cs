/*
 * Builds a descriptor for each field of a type and keeps them per type, so reflection runs once
 * per type. Each AmfFieldDesc reads its field's attributes for the AMF key, default value, foreign
 * key and mapping flags. It then classifies the field type as a dictionary, a list or an AMF
 * object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace TalriTec.FancyAmf {
    public class FancyAmfReflections
    {
		/// <summary>
		/// Filled on the first request for each type; later calls return that same dictionary
		/// instance.
		/// </summary>
		private Dictionary<Type, Dictionary<MemberInfo, AmfFieldDesc>> members_ = new Dictionary<Type, Dictionary<MemberInfo, AmfFieldDesc>>();

		public FancyAmfReflections() {
		}

        public Dictionary<MemberInfo, AmfFieldDesc> GetMemberDescriptors( Type type ) {
			Dictionary<MemberInfo, AmfFieldDesc> ret;
			if(members_.TryGetValue(type, out ret)) {
				return ret;
			}
			ret = new Dictionary<MemberInfo, AmfFieldDesc>();
			//allow inheritance.
			foreach(FieldInfo field in type.GetFields(BindingFlags.Public |
										BindingFlags.NonPublic |
										BindingFlags.Instance)) {
				// Only instance fields, public or not, get descriptors; properties and static
				// fields get none.
				ret[field] = new AmfFieldDesc(field);
			}

			members_[type] = ret;
			return ret;
		}
	}

	public class AmfFieldDesc {

		public AmfFieldDesc(MemberInfo info) {
			FieldInfo = info as FieldInfo;
			// Each attribute sets its own flags; a dictionary attribute's key is kept unless a
			// later value attribute carries a non-empty key.
			foreach(var attr in info.GetCustomAttributes(true)) {
				if(attr is AmfNotMappedAttribute) {
					NotMapped = true;
					continue;
				}

				if(attr is AmfDictionaryAttribute) {
					AmfDictionary = true;
					var amfA = attr as AmfDictionaryAttribute;
					if(amfA != null) {
						IsRootDictionary = amfA.IsRoot;
						AmfKey = amfA.Key;
					}
					continue;
				}

				if(attr is AmfValueAttribute) {
					var amfA = attr as AmfValueAttribute;
					if(amfA != null) {
						if(!string.IsNullOrEmpty(amfA.Key)) {
							AmfKey = amfA.Key;
						}
						// The default is copied even when the attribute gave no key.
						DefaultValue = amfA.DefaultValue;
					}
					continue;
				}

				if(attr is ForeignKeyAttribute)
					ForeignKey =  attr as ForeignKeyAttribute;
			}

			if(FieldInfo != null) {
				Name = FieldInfo.Name;
				// Falls back to the field name, so a field mtime with no key attribute maps to
				// "mtime".
				if(string.IsNullOrEmpty(AmfKey)) {
					AmfKey = Name;
				}
				// Order decides the flag: a Dictionary<string, int> is caught as IDictionary
				// first, while a List<int> matches ICollection<int> and becomes a list.
				if(typeof(IDictionary).IsAssignableFrom(FieldInfo.FieldType))
					AmfDictionary = true;
				else if(FieldInfo.FieldType.IsGenericType && typeof(ICollection<>).MakeGenericType(FieldInfo.FieldType.GetGenericArguments()[0]).IsAssignableFrom(FieldInfo.FieldType))
					AmfList = true;
				else {
					// A field becomes an AMF object only when its type carries the attribute, and
					// FileName is set only when that attribute's FileName is non-empty.
					var amfAttr = Attribute.GetCustomAttribute(FieldInfo.FieldType, typeof(AmfObjectAttribute)) as AmfObjectAttribute;
					if(amfAttr != null) {

						AmfObject = true;
						if(!string.IsNullOrEmpty(amfAttr.FileName)) {
							FileName = amfAttr.FileName;
						}
					}
				}
			}
		}

		public string Name {get; set;}


		/// <summary>
		/// These accessors need a descriptor built from a FieldInfo, since FieldInfo is null for
		/// any other member kind.
		/// </summary>
		public Type FieldType {
			get { return FieldInfo.FieldType; }
		}

		public object GetValue( object obj ) {
			return FieldInfo.GetValue(obj);
		}

		public void SetValue( object obj, object val ) {
			FieldInfo.SetValue(obj, val);
		}

		public string AmfKey { get; private set; }

		public object DefaultValue {
			get;
			private set;
		}

		public string FileName { get; private set; }

		public bool AmfObject { get; private set; }

		public bool NotMapped { get; private set; }

		public bool AmfDictionary { get; private set; }

		public bool AmfList { get; private set; }

		public bool IsRootDictionary { get; private set; }

		public FieldInfo FieldInfo { get; private set; }

		public ForeignKeyAttribute ForeignKey { get; private set; }
	}
}
