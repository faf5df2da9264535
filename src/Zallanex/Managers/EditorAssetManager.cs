/*
 * Resolves editor assets by path, first from local storage and otherwise by downloading from the
 * configured data URL, and hands out handles that get their asset once loading completes. Start
 * must run first: it checks whether the data URL can be opened, reads the local context config,
 * then tries the remote one and keeps whichever has the newer mtime before raising managerReady.
 * Get reuses weakly held handles, then tries storage, and only then calls DownloadUnsafe.
 * DownloadUnsafe registers a pending handle in loadingAssets_, so callers of the same path share
 * it until CompleteAssetLoading_ sets its asset and drops it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TalriTec.Infrastructure;
using Ninject;
using Log = System.Log;
using TalriTec.Assets;
using TalriTec.EventModel;
using TalriTec.FancyAmf;
using TalriTec.Interactive;
using TalriTec.Threading;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Services;
using System.Net;
using Dispatcher = TalriTec.Threading.Dispatcher;

namespace Zallanex.Managers
{
    public class EditorAssetManager : IAssetManager, IEditorAssetManager
    {
        #region Private Variables

        private IAssetStorage fileStorage_;
        /// <summary>
        /// Weak hande/pairs for already existing AssetHandles
        /// </summary>
        private Dictionary<string, WeakReference> assetHandles_;
        /// <summary>
        /// Handles whose download is in flight, keyed by the path given to DownloadUnsafe; every
        /// access locks this dictionary because entries are removed from the download callback.
        /// </summary>
        private Dictionary<String, IModifiebleAssetHandle> loadingAssets_;

        private IAssetParser parser_;

        private IEditorConfig config_;

        private ContextConfig contextConfig_;

        private IEventAggregator eventAggregator_;

        /// <summary>
        /// Incremented each time Get finds no usable cached handle and has to obtain a new one;
        /// exposed as RegenerationCount.
        /// </summary>
        private int regenerationCount_;

        #endregion

        #region Public

        #region Properties

        /// <summary>
        /// AssetHandles that are alive at the moment
        /// </summary>
        public int Count { get { return assetHandles_.Count; } }
        
        [Inject]
        public EditorAssetManager(IAssetParser parser, IAssetStorage storage, IEditorConfig config, IEventAggregator eventAggregator)
        {
            config_ = config;
            parser_ = parser;
            fileStorage_ = storage;
            assetHandles_ = new Dictionary<string, WeakReference>();
            loadingAssets_ = new Dictionary<string, IModifiebleAssetHandle>();
            eventAggregator_ = eventAggregator;

            // Every playfield state change asks Unity to unload assets that are no longer
            // referenced.
            eventAggregator_.GetEvent<PlayfieldStateChangedEvent>().Subscribe(OnPlayfieldStateChanged_);
        }
        
        public event EventHandler managerReady;
        #endregion
        #region Methods

        /// <summary>
        /// Not functional - will implement only when needed
        /// </summary>
        public void UnloadAll()
        {
            throw new NotSupportedException();
        }

        public void Start()
        {
            // Checked once here; DownloadUnsafe throws while this is false, which sends
            // LoadRemoteConfig_ down its local-only path.
            InternetReacheble = IsInternetAvailable_();

            var cfgPath = config_.DataPath + "contextConfig.amf";
            Debug.Log(String.Format("Local context config: {0}", cfgPath));
            // A null loader means storage has no local config, so the remote config is tried with
            // contextConfig_ still null.
            var amfAssetLoader = fileStorage_.Get<AmfAsset>(cfgPath, null);
            if(amfAssetLoader != null)
            {
                // The remote fetch waits until the local config has loaded, so that
                // OnRemoteConfigLoaded_ can compare the two mtimes.
                amfAssetLoader.LazyCallOnAssetLoaded(amfAsset =>
                {
                    contextConfig_ = amfAsset.Get<ContextConfig>();
                    LoadRemoteConfig_();
                });
            }
            else
            {
                LoadRemoteConfig_();
            }
        }

        /// <summary>
        /// Reachability means a stream to DataUrl could be opened; any exception, a malformed URL
        /// included, counts as unreachable, and the stream is closed at once.
        /// </summary>
        private bool IsInternetAvailable_()
        {
            try
            {
                using (var client = new WebClient())
                using (client.OpenRead(config_.DataUrl))
                    return true;
            }
            catch
            {
                return false;
            }
        }

        private void LoadRemoteConfig_()
        {
            const string f = "contextConfig.amf";
            var cfgPath = config_.DataPath + f;
            var cfg = default(IAssetHandle<AmfAsset>);

            try
            {
                // Throws when the internet was judged unreachable; the catch turns that into the
                // local-only path below.
                cfg = DownloadUnsafe<AmfAsset>(cfgPath);
            }
            catch (Exception)
            {
                cfg = null;
            }

            if (cfg != null)
            {
                cfg.LazyCallOnAssetLoaded(OnRemoteConfigLoaded_);
            }
            else
            {
                Log.Warning("Unable to load remote config staying with local");
                // Passing null still finishes startup, so managerReady fires even when no remote
                // config is available.
                OnRemoteConfigLoaded_(null);
            }
        }

        private void OnRemoteConfigLoaded_(AmfAsset configAsset)
        {
            const string f = "contextConfig.amf";
            if(configAsset == null)
            {
                Debug.LogWarning("Remote config is not available, using local");
            }
            else
            {
                
                var remoteCfg = configAsset.Get<ContextConfig>();
                // The remote config wins when there is no local one or when its mtime for
                // contextConfig.amf is later; for example, local 100 and remote 120 selects
                // remote, while equal values keep local.
                if (contextConfig_ == null || contextConfig_.files[f].mtime < remoteCfg.files[f].mtime)
                {
                    contextConfig_ = remoteCfg;
                    Log.Info("Using remote config");
                }
                else
                {
                    Log.Info("Using local config");
                }

                Log.Info("Local {0}, Remote {1}", contextConfig_.files[f].mtime, remoteCfg.files[f].mtime);
            }

            // Raised whichever source won; if neither config loaded, CurrentContextConfig is still
            // null at this point.
            if (managerReady != null)
            {
                managerReady(this, EventArgs.Empty);
            }
        }

        public ContextConfig CurrentContextConfig { get { return contextConfig_; } }

        private void OnPlayfieldStateChanged_(PlayfieldStateChangedEventArgs obj)
        {
            Resources.UnloadUnusedAssets();
        }

        public bool InternetReacheble { get; private set; }

        /// <summary>
        /// Skips local storage and throws when offline. If the same path is already downloading,
        /// the pending handle is returned, so one download serves every caller.
        /// </summary>
        public IAssetHandle<T> DownloadUnsafe<T>(string filePath) where T : UnityEngine.Object
        {
            if (!InternetReacheble)
                throw new InvalidOperationException(string.Format("Trying to download {0} - when internet is not reachable", filePath));
            
            lock (loadingAssets_)
            {
                if (loadingAssets_.ContainsKey(filePath))
                {
                    // The cast only succeeds if the pending request used the same T; a different T
                    // here throws InvalidCastException.
                    return (AssetHandle<T>)loadingAssets_[filePath];
                }

                var handle = new AssetHandle<T>();
                loadingAssets_[filePath] = handle;

                // Started inside the lock after the handle is registered, so the completion
                // callback always finds the entry.
                DownloadAsset_<T>(filePath);

                Log.Info("Downloading noncached asset {0}", filePath);
                return handle;
            }
        }

        public IAssetHandle<T> GetFromAssetBundle<T>(string filePath) where T : Component
        {
            IAssetHandle<T> loader = null;
            // The key joins the path and the component type name; for example, "ui/hud" with
            // Button gives "ui/hudButton", so each component type is looked up separately.
            String key = filePath + typeof(T).Name;

            if (assetHandles_.ContainsKey(key))
            {
                loader = assetHandles_[key].Target as IAssetHandle<T>;
                // A handle is stale if it was collected, disposed, or is ready with a null asset;
                // stale entries are removed so that a fresh handle is built.
                if ((loader == null) || loader.Disposed || (loader.IsReady && (loader.Asset == null)))
                {
                    assetHandles_.Remove(key);
                    loader = null;
                }
            }
            if (loader == null)
            {
                // The bundle itself comes through Get, so it follows the usual storage-or-download
                // path.
                loader = new BundleObjectAssetHandle<T>(Get<AssetBundle>(filePath));
            }

            return loader;
        }

        /// <summary>
        /// Gets IAssetLoader from handles or creates one
        /// </summary>
        /// <typeparam name="T">Type of object to load</typeparam>
        /// <param name="filePath">Not Normalized path to file</param>
        /// <returns>IAssetHandle</returns>
        public IAssetHandle<T> Get<T>(string filePath) where T : UnityEngine.Object
        {
            IAssetHandle<T> loader = null;

            if (assetHandles_.ContainsKey(filePath))
            {
                loader = assetHandles_[filePath].Target as IAssetHandle<T>;
                if ((loader == null) || loader.Disposed || (loader.IsReady && (loader.Asset == null)))
                {
                    assetHandles_.Remove(filePath);
                    loader = null;
                }
            }

            if (loader == null)
            {
                ++regenerationCount_;
                // Storage is checked first, and a handle from it is returned without being
                // recorded in assetHandles_.
                loader = fileStorage_.Get<T>(filePath, null);
                if (loader == null)
                {
                    Log.Warning("Downloading {0} from web", filePath);
                    loader = DownloadUnsafe<T>(filePath);
                    // Held weakly, so the handle can be collected once callers release it.
                    assetHandles_[filePath] = new WeakReference(loader);
                }
                //do not cache asset here, because it will never be freed
                return loader;
            }
            return loader;
        }

        /// <param name="filePath">Normalized path to file</param>
        private void DownloadAsset_<T>(string filePath) where T : UnityEngine.Object
        {
            if (typeof(T) == typeof(AssetBundle))
            {
                // A "?ux=" suffix carries the bundle cache version; for example, "a.bundle?ux=7"
                // gives 7, while a missing or non-numeric suffix leaves 0. The full path, suffix
                // included, still forms the URL.
                var strs = filePath.Split(new[] { "?ux=" }, StringSplitOptions.RemoveEmptyEntries);
                int cacheVer = 0;
                if (strs.Length >= 2)
                {
                    Int32.TryParse(strs[1], out cacheVer);
                }

                DownloadService.Instance.DownloadBundle(new Uri(config_.DataUrl + filePath), (bool success, WWW www) =>
                   {
                       OnBundleDownloaded_(success, www, filePath);
                   }, cacheVer);
            }else{
            // Any type other than AssetBundle is fetched as raw bytes and parsed when the download
            // finishes.
            DownloadService.Instance.Download(new Uri(config_.DataUrl + filePath), (bool success, byte[] data) =>
            {
                OnResourceDownloaded_(success, data, filePath, typeof(T));
            });
            }
        }

        /// <param name="filePath">Normalized path to file</param>
        private void OnResourceDownloaded_(bool success, byte[] data, string filePath, System.Type type)
        {
            UnityEngine.Object res = null;
            if (success)
            {
                // The bytes are stored first and the returned filename is passed to the parser; on
                // failure res stays null and the handle is still completed with null.
                var filename = fileStorage_.Put(filePath, data);
                res = parser_.Parse(type, data, filename);
            }
            CompleteAssetLoading_(filePath, res);
        }

        private void OnBundleDownloaded_(bool success, WWW www, string filePath)
        {
            if (success)
            {
                Debug.Log(String.Format("Bundle downloaded: {0}", filePath));
            }
            // A failed download completes the pending handle with a null bundle.
            var bundle = success ? www.assetBundle : null;
            if (bundle != null)
                bundle.name = filePath;

            CompleteAssetLoading_(filePath, bundle);

        }
        private void CompleteAssetLoading_(string filePath)
        {
            CompleteAssetLoading_(filePath, null);
        }

        private void CompleteAssetLoading_(string filePath, UnityEngine.Object res)
        {
            lock (loadingAssets_)
            {
                // A path that is no longer pending is ignored, so a second completion for the same
                // path has no effect.
                if (loadingAssets_.ContainsKey(filePath))
                {
                    loadingAssets_[filePath].SetAsset(res);
                    loadingAssets_.Remove(filePath);
                }
            }
        }

        public int RegenerationCount
        {
            get { return regenerationCount_; }
        }
        #endregion
        #endregion
    }

}
