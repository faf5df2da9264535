/*
 * Resolves serialized type names against the running assembly and ignores the assembly name stored
 * in the stream. Versioned Assembly-CSharp qualifiers inside typeName, such as those in generic
 * arguments, are cut down to ",Assembly-CSharp". Names starting with "System." are looked up as
 * given, and all other names are qualified with the executing assembly's full name.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace SaveLoad
{
    public sealed class VersionDeserializationBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // A missing name returns null without a lookup or a log entry.
            if (string.IsNullOrEmpty(assemblyName) || string.IsNullOrEmpty(typeName))
                return null;

            Type typeToDeserialize = null;

            assemblyName = Assembly.GetExecutingAssembly().FullName;
            typeName = Regex.Replace(typeName,
                @",\sAssembly-CSharp,\sVersion.\d{1,6}.\d{1,6}.\d{1,6}.\d{1,6},\sCulture=neutral,\sPublicKeyToken=null",
                ",Assembly-CSharp", RegexOptions.IgnoreCase);

            try
            {
                if (typeName.StartsWith("System."))
                    typeToDeserialize = Type.GetType(typeName, true, true);
                else
                    typeToDeserialize = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName), true, true);
            }
            catch (Exception ex)
            {
                // A failed lookup is logged and null is returned.
                Log.Error("Error getting type: {0}", Exceptions.FullMessage(ex));
            }

            return typeToDeserialize;
        }
    }
}
