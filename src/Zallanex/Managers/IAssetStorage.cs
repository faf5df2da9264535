using TalriTec.Infrastructure;
using System;
using System.Linq;
using UnityEngine;

namespace Zallanex.Managers
{
	/// <summary>
	/// Generalizes a strategy for prefab management, which incapsulates loading and instantiating different
	/// prefabs from assetbundles or with WWW (according to context).
	/// Enable caching.
	/// </summary>
	public interface IAssetStorage
	{
		/// <summary>
		/// Stores the raw bytes under path and returns a String.
		/// </summary>
		String Put(String path, Byte[] data);

    /// <summary>
    /// The callback receives the path string and the loaded asset of type T.
    /// </summary>
    IAssetHandle<T> Get<T>(String path, Action<String, T> onCompleteLoading) where T : UnityEngine.Object;

    /// <summary> Attempts to load file from precached directory in persistance location. This method will handle the errors either by downloading file or updating it.</summary>
    /// <param name="path">Require path to file in precache.</param>
    /// <param name="onComplete">An action to do with resulting asset object.</param>
    IAssetHandle<T> LoadFromPrecache<T>(String path, Action<String, T> onComplete) where T : UnityEngine.Object;

    /// <summary> Check if file is located on FS.</summary>
    /// <param name="path">Path to check.</param>
    Boolean IsCached(String path);

    /// <summary>
    /// Overload that also takes an expected Int64 file length.
    /// </summary>
    Boolean IsCached(String path, Int64 fileLength);

    String CachePath { get; }
  }
}
