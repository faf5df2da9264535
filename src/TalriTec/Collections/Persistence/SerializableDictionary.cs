using System;
using System.Collections.Generic;

namespace TalriTec.Collections.Persistence
{
    /// <summary>
    /// A dictionary the save game can serialize.
    /// </summary>
    [Serializable]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }

    /// <summary>
    /// A set the save game can serialize.
    /// </summary>
    [Serializable]
    public class SerializableHashset<T> : HashSet<T>
    {
    }
}
