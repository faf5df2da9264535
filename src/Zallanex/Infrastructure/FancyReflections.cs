/*
 * Memoizes TypeDescriptor lookups per Type in two static dictionaries, one for property descriptor
 * collections and one for type converters, so repeated calls for the same type skip the lookup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Zallanex.Infrastructure
{
    public static class FancyReflections
    {
        private static Dictionary<Type, PropertyDescriptorCollection> descriptorsCache_ = new Dictionary<Type, PropertyDescriptorCollection>();
        private static Dictionary<Type, TypeConverter> typeConverters_ = new Dictionary<Type, TypeConverter>();

        /// <summary>
        /// Keys the cache by the object's runtime type but fills it from the instance. Both
        /// GetProperties overloads share descriptorsCache_, so the first call for a type decides
        /// what either overload returns for it later. A null obj throws NullReferenceException at
        /// GetType.
        /// </summary>
        public static PropertyDescriptorCollection GetProperties(object obj)
        {
            var type = obj.GetType();
            PropertyDescriptorCollection desriptors = null;
            if (descriptorsCache_.ContainsKey(type)) {
                desriptors = descriptorsCache_[type];
            } else {
                desriptors = TypeDescriptor.GetProperties(obj);
                descriptorsCache_[type] = desriptors;
            }
            return desriptors;
        }

        public static PropertyDescriptorCollection GetProperties(Type type)
        {
            PropertyDescriptorCollection desriptors = null;
            if (descriptorsCache_.ContainsKey(type)) {
                desriptors = descriptorsCache_[type];
            } else {
				desriptors = TypeDescriptor.GetProperties(type);
                descriptorsCache_[type] = desriptors;
            }
            return desriptors;
        }

        /// <summary>
        /// Caches the converter per type, so the first lookup for a type fixes the converter
        /// returned from then on.
        /// </summary>
        public static TypeConverter GetConverter(Type type)
        {
            TypeConverter converter = null;
            if (typeConverters_.ContainsKey(type)) {
                converter = typeConverters_[type];
            } else {
                converter = TypeDescriptor.GetConverter(type);
                typeConverters_[type] = converter;
            }
            return converter;
        }
    }
}
