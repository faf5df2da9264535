/*
 * Builds a name-to-object lookup from the serialized array the first time the indexer runs.
 * Subclasses supply each key through GetTitle. A name with no match returns default(T) instead of
 * throwing.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class UnityObjectsArray<T> : MonoBehaviour
{
    public T[] array = null;
    private Dictionary<string, T> objectMap;
    private bool inited = false;
    protected abstract string GetTitle(T source);

    public T this[string name]
    {
        get 
        {
            if (objectMap == null)
            {
                Init();
            }
            return objectMap.ContainsKey(name) ? objectMap[name] : default(T);
        }
    }

    public void Init()
    {
        if (!inited)
        {
            objectMap = new Dictionary<string, T>();
            // Every element is passed to GetTitle, so a subclass must handle null entries if the
            // array can hold them.
            foreach (T source in array)
            {
                string title = GetTitle(source);
                // The first element with a given title wins, and later duplicates are skipped.
                if (!objectMap.ContainsKey(title))
                {
                    objectMap.Add(title, source);
                }
            }
        }
    }
}
