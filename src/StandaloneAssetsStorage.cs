/*
 * Stores downloaded assets as files under the persistent cache folder and loads assets from that
 * cache or from the read-only precache under streaming assets. Get tries the cache first and falls
 * back to the precache, returning null when neither holds the file. Loading is split into a
 * background task that reads the bytes and a posted task that parses them, after which either the
 * caller's callback or the returned handle receives the asset, never both. Precache paths starting
 * with "jar:" are read from inside a zip archive; its entry names and opened ZipFile objects are
 * kept in static dictionaries shared by all instances. The constructor registers a command that
 * wipes the data-path part of the cache when SetDataUrl runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TalriTec.Assets;
using TalriTec.Infrastructure;
using TalriTec.Interactive;
using TalriTec.Threading;
using UnityEngine;
using Ionic.Zip;
using Zallanex.Infrastructure;
using Zallanex.Managers;
using Ninject;

public class StandaloneAssetsStorage : IAssetStorage
{
	private readonly string cachePath_ = Path.Combine(Application.persistentDataPath, "cache");
	private readonly PrecacheManager precacheManager_ = new PrecacheManager();
	
	private IAssetParser assetParser_;

    /// <summary>
    /// Entry names per archive path, read once so later existence checks avoid reopening the
    /// archive.
    /// </summary>
    private static Dictionary<string, HashSet<string>> androidPrecache = new Dictionary<string, HashSet<string>>();
	/// <summary>
	/// Open archives per path, shared by background loads; guarded by a lock on the dictionary
	/// itself.
	/// </summary>
	private static Dictionary<string, ZipFile> zipCache = new Dictionary<string, ZipFile>();
	
	[Inject]
	public StandaloneAssetsStorage(IAssetParser assetParser, TalriTec.FancyAmf.IConfig config) {
		assetParser_ = assetParser;
		// The new URL argument is not used; any SetDataUrl execution deletes the cached files
		// under cache/DataPath recursively.
		ChangeDataUrlCommand = new DelegateCommand<string>(str => {
			var cachePath = Path.Combine(CachePath, config.DataPath);
			if(Directory.Exists(cachePath)){
				Directory.Delete(cachePath, true);
			}
		});
		GlobalCommands.SetDataUrl.RegisterCommand(ChangeDataUrlCommand);
        Log.Info("Cache path is: {0}", LocalStorage);
	}
	
	public string LocalStorage { get { return Application.persistentDataPath; } }
	public string PrecachePath { get { return Path.Combine(Application.streamingAssetsPath, "precache"); } }
	public string CachePath { get { return cachePath_; } }
	
	private ICommand ChangeDataUrlCommand { get; set; }

	#region IAssetStorage Members

	public string Put(String path, byte[] data)
	{
        // Path is normalized the same way in Put, Get and IsCached so all three agree on the file
        // location.
        path = MhlUtils.FixLocalAssetPath(path);
		var pathAndQuery = Path.Combine(CachePath, path);
		var dir = Path.GetDirectoryName(pathAndQuery);
		Directory.CreateDirectory(dir);
		// A failed write is logged but not rethrown, so the returned path may not exist on disk.
		Exceptions.TryFilterCatch(() => {
			File.WriteAllBytes(pathAndQuery, data);
		}, Exceptions.NotFatal, ex=> {Log.Error("Unable to write {0}:\n{1}", path, ex.FullMessage());});
		return pathAndQuery;
	}

	public IAssetHandle<T> Get<T>(string path, Action<String, T> onCompleteLoading) where T : UnityEngine.Object
	{
        var localPath = string.Format("{0}/{1}", CachePath, MhlUtils.FixLocalAssetPath(path));
		if (File.Exists(localPath))
		{
            var handle = new AssetHandle<T>();

			// A read failure is logged and the handle never receives an asset; a parse failure is
			// logged likewise.
			Dispatcher.Current.PostBackgroundTask(() =>
			{
				try
				{
					var bytes = File.ReadAllBytes(localPath);
					Dispatcher.Current.PostTask(() =>
					{
						try
						{
							var t = assetParser_.Parse<T>(bytes, localPath);
							if (onCompleteLoading != null)
							{
								onCompleteLoading(path, t);
							}
							else
							{
								// The handle gets the asset only when no callback was given.
								handle.SetAsset(t);
							}
						}
						catch (Exception ex)
						{
							Log.Error("Unable to parse asset {0}:\n{1}", path, ex.FullMessage());
						}
					});
				}
				catch (Exception ex)
				{
					Log.Error("Unable to load [{0}]:\n{1}", localPath, ex.FullMessage());
				}
			});
			return handle;
		}
        var localPathPrecache = MhlUtils.FixLocalAssetPath(path);
        // Returns null when the asset is neither cached nor precached.
        return LoadFromPrecache_<T>(localPathPrecache, path, onCompleteLoading);
	}
	
	private bool IsPrecached_(string localPath) {
		if (localPath.StartsWith("jar:")) {
			string[] fileParts = localPath.Substring("jar:".Length).Replace("file:///", "/").Split(new[]{"!/"}, StringSplitOptions.None);

			string apkPath = fileParts.First();
			string filePath = fileParts.Skip(1).First();

			if (!androidPrecache.ContainsKey(apkPath)) {
				androidPrecache[apkPath] = new HashSet<string>(
					ZipFile.Read(apkPath).Entries.Select(e => e.FileName));
			}
			var exists = androidPrecache[apkPath].Contains(filePath);
			if (!exists) {
                return false;
			}
		} else if (!File.Exists(localPath)) {
            return false;
        }
	    return true;
	}
	public IAssetHandle<T> LoadFromPrecache<T>(string path, Action<String, T> onComplete) where T : UnityEngine.Object
	{
        var localPathPrecache = MhlUtils.FixLocalAssetPath(path);
        return LoadFromPrecache_<T>(localPathPrecache, path, onComplete);
	}
	
	/// <summary>
	/// path is the normalized relative path used to locate the file; parserPath is the caller's
	/// original path, passed to the parser and the callback.
	/// </summary>
	private IAssetHandle<T> LoadFromPrecache_<T>(string path, string parserPath, Action<String, T> onComplete) where T : UnityEngine.Object
	{
		var localPath = Path.Combine(PrecachePath, path);
        var handle = new AssetHandle<T>();
        try {
            // The check runs synchronously so an absent file returns null instead of a handle that
            // never fills.
            if (!IsPrecached_(localPath)) return null;

            if (localPath.StartsWith("jar:")) {
                Dispatcher.Current.PostBackgroundTask(() => {
                    string[] fileParts = localPath.Substring("jar:".Length).Replace("file:///", "/").Split(new[]{"!/"}, StringSplitOptions.None);
                    string apkPath = fileParts.First();
                    string filePath = fileParts.Skip(1).First();
                    MemoryStream stream = new MemoryStream();
                    ZipFile zip;
                    // Opening and caching the archive happens under the dictionary lock so two
                    // background loads do not both read it.
                    lock (zipCache) {
                        if (!zipCache.ContainsKey(apkPath)) {
                            zip = ZipFile.Read(apkPath);
                            zipCache[apkPath] = zip;
                        } else {
                            zip = zipCache[apkPath];
                        }
                    }
                    // Each archive is locked during extraction because concurrent loads share the
                    // same ZipFile.
                    lock (zip) {
                        zip[filePath].Extract(stream);
                    }

                    Dispatcher.Current.PostTask(() => {
                        T o = assetParser_.Parse<T>(stream.ToArray(), parserPath);
                        // The stream is disposed only after its bytes have been copied out for
                        // parsing.
                        stream.Dispose();
                        stream = null;
                        if (onComplete != null) {
                            onComplete(parserPath, o);
                        } else {
                            handle.SetAsset(o);
                        }
                    });
                });
            } else {
                Dispatcher.Current.PostBackgroundTask(() => {
                    byte[] b = File.ReadAllBytes(localPath);
                    Dispatcher.Current.PostTask(() => {
                        T o = assetParser_.Parse<T>(b, parserPath);
                        if(onComplete != null) {
                            onComplete(parserPath, o);
                        } else {
                            handle.SetAsset(o);
                        }
                    });
                });
            }
        } catch(Exception e) {
            Debug.LogError(string.Format("can not load '{0}' ({1}): {2}", path, localPath, e.ToString()));
            return null;
        }
		return handle;
	}


	
	public bool IsCached(string path, long fileLength)
	{
        var localPath = MhlUtils.FixLocalAssetPath(path);
		
		var defaultPath = Path.Combine(CachePath, localPath);
		var precachePath = Path.Combine(PrecachePath, localPath);
		
		// A precached file counts as cached whatever its length; only the cache copy is checked
		// against fileLength.
		if(IsPrecached_(precachePath))
			return true;
		
		var info = new FileInfo(defaultPath);
		// Example: a 1024-byte cache file checked against a fileLength of 2048 returns false.
		return info.Exists && info.Length == fileLength;
	}
	
	public bool IsCached(string path)
	{
		var localPath = MhlUtils.FixLocalAssetPath(path);
		
		var defaultPath = Path.Combine(CachePath, localPath);
		var precachePath = Path.Combine(PrecachePath, localPath);
		return IsPrecached_(precachePath)  || File.Exists(defaultPath);
	}



	#endregion
}
