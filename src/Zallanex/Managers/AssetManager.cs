/*
 * Loads and caches game assets by path. Get looks in a weak-reference cache, then in local file
 * storage, then downloads from the configured data URL. Every in-flight load is tracked in
 * loadingAssets_, so concurrent requests share one handle. Downloads and disk reads finish in
 * CompleteAssetLoading_, which registers bundles, drops the path from the in-flight table and
 * passes the result to the waiting handle. Start must run first: it picks the newer of the cached
 * and precached context config, then hands off to the update manager, which may supply a newer
 * remote config. managerReady fires once content is ready.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

using TalriTec.Assets;
using TalriTec.FancyAmf;
using TalriTec.EventModel;
using TalriTec.Infrastructure;
using TalriTec.Utils;

using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Services;
using Zallanex.Utils;
using Ninject;

using UnityEngine;


namespace Zallanex.Managers
{
	public class AssetManager : IAssetManager
	{
		readonly IAssetStorage fileStorage_;
		readonly IAssetParser parser_;
		/// <summary>
		/// Weak references let unused handles be collected; entries whose target is gone are
		/// removed lazily on the next lookup.
		/// </summary>
		readonly Dictionary<string, WeakReference> assetHandles_;
		/// <summary>
		/// Handles still waiting for data, keyed by path; this dictionary is also the lock for the
		/// loading paths.
		/// </summary>
		readonly Dictionary<string, IModifiebleAssetHandle> loadingAssets_;

		readonly IConfig config_;
		readonly TalriTec.EventModel.IEventAggregator eventAggregator_;
		readonly IPersistenceService persistenceService_;
		readonly IUpdateManager updateManager_;

		ContextConfig contextConfig_;
		/// <summary>
		/// Counts cache misses in Get.
		/// </summary>
		int regenerationCount_;

		[Inject]
		public AssetManager(
				IAssetParser parser,
				IAssetStorage storage,
				IConfig config,
				TalriTec.EventModel.IEventAggregator eventAggregator,
				IPersistenceService persistenceService,
				IUpdateManager updateManager )
		{
			config_ = config;
			parser_ = parser;
			fileStorage_ = storage;
			persistenceService_ = persistenceService;
			updateManager_ = updateManager;

			assetHandles_ = new Dictionary<string, WeakReference>();

			loadingAssets_ = new Dictionary<string, IModifiebleAssetHandle>();
			eventAggregator_ = eventAggregator;

			eventAggregator_.GetEvent<PlayfieldStateChangedEvent>().Subscribe( OnPlayfieldStateChanged_ );
		}

		public event EventHandler managerReady;

		#region IManager implementation

		public void UnloadAll()
		{
		}

		public void Start()
		{
			string ccPath = config_.DataPath + "contextConfig.amf";
			Debug.Log( string.Format( "Local context config: {0}", ccPath ) );

			IAssetHandle<AmfAsset> cachedCc = fileStorage_.Get<AmfAsset>( ccPath, CompleteAssetLoading_ );
			if( cachedCc != null )
			{
				loadingAssets_.Add( ccPath, cachedCc as IModifiebleAssetHandle );

				Debug.Log( string.Format( "Cached context config: present on disc" ) );

				// The precache is consulted only after the cached copy has loaded, because the
				// choice compares the mtime recorded in both.
				cachedCc.LazyCallOnAssetLoaded( (cachedAmf) =>
				{
					ContextConfig cachedContextConfig = cachedAmf.Get<ContextConfig>();

					IAssetHandle<AmfAsset> precachedCc = fileStorage_.LoadFromPrecache<AmfAsset>( ccPath, CompleteAssetLoading_ );
					if( precachedCc != null )
					{
						Debug.Log( "Precached context config: present on disc" );

						loadingAssets_.Add( ccPath, precachedCc as IModifiebleAssetHandle );

						precachedCc.LazyCallOnAssetLoaded( (precachedAmf) =>
						{
							ContextConfig precachedContextConfig = precachedAmf.Get<ContextConfig>();

							double cachedMtime = cachedContextConfig.files["contextConfig.amf"].mtime;
							double precachedMtime = precachedContextConfig.files["contextConfig.amf"].mtime;
							Log.Info( "Cached context - {0}, precached context - {1} using {2}", cachedMtime, precachedMtime, cachedMtime > precachedMtime ? "cached context" : "precached context" );
							// The newer mtime wins; on a tie the precached copy is used, e.g.
							// cached 100 and precached 100 picks precached.
							contextConfig_ = cachedMtime > precachedMtime ? cachedContextConfig : precachedContextConfig;

							LoadRemoteConfig_();
						} );
					}
					else
					{
						contextConfig_ = cachedContextConfig;
						LoadRemoteConfig_();
					}
				} );
			}
			else
			{
				Debug.Log( "Local context config: not present on disc" );
				LoadRemoteConfig_();
			}
		}

		void LoadRemoteConfig_()
		{
			updateManager_.ContentReadyEvent += OnContentReady;
			updateManager_.UpdateRemoteConfig = OnRemoteConfigLoaded_;

			// Passes true when no local config was found.
			updateManager_.UpdateContent( contextConfig_ == null );
		}

		void OnContentReady()
		{
			// Unsubscribed on the first call, so readiness is announced only once.
			updateManager_.ContentReadyEvent -= OnContentReady;

			TimeUtils.TimeZoneOffset = contextConfig_.timezoneOffset;

			if(managerReady != null)
			{
				managerReady(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Returns true only when the remote config replaced the local one. A null remote config
		/// falls back to the local one, and is fatal if there is none. E.g. local mtime 100 and
		/// remote 150 adopts the remote and returns true; equal mtimes keep the local config.
		/// </summary>
		bool OnRemoteConfigLoaded_( ContextConfig remCc )
		{
			if( remCc == null )
			{
				Debug.LogWarning( "Remote config is not available, using local" );
				if( contextConfig_ == null )
				{
					throw new Exception( "can not load context config" );
				}
				return false;
			}

			double cachedMtime = 0.0;
			if( contextConfig_ != null )
			{
				cachedMtime = contextConfig_.files["contextConfig.amf"].mtime;
			}
			double remoteMtime = remCc.files["contextConfig.amf"].mtime;
			// Without a local config cachedMtime is 0, so a remote config with a positive mtime
			// supplies the offset.
			TimeUtils.TimeZoneOffset = cachedMtime < remoteMtime ? remCc.timezoneOffset : contextConfig_.timezoneOffset;

			Log.Info( "Local {0} - {1},\nRemote {2} - {3}",
					cachedMtime,
					TimeUtils.ServerTimestampToLocalDateTime( cachedMtime ).ToString(),
					remoteMtime,
					TimeUtils.ServerTimestampToLocalDateTime( remoteMtime ).ToString()
			);

			if( contextConfig_ == null || contextConfig_.files["contextConfig.amf"].mtime < remCc.files["contextConfig.amf"].mtime )
			{
				contextConfig_ = remCc;

				Log.Info( "Using remote config" );
				return true;
			}
			else
			{
				Log.Info( "Using local config" );
				return false;
			}
		}

		public ContextConfig CurrentContextConfig
		{
			get { return contextConfig_; }
		}

		void OnPlayfieldStateChanged_( PlayfieldStateChangedEventArgs obj )
		{
			// Frees Unity assets that are no longer referenced whenever the playfield state
			// changes.
			UnityEngine.Resources.UnloadUnusedAssets();
		}
		#endregion

		#region IMonitorable implementation

		public int RegenerationCount { get { return regenerationCount_; } }
		/// <summary>
		/// Includes entries whose handles were already collected but not yet pruned by Get.
		/// </summary>
		public int Count { get { return assetHandles_.Count; } }

		#endregion

		#region IAssetManager implementation

		/// <summary>
		/// Reuses the in-flight handle for the path if one exists. Otherwise it registers a new
		/// empty handle before starting the download, so the completion callback can find it.
		/// </summary>
		public IAssetHandle<T> DownloadUnsafe<T>( string filePath ) where T : UnityEngine.Object
		{
			lock( loadingAssets_ )
			{
				if( loadingAssets_.ContainsKey( filePath ) )
				{
					AssetHandle<T> res = (AssetHandle<T>)loadingAssets_[filePath];
					return res;
				}

				AssetHandle<T> newHandle = new AssetHandle<T>();
				loadingAssets_[ filePath ] = newHandle;

				DownloadAsset_<T>( filePath );
				return newHandle;
			}
		}

		public IAssetHandle<T> GetFromAssetBundle<T>( string filePath ) where T : UnityEngine.Component
		{
			IAssetHandle<T> handle = null;

			// Keyed by path plus component type name, so one bundle can back handles for different
			// component types.
			string key = filePath + typeof( T ).Name;
			if( assetHandles_.ContainsKey( key ) )
			{
				handle = (assetHandles_[ key ].Target as IAssetHandle<T>);
				// Collected, disposed, or finished-but-empty handles are treated as cache misses.
				if( handle == null || handle.Disposed || (handle.IsReady && handle.Asset == null) )
				{
					assetHandles_.Remove( key );
					handle = null;
				}
			}

			if( handle == null )
			{
				handle = new BundleObjectAssetHandle<T>( this.Get<AssetBundle>( filePath ) );
			}

			return handle;
		}

		public IAssetHandle<T> Get<T>( string filePath ) where T : UnityEngine.Object
		{
			if( string.IsNullOrEmpty( filePath ) )
			{
				throw new ArgumentException( "filepath is empty" );
			}

			// An already loaded bundle is returned in a fresh handle each time, bypassing the
			// cache.
			if( typeof( T ) == typeof( AssetBundle ) && AssetBundleManager.IsBundleLoaded( filePath ) )
			{
				// no caching for asset bundles :(
				return new AssetHandle<AssetBundle>( AssetBundleManager.GetBundle( filePath ) ) as IAssetHandle<T>;
			}

			IAssetHandle<T> handle = null;

			if( assetHandles_.ContainsKey( filePath ) )
			{
				handle = (assetHandles_[ filePath ].Target as IAssetHandle<T>);
				if( handle == null || handle.Disposed || (handle.IsReady && handle.Asset == null) )
				{
					assetHandles_.Remove( filePath );
					handle = null;
				}
			}

			if( handle == null )
			{
				++regenerationCount_;

				//	First try to load handle from disk
				handle = GetFromFileStorage_<T>( filePath );

				//	Then start downloading from the Internet if it's still empty handle
				if( handle == null )
				{
					handle = DownloadUnsafe<T>( filePath );
				}

				//	Cache handle for future anyway
				assetHandles_[ filePath ] = new WeakReference( handle );

				return handle;
			}

			return handle;
		}
		#endregion

		#region IAssetLoader implementation

		IAssetHandle<T> GetFromFileStorage_<T>( string filePath ) where T : UnityEngine.Object
		{
			lock( loadingAssets_ )
			{
				if( loadingAssets_.ContainsKey( filePath ) )
				{
					IAssetHandle<T> res = (IAssetHandle<T>)loadingAssets_[ filePath ];
					return res;
				}

				// A non-null handle means the file is on disk; it is tracked only if it can
				// receive its asset later through SetAsset.
				IAssetHandle<T> cachedHandle = fileStorage_.Get<T>( filePath, CompleteAssetLoading_ );

				IModifiebleAssetHandle handle = cachedHandle as IModifiebleAssetHandle;
				if( handle != null )
				{
					loadingAssets_[ filePath ] = handle;
				}
				return cachedHandle;
			}
		}

		void DownloadAsset_<T>( string filePath ) where T : UnityEngine.Object
		{
			string assetUrl = config_.DataUrl + filePath;      
			Log.Info( "Downloading noncached asset {0}", assetUrl );

			if( typeof( T ) == typeof( AssetBundle ) )
			{
				// A '?ux=' suffix carries the bundle version, e.g. 'ui/menu?ux=12' gives 12. No
				// suffix, or a non-numeric one, gives 0.
				string[] parts = filePath.Split( new string[] { "?ux=" }, StringSplitOptions.RemoveEmptyEntries );
				int version = 0;
				if( parts.Length >= 2 )
				{
					int.TryParse( parts[ 1 ], out version );
				}
				DownloadService.Instance.DownloadBundle( new Uri( assetUrl ), (success, www) => OnBundleDownloaded_( success, www, filePath ), version );
			}
			else
			{
				DownloadService.Instance.Download( new Uri( assetUrl ), (success, data) => OnResourceDownloaded_( success, data, filePath, typeof( T ) ) );
			}
		}

		void OnBundleDownloaded_( bool success, WWW www, string filePath )
		{
			// A failed bundle still completes with null, so the waiting handle is released.
			AssetBundle bundle = success ? www.assetBundle : null;
			if( bundle != null )
			{
				bundle.name = filePath;
			}
			else
			{
				Debug.LogError( "bad bundle: '" + filePath + "'" );
			}
			CompleteAssetLoading_( filePath, bundle );
		}

		void CompleteAssetLoading_(string filePath, UnityEngine.Object res)
		{
			lock( loadingAssets_ )
			{
				// Results for paths that are no longer tracked are dropped.
				if( loadingAssets_.ContainsKey( filePath ) )
				{
					AssetBundle bundle = res as AssetBundle;
					if( bundle != null && !AssetBundleManager.IsBundleLoaded( bundle.name ))
					{
						AssetBundleManager.AddBundle( bundle.name , bundle );
					}

					IModifiebleAssetHandle h = loadingAssets_[ filePath ];
					// Removed before SetAsset, so code run from the handle's completion sees the
					// path as no longer loading, and a new request starts a fresh load.
					loadingAssets_.Remove( filePath );

					h.SetAsset( res );
				}
			} 
		}

		void OnResourceDownloaded_( bool success, byte[] data, string filePath, Type type )
		{
			try
			{
				UnityEngine.Object res = null;

				if( success )
				{
					//	Cache it!
					string cachePath = fileStorage_.Put( filePath, data );

					res = parser_.Parse( type, data, cachePath );
				}

				CompleteAssetLoading_( filePath, res );
			}
			catch( Exception e )
			{
				Log.Error( "Error downloading {0} of type {1}:\n{2}", filePath, type.Name, Exceptions.FullMessage(e) );
				// Parse or storage errors also finish the load with null, so waiters are not left
				// pending.
				CompleteAssetLoading_( filePath, null );
			}
		}
		#endregion
	}
}
