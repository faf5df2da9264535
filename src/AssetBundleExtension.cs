/*
 * Clones the first asset of type T in a bundle; on failure it runs a callback, by default an error
 * log, and returns null.
 */
using System;
using UnityEngine;

public static class AssetBundleExtensions
{
    public static T InstantiateMainAsset<T>(this AssetBundle bundle) where T : UnityEngine.Object
    {
        return bundle.InstantiateMainAsset<T>(() => Log.Error("Unable to load asset bundle"));
    }

    public static T InstantiateMainAsset<T>(this AssetBundle bundle, Action onError) where T : UnityEngine.Object
    {
        var assets = bundle.LoadAll (typeof(T));
        // An empty result gives null and takes the error path; a null onError only skips the
        // reporting.
        T asset = assets.Length > 0 ? assets [0] as T : null;

        if (asset == null)
        {
            if (onError != null)
            {
                onError ();
            }
            return null;
        }

        T copy = UnityEngine.Object.Instantiate(asset) as T;
        return copy;
    }
}
