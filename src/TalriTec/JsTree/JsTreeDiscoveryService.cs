/*
 * Scans one assembly for types marked with JsTreeClassAttribute and builds a table from exported
 * class name to a JsTreeClassInfo holding that type's marked methods. The table is built lazily on
 * the first read of Classes, which calls InitializeContext. InitializeContext collects the marked
 * types and hands them to RegisterMethods_, which runs ProcessType_ on each. ProcessType_ writes
 * into classes_ directly, so it depends on InitializeContext having created the table first. Each
 * method entry carries its MethodInfo, a null Context and per-parameter converters from
 * GetParametersInfo, which the execution registry also uses.
 */
using System.Reflection;
using System.ComponentModel;

using System.Collections.Generic;

namespace TalriTec
{
    namespace JsTree
    {
        using System;

        public class JsTreeDiscoveryService
        {
            Dictionary<String, JsTreeClassInfo> classes_;
            Assembly assembly_;

            public JsTreeDiscoveryService(Assembly assembly)
            {
                this.assembly_ = assembly;
            }

            /// <summary>
            /// Reading Classes before any explicit InitializeContext call triggers the scan;
            /// calling InitializeContext again discards the old table and rescans.
            /// </summary>
            public Dictionary<String, JsTreeClassInfo> Classes
            {
                get
                {
                    if (classes_ == null)
                    {
                        InitializeContext();
                    }

                    return classes_;
                }
                private set
                {
                    this.classes_ = value;
                }
            }

            public void InitializeContext()
            {
                Classes = new Dictionary<String, JsTreeClassInfo>();

                List<Type> classes = GetClasses_();

                // With no marked types the table stays empty but non-null, so later reads of
                // Classes do not rescan.
                if (classes.Count <= 0)
                {
                    return;
                }

                RegisterMethods_(classes);
            }



            private List<Type> GetClasses_()
            {
                List<Type> classes = new List<Type>();

                foreach (Type type in assembly_.GetTypes())
                {
                    // inherit is false, so only types that carry the attribute themselves are
                    // picked up, not subclasses of a marked type.
                    if (type.GetCustomAttributes(typeof(JsTreeClassAttribute), false).Length > 0)
                    {
                        classes.Add(type);
                    }
                }

                return classes;
            }

            private void RegisterMethods_(List<Type> types)
            {
                foreach (Type type in types)
                {
                    ProcessType_(type);
                }
            }

            private void ProcessType_(Type type)
            {
                // DeclaredOnly excludes inherited methods, while the other flags take public and
                // private, instance and static methods alike.
                MethodInfo[] methodInfoList = type.GetMethods(
                   BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static
                );

                string className;

                AttributeCollection attributes = TypeDescriptor.GetAttributes(type);
                JsTreeClassAttribute classAttribute = attributes[typeof(JsTreeClassAttribute)] as JsTreeClassAttribute;

                // An empty or missing exported name falls back to the type's own name.
                if (classAttribute != null && !string.IsNullOrEmpty(classAttribute.Name))
                {
                    className = classAttribute.Name;
                }
                else
                {
                    className = type.Name;
                }

                JsTreeClassInfo classInfo;
                // Two types with the same exported name share one JsTreeClassInfo, so their
                // methods merge into a single entry.
                if (!classes_.ContainsKey(className))
                {
                    classInfo = new JsTreeClassInfo() { Name = className };
                    classes_[className] = classInfo;
                }
                else
                {
                    classInfo = classes_[className];
                }


                foreach (MethodInfo methodInfo in methodInfoList)
                {
                    object[] attrs = methodInfo.GetCustomAttributes(typeof(JsTreeMethodAttribute), false);
                    if (attrs == null || attrs.Length == 0)
                    {
                        continue;
                    }

                    JsTreeMethodAttribute methodAttribute = attrs[0] as JsTreeMethodAttribute;

                    string methodName;

                    if (methodAttribute != null && !string.IsNullOrEmpty(methodAttribute.Name))
                    {
                        methodName = methodAttribute.Name;
                    }
                    else
                    {
                        methodName = methodInfo.Name;
                    }

                    // A later method with the same exported name, such as an overload, replaces
                    // the earlier entry, so only one survives per name.
                    classInfo.Methods[methodName] = new JsTreeMethodInfo()
                    {
                        MethodInfo = methodInfo,
                        Context = null,
                        ParametersInfo = GetParametersInfo(methodInfo)
                    };

                }
            }

            /// <summary>
            /// Builds one entry per declared parameter, in order. Each pairs the parameter's type
            /// with the TypeDescriptor converter that JsTreeMethodInfo.Invoke later uses to coerce
            /// incoming arguments.
            /// </summary>
            public static JsTreeParameterInfo[] GetParametersInfo(MethodInfo method)
            {
                ParameterInfo[] parameters = method.GetParameters();
                JsTreeParameterInfo[] parameterInfo = new JsTreeParameterInfo[parameters.Length];

                for (int i = 0; i < parameterInfo.Length; i++)
                {
                    Type parameterType = parameters[i].ParameterType;
                    parameterInfo[i] = new JsTreeParameterInfo()
                    {
                        Type = parameterType,
                        Converter = TypeDescriptor.GetConverter(parameterType)
                    };
                }

                return parameterInfo;
            }
        }

        /// <summary>
        /// Thrown by exported methods to report an error. JsTreeMethodInfo rethrows it unwrapped,
        /// and JsTreeMethod returns it as a failure without logging.
        /// </summary>
        public class JsTreeErrorMessage : Exception
        {
            public JsTreeErrorMessage(string message) : base(message) { }
            
        }
    }
}
