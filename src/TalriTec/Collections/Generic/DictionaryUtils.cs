using System.Collections.Generic;

namespace TalriTec.Collections.Generic
{
	public static class DictionaryUtils
	{
		/// <summary>Value under the key; a new one is set there first when there is none.</summary>
		public static TValue GetOrSet<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key) where TValue : new()
		{
			TValue value;
			if (!dictionary.TryGetValue(key, out value))
			{
				value = new TValue();
				// Stored before returning, so later calls get this same instance.
				dictionary[key] = value;
			}
			return value;
		}
	}
}
