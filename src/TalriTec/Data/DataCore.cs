/*
 * Converts objects to and from AMF arrays by reflection, keyed by the member names that DataInfo
 * and VariableInfo collect for each type. ToAmfArray walks the collected members, turning float
 * and uint values into doubles and arrays of data structs into nested AMF arrays; Serealize then
 * asks that AMF array for bytes. Deserealize and DeserializeToObject go the other way through
 * ActualDeserialize, which recurses into nested values through closed generic Deserealize methods
 * and converts plain values with ConvertTo. Per-type member lists and closed generic methods are
 * kept in static dictionaries filled on first use.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Interlace.Amf;

using TalriTec.Collections;
using TalriTec.Data;

namespace TalriTec.Data {

    public sealed class DataCore {

        /// <summary>
        /// Member lists per type, built once by GetDataInfo and reused by every later conversion of
        /// that type.
        /// </summary>
        private static Dictionary<Type,DataInfo> allData = new Dictionary<Type, DataInfo>();
        /// <summary>
        /// Deserealize closed over each element or member type, so MakeGenericMethod runs once per
        /// type.
        /// </summary>
        private static Dictionary<Type,MethodInfo> allDeserealizeMethods = new Dictionary<Type, MethodInfo>();
        /// <summary>
        /// ToAmfArray closed over each type, filled the same way as the deserialize cache.
        /// </summary>
        private static Dictionary<Type,MethodInfo> allToAmfArrayMethods = new Dictionary<Type, MethodInfo>();

        /// <summary>
        /// Builds and caches the DataInfo on first request, so later lookups skip member
        /// reflection.
        /// </summary>
        private static DataInfo GetDataInfo(Type type) {
            if(allData.ContainsKey(type)) {
                return allData[type];
            } else {
                DataInfo a = new DataInfo(type);
                allData.Add(type,a);
                return a;
            }
        }

        public static Type dataCoreType = typeof(DataCore);
        private static Type amfArrayType = typeof(AmfArray);
        private static Type indexerType = typeof(Indexer);

        private static Type typeofFloat = typeof(float);
        private static Type typeofInt = typeof(int);
        private static Type typeofDouble = typeof(double);
        private static Type typeofUint = typeof(uint);
        private static Type typeofString = typeof(string);
        
        /// <summary>
        /// True for classes and non-primitive value types such as user structs, false for
        /// primitives like int and for string, so strings are written as plain values, not as
        /// nested AMF arrays.
        /// </summary>
        private static bool IsDataStruct(Type type) {
            bool a = type.IsValueType && !type.IsPrimitive;
            bool b = type.IsClass;
            bool stringCond = type == typeofString;
            return (a || b) && !stringCond; 
        }

        /// <summary>
        /// Looks up the generic Deserealize by name, closes it over the runtime type and caches it,
        /// letting non-generic code recurse into nested values of a type only known at run time.
        /// </summary>
        public static object CallDeserealizeMethod(Type type, object obj) {
            MethodInfo method = null;
            if(allDeserealizeMethods.ContainsKey(type)) {
                method = allDeserealizeMethods[type];
            } else {
                MethodInfo generic = dataCoreType.GetMethod("Deserealize");
                method = generic.MakeGenericMethod(type);
                allDeserealizeMethods.Add(type,method);
            }
            return method.Invoke(null,new object[]{obj});
        }

        /// <summary>
        /// Uses the runtime type of obj, so obj must not be null here.
        /// </summary>
        public static AmfArray CallToAmfArrayMethod(object obj) {
            return CallToAmfArrayMethod(obj.GetType(),obj);
        }

        /// <summary>
        /// Mirrors CallDeserealizeMethod for ToAmfArray, turning array elements of a runtime-only
        /// type into nested AMF arrays.
        /// </summary>
        public static AmfArray CallToAmfArrayMethod(Type type, object obj) {
            MethodInfo method = null;
            if(allToAmfArrayMethods.ContainsKey(type)) {
                method = allToAmfArrayMethods[type];
            } else {
                MethodInfo generic = dataCoreType.GetMethod("ToAmfArray");
                method = generic.MakeGenericMethod(type);
                allToAmfArrayMethods.Add(type,method);
            }
            return (AmfArray)method.Invoke(null,new object[]{obj});
        }

        public static byte[] Serealize<T>(T data) {
            AmfArray amf = ToAmfArray<T>(data);
            return amf.Serealize();
        }

        /// <summary>
        /// Each collected member becomes one associative entry under its resolved name, such as a
        /// FieldName override.
        /// </summary>
        public static AmfArray ToAmfArray<T>(T data) {
            DataInfo info = GetDataInfo(typeof(T));
            AmfArray ret = new AmfArray();
            for(int i = 0, len = info.variables.Length; i < len; i++) {
                VariableInfo variable = info.variables[i];
                object value = variable.GetValue(data);
                // Arrays go into the dense part of a nested AMF array in index order, which
                // ActualDeserialize reads back by index.
                if(variable.IsArray) {
                    AmfArray array = new AmfArray();
                    Array a = (value as Array);
                    // Data-struct elements recurse into their own AMF arrays; other elements only
                    // pass through ToNumber.
                    if(IsDataStruct(variable.elementType)) {
                        for(int j = 0; j < a.Length; j++) {
                            object obja = (CallToAmfArrayMethod(variable.elementType,a.GetValue(j)) as AmfArray);
                            array.DenseElements.Add(obja);
                        }
                    } else {
                        for(int j = 0; j < a.Length; j++) {
                            object objb = ToNumber(a.GetValue(j), variable.elementType);
                            array.DenseElements.Add(objb);
                        }
                    }
                    ret.AssociativeElements.Add(variable.name, array);
                } else {
                    // Non-array members are stored as they are after ToNumber, so a nested object
                    // member is added as the object itself, not as an AMF array.
                    value = ToNumber(value,variable.type);
                    ret.AssociativeElements.Add(variable.name, value);
                }
            }
            return ret;
        }

        /// <summary>
        /// Widens float and uint to double, so 1.5f becomes 1.5 and 7u becomes 7.0; any other
        /// value, including int, is returned unchanged.
        /// </summary>
        private static object ToNumber(object obj, Type from) {
            if(from == typeofFloat || from == typeofUint) {
                return Convert.ToDouble(obj);
            }
            return obj;
        }

        /// <summary>
        /// Returns the FieldName attribute's name when present, else the member's own name, the
        /// same rule VariableInfo uses to build its name.
        /// </summary>
        public string GetFieldName(MemberInfo memeber) {
            object[] attribs = memeber.GetCustomAttributes(true);
            for(int i = 0; i < attribs.Length; i++) {
                if(attribs[i] is FieldName) {
                    return (attribs[i] as FieldName).name;
                }
            }
            return memeber.Name;
        }

        /// <summary>
        /// Fills an existing instance in place, using its runtime type rather than a generic
        /// argument to pick the members.
        /// </summary>
        public static void DeserializeToObject(AmfArray amf, object content) {
            DataInfo info = GetDataInfo(content.GetType());
            ActualDeserialize(amf, content, info);
        }

        public static T Deserealize<T>(AmfArray amf) where T : new() {
            T v; 
            // Only value types have a non-null default, so structs start from default while
            // classes need the new() constraint to get an instance.
            if(default(T) != null) {
                v = default(T);
            } else {
                v = new T();
            }
            DataInfo info = GetDataInfo(typeof(T));
            // Boxing once lets reflection write struct members into this single boxed copy, which
            // is then unboxed and returned; setting members on v directly would change only
            // temporary copies.
            object boxed = v;
            ActualDeserialize(amf, boxed, info);
            return (T)boxed;
        }

        /// <summary>
        /// Members whose key is absent or whose value is null keep their current values. An AMF
        /// array value goes to an Indexer through parseAMF, to an AmfArray member as is, to an
        /// array member element by element, or otherwise to a recursive Deserealize of the member
        /// type.
        /// </summary>
        private static void ActualDeserialize(AmfArray amf, object content, DataInfo dataInfo) {

            for(int i = 0, len = dataInfo.variables.Length; i < len; i++) {
                VariableInfo variable = dataInfo.variables[i];
                if(amf.AssociativeElements.ContainsKey(variable.name)) {
                    object value = amf[variable.name];
                    if(value != null)
                    {
                        Type sourceType = value.GetType();

                        if(sourceType == amfArrayType) {

                            Type variableType = variable.type;
                            AmfArray valueAmf = (value as AmfArray);

                            if (indexerType.IsAssignableFrom(variableType)) {

                                // The Indexer type needs a public parameterless constructor for
                                // this call.
                                object nvalue = variableType.GetConstructor(new Type[]{}).Invoke(new object[]{});
                                Indexer indexer = (nvalue  as Indexer);
                                indexer.parseAMF(valueAmf);
                                variable.SetValue(content, nvalue);

                            }else if(variableType == amfArrayType) {
                                variable.SetValue(content,valueAmf);
                            } else if (variableType.IsArray) {

                                AmfArray amfArray = valueAmf;
                                int length = amfArray.DenseElements.Count;
                                // The new array takes the dense element count, so three dense
                                // elements make a three-slot array.
                                Array vArray = (Array)Activator.CreateInstance(variableType, new object[]{length});


                                for(int j = 0; j < length; j++) {
                                    object obj = amfArray.DenseElements[j];
                                    // Elements recurse only when they are AMF arrays and the
                                    // element type is a data struct other than AmfArray; the rest
                                    // go through ConvertTo from their own runtime type.
                                    object val = (obj is AmfArray && variable.elementType != amfArrayType && IsDataStruct(variable.elementType)) ? CallDeserealizeMethod(variable.elementType, obj) : ConvertTo(obj, obj.GetType(), variable.elementType, variable);
                                    vArray.SetValue(val,j);
                                }

                                variable.SetValue(content, vArray);

                            } else {

                                object actVal = CallDeserealizeMethod(variableType, value);
                                variable.SetValue(content, actVal);
                            }

                        } else {
                            // Plain values go through ConvertTo, for example a double 3.0 into an
                            // int member becomes 3.
                            object val = ConvertTo(value, sourceType, variable.type, variable);
                            variable.SetValue(content,val);
                        }               
                    }
                }
            }
        }

        /// <summary>
        /// Differing types are tried as uint, float, double, int, then enum, in that order; a value
        /// already of the target type is returned unchanged.
        /// </summary>
        private static object ConvertTo(object obj, Type from, Type to, VariableInfo variable) {
            try {
                if(from != to) {
                    
                    if(to == typeofUint) {
                        return Convert.ToUInt32(obj);
                    }
                    if(to == typeofFloat) {
                        return Convert.ToSingle(obj);
                    }
                    if(to == typeofDouble) {
                        return Convert.ToDouble(obj);
                    }
                    
                    if(to == typeofInt) {
                        return Convert.ToInt32(obj);
                    }
                    
                    if(to.IsEnum) {
                        return Enum.ToObject(to, obj);
                    }
                    
                    // Any other type pair throws here, so it shares the catch below that logs the
                    // source value, target type and member.
                    throw new Exception();
                }
                return obj;
            } catch (Exception e) {
                Logger.DumpError(new SystemException(string.Concat("Cannot convert ",from.Name," (",obj,") to ",to.Name," at [",variable.parentType,"].",variable.name,"\n",e.Message)));
            }
            // Reached only after a logged failure; the caller still passes this null on to
            // SetValue.
            return null;
        }
    }

    /// <summary>
    /// Reflection data for one type, built by DataCore on first use and held in its cache.
    /// </summary>
    public class DataInfo {

        public Type type;
        public VariableInfo[] variables;
        public FieldInfo[] fields;
        public PropertyInfo[] properties;

        public static MethodInfo deserealizeMethod;

        public DataInfo(Type type) {

            List<VariableInfo> vars = new List<VariableInfo>();
            List<PropertyInfo> propsInfos = new List<PropertyInfo>();
            List<FieldInfo> fieldInfos = new List<FieldInfo>();

            // GetMembers without flags returns public members including inherited ones; TryParse
            // keeps only instance fields and properties.
            MemberInfo[] members = type.GetMembers();

            for(int i = 0, len = members.Length; i < len; i++) {
                VariableInfo var;
                if(VariableInfo.TryParse(members[i],out var)) {
                    vars.Add(var);

                    if(var.isField) {
                        fieldInfos.Add(var.field);
                    } else {
                        propsInfos.Add(var.prop);
                    }
                    // The owning type is recorded so conversion errors can name where the member
                    // lives.
                    var.parentType = type;
                }
            }
            
            // Resolved once and shared by all DataInfo instances through the static field.
            if(deserealizeMethod == null) {
                deserealizeMethod = DataCore.dataCoreType.GetMethod("Deserealize");
            }

            this.type = type;
            this.variables = vars.ToArray();
            this.fields = fieldInfos.ToArray();
            this.properties = propsInfos.ToArray();
        }
    }
}
