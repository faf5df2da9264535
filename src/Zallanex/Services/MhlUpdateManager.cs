/*
 * Updates downloaded content through a chain of asynchronous steps. Client settings are fetched
 * and version-checked, the context config names data files, and dataFiles.amf names more files;
 * the files that are missing are downloaded into a folder beside the cache. A queued step then
 * moves them into the cache, deletes stale shared data files and records the update in persisted
 * data. Each point where the chain stops, whether it updated, skipped or failed, raises
 * ContentReadyEvent, so listeners continue from that one event.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Interlace.Amf;
using Zallanex.Commands;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using Zallanex.Managers;
using Zallanex.Net;
using Zallanex.Utils;
using Zallanex.ViewModels.World;
using TalriTec.Extensions;
using TalriTec.FancyAmf;
using TalriTec.Infrastructure;
using TalriTec.Managers;
using TalriTec.Threading;
using TalriTec.Utils;
using UnityEngine;

namespace Zallanex.Services
{
	public class MhlUpdateManager : IDisposable, IUpdateManager
	{
		public bool ContentUpdateAvailable { get; set; }

		public bool ClientUpdateAvailable { get; set; }

		public bool ClientUpdateRequired { get; set; }

		public ClientSettings ClientSettings { get; set; }

		public Func<ContextConfig, bool> UpdateRemoteConfig { get; set; }

		private readonly IAssetStorage assetStorage_;
		private readonly IConfig config_;
		private readonly CommandQueue downloadsQueue_;
		private readonly ISplashScreen splashScreen_;
		private readonly IPersistenceService persistenceService_;

		private DownloadFilesAsyncCmd downloadFileCommand_;

		private ContextConfig contextConfig_;

		public MhlUpdateManager(IAssetStorage assetStorage, IConfig config, ISplashScreen splashScreen, IPersistenceService persistenceService)
		{
			this.assetStorage_ = assetStorage;
			this.config_ = config;
			this.splashScreen_ = splashScreen;
			this.downloadsQueue_ = CommandManager.AddNewQueue();
			this.persistenceService_ = persistenceService;
		}

		public event Action ContentReadyEvent;

		private void ContentReady_()
		{
			if (ContentReadyEvent != null)
			{
				ContentReadyEvent();
			}
		}

		/// <summary>
		/// Passing true skips the version check and starts at the context config. The parameterless
		/// overload behaves like passing false.
		/// </summary>
		public void UpdateContent(bool ignoreClientSettings)
		{
			if (ignoreClientSettings)
			{
				DownloadDataAsync_("contextConfig.amf", OnDownloadContextConfigComplete_);
			}
			else
			{
				DownloadDataAsync_("clientSettings.amf", OnDownloadClientSettingsComplete_);
			}
		}

		public void UpdateContent()
		{
			DownloadDataAsync_("clientSettings.amf", OnDownloadClientSettingsComplete_);
		}

		private void OnDownloadClientSettingsComplete_(AmfArray amf)
		{
			ClientSettings = new ClientSettings(amf);
			if (CheckoutVersion_(ClientSettings))
			{
				DownloadDataAsync_("contextConfig.amf", OnDownloadContextConfigComplete_);
			}
			else
			{
				ContentReady_();
			}
		}

		/// <summary>
		/// When UpdateRemoteConfig is set and returns false, the update stops here. Each listed
		/// file becomes a path with its mtime as a query, so a changed file gets a new URL. For
		/// example, DataPath data/ with file a.amf and mtime 42 gives data/a.amf?ux=42, which is
		/// mapped to its size.
		/// </summary>
		private void OnDownloadContextConfigComplete_(AmfArray ccAmf)
		{
			var cc = FancyAmf.Deserialize<ContextConfig>(ccAmf);
			if (UpdateRemoteConfig != null && !UpdateRemoteConfig(cc))
			{
				ContentReady_();
				return;
			}

			var amfFiles = new Dictionary<string, int>();

			foreach (var pair in cc.files)
			{
				string file = pair.Key;
				TalriTec.FancyAmf.Data.File fileObj = pair.Value;

				string path = config_.DataPath + file + "?ux=" + fileObj.mtime;
				amfFiles[path] = fileObj.size;
			}

			DownloadDataAsync_("dataFiles.amf", amf => OnDownloadDataFilesComplete_(amf, amfFiles));
		}

		/// <summary>
		/// Only downloads are queued here. Moving the files into the cache happens later in
		/// OnFilesLoaded_, which is queued behind the download command.
		/// </summary>
		private void OnDownloadDataFilesComplete_(AmfArray amf, IDictionary<string, int> amfFiles)
		{			
			var dataFiles = FancyAmf.Deserialize<DataFilesAmf>(amf);
			var fileHandlers = new Dictionary<string, DownloadFileInfo>();

			var sw1 = Stopwatch.StartNew();

			var commands = new List<DownloadFileInfo>();
			

			foreach (var pair in dataFiles.files.Concat(amfFiles))
			{
				string path = pair.Key;
				int size = pair.Value;

				Uri uri = new Uri(config_.DataUrl + path);
				// Paths that resolve under the streaming assets folder are skipped entirely.
				string destPath = MhlUtils.FixLocalAssetPath(path);
				if(destPath.StartsWith(Application.streamingAssetsPath, StringComparison.InvariantCultureIgnoreCase))
					continue;

				string cachedPath = destPath;
				destPath = Path.Combine(CacheTmpPath, destPath);
				// A path whose relative parts lead out of either the temporary folder or the cache
				// is skipped, so a download cannot write anywhere else.
				if (!IsInsideFolder_(CacheTmpPath, destPath) ||
					!IsInsideFolder_(assetStorage_.CachePath, Path.Combine(assetStorage_.CachePath, cachedPath)))
				{
					UnityEngine.Debug.LogWarning(string.Format("[update manager] skipping file outside of cache: {0}", path));
					continue;
				}
				var fileHandler = new DownloadFileInfo(uri, destPath, size);
				// The context config is always fetched but is never added to fileHandlers. It is
				// therefore neither moved nor checked for errors, and it is deleted with the
				// temporary folder.
				if(cachedPath.StartsWith("contextConfig.amf", StringComparison.InvariantCultureIgnoreCase))
				{
					commands.Add(fileHandler);
					continue;
				}
				if(assetStorage_.IsCached(path, size))
					continue;

				// The file is registered before the temporary-folder check. A file already present
				// there from an earlier run is still moved without being downloaded again, and
				// that check compares size only.
				fileHandlers.Add(cachedPath, fileHandler);

				if (IsCachedInTmp_(cachedPath, size))
					continue;

				commands.Add(fileHandler);
			}

			if (commands.Any())
			{
				long totalSize = 0;
				foreach (var command in commands)
					totalSize += command.FileLength;

				// The splash screen opens only when something will be downloaded, sized to the
				// total length of the queued files.
				splashScreen_.BeginLoading(totalSize, PlayfieldStateType.CityMap, false);
			}

			var downloadCmd = new DownloadFilesAsyncCmd(commands.ToArray());
			downloadCmd.FileProgress += progress =>
				{
					splashScreen_.CurrentProgress = progress.BytesReceived;
					splashScreen_.Title = string.Format("{0} of {1} received", 
						FormatFileLength_(progress.BytesReceived), FormatFileLength_(progress.TotalSize));
				};
			downloadsQueue_.Add(downloadCmd);
			downloadsQueue_.Add(()=> OnFilesLoaded_(fileHandlers, dataFiles));
			downloadFileCommand_ = downloadCmd;

			var elapsed = sw1.Elapsed;
			Log.Info("Prepare to content update took {0} ms", elapsed.TotalMilliseconds);
		}

		/// <summary>
		/// Both paths are made absolute and the folder gets one trailing separator, so a sibling
		/// folder does not count as inside. For example, /c/cache_tmp/a does not start with
		/// /c/cache/.
		/// </summary>
		private static bool IsInsideFolder_(string folder, string path)
		{
			string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
				+ Path.DirectorySeparatorChar;
			return Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
		}

		private bool IsCachedInTmp_(string filename, long length)
		{
			var file = new FileInfo(Path.Combine(CacheTmpPath, filename));
			if (file.Exists && file.Length == length)
				return true;
			return false;
		}

		/// <summary>
		/// If any handler reports an error, nothing is moved and the temporary folder is kept, so
		/// IsCachedInTmp_ can reuse its complete files next time.
		/// </summary>
		private void OnFilesLoaded_(IDictionary<string, DownloadFileInfo> fileHandlers, DataFilesAmf dataFiles)
		{
			bool success = fileHandlers.Values.All(h => string.IsNullOrEmpty(h.Error));
			if (success)
			{
				var stopwatch = Stopwatch.StartNew();

				foreach (var fileHandler in fileHandlers.Keys)
				{
					string srcPath = Path.Combine(CacheTmpPath, fileHandler);
					string destPath = Path.Combine(assetStorage_.CachePath, fileHandler);
					Directory.CreateDirectory(Path.GetDirectoryName(destPath));
					// File.Move throws when the destination exists, so the old cached copy is
					// deleted first.
					if (File.Exists(destPath))
						File.Delete(destPath);

					File.Move(srcPath, destPath);
				}

				if (Directory.Exists(CacheTmpPath))
				{
					Directory.Delete(CacheTmpPath, true);

					var el = stopwatch.Elapsed;
					Log.Info("Move content files from `cache_tmp` to `cache` took {0} ms", el.TotalMilliseconds);
					stopwatch = Stopwatch.StartNew();



					// Every file under shared/data in the cache that dataFiles.amf does not list
					// is deleted. Both sides are compared as absolute paths after the same path
					// fixing used for downloads. This pruning runs only when the temporary folder
					// existed.
					var cachedFilesPath = Path.Combine(assetStorage_.CachePath, Path.Combine("shared", "data"));
					var cachedFiles = IOUtils.RecursiveFileSearch(cachedFilesPath)
						.Select(fi => fi.FullName)
						.ToHashSet();
				
					var configFiles = dataFiles.files.Keys
						.Select(@file => new { @file, fname = MhlUtils.FixLocalAssetPath(@file) })
						.Select(a => new { a, fi = new FileInfo(Path.Combine(assetStorage_.CachePath, a.fname)) })
							.Select(a => a.fi.FullName)
							.ToHashSet();

					cachedFiles.ExceptWith(configFiles);
					foreach (var fileToDelete in cachedFiles)
					{
						File.Delete(fileToDelete);
					}

					el = stopwatch.Elapsed;
					Log.Info("Remove old content files took {0} ms", el.TotalMilliseconds);
				}

				// The impact flag is persisted only when at least one file was moved into the
				// cache.
				if (fileHandlers.Any())
				{
					persistenceService_.Data.InvokeContentUpdateImpact = true;
					persistenceService_.Flush();
				}

			}

			ContentReady_();
		}

		/// <summary>
		/// Names a sibling of the cache folder: a cache at /c/cache gives /c/cache_tmp.
		/// </summary>
		public string CacheTmpPath
		{
			get
			{
				return assetStorage_.CachePath + "_tmp";
			}
		}

		/// <summary>
		/// This method only ever sets the flags to true. Content is updated only when it is
		/// available and the client does not need an update first. For example, a client below
		/// minClientVersion returns false even when content is available.
		/// </summary>
		private bool CheckoutVersion_(ClientSettings settings)
		{
			{ // client
				ClientVersion clientVersion = MhlUtils.GetClientVersion();
				ClientVersion minContentVersion = ClientVersion.ParseOrDefault(settings.minContentVersion);
				ClientVersion minClientVersion = ClientVersion.ParseOrDefault(settings.minClientVersion);
				ClientVersion maxClientVersion = ClientVersion.ParseOrDefault(settings.maxClientVersion);

				if (clientVersion < minClientVersion)
				{
					Logger.AddRecord("Требуется обновить клиент до последней версии", Logger.LoggerLevel.WARNING);
					ClientUpdateRequired = true;
				}

				if (clientVersion < maxClientVersion)
				{
					Logger.AddRecord("New version of client is available", Logger.LoggerLevel.INFO);
					ClientUpdateAvailable = true;
				}

				if (clientVersion >= minContentVersion)
				{
					Logger.AddRecord("New version of content is available", Logger.LoggerLevel.INFO);
					ContentUpdateAvailable = true;
				}

				var actualities = ClientUpdateRequired || ClientUpdateAvailable || ContentUpdateAvailable;
				if (!actualities)
				{
					Logger.AddRecord("[client update] do nothing");
				}
			}

			return ContentUpdateAvailable && !ClientUpdateRequired;
		}

		/// <summary>
		/// Divides by 1024 until the value is below 1024 or GB is reached, so 1536 gives 1.5 KB.
		/// </summary>
		private string FormatFileLength_(double length)
		{
			string[] sizes = { "B", "KB", "MB", "GB" };

			int i = 0;
			while (length >= 1024.0 && i + 1 < sizes.Length)
			{
				i++;
				length /= 1024.0;
			}

			return string.Format("{0:0.##} {1}", length, sizes[i]);
		}

		#region Download helpers

		/// <summary>
		/// Only the most recent download command is disposed.
		/// </summary>
		public void Dispose()
		{
			if(downloadFileCommand_ != null)
				downloadFileCommand_.Dispose();
		}

		/// <summary>
		/// Fetches one AMF file and runs the callback through the dispatcher. A download error, a
		/// parse error or an exception thrown by the callback is logged and ends the chain through
		/// ContentReady_.
		/// </summary>
		private void DownloadDataAsync_(string filename, Action<AmfArray> callback)
		{
			string path = config_.DataPath + filename;
			var uri = new Uri(config_.DataUrl + path);
			var wc = new WebClientWithTimeout(3000);
			wc.DownloadDataCompleted += (sender, e) =>
				{
					Dispatcher.Current.PostTask(() =>
						{
							bool success = false;
							if (e.Error == null)
							{
								try
								{
									var amf = (AmfArray)AmfReader.Read(e.Result);
									Logger.AddRecord("[update manager] download data completed: " + uri, amf, 
									                 Logger.LoggerLevel.SPECIAL);

									callback(amf);
									success = true;
								}
								catch (Exception ex)
								{
									UnityEngine.Debug.LogError(string.Format("[update manager] unable to parse {0} : {1}", uri, ex.Message));
								}
							}
							else
							{
								UnityEngine.Debug.LogWarning(string.Format("[update manager] unable to download {0} : {1}", uri, e.Error.Message));
							}

							if (!success)
							{
								ContentReady_();
							}

							((IDisposable) wc).Dispose();
						});
				};
			wc.DownloadDataAsync(uri);
		}

		#endregion
	}
}
