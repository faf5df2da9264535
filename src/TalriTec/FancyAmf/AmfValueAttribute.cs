/*
 * Attribute whose Key, when non-empty, replaces the member name in AmfContext's template and field
 * lookup keys; it also holds a DefaultValue, which is null unless the two-argument constructor
 * sets it.
 */
namespace TalriTec.FancyAmf
{
    using System;

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class AmfValueAttribute : Attribute
    {
        public AmfValueAttribute()
        {
            DefaultValue = null;
        }
        public AmfValueAttribute(string key)
        {
            Key = key;
            DefaultValue = null;
        }

        public AmfValueAttribute(string key, object defaultValue)
        {
            Key = key;
            DefaultValue = defaultValue;
        }

        public string Key
        {
            get;
            set;
        }

        public object DefaultValue
        {
            get;
            set;
        }
    }
}
