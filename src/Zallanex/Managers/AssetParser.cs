/*
 * Turns raw downloaded bytes into Unity objects by looking up a parse function registered for the
 * requested type. Textures, AMF data, binary blobs and asset bundles are built from the bytes.
 * Audio is represented only by a file URL into the streaming-assets precache folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TalriTec.Assets;
using Zallanex.Infrastructure;
using UnityEngine;
using TalriTec.FancyAmf;
using Ninject;

namespace Zallanex.Managers
{
	public class AssetParser : IAssetParser
	{
		Dictionary<Type, Func<byte[], string, UnityEngine.Object>> assetParsers_;

		public AssetParser()
		{
			InitTypeParsers_();
		}

		void InitTypeParsers_()
		{
			assetParsers_ = new Dictionary<Type, Func<byte[], string, UnityEngine.Object>>();

			assetParsers_.Add( typeof( Texture2D ), ParseTexture_ );
			assetParsers_.Add( typeof( AmfAsset ), ParseAmf_ );
			assetParsers_.Add( typeof( BinaryAsset ), ParseBinary_ );
			assetParsers_.Add( typeof( AssetBundle ), ParseAssetBundle_ );
			assetParsers_.Add( typeof( AudioPath ), ParseAudioPath_ );
		}

		public string PrecachePath { get { return Path.Combine( Application.streamingAssetsPath, "precache" ); } }

		UnityEngine.Object ParseAudioPath_(byte[] data, string filePath)
		{
			filePath = Path.Combine( PrecachePath, filePath);
			if( !filePath.StartsWith( "file://" ) && !filePath.StartsWith( "jar:file://" ) )
			{
				filePath = "file://" + filePath;
			}
			filePath = FixPathString_( filePath );
			return new AudioPath(){Path = filePath};
		}

		UnityEngine.Object ParseBinary_( byte[] data, string filePath )
		{
			BinaryAsset asset = ScriptableObject.CreateInstance<BinaryAsset>();
			asset.Bytes = data;
			asset.filePath = filePath;
			return asset;
		}

		UnityEngine.Object ParseTexture_(byte[] data, string filePath)
		{
			if( data == null )
			{
				return null;
			}

			// The 1x1 size is a placeholder; LoadImage resizes the texture to the decoded image.
			var texture = new Texture2D( 1, 1, TextureFormat.RGBA32, false );
			texture.LoadImage(data);

			texture.name = Path.GetFileName( filePath );
			texture.wrapMode = TextureWrapMode.Clamp;
			texture.filterMode = FilterMode.Trilinear;
			texture.anisoLevel = 9;
			return texture;
		}

		UnityEngine.Object ParseAmf_(byte[] data, string filePath)
		{
			if( data == null )
			{
				return null;
			}

			var asset = ScriptableObject.CreateInstance<AmfAsset>();
			asset.Set( data );
			return asset;
		}

		UnityEngine.Object ParseAssetBundle_( byte[] data, string filePath )
		{
			if( data == null )
			{
				return null;
			}

			AssetBundle bundle;
			// A bundle already registered under this path is reused, since Unity will not load the
			// same bundle twice.
			if( AssetBundleManager.IsBundleLoaded( filePath ) )
			{
				bundle = AssetBundleManager.GetBundle( filePath );
			}
			else
			{
				bundle = AssetBundle.CreateFromMemoryImmediate( data );
				if( bundle == null )
				{
					return null;
				}

				bundle.name = filePath;
				AssetBundleManager.AddBundle( bundle.name, bundle );
			}

			return bundle;
		}

		public T Parse<T>( byte[] data, string filePath ) where T : UnityEngine.Object
		{
			try
			{
				return (T)Parse( typeof( T ), data, filePath );
			}
			finally
			{
				
			}
		}

		public UnityEngine.Object Parse( Type type, byte[] data, string filePath )
		{
			// Unregistered types throw ArgumentException rather than returning null.
			if( !assetParsers_.ContainsKey( type ) )
			{
				throw new ArgumentException( string.Format( "There is no parser for {0}", type.Name ) );
			}

			return assetParsers_[type].Invoke( data, filePath );
		}

		/// <summary>
		/// Config paths lose their '?ux=' query entirely. Other paths keep the version as '_N', and
		/// an .mp3 path with a query first gets '.mp3' appended, e.g. 'a.mp3?ux=3' becomes
		/// 'a.mp3_3.mp3'.
		/// </summary>
		private string FixPathString_( string path )
		{
			// trim config query part
			if( path.Contains( "contextConfig.amf?ux=" ) )
			{
				string[] parts = path.Split( new string[] { "?ux=" }, StringSplitOptions.None );
				string fixedPath = parts[ 0 ];
				return fixedPath;
			}

			if( path.Contains( ".mp3" ) && !path.EndsWith( ".mp3" ) )
			{
				path += ".mp3";
			}

			string fixedString = path.Replace( "?ux=", "_" );
			return fixedString;
		}
	}
}

public class AudioPath : UnityEngine.Object
{
	public string Path { get; set; }
}
