/*
 * Loads prefabs from Resources and caches their handles per path through weak references. A cached
 * handle is reused while it has not been collected, and is reloaded once it has.
 */
using System;
using System.Collections.Generic;
using TalriTec.Infrastructure;
using Zallanex.Managers;
using UnityEngine;

public class PrefabManager : IPrefabManager
{
    /// <summary>
    /// Entries whose targets were collected stay until their path is requested again.
    /// </summary>
    private readonly Dictionary<string, WeakReference> loadedPrefabs_ = new Dictionary<string, WeakReference>();

    public IAssetHandle<GameObject> Get(string path)
    {
        // WeakReference is used to hold IAssetHandle<GameObject>

        AssetHandle<GameObject> result = null;
        if (loadedPrefabs_.ContainsKey(path))
        {
            var asset = loadedPrefabs_[path].Target as AssetHandle<GameObject>;
            if (asset == null)
            {
                loadedPrefabs_.Remove(path);
            }
            else
            {
                result = asset;
            }
        }

        if (result == null)
        {
            var resource = Resources.Load<GameObject>(path);
            // A missing prefab throws before caching, so a later request retries the load.
            result = new AssetHandle<GameObject>(resource, true);
            if (resource == null)
                throw new ArgumentException("path");

            loadedPrefabs_[path] = new WeakReference(result);
        }
        
        return result;
    }
}
