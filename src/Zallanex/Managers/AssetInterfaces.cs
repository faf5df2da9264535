/*
 * Wraps an asset bundle handle and turns the loaded bundle into a live scene object. When the
 * bundle arrives, SetAsset instantiates its main asset under a shared parent and exposes component
 * T from it. IsReady and AssetDownloaded signal completion, and disposal destroys the instance.
 */
using System;

using TalriTec.Assets;
using TalriTec.FancyAmf;
using TalriTec.Infrastructure;
using TalriTec.Utils;

using UnityEngine;

namespace Zallanex.Managers
{
	public class BundleObjectAssetHandle<T> : IDisposable, IModifiebleAssetHandle, IAssetHandle<T>
			where T : UnityEngine.Component
	{
		/// <summary>
		/// One parent object per closed type T, created on first access through Parent.
		/// </summary>
		static GameObject bundleObjectsParent_ = null;

		GameObject go_;
		IAssetHandle<AssetBundle> bundleHandle_;
		bool disposed_;

		public event EventHandler AssetDownloaded;

		public BundleObjectAssetHandle( IAssetHandle<AssetBundle> bundleHandle )
		{
			// With a null bundle handle nothing is subscribed, so IsReady stays false.
			if( bundleHandle == null )
				return;

			bundleHandle_ = bundleHandle;
			bundleHandle.LazyCallOnAssetLoaded( (ab) =>
			{
				SetAsset( ab );
			} );
		}

		static GameObject Parent
		{
			get
			{
				if( bundleObjectsParent_ == null )
				{
					bundleObjectsParent_ = new GameObject( "[Bundles]" );
				}
				return bundleObjectsParent_;
			}
		}

		public void SetAsset( object asset )
		{
			AssetBundle bundle = asset as AssetBundle;
			if( bundle == null )
			{
				throw new ArgumentException( "asset is not an AssetBundle" );
			}

			// Once disposed, late bundle deliveries are dropped without creating an object.
			if( disposed_ )
			{
				return;
			}

			// A repeated delivery replaces the previous instance rather than adding a second one.
			if( go_ != null )
			{
				UnityEngine.Object.Destroy( go_ );
			}

			try
			{
				go_ = UnityEngine.Object.Instantiate( bundle.mainAsset ) as GameObject;
				go_.name = System.IO.Path.GetFileName( bundle.name );
				go_.transform.SetParent( Parent.transform, false );
				Asset = go_.GetComponent<T>();
			}
			catch( Exception e )
			{
				Log.Error( "Unable to load bundle {0}:\n{1}", bundle.name, Exceptions.FullMessage(e) );
			}

			// Set even when instantiation failed, so waiters are released; they must then cope
			// with a null Asset.
			IsReady = true;

			if(AssetDownloaded != null)
			{
				AssetDownloaded(this, EventArgs.Empty);
			}
		}

		public bool IsReady { get; private set; }
		public T Asset { get; private set; }

		~BundleObjectAssetHandle()
		{
			// Destruction is posted to the dispatcher because Unity objects may only be destroyed
			// on the main thread, not on the finalizer thread.
			TalriTec.Threading.Dispatcher.Current.PostTask( () =>
			{
				Dispose( false );
			} );
		}

		public bool Disposed
		{
			get { return disposed_; }
		}

		public void Dispose()
		{
			Log.Warning( "Directly dispossing asset" );
			Dispose( true );
			GC.SuppressFinalize( this );
		}

		protected virtual void Dispose( bool disposing )
		{
			if( !disposed_ )
			{
				// If disposing equals true, dispose all managed and unmanaged resources.
				if( disposing )
				{
				}

				// Call the appropriate methods to clean up 
				// unmanaged resources here.
				AssetDownloaded = null;

				if( go_ != null )
				{
					UnityEngine.Object.Destroy( go_ );
					go_ = null;
				}

				if( bundleHandle_ != null )
				{
					bundleHandle_ = null;
				}

				// Note disposing has been done.
				disposed_ = true;
			}
		}

		Type IModifiebleAssetHandle.GetType()
		{
			return base.GetType();
		}
	}
}
