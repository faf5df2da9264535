/*
 * Attribute for dictionary-valued fields or properties that carries an optional Key name and an
 * IsRoot flag, each set by its own constructor or by a named argument.
 */
namespace TalriTec.FancyAmf
{
    using System;

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class AmfDictionaryAttribute : Attribute
    {
        public AmfDictionaryAttribute()
        {
        }

        public AmfDictionaryAttribute(bool root)
        {
            IsRoot = root;
        }

        public AmfDictionaryAttribute(string key)
        {
            Key = key;
        }

        public string Key
        {
            get;
            set;
        }

        public bool IsRoot
        {
            get;
            set;
        }
    }
}
