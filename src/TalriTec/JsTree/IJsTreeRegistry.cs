using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace TalriTec.JsTree
{
  /// <summary>
  /// Invoke resolves methodName against the names given by JsTreeMethod attributes, not the C#
  /// method names; for example, ITalkable exposes ActorSays as actorSays. Results come back as
  /// object and may be null. The context-free overload passes no world context.
  /// </summary>
  public interface IJsTreeRegistry
  {
    /// <summary>
    /// Executes specified method with specified params on previously registered method.
    /// Marks relative method with JsTreeMethod attribute.
    /// </summary>
    /// <param name="methodName">Name of method.</param>
    /// <param name="parameters">List of parameters casted to object.</param>
    /// <returns>Result object. Can be null.</returns>
    object Invoke(string methodName, object[] parameters);

    /// <summary>
    /// Casts result to specified type.
    /// Executes specified method with specified params on previously registered method.
    /// Marks relative method with JsTreeMethod attribute.
    /// </summary>
    /// <param name="context">Context in which world command is executed.</param>
    /// <param name="methodName">Name of method.</param>
    /// <param name="parameters">List of parameters casted to object.</param>
    /// <returns>Result object casted to specified type.</returns>
    object Invoke(object context, string methodName, object[] parameters);

    /// <summary>
    /// Casts result to specified type.
    /// Executes specified method with specified params on previously registered method.
    /// Marks relative method with JsTreeMethod attribute.
    /// </summary>
    /// <param name="context">Context in which world command is executed.</param>
    /// <param name="methodName">Name of method.</param>
    /// <param name="parameters">List of parameters casted to object.</param>
    /// <param name="variables">A dictionary of variables which are used by JsTree as method context.
    /// Default implementation calls GetVariables for all instances attached to object context (which is typically ISceneObject).
    /// JsTreeVariable method attribute provides name for variable, otherwise reflection will use its field name.
    /// After JsTree methods are called again GetVariables are repeated to "throw" most possibly data to all variable owners.
    /// </param>
    /// <returns>Result object casted to specified type.</returns>
    object Invoke(object context, string methodName, object[] parameters, ref Dictionary<string, double> variables);

    /// <summary>
    /// Registered object context in registry.
    /// </summary>
    object Context { get; }

    /// <summary>
    /// Registers all public instance JsTree methods marked with JsTreeMethod attribute.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="obj"></param>
    void RegisterJsTreeObject<T>(T obj);

    /// <summary>
    /// Gets variable with name specified by argument marked with JsTreeVariable attribute.
    /// </summary>
    /// <param name="name">Name of argument.</param>
    /// <returns>Value of argument.</returns>
    double GetVariable(string name);

    /// <summary>
    /// Adds value to variable with name specified by argument marked with JsTreeVariable attribute.
    /// </summary>
    /// <param name="name">Name of argument.</param>
    /// <param name="value">Value of argument.</param>
    void AddToVariable(string name, double value);

    /// <summary>
    /// Sets value to variable with name specified by argument marked with JsTreeVariable attribute.
    /// </summary>
    /// <param name="name">Name of argument.</param>
    /// <param name="value">Value of argument.</param>
    void SetVariable(string name, double value);
  }
}
