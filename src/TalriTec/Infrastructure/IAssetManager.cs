using System;
using UnityEngine;
using TalriTec.FancyAmf;

namespace TalriTec.Infrastructure
{
  /// <summary>
  /// Handles returned here are IDisposable, so callers own them; UnloadAll unloads every handle at
  /// once.
  /// </summary>
  public interface IAssetManager
  {
    /// <summary>Raised when asset manager is ready and is built.</summary>
    event EventHandler managerReady;

    /// <summary>Gets number of asset builds. Doesn't count items from other managers or unloaded bundles.</summary>
    int RegenerationCount {get;}

    /// <summary> How many assets are currently present in the static registry.</summary>
    int Count {get;}

    /// <summary>
    /// Configuration of the current context, of the FancyAmf ContextConfig type.
    /// </summary>
    ContextConfig CurrentContextConfig {get;}

    /// <summary> This will query website assets information and then initialize internal registry.
    /// This is a legacy method and should no longer be called manually.</summary>
    void Start();

    /// <summary> Unload all asset handles.</summary>
    void UnloadAll();

    /// <summary> Download asset from server without checking for it in PreCache storage.</summary>
    IAssetHandle<T> DownloadUnsafe<T>(string filePath) where T : UnityEngine.Object;

    /// <summary>
    /// General lookup; DownloadUnsafe is the variant documented to skip PreCache storage.
    /// </summary>
    IAssetHandle<T> Get<T>(string filePath) where T : UnityEngine.Object;

    /// <summary> Since bundles can be loaded pre execution and pulled out later when it's ready to manufacruture them, this method will let you get assets from bundles.</summary>
    IAssetHandle<T> GetFromAssetBundle<T>(string bundleFilePath) where T : UnityEngine.Component;
  }
}
