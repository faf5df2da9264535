/*
 * Wraps one instance field or property behind a single reflection interface, so callers read and
 * write either kind the same way. TryParse filters out static members, records the member type,
 * element type for arrays and read-only state, then Build resolves the serialized name from a
 * FieldName attribute or the member's own name. GetAll and CopyPublicVariables enumerate members
 * through TryParse, while SetValue converts incoming values to the member type before assigning
 * them.
 */
using System;
using System.Reflection;

namespace TalriTec.Data {

	public class VariableInfo {

		/// <summary>
		/// Set by DataInfo only; instances made through Parse, TryParse or GetAll leave it null.
		/// </summary>
		public Type parentType;

		/// <summary>
		/// Private, so instances come only from TryParse, which fills member, type and isField
		/// before Build runs.
		/// </summary>
		private VariableInfo () {}

		public bool readOnly {
			get;
			private set;
		}
		
		public bool IsArray {
			get;
			private set;
		}
		
		public string name {
			get;
			private set;
		}
		
		public Type type {
			get;
			private set;
		}

		public Type elementType {
			get;
			private set;
		}

		public FieldInfo field {
			get;
			private set;
		}

		public PropertyInfo prop {
			get;
			private set;
		}

		public MemberInfo member {
			get;
			private set;
		}

		public bool isField {
			get;
			private set;
		}

		/// <summary>
		/// A property with no getter counts as not public.
		/// </summary>
		public bool IsPublic {
			get {
				if(isField)
					return this.field.IsPublic;
				MethodInfo getter = prop.GetGetMethod(true);
				return getter != null && getter.IsPublic;
			}
		}

		/// <summary>
		/// Needs type and member set first; for example a field marked with FieldName of u_id gets
		/// name u_id instead of its declared name.
		/// </summary>
		void Build() {
			IsArray = type.IsArray;
			if(IsArray) {
				elementType = type.GetElementType();
			}
			
			bool foundName = false;
			
			object[] attribs = member.GetCustomAttributes(true);
			for(int i = 0; i < attribs.Length; i++) {
				if(attribs[i] is FieldName) {
					name = (attribs[i] as FieldName).name;
					foundName = true;
					break;
				}
			}
			
			if(!foundName) {
				name = member.Name;
			}

		}
		
		public override string ToString() {
			// A property with a private setter named nick of type string prints as [Read only
			// Property nick (String)].
			return string.Format("[{2}{3} {0} ({1})]", name, type.Name, readOnly ? "Read only ":string.Empty, isField ? "Field" : "Property");
		}

		/// <summary>
		/// Takes the first member with that name from the object's runtime type; the result is null
		/// when that member is static or not a field or property.
		/// </summary>
		public static VariableInfo Parse(object source, string variableName) {
			VariableInfo info;
			TryParse(source.GetType().GetMember(variableName)[0], out info);
			return info;
		}
		
		public static bool TryParse(Type type, string memberName, out VariableInfo variableInfo) {
			return TryParse(type.GetMember(memberName)[0], out variableInfo);
		}

		/// <summary>
		/// Fields are never read-only here; a property is read-only when its setter is missing or
		/// not public.
		/// </summary>
		public static bool TryParse(MemberInfo member, out VariableInfo variableInfo) {
		
			if(member is FieldInfo) {
				FieldInfo field = (member as FieldInfo);
				if (!field.IsStatic) {
					variableInfo = new VariableInfo();
					variableInfo.member = member;
					variableInfo.isField = true;
					variableInfo.field = field;
					variableInfo.type = field.FieldType;
					variableInfo.Build();
					variableInfo.readOnly = false;
					return true;
				}
			} else if (member is PropertyInfo) {
				bool isStatic = false;
				PropertyInfo prop = (member as PropertyInfo);
				
				MethodInfo get = prop.GetGetMethod(true);
				MethodInfo set = prop.GetSetMethod(true);

				// Staticness is read from the getter, or from the setter when the property has
				// only a setter.
				isStatic = get == null ? set.IsStatic : get.IsStatic;

				if(!isStatic) {
					variableInfo = new VariableInfo();
					if(set == null) {
						variableInfo.readOnly = true;
					} else {
						variableInfo.readOnly = !set.IsPublic;
					}
					variableInfo.member = member;
					variableInfo.isField = false;
					variableInfo.prop = prop;
					variableInfo.type = prop.PropertyType;
					variableInfo.Build();
					return true;
				}
			}
			variableInfo = null;
			return false;
		}
		
		/// <summary>
		/// Public instance members by default; includePrivate adds non-public ones and DeclaredOnly
		/// drops inherited ones unless includeParentClasses is set.
		/// </summary>
		public static VariableInfo[] GetAll(Type type, bool includePrivate = false, bool includeParentClasses = false) {
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
			
			if(includePrivate)
				flags |= BindingFlags.NonPublic;

			if(!includeParentClasses) {
				flags |= BindingFlags.DeclaredOnly;
			}

			MemberInfo[] members = type.GetMembers(flags);
			System.Collections.Generic.List<VariableInfo> infos = new System.Collections.Generic.List<VariableInfo>();
			
			for(int i = 0, len = members.Length; i < len; i++) {
				VariableInfo info;
				if(TryParse(members[i], out info)) {
					infos.Add(info);
				}
			}
			
			return infos.ToArray();
		}

		public object GetValue(object data) {
			if(isField) {
				return field.GetValue(data);
			} else {
				return prop.GetValue(data,null);
			}	
		}

		/// <summary>
		/// The cast fails with an exception when the stored value is not a T.
		/// </summary>
		public T GetValue<T>(object data) {
			if(isField) {
				return (T)field.GetValue(data);
			} else {
				return (T)prop.GetValue(data,null);
			}
		}

		/// <summary>
		/// Any exception from conversion or assignment is swallowed and reported as false.
		/// </summary>
		public bool TrySetValue(object obj, object value) {
			try {
				SetValue(obj,value);
				return true;
			} catch {
			}
			return false;
		}
		
		public void SetValue(object obj, object value) {
			// Values are converted to the member type first, so a double 2.0 lands in an int
			// member as 2.
			value = Convert.ChangeType(value, type);

			if(isField) {
				field.SetValue(obj,value);
			} else {
				prop.SetValue(obj, value, null);
			}
		}

		/// <summary>
		/// Members come from the source's public members, and each is copied with TrySetValue, so
		/// any member that fails to convert or assign is left unchanged on the target.
		/// </summary>
		public static void CopyPublicVariables(object source, object target) {
			Type type = source.GetType();
			MemberInfo[] members = type.GetMembers();
			for(int i = 0; i < members.Length; i++) {
				VariableInfo info;	
				if(TryParse(members[i], out info)) {
					info.TrySetValue(target,info.GetValue(source));
				}
			}
		}

	}
}
