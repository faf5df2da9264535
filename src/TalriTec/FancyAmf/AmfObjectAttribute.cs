/*
 * Class-level attribute whose FileName, when non-empty, replaces the "<PropertyName>.amf" default
 * that AmfContext uses to locate a property's file.
 */
namespace TalriTec.FancyAmf
{
    using System;

    [AttributeUsage(AttributeTargets.Class)]
    public class AmfObjectAttribute : Attribute
    {
        public AmfObjectAttribute()
        {
        }

        public AmfObjectAttribute(string fileName)
        {
            FileName = fileName;
        }

        public string FileName
        {
            get;
            set;
        }
    }
}
