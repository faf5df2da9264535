/*
 * Serves assets from an in-memory byte cache filled by Put, or else from Unity Resources, and
 * answers cache queries from that memory cache plus the precache table in amf/precache.amf.
 * Parsing and loading happen synchronously, and Get returns a handle that already holds the asset.
 * Resource loads that find nothing throw instead of returning null.
 */
using System;
using System.Collections.Generic;
using TalriTec.Assets;
using TalriTec.Infrastructure;
using TalriTec.FancyAmf;
using TalriTec.Threading;
using Zallanex.Infrastructure;
using Ninject;
using UnityEngine;

namespace Zallanex.Managers
{
    public class WebPlayerAssetsStorage : IAssetStorage
    {
        private Dictionary<String, CacheEntry> precache_;
        private Dictionary<String, byte[]> memoryCache_; 

        private IAssetParser parser_;

        [Inject]
        public WebPlayerAssetsStorage(IAssetParser assetParser)
        {
            precache_ = new Dictionary<string, CacheEntry>();
            memoryCache_ = new Dictionary<string, byte[]>();
            parser_ = assetParser;
            // Throws InvalidOperationException when the precache asset is not in Resources.
            var asset = LoadFromResources_<AmfAsset>("amf/precache.amf").Asset;
            if (asset == null)
            {
                return;
            }
            var precacheInfo = asset.Get<CacheInfo>();
            foreach (var info in precacheInfo.CacheEntries)
            {
                // A later entry with the same key overwrites an earlier one.
                precache_[info.Key] = info.Value;
            }
        }

        public IAssetHandle<T> LoadFromPrecache<T>(string path, Action<String, T> onComplete) where T : UnityEngine.Object
        {
            throw new NotSupportedException();
        }

        public string CachePath
        {
            get
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Put the data for path to the cash,
        /// for known path - precache/cache - it will be overwritten
        /// </summary>
        /// <param name="path">path to file</param>
        /// <param name="data">data of the file</param>
        /// <returns>path to file in the cache</returns>
        public string Put(string path, byte[] data)
        {
            // Overwrites earlier data for the same path; the returned cache path is the input path
            // itself.
            memoryCache_[path] = data;
            return path;
        }

        public IAssetHandle<T> Get<T>(string path, Action<String, T> onComplete) where T : UnityEngine.Object
        {
            if (memoryCache_.ContainsKey(path))
            {
                var loaded = parser_.Parse<T>(memoryCache_[path], path);
                if (loaded != null)
                {
                    if (onComplete != null)
                    {
                        // The callback runs synchronously, and the returned handle also holds the
                        // asset.
                        onComplete(path, loaded);
                    }
                    return new AssetHandle<T>(loaded);
                }

                // Bytes that parse to null are dropped, so the Resources fallback below is used
                // and the next Get skips them.
                memoryCache_.Remove(path);
            }

            // Throws when the path is neither in the memory cache nor in Resources.
            var handle = LoadFromResources_<T>(path);
            if (onComplete != null)
            {
                onComplete(path, handle.Asset);
            }
            return handle;
        }

        private IAssetHandle<T> LoadFromResources_<T>(String path) where T : UnityEngine.Object
        {
            var loaded = Resources.Load<T>(path);
            if (loaded == null)
            {
                throw new InvalidOperationException(string.Format("Unable to load {1} from {0}", path, typeof(T).Name));
            }
            return new AssetHandle<T>(loaded);
        }

        public bool IsCached(String path)
        {
            return memoryCache_.ContainsKey(path) || precache_.ContainsKey(path);
        }

        public bool IsCached(String path, long fileLength)
        {
            // The length is not checked; presence in memory or in the precache table is enough.
            return IsCached(path);
        }
    }
}
