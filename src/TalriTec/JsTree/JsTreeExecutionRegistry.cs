/*
 * Holds the table of callable methods, keyed as "ClassName.MethodName", plus a set of named double
 * variables, and invokes entries by name. The constructor fills the table from this assembly and
 * the config's assemblies through JsTreeDiscoveryService, then logs the list. RegisterJsTreeObject
 * adds methods bound to a live instance afterwards. Invoke looks up the key and swaps in the
 * caller's variable dictionary for the duration of the call, so exported methods read and write
 * through GetVariable and friends. It then restores the previous dictionary.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;

using System.Diagnostics;

namespace TalriTec
{
    namespace JsTree
    {
        #region EmptyJsTreeRegistryConfig


        /// <summary>
        /// Config used by the parameterless constructor: it lists no extra assemblies, so only this
        /// registry's own assembly is scanned.
        /// </summary>
        class EmptyJsTreeRegistryConfig : IJsTreeRegistryConfig
        {
            public EmptyJsTreeRegistryConfig()
            {
                this.Assemblies = new Assembly[] { };
            }

            public IEnumerable<Assembly> Assemblies
            {
                get;
                private set;
            }
        }

        #endregion


        public class JsTreeExecutionRegistry : IDisposable, IJsTreeRegistry
        {
            Dictionary<String, JsTreeMethodInfo> methodsCache_;
            /// <summary>
            /// Named values read by GetVariable; during an Invoke call this field points at the
            /// dictionary the caller passed in.
            /// </summary>
            Dictionary<String, double> variables_;




            public JsTreeExecutionRegistry() : this ( new EmptyJsTreeRegistryConfig() )
            {

            }

            public JsTreeExecutionRegistry(IJsTreeRegistryConfig config) 
            {
                variables_ = new Dictionary<string, double>();

                DiscoverAndInitializeClasses_(config);

                StringBuilder methodsStringified = new StringBuilder();
                foreach (var kvpair in this.methodsCache_)
                {
                    var method = kvpair.Value.MethodInfo;
                    var parametersStringified = string.Join(", ", method.GetParameters().Select(pi => string.Format("{0} {1}", pi.ParameterType.Name, pi.Name)).ToArray());

                    // For example, key "impact.ivoid" on a void method Fire(Int32 amount) of class
                    // Weapon produces the line "impact.ivoid - Void Weapon.Fire (Int32 amount)".
                    methodsStringified.AppendFormat("{0} - {4} {1}.{2} ({3})\n", kvpair.Key, method.DeclaringType.Name, method.Name, parametersStringified, method.ReturnType.Name);
                }
                
                UnityEngine.Debug.Log(String.Format("Done discovering JsTreeClasses, registered {0} methods:\n{1}", methodsCache_.Count, methodsStringified.ToString()));
            }



            /// <summary>
            /// Provides access to mechanism for calling external code. 
            /// </summary>
            /// <param name="methodName">Name of the method to call.</param>
            /// <param name="parameters">Parameters of the method to call.</param>
            /// <returns>The object."/></returns>
            public Object Invoke(String methodName, Object[] parameters)
            {
                return Invoke(null, methodName, parameters);
            }

            /// <summary>
            /// A name never set reads as 0 rather than throwing.
            /// </summary>
            public double GetVariable(string name) {
                if (variables_.ContainsKey(name)) {
                    return variables_[name];
                } 

                return 0;
            }

            /// <summary>
            /// A missing name starts from 0, so AddToVariable("hits", 2) called twice on an unset
            /// name gives 4.
            /// </summary>
            public void AddToVariable(string name, double value) {
                if (variables_.ContainsKey(name)) {
                    variables_[name] += value;
                } else {
                    variables_[name] = value;
                }
            }

            public void SetVariable(string name, double value) {
                variables_[name] = value;
            }

            public Object Context { 
                get;
                private set;
            }

            /// <summary>
            /// The null and lookup checks run before any state changes, so a rejected call leaves
            /// Context and variables_ untouched. Context is set but not restored afterwards, so it
            /// keeps the last call's context. The finally block puts back the previous dictionary
            /// even when the method throws, so a nested call with its own variables does not leak
            /// them into the outer caller.
            /// </summary>
            public Object Invoke(Object context, String methodName, Object[] parameters, ref Dictionary<String, Double> variables)
            {
                if (variables == null) {
                    throw new ArgumentNullException("variables");
                }

                if (!methodsCache_.ContainsKey(methodName))
                {
                    throw new ArgumentException(String.Format("Function {0} is not registered", methodName));
                }

                Context = context;
                Dictionary<String, Double> previousVariables = variables_;
                variables_ = variables;
                Object value;
                try
                {
                    value = methodsCache_[methodName].Invoke(context, parameters);
                }
                finally
                {
                    variables_ = previousVariables;
                }
                
                return value;
            }

            public Object Invoke(Object context, String methodName, Object[] parameters) {
                // Passes the registry's own dictionary, so the swap inside the other overload
                // changes nothing and variables persist between calls.
                return Invoke(context, methodName, parameters, ref this.variables_);
            }





            /// <summary>
            /// Reflects on the static type T, not obj's runtime type, so a derived object passed as
            /// its base type exposes only the base type's marked methods. Only public instance
            /// methods are taken. Each is bound to obj through Context and stored under
            /// "ClassPath.MethodName", replacing any discovered entry with the same key.
            /// </summary>
            public void RegisterJsTreeObject<T>(T obj)
            {
                Type t = typeof(T);
      
                JsTreeClassAttribute attribute = (JsTreeClassAttribute)TypeDescriptor.GetAttributes(t)[typeof(JsTreeClassAttribute)];

                String classPath;
                if (attribute == null || String.IsNullOrEmpty(attribute.Name)) {
                    classPath = t.Name;
                } else {
                    classPath = attribute.Name;
                }

                // GetMethods without flags returns public methods only, inherited ones included;
                // static ones are skipped below.
                MethodInfo[] methods = t.GetMethods();

                foreach(MethodInfo method in methods) {
                    if (method.IsStatic) {
                        continue;
                    }

                    var attrs = method.GetCustomAttributes(typeof(JsTreeMethodAttribute), false);
                    JsTreeMethodAttribute attr = null;
                    if (attrs.Length > 0)
                    {
                        attr = attrs[0] as JsTreeMethodAttribute;
                    }
                   
                    if (attr == null)
                    {
                        continue;
                    }

                    var methodName = string.IsNullOrEmpty(attr.Name) ? method.Name : attr.Name;
                    var methodPath = String.Format("{0}.{1}", classPath, methodName);

                    var parametersInfo = JsTreeDiscoveryService.GetParametersInfo(method);

                    JsTreeMethodInfo jsTreeMethodInfo = new JsTreeMethodInfo() {
                        MethodInfo = method,
                        Context = obj,
                        ParametersInfo = parametersInfo
                    };

                    this.methodsCache_[methodPath] = jsTreeMethodInfo;
                }
            }









            /// <summary>
            /// This assembly is always scanned first and the config's assemblies afterwards, so for
            /// colliding keys the later assembly's entry wins. Distinct compares service instances
            /// by reference, since JsTreeDiscoveryService does not override Equals, so an assembly
            /// listed twice is scanned twice with the same result.
            /// </summary>
            void DiscoverAndInitializeClasses_(IJsTreeRegistryConfig config) {
                this.methodsCache_ = new Dictionary<String, JsTreeMethodInfo>();

                var discoveries = new List<JsTreeDiscoveryService>();
                discoveries.Add(new JsTreeDiscoveryService(typeof(JsTreeExecutionRegistry).Assembly));
                discoveries.AddRange(config.Assemblies.Select(assembly => new JsTreeDiscoveryService(assembly)));

                foreach(var discovery in discoveries.Distinct())
                {
                    foreach(var classInfo in discovery.Classes.Values)
                    {
                        foreach (var kvpair in classInfo.Methods)
                        {
                            var name = string.Format("{0}.{1}", classInfo.Name, kvpair.Key);
                            this.methodsCache_[name] = kvpair.Value;
                        }
                    }
                }
            }



            #region IDisposable Members

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// No resources are held here; subclasses can override this to release their own.
            /// </summary>
            protected virtual void Dispose(Boolean disposing) { }

            #endregion
        }
    } 
}
