/*
 * Describes one callable entry in the registry and performs the call. Invoke coerces each incoming
 * argument to the declared parameter type. Object arrays are converted element by element, and
 * nested JsTreeMethod arguments are either passed through or evaluated first. Other values go
 * through the parameter's TypeConverter or Convert.ChangeType. The method then runs on its bound
 * Context, or on the call-time context when none is bound.
 */
using System;
using System.Reflection;
using System.ComponentModel;

using TalriTec.FancyAmf;

namespace TalriTec
{
    namespace JsTree
    {
        using System;

        public class JsTreeMethodInfo
        {
            public JsTreeMethodInfo()
            {
            }

            public MethodInfo MethodInfo
            {
                get;
                set;
            }

            /// <summary>
            /// Instance bound at registration. It is null for entries found by discovery, which
            /// then run on the context passed to Invoke.
            /// </summary>
            public Object Context
            {
                get;
                set;
            }

            public JsTreeParameterInfo[] ParametersInfo
            {
                get;
                set;
            }

            public Object Invoke(object context, Object[] parameters)
            {
                // Sized by the declared parameters, so missing trailing arguments and null
                // arguments stay null. More arguments than parameters fail with an index error.
                Object[] invokationParameters = new Object[ParametersInfo.Length];

                for (int i = 0; i < parameters.Length; i++)
                {
                    if (parameters[i] == null)
                    {
                        continue;
                    }

                    if (parameters[i].GetType() == typeof(Object[]))
                    {

                        Object[] parameter = parameters[i] as Object[];
                        // Always typeof(object) here, since only arrays of exact type Object[]
                        // reach this branch.
                        Type type = parameter.GetType().GetElementType();


                        Type invokationType = ParametersInfo[i].Type.GetElementType();

                        // This is the converter for the whole parameter type, asked about object.
                        // When it declines, elements are stored unconverted, and the created array
                        // must accept them.
                        TypeConverter converter = ParametersInfo[i].Converter;

                        Array result = Array.CreateInstance(invokationType, parameter.Length);

                        for (int p = 0; p < parameter.Length; p++)
                        {
                            if (converter.CanConvertFrom(type))
                            {
                                result.SetValue(converter.ConvertFrom(parameter.GetValue(p)), p);
                            }
                            else
                            {
                                result.SetValue(parameter.GetValue(p), p);
                            }
                        }

                        invokationParameters[i] = result;

                    }
                    else if (parameters[i].GetType() == typeof(JsTreeMethod))
                    {
                        var parameter = parameters[i] as JsTreeMethod;

                        var invokationType = ParametersInfo[i].Type;


                        // A parameter declared as JsTreeMethod receives the call object itself, to
                        // run later. Any other type gets the nested call evaluated now, with the
                        // same context, and its result converted.
                        if (invokationType == typeof(JsTreeMethod)) {
                            invokationParameters[i] = parameter;
                        }
                        else {
                            var converter = ParametersInfo[i].Converter;

                            var result = parameter.Invoke(context).Value;

                            if (converter.CanConvertFrom(result.GetType())) {
                                invokationParameters[i] = converter.ConvertFrom(result);
                            } else {
                                invokationParameters[i] = Convert.ChangeType(result, invokationType);
                            }
                        }
                    }
                    else
                    {
                        Type invokationType = ParametersInfo[i].Type;

                        TypeConverter converter = ParametersInfo[i].Converter;

                        // The converter is tried first and ChangeType is the fallback. For an int
                        // parameter, "5" converts through Int32Converter to 5. A double 2.0, which
                        // Int32Converter does not accept, goes through ChangeType to 2.
                        if (converter.CanConvertFrom(parameters[i].GetType()))
                        {
                            invokationParameters[i] = converter.ConvertFrom(parameters[i]);
                        }
                        else
                        {
                            invokationParameters[i] = Convert.ChangeType(parameters[i], invokationType);
                        }
                    }
                }
                

                try
                {
                    // Static methods get no target; otherwise the registered instance takes
                    // precedence over the call-time context.
                    var source = MethodInfo.IsStatic ? null : Context ?? context;

                    object value = MethodInfo.Invoke(source, invokationParameters);

                    return value;
                }
                catch (Exception exception)
                {

                    var source = MethodInfo.IsStatic ? null : Context ?? context;

                    Log.Error("Unable to invoke [{0}] on ctx = {1}, where RegistryContext is = {2} and invokationContext is = {3}", this.MethodInfo.Name, source, Context, context);
                    // Reflection wraps exceptions from the invoked method in
                    // TargetInvocationException. A JsTreeErrorMessage is unwrapped so that
                    // JsTreeMethod's catch clauses recognise it, and anything else is rethrown
                    // unchanged.
                    if (exception.InnerException is JsTreeErrorMessage) {
                        throw exception.InnerException;
                    } else {
                        throw;
                    }
                }
            }

            public Object Invoke(Object[] parameters)
            {
                return Invoke(null, parameters);
            }
        }
    }
}
