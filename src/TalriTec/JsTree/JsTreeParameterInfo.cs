/*
 * Holds the per-parameter type and TypeConverter that the registry pairs with each exported
 * method. Also holds a TriggerListener that bundles callbacks with a starting value.
 */
using System;
using System.ComponentModel;

namespace TalriTec
{
    namespace JsTree
    {
        using System;
        using System.ComponentModel;

        public class JsTreeParameterInfo
        {
            public JsTreeParameterInfo()
            {
            }

            public Type Type
            {
                get;
                set;
            }

            /// <summary>
            /// Obtained from TypeDescriptor.GetConverter, which returns a plain TypeConverter when
            /// the type has no specific one.
            /// </summary>
            public TypeConverter Converter
            {
                get;
                set;
            }
        }

        /// <summary>
        /// StartedValue is 0 unless the three-argument constructor is used. OnValueChanged is null
        /// with the one-argument constructor.
        /// </summary>
        public class TriggerListener
        {

            public TriggerListener(Action onTrigger)
            {
                this.OnTrigger = onTrigger;
            }

            public TriggerListener(Action onTrigger, Action<int, int> onValueChanged)
            {
                this.OnTrigger = onTrigger;
                this.OnValueChanged = onValueChanged;
            }

            public TriggerListener(Action onTrigger, Action<int, int> onValueChanged, int iStartedValue)
            {
                this.OnTrigger = onTrigger;
                this.OnValueChanged = onValueChanged;
                this.StartedValue = iStartedValue;
            }

            public int StartedValue
            {
                get;
                private set;
            }

            public Action OnTrigger
            {
                get;
                private set;
            }

            public Action<int, int> OnValueChanged
            {
                get;
                private set;
            }
        }
    }
}
