/*
 * Keeps a static, url-keyed registry of loaded asset bundles with reference counts. AddBundle
 * registers a bundle, GetBundle hands it out and counts one more user, and ReleaseBundle counts
 * one fewer, unloading and forgetting the bundle when the count reaches zero. A bundle must be
 * added before GetBundle can return it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Usage: to get and use asset bundle data. Call GetBundle(...) to get the bundle, then call ReleaseBundle(...) when you've finished using it.
/// </summary>
public static class AssetBundleManager
{
	class AssetBundleRef
	{
		public AssetBundle assetBundle;
		public string url;
		public int refCount;
	    public AssetBundleRef(string strUrlIn, AssetBundle bundle)
		{
			url = strUrlIn;
			// Registration counts as one reference, so the adding caller must also release: after
			// Add plus one Get the count is 2, and two releases unload it.
			refCount = 1;
            assetBundle = bundle;
		}
	};
	static Dictionary<string, AssetBundleRef> dictAssetBundleRefs;
	static AssetBundleManager()
	{
		dictAssetBundleRefs = new Dictionary<string, AssetBundleRef>();
	}

    public static bool IsBundleLoaded(string url)
    {
        return dictAssetBundleRefs.ContainsKey(url);
    }

    public static void AddBundle(string url, AssetBundle bundle)
    {
        // A duplicate url keeps the existing entry and count; the second bundle is not tracked
        // here.
        if (dictAssetBundleRefs.ContainsKey(url))
        {
            Log.Warning("trying to added already registered bundle [{0}]", url);
            return;
        }

        dictAssetBundleRefs.Add(url, new AssetBundleRef(url, bundle));
    }

	public static void ReleaseBundle(string url)
	{        
		AssetBundleRef abRef = null;
		// Releasing an unknown url does nothing.
		if (dictAssetBundleRefs.TryGetValue(url, out abRef))
		{
			abRef.refCount--;
			if (abRef.refCount == 0)
			{
			    // Passing true also destroys objects already loaded from this bundle.
			    abRef.assetBundle.Unload(true);
                dictAssetBundleRefs.Remove(url);
				Log.Info("Unloading bundle {0}", url);
			}
        }
    }

	public static AssetBundle GetBundle(string url)
	{
		AssetBundleRef abRef = null;
	    if (dictAssetBundleRefs.TryGetValue(url, out abRef))
	    {
	        abRef.refCount++;
	        return abRef.assetBundle;
	    }

		// The count is not touched on a miss.
		Log.Error("Bundle [{0}] was not loaded", url);
		return null;
	}
}
