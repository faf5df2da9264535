using System;
using UnityEngine;

namespace TalriTec.Infrastructure
{
  /// <summary>
  /// T must be a UnityEngine.Object; handles are disposable, and Disposed reports whether that has
  /// happened.
  /// </summary>
  public interface IAssetHandle<T> : IDisposable where T : UnityEngine.Object
  {
    event EventHandler AssetDownloaded;

    /// <summary>
    /// Checks if the asset is downloaded.
    /// </summary>
    bool IsReady { get; }

    /// <summary>
    /// Returns instance of the T object.
    /// </summary>
    T Asset { get; }

    /// <summary>
    /// Was this handle disposed?
    /// </summary>
    bool Disposed { get; }
  }
}
