/*
 * Holds a Unity asset of exact type T, either given at construction or delivered later through
 * SetAsset, and reports readiness through IsReady and the AssetDownloaded event. Reading Asset
 * before loading throws, so callers check IsReady or wait for the event. Disposal releases the
 * asset by kind: resource assets are unloaded or dropped, bundles are released to
 * AssetBundleManager by name, and textures are destroyed. Once disposed, the handle ignores later
 * SetAsset calls.
 */
using System;
using System.Threading;
using UnityEngine;

using TalriTec;
using TalriTec.Threading;
using TalriTec.Utils;
using TalriTec.Infrastructure;

namespace Zallanex.Managers
{
    public class AssetHandle<T> : IDisposable, IModifiebleAssetHandle, IAssetHandle<T> where T : UnityEngine.Object
    {
        private AutoResetEvent assetLoadedEvent_;
        private bool isResource_;
        private bool disposed_;

        public AssetHandle() : this(false) { }

        public AssetHandle(T asset) : this(asset, false) { }

        private readonly Type type_ = typeof(T);

        public AssetHandle(bool isResource)
        {
            assetLoadedEvent_ = new AutoResetEvent(false);
            isResource_ = isResource;
        }

        public AssetHandle(T asset, bool isResource)
        {
            asset_ = asset;
            isLoaded_ = true;
            isResource_ = isResource;
        }

        /// <summary>
        /// The release is posted to the dispatcher so the Unity unload and destroy calls are made
        /// from there, not from the finalizer thread.
        /// </summary>
        ~AssetHandle()
        {
            Dispatcher.Current.PostTask(()=> Dispose(false));
        }

        public bool Disposed { get { return disposed_; } }

        public event EventHandler AssetDownloaded;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposing flag changes nothing here, so explicit and finalizer disposal release the
        /// asset the same way. Resource assets that are not ScriptableObjects return early, so the
        /// bundle and texture branches apply only to non-resource handles.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {

            }

            AssetDownloaded = null;

            var so = asset_ as ScriptableObject;
            if (isResource_ && so == null)
            {
                if (type_ == typeof(GameObject))
                {
                    asset_ = null; //for unity 4.2.2 (bug GameObject Manager)
                }
                else
                {
                    Resources.UnloadAsset(asset_);
                }
                disposed_ = true;
                return;
            }

            if (type_ == typeof (AssetBundle) && asset_ != null)
            {
                var bundle = asset_ as AssetBundle;
                AssetBundleManager.ReleaseBundle(bundle.name);
                asset_ = null;
            }

            if (type_ == typeof(Texture2D) && asset_ != null) {
                var texture = asset_ as Texture2D;
                UnityEngine.Object.Destroy(texture);
                asset_ = null;
            }


            disposed_ = true;
        }

    	private bool isLoaded_;
        public bool IsReady { get { return isLoaded_; } }

    	private T asset_;
        public T Asset
        {
            get
            {
                if (!isLoaded_)
                    throw new InvalidOperationException("Trying to use asset that hasn't loaded");

                return asset_;
            }
        }

        /// <summary>
        /// The runtime type must equal T exactly, so a subclass is rejected: a handle typed Object
        /// that is given a Texture2D throws. A null asset only logs a warning and still marks the
        /// handle loaded, with Asset returning null.
        /// </summary>
        public void SetAsset(object asset)
        {
            if (Disposed)
            {
                Log.Info("Asset handle disposed for asset {0}", asset);
                return;
            }

            if (asset == null)
            {
                Log.Warning("AssetHandle::SetAsset asset = null");
            }

            if (asset != null && asset.GetType() != type_)
					throw new InvalidOperationException(string.Format("AssetHandle type is {0}, but asset type is {1}", type_.Name, asset.GetType().Name));

            asset_ = asset as T;

            assetLoadedEvent_.Set();
            isLoaded_ = true;

            if (AssetDownloaded != null)
                AssetDownloaded(this, EventArgs.Empty);

        }

        /// <summary>
        /// Returns the handle's own runtime type, such as AssetHandle&lt;Texture2D&gt;, not the
        /// asset type T.
        /// </summary>
        Type IModifiebleAssetHandle.GetType()
        {
            return base.GetType();
        }
    }
}
