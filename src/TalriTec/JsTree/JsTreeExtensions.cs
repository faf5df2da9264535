/*
 * Connects serialized method calls to the shared registry. JsTreeExtensions lets any object
 * register itself, and runs an optional JsTreeMethod only when one is set. JsTreeMethod is an
 * AMF-serializable description of a call: a registry key in func plus positional arguments. Its
 * Invoke overloads send the name and arguments to the registry obtained from NiftyInsert, and turn
 * every exception into a failed Try rather than letting it escape. JsTreeErrorMessage failures
 * pass through quietly, while any other exception is logged and wrapped.
 */
using System;
using System.Collections.Generic;

using TalriTec.FancyAmf;
using TalriTec.Extensions;

namespace TalriTec
{
    namespace JsTree
    {
        public static class JsTreeExtensions
        {
            private static IJsTreeRegistry registry_;

            /// <summary>
            /// Resolved on first use and cached, so NiftyInsert must provide the registry before
            /// the first call, and a registry replaced there later is not seen.
            /// </summary>
            private static IJsTreeRegistry Registry
            {
                get
                {
                    if (registry_ == null)
                    {
                        registry_ = Zallanex.Infrastructure.NiftyInsert.Get<IJsTreeRegistry>();
                    }

                    return registry_;
                }
            }

            /// <summary>
            /// Registers obj under the static type T, so calling this on a variable typed as a base
            /// class registers only the base's methods.
            /// </summary>
            public static void RegisterJsTreeClassInstance<T>(this T obj) where T : new()
            {
                Registry.RegisterJsTreeObject<T>(obj);
            }

            public static Try<Object> InvokeIfSet(this Optional<JsTreeMethod> om)
            {
                return om.InvokeIfSet(null);
            }

            /// <summary>
            /// An unset Optional yields a null return instead of invoking anything.
            /// </summary>
            public static Try<Object> InvokeIfSet(this Optional<JsTreeMethod> om, Object context)
            {
                if (om.IsSet)
                {
                    return om.Value.Invoke(context);
                }

                return null;
            }
        }
    }

    namespace FancyAmf
    {
        using Interlace.Amf;

        [Serializable]
        [AmfObject]
        public class JsTreeMethod
        {

            private JsTree.IJsTreeRegistry jsTreeRegistry_;

            /// <summary>
            /// Defaults func to "impact.ivoid", which must match a registry key for Invoke to
            /// succeed.
            /// </summary>
            public JsTreeMethod() : this ("impact.ivoid")
            {
            }

            public JsTreeMethod(string methodName)
            {
                func = methodName;
                Arguments = new Dictionary<int, object>();
                // The registry is captured at construction, including for instances built with the
                // parameterless constructor, so NiftyInsert must already provide one.
                jsTreeRegistry_ = Zallanex.Infrastructure.NiftyInsert.Get<JsTree.IJsTreeRegistry>();
            }

            public string func { get; set; }
            /// <summary>
            /// Serialized under the AMF key "args". Keys are argument positions and must run from 0
            /// to Count-1, as ExpandArgs_ reads them that way.
            /// </summary>
            [AmfDictionary("args")]
            public Dictionary<int, object> Arguments { get; set; }

            public Try<T> Invoke<T>()
            {
                return Invoke<T>(null);
            }

            /// <summary>
            /// JsTreeErrorMessage is returned as the failure without logging. Any other exception
            /// is logged and wrapped, including an InvalidCastException from the cast to T or a
            /// KeyNotFoundException from gaps in Arguments. The returns rely on Try&lt;T&gt;
            /// converting implicitly from both T and Exception.
            /// </summary>
            public Try<T> Invoke<T>(object context)
            {
                try
                {
                    return (T) Call_(context, this);
                }
                catch (JsTree.JsTreeErrorMessage exception)
                {
                    return exception;
                }
                catch (Exception exception)
                {
                    string message = string.Format("Unabled to invoke JsTreeMethod: {0}", exception.FullMessage());
                    UnityEngine.Debug.LogError(
                       message
                    );
                    return new Exception("Unabled to invoke JsTreeMethod", exception);
                }
            }

            /// <summary>
            /// Works like the overload above, but the registry runs the call against the given
            /// variables dictionary instead of its own.
            /// </summary>
            public Try<T> Invoke<T>(object context, ref Dictionary<string, double> variables)
            {
                try
                {
                    return (T)Call_(context, this, ref variables);
                }
                catch (JsTree.JsTreeErrorMessage exception)
                {
                    return exception;
                }
                catch (Exception exception)
                {
                    string message = string.Format("Unabled to invoke JsTreeMethod: {0}", exception.FullMessage());
                    UnityEngine.Debug.LogError(
                       message
                    );
                    return new Exception("Unabled to invoke JsTreeMethod", exception);
                }
            }

            public Try<Object> Invoke()
            {
                return Invoke(null);
            }

            /// <summary>
            /// When the exception has an inner one, the log reports the inner exception's type,
            /// message and stack trace. This is the case with reflection's
            /// TargetInvocationException around an exception thrown by the exported method.
            /// </summary>
            public Try<Object> Invoke(object context, ref Dictionary<string, double> variables)
            {
                try
                {
                    return Call_(context, this, ref variables);
                }
                catch (JsTree.JsTreeErrorMessage exception)
                {
                    return exception;
                }
                catch (Exception exception)
                {
                    string message;
                    if (exception.InnerException != null)
                    {
                        message = string.Format(
                           "Unabled to invoke JsTreeMethod: {0}\n{1}\nStack trace:\n{2}\n\n", exception.InnerException.GetType(),
                           exception.InnerException.FullMessage(), exception.InnerException.StackTrace
                        );
                    }
                    else
                    {
                        message = string.Format(
                           "Unabled to invoke JsTreeMethod: {0}\n{1}", exception.GetType().Name, exception.FullMessage()
                        );
                    }
                    UnityEngine.Debug.LogError(
                       message
                    );

                    return new Exception("Unabled to invoke JsTreeMethod", exception);
                }
            }

            public Try<Object> Invoke(object context)
            {
                try
                {
                    return Call_(context, this);
                }
                catch (JsTree.JsTreeErrorMessage exception)
                {
                    return exception;
                }
                catch (Exception exception)
                {
                    string message;
                    if (exception.InnerException != null)
                    {
                        message = string.Format(
                           "Unabled to invoke JsTreeMethod: {0}\n{1}\nStack trace:\n{2}\n\n", exception.InnerException.GetType(),
                           exception.InnerException.FullMessage(), exception.InnerException.StackTrace
                        );
                    }
                    else
                    {
                        message = string.Format(
                           "Unabled to invoke JsTreeMethod: {0}\n{1}", exception.GetType().Name, exception.FullMessage()
                        );
                    }

                    // Unlike the other overloads, this one logs through Log, with the function
                    // name and the dumped arguments to identify the failing call.
                    Log.Error("Error executing [{0}] with args {1}:\n{2}", func, Arguments.DumpToString(), message);

                    return new Exception("Unabled to invoke JsTreeMethod", exception);
                }
            }


            /// <summary>
            /// Copies args into a new array of the same length; context does not affect the result.
            /// </summary>
            object[] ExpandArgs_(object context, object[] args)
            {
                var expandedArgs = new object[args.Length];

                for (int i = 0; i < expandedArgs.Length; i++)
                {
                    expandedArgs[i] = args[i];
                }

                return expandedArgs;
            }

            /// <summary>
            /// Reads keys 0 to Count-1 in order, so {0:"a", 1:5} becomes ["a", 5]. {0:"a", 2:5} has
            /// Count 2, looks up key 1 and throws KeyNotFoundException.
            /// </summary>
            object[] ExpandArgs_(object context, Dictionary<int, object> arguments)
            {
                var args = new object[arguments.Count];

                for (int i = 0; i < args.Length; i++)
                {
                    args[i] = arguments[i];
                }

                return ExpandArgs_(context, args);
            }

            /// <summary>
            /// Passes variables by ref through to the registry, which swaps them in for this call
            /// only.
            /// </summary>
            private object Call_(object context, JsTreeMethod method, ref Dictionary<string, double> variables)
            {
                object result;

                var args = ExpandArgs_(context, method.Arguments);

                result = jsTreeRegistry_.Invoke(context, method.func, args, ref variables);

                return result;
            }

            private object Call_(object context, JsTreeMethod method)
            {
                object result;

                var args = ExpandArgs_(context, method.Arguments);

                result = jsTreeRegistry_.Invoke(context, method.func, args);

                return result;
            }
        }
    }
}
