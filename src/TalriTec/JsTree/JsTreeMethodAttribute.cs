/*
 * Marks a method for export to the registry, optionally under a name other than the method's own.
 */
using System;

namespace TalriTec
{
    namespace JsTree
    {
        using System;

        [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
        public class JsTreeMethodAttribute : Attribute {
            public JsTreeMethodAttribute(String name) {
                Name = name;
            }


            public JsTreeMethodAttribute() {
            }

            /// <summary>
            /// Stays null with the parameterless constructor, in which case the method's own name
            /// is used.
            /// </summary>
            public String Name
            {
                get;
                private set;
            }

        }
    }
}
