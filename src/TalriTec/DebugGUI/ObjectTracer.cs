/*
 * ObjectToLines turns an object into lines indented two spaces per level. Simple values print as
 * text, enumerables print their items, and other objects print each public instance field and
 * readable non-indexed property as its name, followed by its value one level deeper. knownObjects
 * remembers objects by type name and identity hash, so a repeat, or an object past the depth
 * limit, prints only as its type name in angle brackets, which also stops cycles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace TalriTec.DebugGUI
{
    /// <summary>
    /// Lines that show an object for the log: its value, or its members and items to the given depth.
    /// </summary>
    public static class ObjectTracer
    {
        public static List<string> ObjectToLines(object obj, int depth, int indent, ref Dictionary<string, object> knownObjects)
        {
            var lines = new List<string>();
            // Null gives no lines, so a null member shows only its name line.
            if (obj == null)
            {
                return lines;
            }
            var pad = new string(' ', indent * 2);
            var type = obj.GetType();
            // Simple values print even past the depth limit, since this test comes before the
            // depth check.
            if (type.IsPrimitive || obj is string || obj is Enum || obj is decimal || obj is DateTime)
            {
                lines.Add(pad + obj);
                return lines;
            }
            // RuntimeHelpers.GetHashCode ignores overridden GetHashCode, so two equal but distinct
            // objects get different keys.
            var key = type.FullName + "#" + System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
            // With depth 1, members at depth 0 are still expanded, and their object members at
            // depth -1 print as type names only.
            if (knownObjects.ContainsKey(key) || depth < 0)
            {
                lines.Add(pad + "<" + type.Name + ">");
                return lines;
            }
            knownObjects[key] = obj;
            // Strings are handled above, so only collections reach here; their items replace the
            // member listing.
            if (obj is IEnumerable)
            {
                foreach (var item in (IEnumerable)obj)
                {
                    AddMember(lines, pad, item, depth, indent, ref knownObjects);
                }
                return lines;
            }
            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                lines.Add(pad + field.Name + ":");
                lines.AddRange(ObjectToLines(field.GetValue(obj), depth - 1, indent + 1, ref knownObjects));
            }
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length == 0 && property.CanRead)
                {
                    lines.Add(pad + property.Name + ":");
                    lines.AddRange(ObjectToLines(property.GetValue(obj, null), depth - 1, indent + 1, ref knownObjects));
                }
            }
            return lines;
        }

        private static void AddMember(List<string> lines, string pad, object item, int depth, int indent, ref Dictionary<string, object> knownObjects)
        {
            var itemType = item == null ? null : item.GetType();
            // Dictionary entries print as a key line with the value one level deeper; other items
            // stay at the collection's indent.
            if (itemType != null && itemType.IsGenericType && itemType.GetGenericTypeDefinition() == typeof(KeyValuePair<,>))
            {
                lines.Add(pad + itemType.GetProperty("Key").GetValue(item, null) + ":");
                lines.AddRange(ObjectToLines(itemType.GetProperty("Value").GetValue(item, null), depth - 1, indent + 1, ref knownObjects));
            }
            else
            {
                lines.AddRange(ObjectToLines(item, depth - 1, indent, ref knownObjects));
            }
        }
    }
}
