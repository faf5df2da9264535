/*
 * Configures the JsTree registry to use only the assembly that contains this class. The
 * constructor sets this once, and derived types may replace it through the protected setter.
 */
using System.Reflection;
using System.Collections.Generic;
using TalriTec.JsTree;

namespace Zallanex.Infrastructure
{
    class MhlJsTreeRegistryConfig : IJsTreeRegistryConfig
    {
        #region IJsTreeRegistryConfig implementation

        public MhlJsTreeRegistryConfig()
        {
            Assemblies = new Assembly[] { typeof(MhlJsTreeRegistryConfig).Assembly };
        }

        public IEnumerable<Assembly> Assemblies
        {
            get;
            protected set;
        }

        #endregion
    }
}
