/*
 * Keeps downloaded files on disk under persistentDataPath/cache and in a static in-memory table.
 * Two indexes of names and ux values back it: a read-only one shipped in Resources and an active
 * one for the disk folder. Init must run first, since it builds both indexes, subscribes Read to
 * scene changes and application quit, and subscribes ClearMemory to scene changes. HasFile checks
 * memory, then the Resources index, then the active index. LoadSync reads from Resources or disk,
 * and Save writes to disk and records the file in memory and in the active index.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;

using Interlace.Amf;

using UnityEngine;

using TalriTec;
using TalriTec.Utils;

namespace TalriTec.FileSystem
{
    public class FileCache 
    {
        private static CacheDataBase precacheDataBase;
    	private static CacheDataBase activeCacheDataBase;
    	
    	private static Dictionary<FileName, AssetFile> cachedInMemory = new Dictionary<FileName, AssetFile>();
    	
    	private static string folder;
    	public static string Folder
    	{
    		get{ 
    			// Built once on first use, and always ends in a slash.
    			if(folder == null)
    			{
    				folder = Application.persistentDataPath+"/cache";
    				if( !folder.EndsWith("/") ) folder+="/";
    			}
    			return folder;
    		 }
    	} // Folder
    	
    	public static void Init()
    	{
            EventModelUtils.OneSceneOnlyEvent<BasicEvents.UnitySceneChangeEvent>.GlobalSubscribe(ClearMemory);
    		
    		byte[] bytes = null;
    		
    		TextAsset ta = Resources.Load<TextAsset>("cache_db");
    		
    		if(ta != null)
    		{
    			bytes = ta.bytes;
    		} // load data base from file
    		
    		// A missing cache_db asset leaves bytes null, which gives an empty index.
    		precacheDataBase = new CacheDataBase(bytes, true);
    		
    		bytes = null;
    		
    		if( File.Exists(Folder+"cache_db.txt")  )
    		{
    			bytes = IOUtils.ReadAllBytes(Folder+"cache_db.txt");
    		}
    		
    		activeCacheDataBase = new CacheDataBase(bytes, false);
    		
    		EventModelUtils.OneSceneOnlyEvent<BasicEvents.UnitySceneChangeEvent>.GlobalSubscribe(Read);
    		EventModelUtils.OneSceneOnlyEventEnumBased<BasicEvents.UnityApplictionEventType, BasicEvents.UnityApplictionEvent, BasicEvents.UnityApplictionEventArgs>.GlobalSubscribe(Read,
                BasicEvents.UnityApplictionEventType.ApplicationQuit);
    	} // Init
		
		/// <summary>
		/// Rebuilds the active index from the files on disk and writes it to cache_db.txt. Entries
		/// are only ever added, so names of deleted files stay in it.
		/// </summary>
		private static void Read(object whatever = null)
		{
			string update = Folder+"cache_db.txt";
			if( File.Exists(update) )
			{
				File.Delete(update);
			}
			string[] files = IOUtils.GetAllFiles(Folder);
			string[] ignore = new string[]{".meta", "precacheList.txt", "cache_db" };
			
			for(int i=0; i<files.Length; i++)
			{
				var key = files[i].Replace(folder, string.Empty);
				
				if( NeedToSave(key, ignore) )
				{
					FileName fileName = default(FileName);
					if( FileName.TryParse(key, out fileName) )
					activeCacheDataBase.Add(fileName);
					else
					Logger.AddRecord("FileCahce: Cannot parse "+key);
				} // if
				
			} // for 
			
			if(!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			} 
			
			IOUtils.WriteAllBytes(update, activeCacheDataBase.Bytes);
			
			UnityEngine.Debug.Log("Save "+update);
		} // Read
		
		/// <summary>
		/// Uses a substring match, so any path containing an ignore entry anywhere is skipped.
		/// </summary>
		private static bool NeedToSave(string name, string[] ignore)
		{
			for(int i=0; i<ignore.Length; i++)
			{
				var cond = name.Contains(ignore[i]);
				if( cond ) return false;
			}
			return true;
		} // NeedToSave
    	
    	//----------
    	public static void ClearMemory(object whatever = null)
    	{
			try
			{
    			foreach(var i in cachedInMemory)
    			{
    				i.Value.Destroy();
    			}
    			cachedInMemory.Clear();
			} catch (System.Exception e)
			{
    			Debug.LogError(e);
			}
    	} // ClearMemory
    	
    	//----------
    	public static bool HasFile(FileName name, out bool resources)
    	{
			if(cachedInMemory.ContainsKey(name))
			{
				resources = false;
				return true;
			}
			
			// resources comes back true only for a hit in the Resources index.
			if(ExistIn(precacheDataBase, name))
			{
				resources = true;
				return true;
			}
			
			if(ExistIn(activeCacheDataBase, name))
			{
				resources = false;
				return true;
			}
			
			resources = false;
			
			return false;
    	} // HasFile
    	
    	/// <summary>
    	/// When the name is known with a different ux, a writable index deletes the stale disk copy
    	/// for the stored ux and a miss is reported. With stored "a.amf" mapped to "10" and a
    	/// request for ux 12, Folder + "a.amfux=10" is deleted.
    	/// </summary>
    	private static bool ExistIn(CacheDataBase db, FileName name)
    	{
			if(db.Contains(name.name))
			{
				if(db.Contains(name))
				{
					return true;
				}
				else
				{
					if(!db.resources)
					{
						var file = Folder+name.name+"ux=" + db[name.name];
						if(File.Exists(file))
						{
							File.Delete(file);
						}	
					}
				} // if no file 
			} 
			return false;
    	}
    	//----------
    	public static AssetFile LoadSync(FileName name, bool resources)
    	{
			if(cachedInMemory.ContainsKey(name))
			{
				return cachedInMemory[name];
			}
			AssetFile file = new AssetFile(name);
			if(resources)
			{
				// Returns a new AssetFile with raw bytes only; loaded stays false and nothing is
				// converted.
				TextAsset ta = Resources.Load<TextAsset>(name.FullName);
				file.bytes = AssetFile.ToBytes(new System.IO.MemoryStream(ta.bytes));
			}
			else
			{
				file.bytes = IOUtils.ReadAllBytes(Folder+name.FullName);
			}
			return file;
    	} // LoadSync
    	
    	public static void Save(AssetFile file)
    	{
    		// Files with ux 0 are not written, kept in memory or indexed.
    		if(file.name.ux == 0) return;
    		
    		Directory.CreateDirectory(Folder+file.name.Path);
    		
    		IOUtils.WriteAllBytes(Folder+file.name.FullName, file.bytes);
    		
    		cachedInMemory[file.name] = file;
    		
    		// Changes the index in memory only; the change reaches disk on the next Read.
    		activeCacheDataBase.Add(file.name);
    	}

    } // FileCache

	//***************************
	
	
	// FileName
	//*************************** 
	public struct FileName
	{
		public string name;
		public uint ux;

		public FileName(string name, uint ux)
		{
			this.name = name;
			this.ux = ux;
		} // constructor

		/// <summary>
		/// For name "units/a.amf" and ux 12 this is "units/a.amfux=12", the on-disk name.
		/// </summary>
		public string FullName { get { return name + "ux=" + ux.ToString(); }}
		
		/// <summary>
		/// Removes the last slash and everything after it, so Path of "units/a.amf" is "units".
		/// </summary>
		private static Regex removeExtensionRegex = new Regex(@"/[^/]*$");
		private static Regex replaceSlashRegex = new Regex(@"\\");
		public string Path {
			get {
				return removeExtensionRegex.Replace(name, string.Empty);
			}
		}
		
		//-----------
		public static bool TryParse(string url, out FileName fileName)
		{
			// "units\a.amf?ux=12.bytes" loses ".bytes", finds "?ux=", parses 12 and yields name
			// "units/a.amf". The bare "ux=" form is tried when "?ux=" is absent.
			if( url.EndsWith(".bytes") )
			{
				url = url.Replace(".bytes", string.Empty);
			}
			
			string uxEntry = "?ux=";
			int uxIndex = url.IndexOf (uxEntry);
			if(uxIndex == -1)
			{
				uxEntry = "ux=";
				uxIndex = url.IndexOf(uxEntry);
			}
			
			if(uxIndex != -1)
			{
				uint uxValue;
				if(uint.TryParse(url.Substring(uxIndex+uxEntry.Length), out uxValue))
				{
					url = replaceSlashRegex.Replace(url.Substring(0, uxIndex), "/");
					fileName = new FileName(url, uxValue);
					return true;
				}
				else
				{
					UnityEngine.Debug.Log("Failed to parse ux for "+ url);	
				}
			}
			
			fileName = new FileName();
			return false; // cannot parse file name
		} // TryParse
	
	
		public override string ToString ()
		{
			return string.Format ("[FileName: FullName={0}]", FullName);
		}

	} // FileName Struct
}
