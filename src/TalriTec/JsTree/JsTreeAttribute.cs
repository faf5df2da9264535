/*
 * Declares the marker that exposes a class or interface to reflection discovery, optionally under
 * an exported name. Also declares the record that groups an exported class name with its methods,
 * keyed by exported method name.
 */
using System;

namespace TalriTec
{
    namespace JsTree
    {
        using System;

        [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = false)]
        public class JsTreeClassAttribute : Attribute {
            public JsTreeClassAttribute() {
            }

            public JsTreeClassAttribute(String name) {
                Name = name;
            }

            public String Name
            {
                get;
                private set;
            }
        };

        public class JsTreeClassInfo {
            public JsTreeClassInfo() {
                // Methods is created once here and is never reassigned elsewhere in the class, so
                // callers can add to it without a null check.
                Methods = new System.Collections.Generic.Dictionary<String, JsTreeMethodInfo>();
            }

            public String Name {
                get;
                set;
            }

            public System.Collections.Generic.Dictionary<String, JsTreeMethodInfo> Methods
            {
                get;
                private set;
            }

            public System.Object Object {
                get;
                set;
            }
        };
    }
}
