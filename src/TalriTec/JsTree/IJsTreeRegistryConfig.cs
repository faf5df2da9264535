/*
 * Supplies a sequence of assemblies for the JsTree registry configuration.
 */
using System.Collections.Generic;
using System.Reflection;

namespace TalriTec.JsTree
{
  public interface IJsTreeRegistryConfig
  {
    IEnumerable<Assembly> Assemblies { get; }
  }
}
