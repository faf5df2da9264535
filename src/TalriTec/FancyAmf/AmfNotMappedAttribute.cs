/*
 * Marker attribute: AmfContext skips marked properties when it collects mapped properties, issues
 * file requests and caches field keys.
 */
namespace TalriTec.FancyAmf
{
    using System;

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class AmfNotMappedAttribute : Attribute
    {
        public AmfNotMappedAttribute()
        {
        }

    }
}
