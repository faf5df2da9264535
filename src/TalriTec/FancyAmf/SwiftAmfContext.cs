/*
 * Loads the public instance fields of a derived context from AMF assets once the asset manager
 * reports ready. The constructor lists the fields and subscribes to the manager. The ready handler
 * copies the context config, records the newest file time and requests one asset per field that
 * resolves to a listed file. Each load callback builds the field's value and removes its type from
 * a shared pending set under a lock. When the set empties, the completion hooks and events run in
 * a fixed order, and the GetValue methods can then read values through reflection caches keyed
 * "template.field".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

using Interlace.Amf;
using UnityEngine;

using TalriTec.Assets;
using TalriTec.FancyAmf.Data;
using TalriTec.Infrastructure;

namespace TalriTec.FancyAmf
{
    public abstract class SwiftAmfContext
	{
		/// <summary>
		/// Set to true only after CreateNavigationLinks_ has run, just before DataReadyEvent is
		/// raised.
		/// </summary>
		public bool IsDataReady;
		
		// Private fields
		private readonly IConfig config_;
		private readonly IAssetManager assetManager_;

		private int totalTypes_;
		private int currentDownloaded_;
		private long totalMilliseconds;

		/// <summary>
		/// Keys are "&lt;template key&gt;.&lt;sub key&gt;", mapped to the property on the field's
		/// type.
		/// </summary>
		private readonly Dictionary<string, PropertyDescriptor> propertiesCache_ = new Dictionary<string, PropertyDescriptor>();	
		/// <summary>
		/// Maps a template key (AmfValue key or field name) to the context field holding that data.
		/// </summary>
		private readonly Dictionary<string, FieldInfo> templatesCache_ = new Dictionary<string, FieldInfo>();

		public event EventHandler DataReadyEvent;
		public event EventHandler LoadintStarted;
		public event EventHandler<AmfDownloadedEventArgs> FileDownloadedEvent;
		
		[AmfNotMapped]
		public ContextConfig contextConfig { get; set; }

		[AmfNotMapped]
		public TimeSpan ContextTimestamp { get; private set; }

		[AmfNotMapped]
		public List<FieldInfo> Properties { get; private set; }

		/// <summary>
		/// Distinct field types whose assets are still pending; guarded by locking the set itself.
		/// </summary>
		private HashSet<Type> downloadingTypes_ = new HashSet<Type>();
			
		protected SwiftAmfContext(IConfig config, IAssetManager assetManager)
		{
			config_ = config;
			assetManager_ = assetManager;
			
			// GetType() returns the derived type, so the fields collected are the subclass's
			// public instance fields.
			Properties = GetContextProperties_();
			
			assetManager_.managerReady += HandleManagerReady_;
		}
		
		protected abstract void CreateNavigationLinks_();
		
		[AmfNotMapped]
		public int TotalTypes { 
			get { return Properties.Count; }
		}
		
		private void HandleManagerReady_(object sender, EventArgs e)
		{
			contextConfig = assetManager_.CurrentContextConfig;
			
			if (LoadintStarted != null)
			{
				LoadintStarted(this, EventArgs.Empty);
			}
			// Needs contextConfig, which is set above from the manager.
			UpdateTimestamp_();
			Initialize_();
		} // HandleManagerReady_
		
		private void UpdateTimestamp_()
		{
			var newTimestamp = 0;
			
			// Keeps the largest mtime, truncated to int; with no files the timestamp stays zero.
			// For example, mtimes 100 and 250 give 250 seconds.
			foreach(var file in contextConfig.files.Values)
			{
				var f = (int)file.mtime;
				if( f > newTimestamp)
					newTimestamp = f;
			}
			ContextTimestamp = TimeSpan.FromSeconds(newTimestamp);
		}
		
		private List<FieldInfo>	GetContextProperties_()
		{
            FieldInfo[] infos = GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
            List<FieldInfo> infosList = new List<FieldInfo>();

            foreach (FieldInfo info in infos)
            {
                infosList.Add(info);
            }
            return infosList;
		} // GetContextProperties_
		
		private void Initialize_()
		{
			GetData_();
			
		} // Initialize_
		
		/// <summary>
		/// Works in two passes: it counts the pending types first, then starts loads, so the
		/// completion check in OnAmfLoaded_ does not see an empty set too early.
		/// </summary>
		private void GetData_()
		{
			foreach (var property in Properties)
			{
				var fileName = GetFileName_(property);
				if (string.IsNullOrEmpty(fileName))
				{
					continue;
				}				;
				lock(downloadingTypes_)
				{
					// The set holds types, so fields sharing a type count once toward totalTypes_.
					downloadingTypes_.Add(property.FieldType);
				}
			}
			
			totalTypes_ = downloadingTypes_.Count;
			currentDownloaded_ = 0;
			
			foreach (var propertyDescriptor in Properties)
			{
				var fileName = GetFileName_(propertyDescriptor);
				if (string.IsNullOrEmpty(fileName))
				{
					continue;
				}				;
				CacheProperties_(propertyDescriptor);
				
				var assetHandle = assetManager_.Get<AmfAsset>(fileName);
				
				// Passes the current field to the callback, together with the file name taken from
				// the same iteration.
				var descCopy = propertyDescriptor;
				assetHandle.LazyCallOnAssetLoaded(delegate(AmfAsset asset)
				                {
									OnAmfLoaded_(descCopy, asset, fileName);
								});

			} // ^- process properties
		} // GetData_ 
		
		private void CacheProperties_(FieldInfo property)
		{
			var descriptor = property.FieldType;
			var valueAttribute = Attribute.GetCustomAttribute(property, typeof(AmfValueAttribute)) as AmfValueAttribute;
			// An AmfValue key overrides the field name; the same rule picks subKey below.
			var key = valueAttribute == null || string.IsNullOrEmpty(valueAttribute.Key) ? property.Name : valueAttribute.Key;
			templatesCache_[key] = property;
            
			var subProperties = TypeDescriptor.GetProperties(descriptor);
			foreach (PropertyDescriptor subProperty in subProperties)
            {
                // Properties marked AmfNotMapped are not cached, so GetValue returns null for
                // them.
                if (subProperty.Attributes[typeof(AmfNotMappedAttribute)] != null)
                {
                    continue;
                }
				
				var subValueAttribute = subProperty.Attributes[typeof(AmfValueAttribute)] as AmfValueAttribute;
				var subKey = subValueAttribute == null || string.IsNullOrEmpty(subValueAttribute.Key) ? subProperty.Name : subValueAttribute.Key;
				
				propertiesCache_[string.Format("{0}.{1}", key, subKey)] = subProperty;
            } // ^- cache sub properties for object
		}
		
		/// <summary>
		/// Returns null when the key was never cached. Otherwise it reads the field's current
		/// object and indexes its dictionary property with the boxed int objectId.
		/// </summary>
		public object GetValue(string template, int objectId, string field)
		{
			object result = null;
			var key = string.Format("{0}.{1}", template, field);
			
			if (propertiesCache_.ContainsKey(key))
			{
				var propertyDescriptor = propertiesCache_[key];
				var type = propertyDescriptor.PropertyType;
				if (!type.IsGenericType || type.GetGenericTypeDefinition() != typeof(Dictionary<,>))
				{
					throw new ArgumentException(string.Format("{0} - is an object not dictionary", key));
				}
				// templatesCache_[template] exists whenever the key is cached, since both are
				// filled by CacheProperties_.
				var dictionary = (System.Collections.IDictionary)propertyDescriptor.GetValue(templatesCache_[template].GetValue(this));
				result = dictionary[objectId];

			}
			
			return result;
		}

		/// <summary>
		/// Counterpart for non-dictionary properties: returns the property value itself and throws
		/// if it is a Dictionary&lt;,&gt;.
		/// </summary>
		public object GetValue(string template, string field)
		{
			object result = null;
			var key = string.Format("{0}.{1}", template, field);
			
			if (propertiesCache_.ContainsKey(key))
			{
				var propertyDescriptor = propertiesCache_[key];
				var type = propertyDescriptor.PropertyType;
				if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
				{
					throw new ArgumentException(string.Format("{0} - is a dictionary not an object", key));
				}
				result = propertyDescriptor.GetValue(templatesCache_[template].GetValue(this));
			}
			
			return result;
		}
		
		public void LazyCallOnDataReady(Action dataReayCallback)
		{
			if (dataReayCallback == null)
			{
				throw new ArgumentNullException("dataReayCallback");
			}
			// Runs at once if loading has finished; otherwise the callback waits for
			// DataReadyEvent.
			if (IsDataReady == true)
			{
				dataReayCallback();
				return;
			}
			DataReadyEvent += delegate (object sender, EventArgs e)
			{
				dataReayCallback();
			};
		}

		/// <summary>
		/// Every exception from parsing or construction is logged, and the type is still marked
		/// done, so loading completes even when a file fails.
		/// </summary>
		private void OnAmfLoaded_(FieldInfo descCopy, AmfAsset asset, string fileName)
        {
			var stopwatch = Stopwatch.StartNew();
			
			var descriptorType = descCopy.FieldType;
			
			try
			{
				var bytes = asset.Bytes;
	       		var amfArray = (AmfArray)AmfReader.Read(bytes);
				
				if (descriptorType.IsGenericType && descriptorType.GetGenericTypeDefinition() == typeof(Dictionary<,>))
				{
					var genericType = descriptorType;

					var keyType = genericType.GetGenericArguments()[0];
					var keyTypeConverter = TypeDescriptor.GetConverter(keyType);
					var valueType = genericType.GetGenericArguments()[1];
					
					// Adds to the dictionary instance already stored in the field rather than
					// creating a new one.
					var dict = descCopy.GetValue(this) as System.Collections.IDictionary;
	       			
					foreach (var kv in amfArray.AssociativeElements)
					{
						var subArray = kv.Value as AmfArray;
						// Each value type needs a constructor taking an AmfArray, built from the
						// element's nested array.
						var value = Activator.CreateInstance(valueType, new object[]{subArray});
						
						// The converter turns the AMF key into the declared key type. For example,
						// key "42" becomes 42 for an int key.
						var key = keyTypeConverter.ConvertFrom(kv.Key);
						dict.Add(key, value);
					}
                    
					descCopy.SetValue(this, dict);
				}
				else
				{
					var value = Activator.CreateInstance(descriptorType, new object[]{amfArray});
					descCopy.SetValue(this, value);
				}
				// Only successful parses add to the timing total.
				totalMilliseconds += stopwatch.ElapsedMilliseconds;
			}
			catch (Exception ex)
			{
				UnityEngine.Debug.LogError(string.Format("Error downloading {0} from {1}: \n {2}", descCopy.Name, fileName, ex.FullMessage()));
			}

			lock (downloadingTypes_)
			{
				downloadingTypes_.Remove(descriptorType);
				if (FileDownloadedEvent != null)
				{
					// Fires once per finished load, with a count from 1 up to totalTypes_.
					FileDownloadedEvent(this, new AmfDownloadedEventArgs(fileName, ++currentDownloaded_, totalTypes_));	
				}
				
				var loadingCompleted = downloadingTypes_.Count == 0;
				// All completion steps run while the lock is held: OnDataLoaded, then navigation
				// links, then the ready flag, OnDataReady, logging and DataReadyEvent.
				if (loadingCompleted == true)
				{
					OnDataLoaded();
					
					CreateNavigationLinks_();
					
					IsDataReady = true;
					OnDataReady();
					
					Log.Info("Amfs parsing took {0} ms", totalMilliseconds);
					totalMilliseconds = 0;
					
					if (DataReadyEvent != null)
					{
						DataReadyEvent(this, EventArgs.Empty);
					}
				}				
			}
		} // OnAmfLoaded_
		
		/// <summary>
		/// Collects the properties of valueType that carry ForeignKeyAttribute.
		/// </summary>
		private List<PropertyDescriptor> GetLinks_(Type	valueType)
		{
			var subProperties = TypeDescriptor.GetProperties(valueType);
			var links = new List<PropertyDescriptor>();
			
			foreach (PropertyDescriptor property in subProperties)
            {
				if (property.Attributes[typeof(ForeignKeyAttribute)] != null)
				{
					links.Add(property);
				}
			}
			
			return links;
		}

		protected virtual void OnDataReady()
		{
		} // OnDataReady
		
		protected virtual void OnDataLoaded()
		{
		} // OnDataLoaded
		
		/// <summary>
		/// Returns an empty string when the file is not listed in the current context config;
		/// GetData_ then skips that field.
		/// </summary>
		private string GetFileName_(FieldInfo	desc)
		{
			var fileName = string.Empty;
			
			var valueAttrs = desc.GetCustomAttributes(typeof(AmfObjectAttribute), true);
			AmfObjectAttribute amfObject = null;

            if (valueAttrs.Length > 0)
            {
				amfObject = valueAttrs[0] as AmfObjectAttribute;
			}
			
			// A field with an AmfObject file name uses only that name and does not fall back to
			// "<field>.amf".
			if (amfObject != null && !string.IsNullOrEmpty(amfObject.FileName))
			{
				if (assetManager_.CurrentContextConfig.files.ContainsKey(amfObject.FileName))
				{
					var ux = (int)assetManager_.CurrentContextConfig.files[amfObject.FileName].mtime;
					// The ux query value is the file's mtime. For example, DataPath "data/", file
					// "items.amf" and mtime 1500 give "data/items.amf?ux=1500".
					fileName = string.Format("{0}{1}?ux={2}", config_.DataPath, amfObject.FileName, ux);
				}
			}
			else
			{
				var localFileName = string.Format("{0}.amf", desc.Name);
				if (assetManager_.CurrentContextConfig.files.ContainsKey(localFileName))
				{
					var ux = (int)assetManager_.CurrentContextConfig.files[localFileName].mtime;
					fileName = string.Format("{0}{1}?ux={2}", config_.DataPath, localFileName, ux);					
				}
			}
			return fileName;
		} // GetFileName_
	} // SwiftAmfContext	
}
