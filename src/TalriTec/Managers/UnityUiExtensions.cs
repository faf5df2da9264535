/*
 * Extension methods that bind UI images and tk2d sprites to textures fetched through the asset
 * manager, plus two helpers for ISerializable data. Each binding method asks the lazily resolved
 * IAssetManager for a handle. It then fills the target either at once, when the handle is already
 * ready, or from a callback once loading ends. The Image variants hide the image until a sprite is
 * set and return the handle to the caller. Their shorter overloads only supply defaults and
 * forward to the five-argument form.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using TalriTec.Infrastructure;

using Zallanex.Infrastructure;

//  Custom extension methods
namespace TalriTec.Managers
{
	public static class AssetManagerExtensions
	{
		/// <summary>
		/// Resolved on first use by the AssetManager property and then reused by every later call.
		/// </summary>
		static IAssetManager assetManager_;

		/// <summary>
		/// Stores the value under the compile-time type T rather than its runtime type, so reading
		/// it back with TryLoadMember&lt;T&gt; uses the same declared type.
		/// </summary>
		public static void AddValueHelper<T>( this System.Runtime.Serialization.SerializationInfo info, string name, T val )
		{
			info.AddValue( name, val, typeof( T ) );
		}

		/// <summary>
		/// Any failure, such as a missing key or a type mismatch, is logged and reported as false
		/// with member set to default(T). Callers can then skip one field instead of aborting the
		/// whole deserialization.
		/// </summary>
		public static bool TryLoadMember<T>( this System.Runtime.Serialization.SerializationInfo info, string key, out T member )
		{
			try
			{
				member = (T)info.GetValue( key, typeof( T ) );
				return true;
			}
			catch( Exception e )
			{
				Log.Error( "Unable to deserialize [{0}] of type {1}:\n{2}", key, typeof( T ).Name, Exceptions.FullMessage( e ) );
				member = default( T );
				return false;
			}
		}

		static IAssetManager AssetManager
		{
			get
			{
				if( assetManager_ == null )
				{
					assetManager_ = NiftyInsert.Get<IAssetManager>();
				}

				return assetManager_;
			}
		}

		public static void LazyUpdateFromAsset( this tk2dSpriteFromTexture creator, string assetPath, tk2dBaseSprite.Anchor anchor )
		{
			LazyUpdateFromAsset( creator, assetPath, anchor, null );
		}

		public static void LazyUpdateFromAsset( this tk2dSpriteFromTexture creator, string assetPath )
		{
			LazyUpdateFromAsset( creator, assetPath, tk2dBaseSprite.Anchor.UpperLeft, null );
		}

		public static void LazyUpdateFromAsset( this tk2dSpriteFromTexture creator, string assetPath, Action<tk2dSpriteFromTexture> afterLoad )
		{
			LazyUpdateFromAsset( creator, assetPath, tk2dBaseSprite.Anchor.UpperLeft, afterLoad );
		}

		/// <summary>
		/// When the handle is ready the sprite is built immediately; otherwise the same work is
		/// queued on AssetDownloaded. In both paths afterLoad runs only after Create. The shorter
		/// overloads default to the UpperLeft anchor and no callback.
		/// </summary>
		public static void LazyUpdateFromAsset( this tk2dSpriteFromTexture creator, string assetPath, tk2dBaseSprite.Anchor anchor, Action<tk2dSpriteFromTexture> afterLoad )
		{
			var assetHandle = AssetManager.Get<Texture2D>( assetPath );
			if( assetHandle.IsReady )
			{
				creator.Create( tk2dSpriteCollectionSize.PixelsPerMeter( 1 ), assetHandle.Asset, anchor );
				if( afterLoad != null )
				{
					afterLoad( creator );
				}
			}
			else
			{
				assetHandle.AssetDownloaded += (object sender, EventArgs e) =>
				{
					creator.Create( tk2dSpriteCollectionSize.PixelsPerMeter( 1 ), assetHandle.Asset, anchor );
					if( afterLoad != null )
					{
						afterLoad( creator );
					}
				};
			}
		}

		public static IAssetHandle<AssetBundle> LazyUpdateFromAssetBundle( this Image image, string bundlePath )
		{
			return LazyUpdateFromAssetBundle( image, bundlePath, null );
		}

		public static IAssetHandle<AssetBundle> LazyUpdateFromAssetBundle( this Image image, string bundlePath, Action<Image> afterLoad )
		{
			// The default pivot is the sprite's centre, and the pivot overload then defaults
			// setNativeSize to true.
			return LazyUpdateFromAssetBundle( image, bundlePath, afterLoad, new Vector2( 0.5f, 0.5f ) );
		}

		public static IAssetHandle<AssetBundle> LazyUpdateFromAssetBundle( this Image image, string bundlePath, Action<Image> afterLoad, bool setNativeSize )
		{
			return LazyUpdateFromAssetBundle( image, bundlePath, afterLoad, new Vector2( 0.5f, 0.5f ), setNativeSize );
		}

		public static IAssetHandle<AssetBundle> LazyUpdateFromAssetBundle( this Image image, string bundlePath, Action<Image> afterLoad, Vector2 pivot )
		{
			return LazyUpdateFromAssetBundle( image, bundlePath, afterLoad, pivot, true );
		}

		public static IAssetHandle<AssetBundle> LazyUpdateFromAssetBundle( this Image image, string bundlePath, bool setNativeSize )
		{
			return LazyUpdateFromAssetBundle( image, bundlePath, null, new Vector2( 0.5f, 0.5f ), setNativeSize );
		}

		public static IAssetHandle<AssetBundle> LazyUpdateFromAssetBundle( this Image image, string bundlePath, Action<Image> afterLoad, Vector2 pivot, bool setNativeSize )
		{
			// The image stays hidden until a sprite is assigned, so nothing empty shows while
			// loading; if loading fails it stays disabled.
			image.enabled = false;
			IAssetHandle<AssetBundle> assetHandle = AssetManager.Get<AssetBundle>( bundlePath );
			assetHandle.LazyCallOnAssetLoaded( (ab) =>
			{
				// The image may have been destroyed before the bundle arrived; Unity's null
				// comparison catches that and the callback does nothing.
				if( image == null )
				{
					return;
				}

				// Only the bundle's main asset is used, and only if it is a Texture2D; any other
				// main asset is logged as a failure.
				var tex = ab != null ? ab.mainAsset as Texture2D : null;
				if( tex == null )
				{
					Log.Error( "Unable to load texture from asset {0}", bundlePath);
					return;
				}

				// The rect covers the whole texture, e.g. a 256x128 texture gives
				// Rect(0,0,256,128), and the pivot is in normalized units.
				image.sprite = Sprite.Create( tex, new Rect( 0, 0, tex.width, tex.height ), pivot );
				if( setNativeSize )
				{
					image.SetNativeSize();
				}
				image.enabled = true;

				if( afterLoad != null )
				{
					afterLoad( image );
				}
			} );
			// Returned so the caller can hold the handle for as long as it needs the asset.
			return assetHandle;
		}

		public static IAssetHandle<Texture2D> LazyUpdateFromAsset( this Image image, string assetPath )
		{
			return LazyUpdateFromAsset( image, assetPath, null );
		}

		public static IAssetHandle<Texture2D> LazyUpdateFromAsset( this Image image, string assetPath, Action<Image> afterLoad )
		{
			return LazyUpdateFromAsset( image, assetPath, afterLoad, new Vector2( 0.5f, 0.5f ) );
		}

		public static IAssetHandle<Texture2D> LazyUpdateFromAsset( this Image image, string assetPath, Action<Image> afterLoad, bool setNativeSize )
		{
			return LazyUpdateFromAsset( image, assetPath, afterLoad, new Vector2( 0.5f, 0.5f ), setNativeSize );
		}

		public static IAssetHandle<Texture2D> LazyUpdateFromAsset( this Image image, string assetPath, Action<Image> afterLoad, Vector2 pivot )
		{
			return LazyUpdateFromAsset( image, assetPath, afterLoad, pivot, true );
		}

		public static IAssetHandle<Texture2D> LazyUpdateFromAsset( this Image image, string assetPath, bool setNativeSize )
		{
			return LazyUpdateFromAsset( image, assetPath, null, new Vector2( 0.5f, 0.5f ), setNativeSize );
		}

		public static IAssetHandle<Texture2D> LazyUpdateFromAsset( this Image image, string assetPath, Action<Image> afterLoad, Vector2 pivot, bool setNativeSize )
		{
			image.enabled = false;
			IAssetHandle<Texture2D> assetHandle = AssetManager.Get<Texture2D>( assetPath );
			assetHandle.LazyCallOnAssetLoaded( (tex) =>
			{
				if( tex == null )
				{
					Log.Error( "Unable to load texture from {0}", assetPath );
					return;
				}

				if( image == null )
				{
					return;
				}

				int width = tex.width;
				int height = tex.height;

				image.sprite = Sprite.Create( tex, new Rect( 0, 0, width, height ), pivot );
				if( setNativeSize )
				{
					// on sd client we scale texture and will get weird artifacts while trying to render nst native size
					if( MhlUtils.IsSdDevice() )
					{
						// On SD devices the RectTransform is sized to the texture's pixel
						// dimensions directly, instead of calling SetNativeSize.
						image.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2( Mathf.FloorToInt( width ), Mathf.FloorToInt( height ) );
					}
					else
					{
						image.SetNativeSize();
					}
				}
				image.enabled = true;

				if( afterLoad != null )
				{
					afterLoad( image );
				}
			} );
			return assetHandle;
		}
	}
}
