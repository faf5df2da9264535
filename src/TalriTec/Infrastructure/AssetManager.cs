/*
 * Extension that hands a handle's asset to a callback now if the handle is ready, or later when
 * AssetDownloaded fires. A null handle does nothing, and a null callback throws.
 */
using System;
using UnityEngine;

using TalriTec.Assets;

namespace TalriTec.Infrastructure
{
    public static class IAssetHandleExtensions
    {
        public static void LazyCallOnAssetLoaded<T>(this IAssetHandle<T> handle, Action<T> assetLoadedCallback)
        where T : UnityEngine.Object
        {
            if (assetLoadedCallback == null)
            {
                throw new ArgumentNullException("assetLoadedCallback");
            }

            if (handle == null)
            {
                return;
            }

            if (handle.IsReady == true)
            {
                assetLoadedCallback(handle.Asset);
                return;
            }

            // The anonymous handler stays subscribed and runs on each later raise.
            handle.AssetDownloaded += delegate(object sender, EventArgs e)
            {
                assetLoadedCallback(handle.Asset);
            };
        }
    }
}
